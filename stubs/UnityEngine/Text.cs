// Stand-in for Unity 4's UnityEngine (engine not available here): GUIText, TextMesh and text anchors (nothing is drawn; text is kept).
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
