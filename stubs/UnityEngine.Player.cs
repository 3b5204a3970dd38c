// Stand-in for Unity's player services: Time (a simulated clock the frame loop advances by a fixed
// step), Debug (to the engine's output), Application, Screen (a 640 x 1136 phone) and PlayerPrefs
// (ints kept in persistentDataPath/UnityPlayerPrefs.txt, a file of its own).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { English }

	public static class Time
	{
		internal static double exact;
		static double realtime;

		public static float time { get { return (float)exact; } }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)realtime; } }
		public static float timeScale { get; set; } = 1;

		// Scaled time stands still while timeScale is 0; real time does not.
		internal static void Advance(float step)
		{
			realtime += step;
			deltaTime = step * timeScale;
			exact += deltaTime;
		}

		internal static void Reset()
		{
			exact = 0;
			realtime = 0;
			deltaTime = 0;
			timeScale = 1;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		// The scene is unloaded and set up again at the end of the frame.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		// There is no browser or store here: the address goes nowhere.
		public static void OpenURL(string url) { }
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints;

		static string FilePath { get { return Path.Combine(Engine.DataPath, "UnityPlayerPrefs.txt"); } }

		static Dictionary<string, int> Ints
		{
			get
			{
				if (ints == null)
				{
					ints = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.LastIndexOf('\t');
							if (tab > 0)
								ints[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
						}
				}
				return ints;
			}
		}

		internal static void Reset() { ints = null; }

		public static bool HasKey(string key) { return Ints.ContainsKey(key); }

		public static int GetInt(string key)
		{
			int value;
			return Ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { Ints[key] = value; }

		public static void DeleteKey(string key) { Ints.Remove(key); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Ints)
				lines.Add(pair.Key + "\t" + pair.Value);
			Directory.CreateDirectory(Engine.DataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
