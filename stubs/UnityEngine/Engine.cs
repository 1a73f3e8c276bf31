// Stands in for the Unity engine: the scene, the frame loop and what the host sets (input, scenes),
// with the engine's static services that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side: it registers the scenes, sets the input and runs the frames.
	public static class Engine
	{
		public class Control
		{
			public string Kind, Text, Style;
			public Rect Rect;
			public override string ToString() { return Kind + " " + Rect + " \"" + (Text ?? "").Replace("\n", "\\n") + "\"" + (Style == null ? "" : " " + Style); }
		}

		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<GameObject> Objects = new List<GameObject>();
		public static List<Control> Drawn = new List<Control>();
		public static HashSet<KeyCode> Held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		public static Vector3 Mouse;
		public static float Scroll;
		public static string Typed;
		public static bool Quit;
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static string nextLevel;
		static List<Component> waking;

		internal static void Print(string line) { Console.WriteLine(line); }

		// A prefab is held out of the scene and gets no messages.
		public static GameObject Prefab(GameObject go)
		{
			Objects.Remove(go);
			go.prefab = true;
			return go;
		}

		// Empties the scene and builds the one registered under name; Awake comes once all of it is there.
		public static void Load(string name)
		{
			foreach (GameObject go in Objects.ToArray())
				Kill(go);
			Objects.Clear();
			routines.Clear();
			Print("load " + name);
			waking = new List<Component>();
			Scenes[name]();
			List<Component> woken = waking;
			waking = null;
			woken.ForEach(Awaken);
		}

		internal static void Awaken(Component c)
		{
			if (c.gameObject.prefab || !(c is MonoBehaviour))
				return;
			if (waking != null)
				waking.Add(c);
			else
				Send(c, "Awake");
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			go.components.ForEach(c => Send(c, "OnDestroy"));
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			Objects.Remove(go);
		}

		// An exception that a message throws is printed, and the frame goes on.
		static void Send(Component c, string message)
		{
			if (!(c is MonoBehaviour))
				return;
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m == null)
				return;
			try
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Print(e.GetType().Name + ": " + e.Message + " (" + c.GetType().Name + "." + message + ")");
			}
		}

		internal static void SendAll(string message)
		{
			foreach (GameObject go in Objects.ToArray())
				if (go.activeSelf && !go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed && (message == "Start") != c.started)
						{
							c.started = true;
							Send(c, message);
						}
		}

		// Start, Update, the coroutines, OnGUI for each event; then the destroyed objects go and a level load is done.
		public static void Frame()
		{
			var running = routines.ToArray();
			SendAll("Start");
			SendAll("Update");
			foreach (var routine in running)
			{
				bool more = false;
				try
				{
					more = routine.Key != null && routine.Value.MoveNext();
				}
				catch (Exception e)
				{
					Print(e.GetType().Name + ": " + e.Message);
				}
				if (!more)
					routines.Remove(routine);
			}
			// OnGUI gets the events one by one: the layout, a click when the button went down, the repaint.
			foreach (EventType type in new[] { EventType.Layout, EventType.MouseDown, EventType.Repaint })
				if (type != EventType.MouseDown || Input.GetMouseButtonDown(0))
				{
					Event.current = new Event { type = type };
					Drawn.Clear();
					GUI.BeginFrame();
					SendAll("OnGUI");
				}
			Time.time += Time.deltaTime;
			doomed.ForEach(Kill);
			doomed.Clear();
			heldBefore = new HashSet<KeyCode>(Held);
			Typed = null;
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.nextLevel = name; }

		public static void Quit()
		{
			Engine.SendAll("OnApplicationQuit");
			Engine.Print("quit");
			Engine.Quit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum KeyCode { I, Escape, Tab, LeftControl, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Mouse0, Mouse1 }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !Engine.heldBefore.Contains(key); }
		public static bool anyKeyDown { get { return Engine.Held.Any(k => !Engine.heldBefore.Contains(k)); } }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return !GetKey(KeyCode.Mouse0 + button) && Engine.heldBefore.Contains(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? Engine.Scroll : 0; }

		// From the bottom left of the screen.
		public static Vector3 mousePosition { get { return Engine.Mouse; } }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen, lockCursor;
		public static Resolution[] resolutions = { new Resolution(800, 600), new Resolution(1024, 768), new Resolution(1280, 720), new Resolution(1920, 1080) };

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class QualitySettings
	{
		static int level;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int value) { level = Math.Clamp(value, 0, 3); }
	}
}
