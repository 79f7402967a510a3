using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The game's texts by language, read from a Resources XML file.
/// </summary>
public static class Localization {
	static XmlDocument dictionary;
	static Dictionary<string, string> texts = new Dictionary<string, string>();

	public static void setDictionary (string path) {
		TextAsset xml = Resources.Load(path) as TextAsset;
		dictionary = new XmlDocument();
		dictionary.LoadXml(xml.text);
	}

	/// <summary>
	/// Picks the language named by the Resources text at path.
	/// </summary>
	public static void setLanguage (string path) {
		TextAsset language = Resources.Load(path) as TextAsset;
		string name = language.text.Trim();
		texts.Clear();
		foreach (XmlElement lang in dictionary.GetElementsByTagName("language")) {
			if (lang.GetAttribute("name") != name) continue;
			foreach (XmlElement text in lang.GetElementsByTagName("text")) {
				texts[text.GetAttribute("key")] = text.InnerText;
			}
		}
		Debug.Log("Language: " + name + ", " + texts.Count + " texts");
	}
}
