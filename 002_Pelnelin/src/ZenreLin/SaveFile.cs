using System;
using System.Collections.Generic;
using System.IO;
using Pelnelin.ZenreLin.DataStructures;
using UnityEngine;

namespace ZenreLin
{
    namespace DataManagement
    {
        /// <summary>Where a SaveFile keeps its slot.</summary>
        public enum SaveMethod
        {
            File,
            PlayerPrefs,
        }

        /// <summary>
        /// One save slot of typed key-value tables. JsonUtility writes the whole object as JSON,
        /// and each Save adds a numbered file to the slot's folder.
        /// </summary>
        [Serializable]
        public class SaveFile
        {
            /// <summary>
            /// Saves sit next to the data folder: "Assets" in the data path is replaced by "saves",
            /// and the result is passed through AddPelnelinToPath.
            /// </summary>
            public static readonly string SaveFolderPath =
                Application.dataPath.Replace("Assets", "saves").AddPelnelinToPath();


            public StringStringSerializedDic stringStringSerializedDic;
            public StringIntSerializedDic stringIntSerializedDic;
            public StringFloatSerializedDic stringFloatSerializedDic;
            public StringBoolSerializedDic stringBoolSerializedDic;
            public StringLongSerializedDic stringLongSerializedDic;
            public StringStringListSerializedDic stringStringListSerializedDic;
            public StringIntListSerializedDic stringIntListSerializedDic;
            public StringFloatListSerializedDic stringFloatListSerializedDic;
            public StringLongListSerializedDic stringLongListSerializedDic;
            public StringBoolListSerializedDic stringBoolListSerializedDic;
            public StringToStringStringSerializedDic stringToStringStringSerializedDic;
            public StringToStringIntSerializedDic stringToStringIntSerializedDic;
            public StringToStringFloatSerializedDic stringToStringFloatSerializedDic;
            public StringToStringBoolSerializedDic stringToStringBoolSerializedDic;

            public int fileIdx;
            public string fileName;

            /// <summary>
            /// This field is not serialized, so a save read back from JSON has backupNumber 0.
            /// </summary>
            [NonSerialized] public int backupNumber;

            /// <summary>
            /// Where the slot folders are: SaveFolderPath unless the file was made for the
            /// persistent data folder.
            /// </summary>
            [NonSerialized] private string rootPath;

            /// <summary>How the slot is kept, and whether Process reads it and Save writes it.</summary>
            [NonSerialized] private SaveMethod saveMethod;
            [NonSerialized] private bool loadStored, saveStored;

            public SaveFile()
            {
            }

            /// <summary>
            /// A slot kept the given way: in files under SaveFolderPath, or as one PlayerPrefs
            /// value named fileName. Process reads what is stored when loadStored is set; Save
            /// writes when saveStored is set.
            /// </summary>
            public SaveFile(string fileName, bool loadStored, bool saveStored, SaveMethod saveMethod)
            {
                this.fileName = fileName;
                this.loadStored = loadStored;
                this.saveStored = saveStored;
                this.saveMethod = saveMethod;
                ResetData();
            }

            /// <summary>Reads what is stored of the slot, if anything is and the slot is meant to.</summary>
            public void Process()
            {
                if (loadStored && Exists)
                    Load();
            }

            public static SaveFile Empty(string fileName, int backupNumber)
            {
                var saveFile = new SaveFile();
                saveFile.fileName = fileName;
                // The tables must exist before Save, because JsonUtility serializes them and the
                // setters index into them.
                saveFile.ResetData();
                saveFile.backupNumber = backupNumber;
                // The first file is written at once, so a new slot is on disk from the moment it
                // is created.
                saveFile.Save();
                return saveFile;
            }

            private void ResetData()
            {
                stringStringSerializedDic = new StringStringSerializedDic();
                stringFloatSerializedDic = new StringFloatSerializedDic();
                stringBoolSerializedDic = new StringBoolSerializedDic();
                stringIntSerializedDic = new StringIntSerializedDic();
                stringLongSerializedDic = new StringLongSerializedDic();

                stringStringListSerializedDic = new StringStringListSerializedDic();
                stringIntListSerializedDic = new StringIntListSerializedDic();
                stringFloatListSerializedDic = new StringFloatListSerializedDic();
                stringLongListSerializedDic = new StringLongListSerializedDic();
                stringBoolListSerializedDic = new StringBoolListSerializedDic();

                stringToStringStringSerializedDic = new StringToStringStringSerializedDic();
                stringToStringIntSerializedDic = new StringToStringIntSerializedDic();
                stringToStringFloatSerializedDic = new StringToStringFloatSerializedDic();
                stringToStringBoolSerializedDic = new StringToStringBoolSerializedDic();
            }


            public string DirectoryPath()
            {
                return (rootPath ?? SaveFolderPath) + "/" + fileName;
            }

            public static SaveFile Load(string fileName, int backupNumber)
            {
                if (Directory.Exists(SaveFolderPath) &&
                    Directory.Exists(SaveFolderPath + "/" + fileName))
                {
                    //Load the last save in the file
                    return JsonUtility.FromJson<SaveFile>(File.ReadAllText(SelectSave(SaveFolderPath + "/" + fileName, backupNumber)));
                }

                // Reached when the saves folder or the slot folder is absent. A new empty save is
                // built and written.
                Directory.CreateDirectory(SaveFolderPath);
                var ret = Empty(fileName, backupNumber);
                ret.fileName = fileName;
                ret.backupNumber = backupNumber;
                ret.fileIdx = 0;
                return ret;
            }

            /// <summary>
            /// The path of the save to read in a slot folder: the newest for backupNumber 1 or
            /// less, else the backupNumber-th newest (the oldest when there are fewer).
            /// </summary>
            private static string SelectSave(string folder, int backupNumber)
            {
                    var filesInfo = new DirectoryInfo(folder).GetFiles("*.*");

	                // This throws if the slot folder exists but contains no files, because
	                // filesInfo[0] is read unconditionally.
	                FileInfo selectedFileInfo = filesInfo[0];
	                // Sorts newest first by creation time, then by the number in the name for
	                // saves made within the same clock tick.
	                Array.Sort(filesInfo, (f, f1) => f1.CreationTime != f.CreationTime
		                ? f1.CreationTime.CompareTo(f.CreationTime)
		                : SaveNumber(f1).CompareTo(SaveNumber(f)));
	                if (backupNumber <= 1)
	                {
		                selectedFileInfo = filesInfo[0];
	                }
	                else
	                {
		                selectedFileInfo = filesInfo[Mathf.Min(backupNumber, filesInfo.Length) - 1];
	                }
                        
                    // The file is chosen by creation time. Content that is not valid SaveFile
                    // JSON fails when it is read.
                    return folder + "/" + selectedFileInfo.Name;
            }

            private static int SaveNumber(FileInfo file) =>
                int.TryParse(Path.GetFileNameWithoutExtension(file.Name), out var n) ? n : 0;

            /// <summary>A save slot in the player's persistent data folder, not yet read or written.</summary>
            public static SaveFile CreateInPersistantData(string fileName)
            {
                var saveFile = new SaveFile { fileName = fileName, rootPath = Application.persistentDataPath.AddPelnelinToPath() };
                saveFile.ResetData();
                return saveFile;
            }

            public bool Exists => saveMethod == SaveMethod.PlayerPrefs
                ? PlayerPrefs.HasKey(fileName)
                : Directory.Exists(DirectoryPath()) && Directory.GetFiles(DirectoryPath()).Length > 0;

            /// <summary>Reads the slot's newest save into this file (its backupNumber-th newest, if set).</summary>
            public void Load()
            {
                var folder = rootPath;
                JsonUtility.FromJsonOverwrite(saveMethod == SaveMethod.PlayerPrefs
                    ? PlayerPrefs.GetString(fileName)
                    : File.ReadAllText(SelectSave(DirectoryPath(), backupNumber)), this);
                rootPath = folder;
            }

            /// <summary>Removes the slot's saves from disk and empties the tables.</summary>
            public void Delete()
            {
                if (saveMethod == SaveMethod.PlayerPrefs) PlayerPrefs.DeleteKey(fileName);
                else if (Directory.Exists(DirectoryPath())) Directory.Delete(DirectoryPath(), true);
                fileIdx = 0;
                ResetData();
            }

            public void Save()
            {
                if (saveMethod == SaveMethod.PlayerPrefs)
                {
                    if (!saveStored) return;
                    PlayerPrefs.SetString(fileName, Dump());
                    PlayerPrefs.Save();
                    return;
                }

                if (!Directory.Exists(DirectoryPath()))
                    Directory.CreateDirectory(DirectoryPath());

	            // The counter is incremented before writing, and the name uses it. For example,
	            // starting from fileIdx 0, the first write is "1.save". A loaded save keeps its
	            // serialized fileIdx, so numbering continues from that value.
	            ++fileIdx;
                File.WriteAllText(DirectoryPath() + "/" + fileIdx + ".save", Dump());
            }

            /// <summary>Deletes the slot's older saves so that only the newest savesKept remain.</summary>
            private void KeepNewest(int savesKept)
            {
                foreach (var file in new DirectoryInfo(DirectoryPath()).GetFiles("*.save"))
                    if (SaveNumber(file) <= fileIdx - savesKept)
                        file.Delete();
            }

            public string Dump()
            {
                return JsonUtility.ToJson(this);
            }
            
            public void Reset()
            {
                ResetData();
            }

            
            /// <summary>
            /// A missing key returns the caller's default and adds nothing to the table.
            /// </summary>
            private static V Get<V>(IDictionary<string, V> dic, string key, V def) where V : struct
            {
                if (dic.TryGetValue(key, out V val))
                    return val;
                return def;
            }

            /// <summary>
            /// A missing key returns a new empty collection. It is not added to the table, so
            /// changes made to it are not kept.
            /// </summary>
            private static V Get<V>(IDictionary<string, V> dic, string key) where V : class, new()
            {
                if (dic.TryGetValue(key, out V val))
                    return val;
                return new V();
            }
            
            public void SetInt(string key, int val)
            {
                // Replaces any earlier value for the key. The change reaches disk only at the next
                // Save.
                stringIntSerializedDic.dictionary[key] = val;
            }

            public void SetBool(string key, bool val)
            {
                stringBoolSerializedDic.dictionary[key] = val;
            }

            public void SetLong(string key, long val)
            {
                stringLongSerializedDic.dictionary[key] = val;
            }

            public void SetString(string key, string val)
            {
                stringStringSerializedDic.dictionary[key] = val;
            }

            public void SetFloat(string key, float val)
            {
                stringFloatSerializedDic.dictionary[key] = val;
            }

            
            public int GetInt(string key, int val = 0)
            {
                return Get(stringIntSerializedDic.dictionary, key, val);
            }

            public bool GetBool(string key, bool val)
            {
                return Get(stringBoolSerializedDic.dictionary, key, val);
            }

            /// <summary>A value in a named group; a missing group or key gives the default.</summary>
            public bool GetBool(string group, string key, bool val)
            {
                return Get(DicStringBool(group), key, val);
            }

            /// <summary>
            /// Sets a value in a named group. With save the file is written at once, and only the
            /// newest savesKept saves of the slot stay on disk.
            /// </summary>
            public void SetBool(string group, string key, bool val, bool save, int savesKept)
            {
                var values = stringToStringBoolSerializedDic.dictionary;
                if (!values.ContainsKey(group))
                    values[group] = new Dictionary<string, bool>();
                values[group][key] = val;
                if (!save) return;
                Save();
                KeepNewest(savesKept);
            }

            public long GetLong(string key, long val)
            {
                return Get(stringLongSerializedDic.dictionary, key, val);
            }

            public float GetFloat(string key, float val)
            {
                return Get(stringFloatSerializedDic.dictionary, key, val);
            }

            public string GetString(string key, string val)
            {
                if (stringStringSerializedDic.dictionary.TryGetValue(key, out string ret))
                    return ret;
                return val;
            }
            
            /// <summary>A value of any type kept under the key as Json (dictionaries too), or def when there is none.</summary>
            public T GetAny<T>(string key, T def)
            {
                return stringStringSerializedDic.dictionary.TryGetValue(key, out var json) ? Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json) : def;
            }

            public void Write<T>(string key, T value)
            {
                stringStringSerializedDic.dictionary[key] = Newtonsoft.Json.JsonConvert.SerializeObject(value);
            }

            public List<string> GetStringList(string key)
            {
                return Get(stringStringListSerializedDic.dictionary, key);
            }

            public List<int> GetIntList(string key)
            {
                return Get(stringIntListSerializedDic.dictionary, key);
            }

            public List<float> GetFloatList(string key)
            {
                return Get(stringFloatListSerializedDic.dictionary, key);
            }

            public List<long> GetLongList(string key)
            {
                return Get(stringLongListSerializedDic.dictionary, key);
            }
            
            public List<bool> GetBoolList(string key)
            {
                return Get(stringBoolListSerializedDic.dictionary, key);
            }
            
            public Dictionary<string, string> DicStringString(string key)
            {
                return Get(stringToStringStringSerializedDic.dictionary, key);
            }

            public Dictionary<string, int> DicStringInt(string key)
            {
                return Get(stringToStringIntSerializedDic.dictionary, key);
            }
            
            public Dictionary<string, float> DicStringFloat(string key)
            {
                return Get(stringToStringFloatSerializedDic.dictionary, key);
            }
            
            public Dictionary<string, bool> DicStringBool(string key)
            {
                return Get(stringToStringBoolSerializedDic.dictionary, key);
            }
        }
    }
}
