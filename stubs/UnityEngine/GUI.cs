// Stand-in for the Unity engine (UnityEngine.dll, Unity 4 API): the immediate-mode GUI. Nothing is
// drawn: each label is kept for the current frame so the host can show what the screen holds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;

		public GUIStyle GetStyle(string styleName) { return Array.Find(customStyles, style => style.name == styleName); }
	}

	public class GUILayoutOption
	{
		readonly string m_text;

		public GUILayoutOption(string text) { m_text = text; }

		public override string ToString() { return m_text; }
	}

	public static class GUI
	{
		public static GUISkin skin;
		// The labels drawn this frame; the host clears them before OnGUI.
		public static readonly List<string> labels = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text + " [" + style.name + "]"); }
	}

	public static class GUILayout
	{
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.labels.Add(image.name + " [" + style.name + "] " + string.Join(" ", (object[])options));
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption("width " + width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("height " + height); }
	}
}
