// Stand-in for the Unity engine (UnityEngine.dll, Unity 4 API): time, input, screen and the
// application. The console host sets their values each frame and acts on LoadLevel and Quit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape }

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static bool mouseDown;
		public static bool mouseHeld;
		public static Vector3 mousePosition;

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static string loadedLevelName;
		// Set by LoadLevel and Quit; the host loads the level or quits after the frame.
		public static string levelToLoad;
		public static bool quitting;

		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { quitting = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
	}
}
