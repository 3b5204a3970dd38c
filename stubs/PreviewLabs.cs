// Stand-in for PreviewLabs.PlayerPrefs, the save-game store: ints, strings and lists of ints,
// floats, bools and strings, kept in memory and written by Flush to
// persistentDataPath/PlayerPrefs.txt (a JSON object, one entry per key), which is read back on
// first use.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static readonly JsonSerializerOptions format = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static Dictionary<string, JsonElement> entries;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, JsonElement> Entries
		{
			get
			{
				if (entries == null)
					entries = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				return entries;
			}
		}

		internal static void Reset() { entries = null; }

		static void Set<T>(string key, T value) { Entries[key] = JsonSerializer.SerializeToElement(value, format); }

		static T Get<T>(string key, T missing)
		{
			JsonElement value;
			return Entries.TryGetValue(key, out value) ? value.Deserialize<T>(format) : missing;
		}

		public static bool HasKey(string key) { return Entries.ContainsKey(key); }
		public static void DeleteAll() { Entries.Clear(); }

		public static void Flush()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Entries, format));
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static string GetString(string key) { return Get(key, ""); }
		public static List<int> GetIntList(string key) { return Get(key, new List<int>()); }
		public static List<float> GetFloatList(string key) { return Get(key, new List<float>()); }
		public static List<bool> GetBoolList(string key) { return Get(key, new List<bool>()); }
		public static List<string> GetStringList(string key) { return Get(key, new List<string>()); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetIntList(string key, List<int> value) { Set(key, value); }
		public static void SetFloatList(string key, List<float> value) { Set(key, value); }
		public static void SetBoolList(string key, List<bool> value) { Set(key, value); }
		public static void SetStringList(string key, List<string> value) { Set(key, value); }
	}
}
