/*
 * Keeps typed key-value settings in an in-memory SerializableDictionary of strings and stores them
 * as an encrypted XML file under Application.persistentDataPath. Each value sits under its key,
 * next to a companion entry key+"_type" that names its type ("int", "long", "string", "int[]" or
 * "string[]"). A getter returns the stored value only when that tag matches; otherwise it returns
 * the given default or an empty array. Every setter rewrites the whole file through
 * WriteSaveDataDefault, which then calls ParseDataManager.instance.uploadSaveFile. LoadSaveData
 * replaces the dictionary, so saved values are visible only after a load.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;

namespace InfiniteRunner.Game
{
    public class UserSaveData
	{
		/// <summary>
		/// Joins array elements into one stored string, so {4, 7, 9} is stored as "4,7,9".
		/// </summary>
		private const string SEPERATOR = ",";
		/// <summary>
		/// Holds both the value entries and their "_type" entries. It starts empty, so before a
		/// load every getter returns its default.
		/// </summary>
		private SerializableDictionary<string, string> dictionary = new SerializableDictionary<string, string>();
		
		public UserSaveData()
		{
		}
		
		public void LoadSaveDataDefault ()
		{
			LoadSaveData ("userdata.dat");
		}
		
		public void LoadSaveData (String fileName)
		{
			// fileName is relative to persistentDataPath. When the file is missing, the dictionary
			// is emptied rather than keeping the entries it held before.
			if (File.Exists (Application.persistentDataPath + Path.DirectorySeparatorChar + fileName)) {
			 using(StreamReader reader = new StreamReader(Application.persistentDataPath + Path.DirectorySeparatorChar + fileName))
				
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Fragment conformance lets the reader take the decrypted text without demanding a
                // complete single-root document. WriteSaveData produces an XML declaration with an
                // "items" root.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                string fileString = reader.ReadToEnd();

                 // The file holds ciphertext, so it is decrypted to XML text before parsing.
                 // WriteSaveData must encrypt with the same key, or this load cannot read the
                 // file.
                 fileString = StringCipher.Decrypt(fileString, "SAVE_DATA_KEY_PLACEHOLDER");
                TextReader tr = new StringReader(fileString);
                using (XmlReader xReader = XmlReader.Create(tr, settings))
                {
					// A fresh dictionary replaces the old one, so entries that are not in the file
					// are dropped.
					dictionary = new SerializableDictionary<string, string> ();
                    
                    dictionary.ReadXml(xReader);
                }
            }
			} else {
				dictionary = new SerializableDictionary<string, string> ();
			}
		}
		
		public void WriteSaveDataDefault()
		{
			// Each setter ends here, so every single Set call causes a full file rewrite followed
			// by an upload.
			WriteSaveData ("userdata.dat");
            ParseDataManager.instance.uploadSaveFile();
		}
		
        public void WriteSaveData (String fileName)
        {
			string fullPath = Application.persistentDataPath + Path.DirectorySeparatorChar + fileName;
            // StreamWriter(path) overwrites any existing file; the file always holds only the
            // latest full snapshot.
            using(StreamWriter writer = new StreamWriter(fullPath))
				
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                // This holds the string contents of our XML output
                StringBuilder builder = new StringBuilder();
                // The XML is built in memory first because the whole text must be encrypted as one
                // string before it is written.
                using (XmlWriter xWriter = XmlWriter.Create(builder, settings))
                {
                    // XML header first
                    xWriter.WriteStartDocument();
                    // The main root node
                    xWriter.WriteStartElement("items");
                    // Write into dictionary
                    dictionary.WriteXml(xWriter);
                    // Main root node end
                    xWriter.WriteEndElement();
                    // End 
                    xWriter.WriteEndDocument();
                }
                string txt = StringCipher.Encrypt(builder.ToString(), "SAVE_DATA_KEY_PLACEHOLDER");
                writer.Write(txt);
				
                // Make sure we flush
                writer.Flush();
				writer.Close();
            }
		}
		
		public long GetLong (string key)
		{
			return GetLong (key, 0);
		}
		
		/// <summary>
		/// All four checks must pass: the key exists, its "_type" entry is "long", and the text
		/// parses. For example, a key written by SetInt is tagged "int", so this returns
		/// defaultNum.
		/// </summary>
		public long GetLong(string key, long defaultNum)
		{
			string result = string.Empty;
			long value = 0;
			if (dictionary.ContainsKey(key) 
				&& dictionary.TryGetValue(key, out result) 
				&& dictionary[key+"_type"] == "long" 
				&& long.TryParse(result, out value))
			{				
				return value;
			}
			
			return defaultNum;	
		}
		
		public void SetLong(string key, long value)
		{
			// The first write of a key adds both the value and its type tag. If the key is already
			// tagged with another type, the value is left unchanged, but the file is still
			// rewritten below.
			if (!dictionary.ContainsKey(key+"_type"))
			{
				dictionary.Add(key, value.ToString());
				dictionary.Add(key+"_type", "long");
			}
			else if (dictionary[key+"_type"] == "long")
			{
				dictionary[key] = value.ToString();
			}
			WriteSaveDataDefault();
		}
		
		public int GetInt (string key)
		{
			return GetInt (key, 0);
		}

		/// <summary>
		/// Same rule as GetLong, but the tag must be "int". A value saved by SetLong reads back as
		/// defaultNum here.
		/// </summary>
		public int GetInt(string key, int defaultNum)
		{
			string result = string.Empty;
			int value = 0;
			if (dictionary.ContainsKey(key) 
				&& dictionary.TryGetValue(key, out result) 
				&& dictionary[key+"_type"] == "int" 
				&& int.TryParse(result, out value))
			{				
				return value;
			}
			
			return defaultNum;	
		}
		
		public void SetInt(string key, int value)
		{
			if (!dictionary.ContainsKey(key+"_type"))
			{
				dictionary.Add(key, value.ToString());
				dictionary.Add(key+"_type", "int");
			}
			else if (dictionary[key+"_type"] == "int")
			{
				dictionary[key] = value.ToString();
			}
			WriteSaveDataDefault();
		}
		
		public int[] GetIntArray(string key)
		{
			string result = string.Empty;
			if (dictionary.ContainsKey(key) 
				&& dictionary.TryGetValue(key, out result) 
				&& dictionary[key+"_type"] == "int[]")
			{
				int[] returnArray;
				// For example, "4,7,9" becomes {4, 7, 9}. A stored "" from an empty array splits
				// to nothing, giving a zero-length array.
				string[] tempNumStrings = result.Split(new String[] {SEPERATOR}, StringSplitOptions.RemoveEmptyEntries);
				returnArray = new int[tempNumStrings.Length];
				for (int i=0; i<tempNumStrings.Length; i++)
				{
					returnArray[i] = int.Parse(tempNumStrings[i]);
				}
				return returnArray;
			}
			
			return new int[0];	
		}
		
		public void SetIntArray(string key, int[] values)
		{
			// For example, {4, 7, 9} is joined to "4,7,9". An empty array is joined to "".
			string intString = String.Join(SEPERATOR, values.Select(x => x.ToString()).ToArray());
			if (!dictionary.ContainsKey(key+"_type"))
			{
				dictionary.Add(key, intString);
				dictionary.Add(key+"_type", "int[]");
			}
			else if (dictionary[key+"_type"] == "int[]")
			{
				dictionary[key] = intString;
			}
			WriteSaveDataDefault();
		}
		
		public string[] GetStringArray(string key)
		{
			string result = string.Empty;
			if (dictionary.ContainsKey(key) 
				&& dictionary.TryGetValue(key, out result) 
				&& dictionary[key+"_type"] == "string[]")
			{
				// Elements are split on SEPERATOR again. A stored "" from an empty array yields an
				// empty array.
				string[] tempNumStrings = result.Split(new String[] {SEPERATOR}, StringSplitOptions.RemoveEmptyEntries);
				return tempNumStrings;
			}
			
			return new string[0];
		}
		
		public void SetStringArray(string key, string[] values)
		{
			string stringString = String.Join(SEPERATOR, values);
			if (!dictionary.ContainsKey(key+"_type"))
			{
				dictionary.Add(key, stringString);
				dictionary.Add(key+"_type", "string[]");
			}
			else if (dictionary[key+"_type"] == "string[]")
			{
				dictionary[key] = stringString;
			}
			WriteSaveDataDefault();	
		}
		
		public string GetString(string key)
		{
			return GetString(key, string.Empty);
		}
		
		public string GetString(string key, string defaultString)
		{
			string result = string.Empty;
			// Only an entry tagged "string" is returned. A key saved with SetInt makes this return
			// defaultString.
			if (dictionary.ContainsKey(key) && dictionary.TryGetValue(key, out result) && dictionary[key+"_type"] == "string")
			{				
				return result;
			}
			
			return defaultString;		
		}
		
		public void SetString(string key, string value)
		{
			if (!dictionary.ContainsKey(key+"_type"))
			{
				dictionary.Add(key, value);
				dictionary.Add(key+"_type", "string");
			}
			else if (dictionary[key+"_type"] == "string")
			{
				dictionary[key] = value;
			}
			WriteSaveDataDefault();
		}
	}
}
