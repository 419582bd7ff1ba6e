/*
 * Keeps the player's settings in one save file in persistent data. Each property reads or writes a
 * bool under a section and key through File, which runs Load if no file object exists yet. Load
 * also counts how often it runs, which FirsSession reads.
 */
using ZenreLin.DataManagement;

namespace BelmeLia
{
	public static class PlayerData
	{
		public static SaveFile File
		{
			get
			{
				if (PlayerData.saveFile == null)
				{
					PlayerData.Load();
				}
				return PlayerData.saveFile;
			}
		}

		public static void Load()
		{
			if (PlayerData.saveFile == null)
			{
				PlayerData.saveFile = SaveFile.CreateInPersistantData(PlayerData.fileName);
			}
			if (PlayerData.saveFile.Exists)
			{
				PlayerData.saveFile.Load();
			}
			else
			{
				// A new install gets sound, music and vibration on; these setters use File, which
				// already returns saveFile here, so Load does not recurse.
				PlayerData.SoundOn = true;
				PlayerData.MusicOn = true;
				PlayerData.VibrationOn = true;
			}
			// Counts every Load, so FirsSession turns false after a second Load, such as the one
			// Reset makes.
			PlayerData.firstSession++;
		}

		public static void Save()
		{
			// saveFile is null until Load or File has run, so calling this first throws.
			PlayerData.saveFile.Save();
		}

		public static void Reset()
		{
			// The file is deleted and Load runs again, which writes the defaults if the file is
			// gone.
			PlayerData.saveFile.Delete();
			PlayerData.Load();
		}

		public static string Dump()
		{
			return PlayerData.saveFile.Dump();
		}

		public static bool SoundOn
		{
			get
			{
				return PlayerData.File.GetBool("Settings", "SoundOn", false);
			}
			set
			{
				PlayerData.File.SetBool("Settings", "SoundOn", value, true, 3);
			}
		}

		public static bool MusicOn
		{
			get
			{
				return PlayerData.File.GetBool("Settings", "MusicOn", false);
			}
			set
			{
				PlayerData.File.SetBool("Settings", "MusicOn", value, true, 3);
			}
		}

		public static bool VibrationOn
		{
			get
			{
				return PlayerData.File.GetBool("Settings", "VibrationOn", false);
			}
			set
			{
				PlayerData.File.SetBool("Settings", "VibrationOn", value, true, 3);
			}
		}

		public static bool AdsRemoved
		{
			get
			{
				return PlayerData.File.GetBool("Settings", "AdsRemoved", false);
			}
			set
			{
				PlayerData.File.SetBool("Settings", "AdsRemoved", value, true, 3);
			}
		}

		public static bool FirsSession
		{
			get
			{
				// True only after exactly one Load in this run.
				return PlayerData.firstSession == 1;
			}
		}

		public static bool ShowRateUs
		{
			get
			{
				return PlayerData.File.GetBool("Rating", "ShowRateUs", false);
			}
			set
			{
				PlayerData.File.SetBool("Rating", "ShowRateUs", value, true, 3);
			}
		}

		private const string fileName = "player_data";

		private static SaveFile saveFile;

		private static int firstSession;
	}
}
