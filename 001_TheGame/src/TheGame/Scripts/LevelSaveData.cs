/*
 * Static access to a single save file for level progress: the money balance, a tutorial flag and a
 * map of unlock events kept as JSON strings. The File getter creates the file with the PlayerPrefs
 * save method and processes it on first access, and every other member reads or writes through
 * that one instance. Save, Reset and Dump pass straight through to it.
 */
using System.Collections.Generic;
using ZenreLin.DataManagement;
using TheGame.Scripts.Save;

namespace TheGame.Scripts
{
    public static class LevelSaveData
    {
        private const string fileName = "level_data";

        private static SaveFile saveFile;

        private const int BackupNumber = 2;
        
        public static SaveFile File
        {
            get
            {
                // Created and processed on the first access only; later accesses reuse the same
                // instance.
                if ( saveFile == null )
                {
                    saveFile = new SaveFile(
                        fileName,
                        true,
                        true,
                        SaveMethod.PlayerPrefs
                    );
                    // Process runs before the file is returned, so even the first read goes
                    // through a processed file.
                    saveFile.Process();
                }

                return saveFile;
            }
        }

        public static void Save()
        {
            File.Save();
        }

        public static void Reset()
        {
            File.Reset();
        }

        public static string Dump()
        {
            return File.Dump();
        }

        /// <summary>
        /// No bounds are checked here; the upgrade purchase in UpgradeSystem compares the balance
        /// with the price before subtracting.
        /// </summary>
        public static int Money
        {
            get
            {
                return File.GetInt( "moneyz1" );
            }
            set
            {
                // The new balance is set under the same key the getter reads.
                File.SetInt( "moneyz1", value );
            }
        }
        
        public static bool ShowTutorial
        {
            get
            {
                // A missing key reads as 1, so a fresh save shows the tutorial; any stored value
                // above 0 counts as true.
                return File.GetInt( "ShowTutorial", 1 ) > 0;
            }
            set
            {
                File.SetInt( "ShowTutorial", value ? 1 : 0 );
            }
        }
        

        public static Dictionary<string, string> UnlockEvents
        {
            get
            {
                // Falls back to a new empty map when the key is missing; SaveUnlockEvent writes
                // its changed map back under the same key.
                return File.GetAny<Dictionary<string, string>>( "UnlockEvents", new Dictionary<string, string>() );
            }
        }
        
        public static void SaveUnlockEvent( UnlockedEvent unlockedEvent )
        {
            // An event whose key is already stored is ignored, so the first saved version of a key
            // is kept.
            if ( !UnlockEvents.ContainsKey( unlockedEvent.Key ) )
            {
                var events = UnlockEvents;
                events.Add( unlockedEvent.Key, unlockedEvent.ToJson() );
                File.Write<Dictionary<string, string>>( "UnlockEvents", events );
            }
        }

        public static List<UnlockedEvent> GetUnlockedEvents()
        {
            var unlockEvents = UnlockEvents;
            var unlockedEvents = new List<UnlockedEvent>();
            
            if ( unlockEvents.Count > 0 )
            {
                foreach ( var unlockEvent in unlockEvents )
                {
                    // An entry whose JSON does not parse is skipped, and the remaining events are
                    // still returned.
                    var isDeserializationSafe = UnlockedEvent.TryFromJson( unlockEvent.Value, out var @event );

                    if ( isDeserializationSafe )
                    {
                        unlockedEvents.Add( @event );
                    }
                }
            }

            return unlockedEvents;
        }
    }
}
