// Stand-in for the SmartLocalization plug-in: reads the game's English language file (a .resx) once and hands out its texts by key (not the real SDK).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
				}
				return instance;
			}
		}

		LanguageManager()
		{
			XDocument file = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Localization", "Language.en.resx"));
			foreach (XElement data in file.Root.Elements("data"))
			{
				texts[(string)data.Attribute("name")] = (string)data.Element("value");
			}
		}

		/// <summary>
		/// A key that is not in the language file logs a warning and gives null.
		/// </summary>
		public string GetTextValue(string key)
		{
			string text;
			if (key != null && texts.TryGetValue(key, out text))
			{
				return text;
			}
			UnityEngine.Debug.LogWarning("LanguageManager: no text for key \"" + key + "\"");
			return null;
		}
	}
}
