// Stand-in for Unity's Input and PlayerPrefs: keys, the two axes and touches are set by the host;
// PlayerPrefs live in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { Space, LeftAlt, Escape }

	public enum TouchPhase { Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
		static List<Touch> touchList = new List<Touch>();
		static float horizontal, vertical;

		public static bool GetKey(KeyCode key) { return GetKey(key.ToString().ToLower()); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key.ToString().ToLower()); }
		/// <summary>
		/// An unknown axis gives 0 here, where Unity throws; the value also jumps straight to what
		/// was set, without Unity's keyboard smoothing.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static void SetKey(string name, bool down)
		{
			if (down && held.Add(name)) pressed.Add(name);
			if (!down) held.Remove(name);
		}

		public static void SetAxes(float h, float v) { horizontal = h; vertical = v; }

		// A touch stays where it is put until it has ended.
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			touchList.RemoveAll(t => t.position.x == position.x && t.position.y == position.y);
			touchList.Add(new Touch { position = position, phase = phase });
		}

		internal static void EndFrame()
		{
			pressed.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
		}

		internal static void Clear()
		{
			held.Clear();
			pressed.Clear();
			touchList.Clear();
			horizontal = vertical = 0;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				values = new Dictionary<string, string>();
				loadedFrom = FilePath;
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
						values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
				return values;
			}
		}

		/// <summary>
		/// A key holding a non-number string throws here; Unity returns the default when a key
		/// holds another type.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); Save(); }

		/// <summary>
		/// Only this call writes the file; Unity also writes PlayerPrefs on quit.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
