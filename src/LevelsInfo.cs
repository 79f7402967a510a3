using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace MLB.IO.Manager {
	/// <summary>
	/// The levels listed in a Resources XML file, one LevelInfo per level element.
	/// </summary>
	public class LevelsInfo {
		public List<LevelInfo> levels = new List<LevelInfo>();

		public LevelsInfo (string path) {
			TextAsset xml = Resources.Load(path) as TextAsset;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml.text);
			foreach (XmlElement level in doc.GetElementsByTagName("level")) {
				levels.Add(new LevelInfo());
			}
		}
	}

	public class LevelInfo {
	}
}
