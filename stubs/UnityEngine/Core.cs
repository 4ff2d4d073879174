// Stand-in for the Unity engine's services (not the engine itself): Time, Input, PlayerPrefs (kept in
// a file under persistentDataPath), Debug, Application, Resources and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad;
	}

	public enum KeyCode { Escape, N, P, R }

	// The host presses and releases keys between frames; Down and Up hold for the next frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Clear() { held.Clear(); EndFrame(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string file;

		static Dictionary<string, string> Prefs
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (file != path)
				{
					file = path;
					prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(kv => kv[0], kv => kv[1]) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static string GetString(string key, string defaultValue) { return Prefs.TryGetValue(key, out string v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return Prefs.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			// Each call rewrites the whole file at once in this stub, whereas Unity writes
			// PlayerPrefs to disk only on PlayerPrefs.Save or when the application quits.
			File.WriteAllLines(file, prefs.Select(kv => kv.Key + "\t" + kv.Value));
		}

		internal static void Reload() { file = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, OSXPlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer in this stub, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// Set by the host; saves go here.
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BicycleRace");
	}

	// Assets are made by the host's makers the first time they are loaded; they are not in any scene.
	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> makers = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, Func<Object> make) { makers[path] = make; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!assets.ContainsKey(path) && makers.TryGetValue(path, out Func<Object> make))
			{
				Engine.buildingAsset = true;
				try { assets[path] = make(); }
				finally { Engine.buildingAsset = false; }
			}
			return assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}
}
