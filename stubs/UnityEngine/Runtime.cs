// Part of the plain stand-in of the Unity engine, written for this project: time, screen, application,
// log and input, whose values the host sets frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		// There is one scene, loaded at the start.
		public static float timeSinceLevelLoad { get { return time; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static string persistentDataPath { get; internal set; } = Environment.CurrentDirectory;

		public static void Quit() { Engine.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<string> keys = new HashSet<string>();
		static readonly HashSet<string> keysLastFrame = new HashSet<string>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// The host feeds fingers only; as on a phone, the first finger also acts as mouse button 0.
		public static Vector3 mousePosition { get { return touches.Count > 0 ? (Vector3)touches[0].position : Vector3.zero; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Exists(t => t.phase == TouchPhase.Began); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Exists(t => t.phase == TouchPhase.Ended); }

		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key)
		{
			string name = key.ToString().ToLowerInvariant();
			return keys.Contains(name) && !keysLastFrame.Contains(name);
		}

		internal static void EndFrame()
		{
			touches.Clear();
			keysLastFrame.Clear();
			keysLastFrame.UnionWith(keys);
		}
	}
}
