// Stand-in for Unity's PlayerPrefs: kept in a JSON file between runs. The file is
// $UNITY_PLAYERPREFS, or PlayerPrefs.json in the user's local data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool dirty;

		/// <summary>
		/// Unity keeps these values per platform, in the registry on Windows or a plist on macOS.
		/// Here every run reads and writes this one file.
		/// </summary>
		static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.json");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush();
				return values;
			}
		}

		static string Get(string key, char type) => Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(1) : null;
		static void Set(string key, char type, string value) { Values[key] = type + value; dirty = true; }

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static void SetString(string key, string value) => Set(key, 's', value);
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { dirty |= Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); dirty = true; }
		public static void Save() { dirty = true; Flush(); }

		internal static void Flush()
		{
			if (!dirty || values == null) return;
			dirty = false;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}
}
