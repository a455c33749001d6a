// Stand-in for Unity 4's UnityEngine (engine not available here): the host's side of input, GUI clicks and PlayerPrefs (what the editor and devices do).
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Host
	{
		public static void Press(KeyCode key) { Input.keys.Set(key, true); }
		public static void Release(KeyCode key) { Input.keys.Set(key, false); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetButton(string name, bool down) { Input.buttons.Set(name, down); }
		public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }
		public static void SetMouseButton(int button, bool down) { Input.keys.Set(KeyCode.Mouse0 + button, down); }

		// Clicks the first button with this text (or tooltip) drawn in the coming OnGUI passes.
		public static void Click(string text) { GUI.RequestClick(text); }
		public static IReadOnlyList<string> GuiTexts { get { return GUI.lastTexts; } }
		// The index-th slider (0 = first drawn) of the next OnGUI pass is dragged to this value.
		public static void SetSlider(int index, float value) { GUI.SetSlider(index, value); }

		// PlayerPrefs live in this file from now on; what it holds is read on next use.
		public static void SetPrefsPath(string path) { PlayerPrefs.Open(path); }

		static partial void ResetServices()
		{
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
			QualitySettings.Reset();
			RenderSettings.Reset();
			AudioListener.volume = 1f;
			PlayerPrefs.Reload();
		}
	}
}
