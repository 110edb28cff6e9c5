// Stand-in for UnityEngine.PlayerPrefs: saved to a text file (env PLAYERPREFS_FILE, default playerprefs.txt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, object> values;

		/// <summary>Switches to another file and reloads from it.</summary>
		public static void UseFile(string file)
		{
			path = file;
			values = null;
		}

		// Each line: "i" (int) or "s" (string), then the key and the value, escaped, separated by spaces.
		static Dictionary<string, object> All()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split(' ')).Where(p => p.Length == 3))
				{
					string v = Uri.UnescapeDataString(p[2]);
					values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : v;
				}
			return values;
		}

		static void Set(string key, object value)
		{
			All()[key] = value;
			Save();
		}

		public static void Save() => File.WriteAllLines(path, All().Select(kv =>
			(kv.Value is int ? "i " : "s ") + Uri.EscapeDataString(kv.Key) + " " + Uri.EscapeDataString(kv.Value.ToString())));

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => All().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => All().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}
}
