// Stand-in for the Unity engine's player loop: frames, messages, prefabs and scenes, destruction, invokes.
// The host and the tests drive it; the game's views register their builders in prefabs and scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public class Call { public MonoBehaviour target; public string method; public float left; }
		class Prefab : Object { public Func<GameObject> build; }

		public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Call> invokes = new List<Call>();
		static List<Object> doomed = new List<Object>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building;
		internal static string sceneToLoad;

		// Clears the world for a fresh start, with PlayerPrefs kept under the given folder.
		public static void Reset(string dataPath)
		{
			foreach (GameObject g in objects) Finish(g);
			objects.Clear();
			invokes.Clear();
			doomed.Clear();
			sceneToLoad = null;
			Time.timeScale = 1;
			Application.persistentDataPath = dataPath;
			Application.loadedLevelName = "";
			Application.quitRequested = false;
			Input.Clear();
			Physics.Clear();
		}

		// Runs one frame; true when it ended by loading a scene.
		public static bool Frame()
		{
			// Each frame lasts exactly 1/60 s and physics steps once per frame; Unity uses the
			// measured frame time and steps physics at a fixed 0.02 s by default.
			Time.unscaledDeltaTime = 1 / 60f;
			Time.deltaTime = Time.timeScale / 60f;
			RunInvokes();
			Physics.Step();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.started && Alive(b)) { b.started = true; Send(b, "Start", null); }
			SendAll(live, "Update");
			foreach (GameObject g in objects.ToArray())
			{
				Animation animation = g.GetComponent<Animation>();
				if (animation && g.activeInHierarchy) animation.Step(Time.deltaTime);
			}
			SendAll(live, "LateUpdate");
			// OnGUI runs once per frame here; Unity calls it at least twice each frame, for layout
			// and repaint, and again for input events.
			SendAll(live, "OnGUI");
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			Input.EndFrame();
			bool loading = sceneToLoad != null;
			if (loading) LoadScene();
			return loading;
		}

		// Clicks the active object of that name as NGUI's camera does: press, release, click.
		public static bool Click(string name)
		{
			GameObject g = GameObject.Find(name);
			if (!g) return false;
			g.SendMessage("OnPress", true);
			g.SendMessage("OnPress", false);
			g.SendMessage("OnClick");
			return true;
		}

		// Touches the active object of that name: a touch on its GUITexture, a press or release on NGUI.
		public static bool Touch(string name, TouchPhase phase)
		{
			GameObject g = GameObject.Find(name);
			if (!g) return false;
			if (g.GetComponent<GUITexture>()) Input.SetTouch(g.GetComponent<GUITexture>().pixelInset.center, phase);
			g.SendMessage("OnPress", phase != TouchPhase.Ended);
			return true;
		}

		// Every active label's text, sprite's name and slider's value, by object path.
		public static List<string> Describe()
		{
			List<string> lines = new List<string>();
			foreach (GameObject g in objects)
				if (g.transform.parent == null) Describe(g.transform, "", lines);
			return lines;
		}

		static void Describe(Transform t, string path, List<string> lines)
		{
			if (!t.gameObject.activeSelf) return;
			path += t.name;
			foreach (Component c in t.gameObject.components)
			{
				if (c is UILabel label) lines.Add(path + ": " + label.text);
				if (c is UISprite sprite) lines.Add(path + " [" + sprite.spriteName + "]");
				if (c is UISlider slider) lines.Add(path + " = " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			}
			foreach (Transform child in t.children) Describe(child, path + "/", lines);
		}

		internal static Object Load(string path)
		{
			Func<GameObject> build;
			if (!prefabs.TryGetValue(path, out build)) return null;
			return new Prefab { name = path.Substring(path.LastIndexOf('/') + 1), build = build };
		}

		internal static Object Instantiate(Object original)
		{
			Prefab prefab = original as Prefab;
			// Only prefabs from Resources.Load can be cloned here; Unity also clones scene objects
			// and components.
			if (prefab == null) throw new ArgumentException("The Object you want to instantiate is null or not a prefab.");
			GameObject root = null;
			Build(() => { root = prefab.build(); root.name = prefab.name + "(Clone)"; });
			return root;
		}

		// Runs a builder, then wakes what it made: no Awake runs before the whole thing stands.
		static void Build(Action build)
		{
			int first = objects.Count;
			building++;
			try { build(); }
			finally { building--; }
			foreach (GameObject g in objects.GetRange(first, objects.Count - first)) Wake(g);
		}

		internal static void Wake(GameObject g)
		{
			if (building > 0 || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken && g.activeInHierarchy) { b.awoken = true; Send(b, "Awake", null); }
			}
			foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		internal static void Destroy(Object o)
		{
			if (o) doomed.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			Component c = o as Component;
			if (c != null) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component part in g.components.ToArray())
				if (part is MonoBehaviour b && b.awoken) Send(b, "OnDestroy", null);
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
			Finish(g);
			objects.Remove(g);
		}

		static void Finish(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
		}

		static void LoadScene()
		{
			string scene = sceneToLoad;
			sceneToLoad = null;
			Action build;
			// An unknown scene throws here; Unity only logs an error and stays in the current
			// scene.
			if (!scenes.TryGetValue(scene, out build)) throw new ArgumentException("Scene '" + scene + "' is not in the build.");
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.keep) DestroyNow(g);
			Application.loadedLevelName = scene;
			Build(build);
		}

		static void RunInvokes()
		{
			foreach (Call call in invokes.ToArray())
			{
				call.left -= Time.deltaTime;
				if (call.left > 0) continue;
				invokes.Remove(call);
				if (call.target) Send(call.target, call.method, null);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.components)
					if (c is MonoBehaviour b && b.awoken) list.Add(b);
			return list;
		}

		static bool Alive(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static void SendAll(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour b in live)
				if (b.started && Alive(b)) Send(b, message, null);
		}

		// Calls a message by name, found through the whole class chain, private ones too.
		internal static void Send(Component target, string message, object value)
		{
			MethodInfo m = Method(target.GetType(), message);
			if (m == null) return;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, unscaledDeltaTime;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static string persistentDataPath;
		public static bool quitRequested;

		public static void LoadLevel(string name) { Engine.sceneToLoad = name; }
		/// <summary>
		/// Returns nothing and loads at the end of the frame like LoadLevel; Unity's returns an
		/// AsyncOperation and loads over several frames.
		/// </summary>
		public static void LoadLevelAsync(string name) { Engine.sceneToLoad = name; }
		/// <summary>
		/// Only logs the address; Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("open url: " + url); }
		/// <summary>
		/// Only sets a flag and logs; Unity closes the player, though not in the editor.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("quit"); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Load(path); }
	}
}
