// Stand-in for Unity's static engine classes (Time, Random, Input, Screen, Application, PlayerPrefs, Debug,
// GUI) and their enums and structs: only the members that the scripts in src/ call, with the values
// that the host (EngineHost) sets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)EngineHost.dTime; } }
	}

	public static class Random
	{
		static System.Random C_Random = new System.Random();

		// max is excluded; min comes back when max <= min.
		public static int Range(int min, int max)
		{
			return max <= min ? min : C_Random.Next(min, max);
		}
	}

	public enum KeyCode
	{
		Escape,
		Home,
		Menu
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return EngineHost.C_KeysHeld.Contains(key);
		}
	}

	public enum ScreenOrientation
	{
		Portrait,
		AutoRotation
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		French,
		German,
		Italian,
		Japanese,
		Korean,
		Spanish,
		Unknown
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		public static string temporaryCachePath
		{
			get { return Directory.CreateDirectory(Path.Combine(EngineHost.strFolder, "cache")).FullName; }
		}

		// Destroys every object that DontDestroyOnLoad did not keep.
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			EngineHost.strLoadedLevel = name;
			foreach (GameObject go in EngineHost.C_Scene.ToArray())
			{
				if (!go.bKeep) Object.Destroy(go);
			}
		}
	}

	// Kept in a file in the host's folder: Save writes it, and the next start reads it.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> C_Values;

		static string strPath { get { return Path.Combine(EngineHost.strFolder, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values()
		{
			if (C_Values != null) return C_Values;
			C_Values = new Dictionary<string, int>();
			if (!File.Exists(strPath)) return C_Values;
			foreach (string strLine in File.ReadAllLines(strPath))
			{
				int iSplit = strLine.LastIndexOf('=');
				C_Values[strLine.Substring(0, iSplit)] = int.Parse(strLine.Substring(iSplit + 1));
			}
			return C_Values;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int iValue;
			return Values().TryGetValue(key, out iValue) ? iValue : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
		}

		public static void Save()
		{
			List<string> C_Lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values()) C_Lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(strPath, C_Lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			EngineHost.C_Log.Add(Convert.ToString(message));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return string.Format("({0}, {1}, {2}, {3})", x, y, width, height);
		}
	}

	// Draws nothing: each control writes its text to the log.
	public static class GUI
	{
		public static string TextField(Rect position, string text)
		{
			Debug.Log("GUI.TextField " + position + ": " + text);
			return text;
		}

		public static void Label(Rect position, string text)
		{
			Debug.Log("GUI.Label " + position + ": " + text);
		}
	}
}
