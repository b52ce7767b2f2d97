// Replacement for the SSW platform's SSWPrefs: strings kept in a file named after the game id, in the
// folder that SSWPREFS_DIR names (else the current folder), so saved progress outlives the program.
using System;
using System.Collections.Generic;
using System.IO;

public static class SSWPrefs
{
	static string path;
	static readonly Dictionary<string, string> values = new Dictionary<string, string>();

	public static void Init(string gameId)
	{
		string dir = Environment.GetEnvironmentVariable("SSWPREFS_DIR");
		path = Path.Combine(string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir, gameId + ".prefs");
		values.Clear();
		if (File.Exists(path)) {
			foreach (string line in File.ReadAllLines(path)) {
				int eq = line.IndexOf('=');
				if (eq > 0) {
					values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			}
		}
	}

	public static bool HasKey(string key)
	{
		return values.ContainsKey(key);
	}

	public static void SetString(string key, string value)
	{
		values[key] = value;
		var lines = new List<string>();
		foreach (KeyValuePair<string, string> v in values) {
			lines.Add(v.Key + "=" + v.Value);
		}
		File.WriteAllLines(path, lines);
	}

	public static string getString(string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : string.Empty;
	}
}
