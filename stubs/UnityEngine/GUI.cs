// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, styles, skin, Event): what is drawn is recorded as text
// in Host.guiDrawn, and a button reports the press the host asked for.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum TextAnchor
	{
		MiddleCenter
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public enum EventType
	{
		MouseUp = 1,
		Repaint = 7,
		Layout = 8,
		Used = 12
	}

	public class Event
	{
		public EventType type { get; set; }

		// One event a frame: the mouse-up of a press the host asked for, otherwise a repaint.
		public static Event current { get; private set; }

		public void Use()
		{
			type = EventType.Used;
		}

		internal static void Begin(EventType type)
		{
			current = new Event { type = type };
		}
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle box { get; } = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		internal static string pendingPress;
		private static string press;

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;
		public static GUISkin skin { get; } = new GUISkin();

		public static void Label(Rect position, string text)
		{
			Draw("Label: " + text + At(position));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("Label: " + text + At(position));
		}

		public static void Box(Rect position, string text)
		{
			Draw("Box: " + text + At(position));
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			DrawTexture(position, image, ScaleMode.StretchToFill);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			Draw("DrawTexture: " + (image == null ? "null" : image.name) + At(position));
		}

		internal static void Draw(string line)
		{
			Host.guiDrawn.Add(line);
		}

		// True once, for the first enabled button showing the text the host pressed.
		internal static bool Pressed(string text)
		{
			if(!enabled || text != press) return false;
			press = null;
			return true;
		}

		private static string At(Rect r)
		{
			return string.Format(CultureInfo.InvariantCulture, " @ {0:0.#},{1:0.#} {2:0.#}x{3:0.#}", r.x, r.y, r.width, r.height);
		}

		internal static void EngineBeginFrame()
		{
			Host.guiDrawn.Clear();
			press = pendingPress;
			pendingPress = null;
			Event.Begin(press == null ? EventType.Repaint : EventType.MouseUp);
			color = Color.white;
			backgroundColor = Color.white;
			enabled = true;
		}

		internal static void EngineEndFrame()
		{
			press = null;
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void Space(float pixels)
		{
		}

		public static void FlexibleSpace()
		{
		}

		public static void Box(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("Box: " + text);
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("Label: " + text);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Draw("Label: " + text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("Button: " + text);
			return GUI.Pressed(text);
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("TextField: " + text);
			return text;
		}

		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("TextArea: " + text);
			return text;
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption MaxWidth(float maxWidth)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption MinHeight(float minHeight)
		{
			return new GUILayoutOption();
		}
	}

	public static partial class Host
	{
		// What OnGUI drew this frame, one line a call.
		public static List<string> guiDrawn = new List<string>();

		// The next frame's OnGUI sees a press on the button showing this text.
		public static void PressGUIButton(string text)
		{
			GUI.pendingPress = text;
		}
	}
}
