using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts of Resources/loc.txt: a tab-separated table whose first row names the languages; a key
/// with no text in the current language gives the key itself.
/// </summary>
public class LocDB {
	private static LocDB instance = new LocDB();

	public string curLangID = "EN";
	private List<string> languages;
	private Dictionary<string, string[]> texts = new Dictionary<string, string[]>();

	private LocDB () {
		string[] lines = Resources.Load<TextAsset>("loc").text.Replace("\r", "").Split('\n');
		languages = new List<string>(lines[0].Split('\t'));
		foreach (string line in lines) {
			string[] cells = line.Split('\t');
			texts[cells[0]] = cells;
		}
	}

	public static LocDB Instance () {
		return instance;
	}

	public static string Get (string key) {
		string[] cells;
		int column = instance.languages.IndexOf(instance.curLangID);
		if (column > 0 && instance.texts.TryGetValue(key, out cells) && column < cells.Length && cells[column] != "") {
			return cells[column];
		}
		return key;
	}
}
