// Stands in for NGUI's Localization: a key -> text table read from a text asset of "KEY = value"
// lines; an unknown key gives the key back.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	private static Dictionary<string, string> mTexts = new Dictionary<string, string>();

	public static void Load(TextAsset asset)
	{
		var texts = new Dictionary<string, string>();
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0)
				texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		mTexts = texts;
	}

	public static string Get(string key)
	{
		string value;
		return mTexts.TryGetValue(key, out value) ? value : key;
	}
}
