// Stand-in for Unity's Time, Input, Screen, Application, SystemInfo and Debug: state set by EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), previousKeys = new HashSet<KeyCode>();
		internal static bool mouse, previousMouse;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !previousKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && previousKeys.Contains(key); }
		/// <summary>Only button 0 (the touch) exists.</summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !previousMouse; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && previousMouse; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 720 by 1280 here, whereas Unity reports the actual window or
		/// display size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static string persistentDataPath { get { return EngineHost.DataFolder; } }

		public static NetworkReachability internetReachability
		{
			get { return EngineHost.Internet ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		/// <summary>Replaces the scene: roots not kept by DontDestroyOnLoad go, then the host builds the level.</summary>
		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }

		/// <summary>
		/// The URL is only printed to standard output here, while Unity hands it to the system
		/// browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed identifier is returned here, the same on every machine, unlike Unity, which
		/// gives a per-device value.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>Pauses the editor; nothing in a player build.</summary>
		public static void Break() { }
	}
}
