/*
 * Reads Languages/<UI language code>.txt once, on the first lookup, or en.txt when that file is
 * missing. Each line splits at its first '=', lines with no key before the '=' are skipped, and an
 * unknown key returns itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class Language
{
	private static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			string folder = Path.Combine(AppContext.BaseDirectory, "Languages");
			string file = Path.Combine(folder, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName + ".txt");
			foreach (string line in File.ReadAllLines(File.Exists(file) ? file : Path.Combine(folder, "en.txt")))
			{
				int i = line.IndexOf('=');
				if (i > 0)
					texts[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
