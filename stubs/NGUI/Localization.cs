// Stand-in for NGUI's Localization and UILocalize: a CSV of keys with one column per language, and labels that show the selected column.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
	static string[] mLanguages;
	static string mLanguage;
	static int mLanguageIndex = -1;

	public static string[] knownLanguages { get { return mLanguages; } }

	public static string language { set { mLanguage = value; Select(); } }

	public static bool LoadCSV(TextAsset asset) { return asset != null && Load(asset.text); }

	static bool Load(string text)
	{
		mDictionary.Clear();
		mLanguages = null;
		List<List<string>> rows = ReadCsv(text ?? "");
		if (rows.Count == 0 || rows[0].Count < 2) return false;
		mLanguages = new string[rows[0].Count - 1];
		for (int i = 0; i < mLanguages.Length; ++i) mLanguages[i] = rows[0][i + 1].Trim();
		for (int r = 1; r < rows.Count; ++r)
		{
			string key = rows[r][0].Trim();
			if (key.Length == 0) continue;
			string[] vals = new string[mLanguages.Length];
			for (int i = 0; i < vals.Length; ++i) vals[i] = i + 1 < rows[r].Count ? rows[r][i + 1].Replace("\\n", "\n") : "";
			mDictionary[key] = vals;
		}
		Select();
		return true;
	}

	static List<List<string>> ReadCsv(string s)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		s = s.TrimStart('\uFEFF');
		for (int i = 0; i < s.Length; ++i)
		{
			char c = s[i];
			if (quoted)
			{
				if (c != '"') cell.Append(c);
				else if (i + 1 < s.Length && s[i + 1] == '"') { cell.Append('"'); ++i; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(cell.ToString()); cell.Length = 0; }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < s.Length && s[i + 1] == '\n') ++i;
				row.Add(cell.ToString()); cell.Length = 0;
				rows.Add(row); row = new List<string>();
			}
			else cell.Append(c);
		}
		if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row); }
		return rows;
	}

	static void Select()
	{
		mLanguageIndex = -1;
		if (mLanguages == null) return;
		for (int i = 0; i < mLanguages.Length; ++i)
			if (mLanguages[i] == mLanguage) { mLanguageIndex = i; break; }
		foreach (UILocalize loc in UnityEngine.Object.FindObjectsOfType<UILocalize>()) loc.OnLocalize();
	}

	public static string Get(string key)
	{
		string[] vals;
		if (key != null && mDictionary.TryGetValue(key, out vals))
		{
			int i = mLanguageIndex < 0 ? 0 : mLanguageIndex;
			if (i < vals.Length) return vals[i];
		}
		return key;
	}

	internal static void HostReset()
	{
		mDictionary.Clear();
		mLanguages = null;
		mLanguage = null;
		mLanguageIndex = -1;
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;
	[NonSerialized] bool mStarted;

	/// <summary>
	/// Only a UILabel is set in this stub; NGUI's UILocalize also sets a UISprite's sprite name.
	/// </summary>
	public string value { set { UILabel lbl = GetComponent<UILabel>(); if (lbl != null) lbl.text = value; } }

	void OnEnable() { if (mStarted) OnLocalize(); }
	void Start() { mStarted = true; OnLocalize(); }

	internal void OnLocalize()
	{
		if (string.IsNullOrEmpty(key)) { UILabel lbl = GetComponent<UILabel>(); if (lbl != null) key = lbl.text; }
		// Until a CSV is loaded, this stub leaves the label as it is; NGUI's Localization loads
		// its default data on first use.
		if (Localization.knownLanguages != null && !string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}
}
