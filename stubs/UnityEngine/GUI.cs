// Stand-in for Unity 4's UnityEngine (engine not available here): immediate-mode GUI that draws nothing, records each control's text and answers the host's clicks.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text, tooltip;
		public GUIContent(string text = "", string tooltip = "") { this.text = text; this.tooltip = tooltip; }
	}

	public class GUIStyle
	{
		public string name = "";
		public TextAnchor alignment;
		/// <summary>
		/// Only the name is kept here; in Unity a string becomes the style of that name, looked up
		/// in the current GUI.skin.
		/// </summary>
		public static implicit operator GUIStyle(string styleName) { return new GUIStyle { name = styleName }; }
	}

	public class GUISkin
	{
		public GUIStyle box = "box";
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		public static Color color;
		public static int depth;
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static string tooltip;

		// A host click waits for a control with that text (or tooltip); it is dropped after two
		// passes without one.
		class Click { public string text; public int passesLeft = 2; }
		static readonly List<Click> clicks = new List<Click>();
		static List<string> texts = new List<string>();
		// Host.SetSlider: the n-th slider of the next pass returns this value; unused ones are dropped after it.
		static readonly Dictionary<int, float> slides = new Dictionary<int, float>();
		static int sliderCount;
		internal static IReadOnlyList<string> lastTexts = new string[0];

		static GUI() { Reset(); }

		internal static void Reset()
		{
			color = Color.white; depth = 0; matrix = Matrix4x4.identity; skin = new GUISkin(); tooltip = "";
			clicks.Clear(); texts = new List<string>(); lastTexts = new string[0]; slides.Clear();
		}

		internal static void RequestClick(string text) { clicks.Add(new Click { text = text }); }
		internal static void SetSlider(int index, float value) { slides[index] = value; }
		internal static void BeginPass() { texts = new List<string>(); sliderCount = 0; }

		internal static void EndPass()
		{
			lastTexts = texts;
			foreach (int index in slides.Keys) Debug.Log("slider: no slider " + index);
			slides.Clear();
			for (int i = clicks.Count - 1; i >= 0; i--)
				if (--clicks[i].passesLeft <= 0)
				{
					Debug.Log("click: no control " + clicks[i].text);
					clicks.RemoveAt(i);
				}
		}

		// Records the control's text (its tooltip when the text is empty); a button takes the first
		// pending click that names its text or tooltip. A box returns nothing, so it takes none.
		internal static bool Control(GUIContent content, bool clickable)
		{
			string text = content.text ?? "", tip = content.tooltip ?? "";
			texts.Add(text.Length > 0 || tip.Length == 0 ? text : tip);
			if (!clickable) return false;
			int i = clicks.FindIndex(c => c.text == text || tip.Length > 0 && c.text == tip);
			if (i < 0) return false;
			clicks.RemoveAt(i);
			return true;
		}
		internal static GUIContent Content(string text) { return new GUIContent(text); }
		/// <summary>
		/// A texture button is matched by the texture's name here, while Unity's content for an
		/// image has empty text.
		/// </summary>
		internal static GUIContent Content(Texture image) { return new GUIContent(image != null ? image.name : ""); }

		public static void Label(Rect position, string text, GUIStyle style = null) { Control(Content(text), false); }
		public static void Box(Rect position, string text, GUIStyle style = null) { Control(Content(text), false); }
		public static void Box(Rect position, GUIContent content, GUIStyle style = null) { Control(content, false); }
		public static bool Button(Rect position, string text, GUIStyle style = null) { return Control(Content(text), true); }
		public static bool Button(Rect position, Texture image, GUIStyle style = null) { return Control(Content(image), true); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style = null) { return Control(content, true); }
		/// <summary>
		/// The text comes back as given, with no editing; Unity returns the text as the user has
		/// changed it.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength) { Control(Content(text), false); return text; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			float set;
			if (slides.Remove(sliderCount++, out set)) value = set;
			return Mathf.Clamp(value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
		}
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Control(GUI.Content(text), false); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Control(GUI.Content(text), false); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Control(GUI.Content(text), false); }
		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.Control(content, false); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Control(GUI.Content(text), true); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Control(content, true); }
	}
}
