// Plain stand-in for the Unity engine: PlayerPrefs kept in a text file, so that scores and settings
// survive between runs. The file's path is the UNITY_PLAYERPREFS environment variable, or
// "playerprefs.prefs" in the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;
		private static string loadedPath;

		public static string Path
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.prefs"; }
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				// Changing UNITY_PLAYERPREFS switches to another file on the next access; this
				// stub also lacks Unity's DeleteKey and public Save.
				if (values == null || loadedPath != Path)
				{
					loadedPath = Path;
					values = new Dictionary<string, object>();
					if (File.Exists(loadedPath))
						foreach (string line in File.ReadAllLines(loadedPath))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3) continue;
							string key = Unescape(parts[1]);
							if (parts[0] == "i") values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
							else if (parts[0] == "f") values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
							else values[key] = Unescape(parts[2]);
						}
				}
				return values;
			}
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		private static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		private static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is string s ? Escape(s) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Escape(pair.Key) + "\t" + value);
			}
			File.WriteAllLines(loadedPath, lines);
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		private static void Set(string key, object value)
		{
			Values[key] = value ?? "";
			// Every set writes the whole file straight away, unlike Unity, which keeps changes in
			// memory until PlayerPrefs.Save or application quit.
			Save();
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		/// <summary>Every stored key and value, for the host to print.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return Values; } }
	}
}
