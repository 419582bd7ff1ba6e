using System;
using System.Collections.Generic;
using System.IO;
using Pelnelin.ZenreLin.DataStructures;
using UnityEngine;

namespace ZenreLin
{
    namespace DataManagement
    {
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

            public static SaveFile Empty(string fileName, int backupNumber)
            {
                var gs = new SaveFile();
                gs.fileName = fileName;
                // The tables must exist before Save, because JsonUtility serializes them and the
                // setters index into them.
                gs.ResetData();
                gs.backupNumber = backupNumber;
                // The first file is written at once, so a new slot is on disk from the moment it
                // is created.
                gs.Save();
                return gs;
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
                return SaveFolderPath + "/" + fileName;
            }

            public static SaveFile Load(string fileName, int backupNumber)
            {
                if (Directory.Exists(SaveFolderPath) &&
                    Directory.Exists(SaveFolderPath + "/" + fileName))
                {
                    //Load the last save in the file
                    var filesInfo = new DirectoryInfo(SaveFolderPath + "/" + fileName).GetFiles("*.*");

	                // This throws if the slot folder exists but contains no files, because
	                // filesInfo[0] is read unconditionally.
	                FileInfo selectedFileInfo = filesInfo[0];
	                if (backupNumber <= 1)
	                {
		                // Sorts newest first by creation time. Both branches choose the newest
		                // file; only this one reorders the array.
		                Array.Sort(filesInfo, (f, f1) => f1.CreationTime.CompareTo(f.CreationTime));
		                selectedFileInfo = filesInfo[0];
	                }
	                else
	                {
		                DateTime date = DateTime.MinValue;
		                for (int i = 0; i < filesInfo.Length; i++)
		                {
			                var creationTime = filesInfo[i].CreationTime;
			                // The strict comparison keeps the earliest-listed file among those
			                // with equal creation times.
			                if (creationTime <= date) continue;
			                date = creationTime;
			                selectedFileInfo = filesInfo[i];
		                }
	                }
                        
                    // The file is chosen by creation time, not by the number in its name. Content
                    // that is not valid SaveFile JSON fails here.
                    return JsonUtility.FromJson<SaveFile>(
                        File.ReadAllText(SaveFolderPath + "/" + fileName + "/" + selectedFileInfo.Name));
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

            public void Save()
            {
                if (!Directory.Exists(SaveFolderPath))
                    Directory.CreateDirectory(SaveFolderPath);

                if (!Directory.Exists(SaveFolderPath + "/" + fileName))
                    Directory.CreateDirectory(SaveFolderPath + "/" + fileName);

	            // The counter is incremented before writing, and the name uses fileIdx + 1. For
	            // example, starting from fileIdx 0, the first write is "2.save". A loaded save
	            // keeps its serialized fileIdx, so numbering continues from that value.
	            ++fileIdx;
                File.WriteAllText(SaveFolderPath + "/" + fileName + "/" + (fileIdx + 1) + ".save", Dump());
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

            
            public int GetInt(string key, int val)
            {
                return Get(stringIntSerializedDic.dictionary, key, val);
            }

            public bool GetBool(string key, bool val)
            {
                return Get(stringBoolSerializedDic.dictionary, key, val);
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
