// Stands in for the Unity engine's immediate GUI: it draws nothing, it records each control of the
// frame (kind, rect on the screen, text or texture name) for the host, and a click that lands in a
// control's rect works it.
using System;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUIStyle
	{
		public string name;
	}

	public enum EventType { MouseDown, Repaint, Layout }

	// The GUI event that OnGUI is called for; the controls of the repaint are the ones recorded last.
	public class Event
	{
		public static Event current;
		public EventType type;
	}

	public class GUILayoutOption
	{
		internal float width, height;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color = Color.white;
		public static int depth;
		static Vector2 origin;
		static Rect focus;

		internal static void BeginFrame() { origin = new Vector2(0, 0); }

		static Vector2 Pointer { get { return new Vector2(Engine.Mouse.x, Screen.height - Engine.Mouse.y); } }

		// The rect on the screen, for one given inside the window being drawn.
		static Rect OnScreen(Rect rect) { return new Rect(rect.x + origin.x, rect.y + origin.y, rect.width, rect.height); }

		internal static Rect Record(string kind, Rect rect, string text, GUIStyle style)
		{
			Rect onScreen = OnScreen(rect);
			Engine.Drawn.Add(new Engine.Control { Kind = kind, Rect = onScreen, Text = text, Style = style == null ? null : style.name });
			return onScreen;
		}

		// The left button went down inside the rect on the screen.
		internal static bool Clicked(Rect screenRect) { return Event.current.type == EventType.MouseDown && screenRect.Contains(Pointer); }

		// Where the click landed in the rect on the screen, 0 to 1 across and down.
		internal static Vector2 ClickedAt(Rect r) { return new Vector2((Pointer.x - r.x) / r.width, (Pointer.y - r.y) / r.height); }

		static string Name(Texture t) { return t == null ? "" : t.name; }

		public static bool Button(Rect rect, string text) { return Button(rect, text, null); }

		public static bool Button(Rect rect, string text, GUIStyle style) { return Clicked(Record("Button", rect, text, style)); }

		public static void Label(Rect rect, string text) { Record("Label", rect, text, null); }

		public static void Box(Rect rect, string text, GUIStyle style) { Record("Box", rect, text, style); }

		public static void DrawTexture(Rect rect, Texture image) { Record("DrawTexture", rect, Name(image), null); }

		public static void DrawTextureWithTexCoords(Rect rect, Texture image, Rect texCoords) { Record("DrawTextureWithTexCoords", rect, Name(image) + " " + texCoords, null); }

		// Calls the window's function at once; what it draws is placed relative to the window.
		public static Rect Window(int id, Rect rect, WindowFunction func, string text, GUIStyle style)
		{
			Rect onScreen = Record("Window", rect, text, style);
			Vector2 outer = origin;
			origin = new Vector2(onScreen.x, onScreen.y);
			func(id);
			origin = outer;
			return rect;
		}

		// A click gives the field the typed text.
		public static string TextField(Rect rect, string text)
		{
			Rect onScreen = OnScreen(rect);
			if (Clicked(onScreen))
				focus = onScreen;
			if (Engine.Typed != null && focus.Equals(onScreen))
			{
				text += Engine.Typed;
				Engine.Typed = null;
			}
			Record("TextField", rect, text, null);
			return text;
		}

		public static float VerticalScrollbar(Rect rect, float value, float size, float topValue, float bottomValue)
		{
			Rect onScreen = Record("VerticalScrollbar", rect, value.ToString(System.Globalization.CultureInfo.InvariantCulture), null);
			if (Clicked(onScreen))
				value = topValue + ClickedAt(onScreen).y * (bottomValue - topValue);
			return value;
		}

		public static void BringWindowToBack(int id) { }

		public static void BringWindowToFront(int id) { }

		public static void DragWindow() { }
	}

	// Stacks its controls from the top of the screen down, each as wide as the screen and 30 high
	// unless an option says otherwise.
	public static class GUILayout
	{
		static float next;

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }

		static Rect Place(GUILayoutOption[] options)
		{
			Rect r = new Rect(0, next, Screen.width, 30);
			foreach (GUILayoutOption o in options)
			{
				if (o.width > 0)
					r.width = o.width;
				if (o.height > 0)
					r.height = o.height;
			}
			next += r.height;
			return r;
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			next = 0;
			GUI.Record("ScrollView", Place(options), "", null);
			next = 0;
			return scrollPosition;
		}

		public static void EndScrollView() { }

		public static void Box(string text, GUIStyle style) { GUI.Box(Place(new GUILayoutOption[0]), text, style); }

		public static void Label(string text) { GUI.Label(Place(new GUILayoutOption[0]), text); }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(Place(options), text, style); }

		// The value is kept within left and right.
		public static float HorizontalSlider(float value, float leftValue, float rightValue)
		{
			Rect onScreen = GUI.Record("HorizontalSlider", Place(new GUILayoutOption[0]), value.ToString(System.Globalization.CultureInfo.InvariantCulture), null);
			if (GUI.Clicked(onScreen))
				value = leftValue + GUI.ClickedAt(onScreen).x * (rightValue - leftValue);
			return Math.Clamp(value, leftValue, rightValue);
		}
	}
}
