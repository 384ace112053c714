// Stand-in for the Unity engine's static services: Time (advanced by Engine.Step), touch input and screen
// size (set by the caller, as the device would), player settings, quality settings, player prefs, URL
// escaping and gizmo drawing. What the engine would do outside the program is kept where a caller can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The touches of this frame, set by the caller as the device would.</summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Application
	{
		public static string version = "";
		public static string companyName = "";
		public static string productName = "";
		public static string bundleIdentifier = "";
		public static int targetFrameRate = -1;
		/// <summary>The URL that OpenURL last opened.</summary>
		public static string openedURL;
		public static event Action quitting;
		public static void OpenURL(string url) => openedURL = url;
		public static void Quit() => quitting?.Invoke();
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public class WWW
	{
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>What was drawn, one line a shape, with its colour.</summary>
		public static readonly List<string> drawn = new List<string>();
		public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add($"WireSphere {center} {radius} {color}");
		public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add($"Line {from} {to} {color}");
	}
}
