using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's texts, from Resources/Texts/&lt;Lang&gt;.txt (one key=text a line), English where the
/// language has no file.
/// </summary>
public class TextManager {
	private static Dictionary<string, string> texts;
	private static string textsLang;

	/// <summary>
	/// The two-letter language of the system: "en", "ja"...
	/// </summary>
	public static string Lang {
		get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }
	}

	public static string Get(string key) {
		if (texts == null || textsLang != Lang) {
			textsLang = Lang;
			texts = new Dictionary<string, string>();
			TextAsset res = (TextAsset)Resources.Load("Texts/" + Lang, typeof(TextAsset));
			if (res == null) res = (TextAsset)Resources.Load("Texts/en", typeof(TextAsset));
			if (res != null) {
				foreach (string line in res.text.Split('\n')) {
					int i = line.IndexOf('=');
					if (i > 0) texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r');
				}
			}
		}
		string v;
		return texts.TryGetValue(key, out v) ? v : key;
	}
}
