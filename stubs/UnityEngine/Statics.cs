// Stand-in for Unity's static services: Time, Application, Screen, Input (the host sets the mouse), Debug (to
// standard output), PlayerPrefs (in memory), Resources (blank placeholders named by their path), Gizmos (editor
// only: draws nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static bool isPlaying
		{
			get { return true; }
		}
	}

	public enum ScreenOrientation
	{
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;

		public static void SetResolution(int newWidth, int newHeight, bool fullscreen)
		{
			// Sets the size at once and ignores fullscreen; Unity applies a resolution change only
			// when the current frame ends.
			width = newWidth;
			height = newHeight;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception, string where)
		{
			Console.WriteLine("Exception in " + where + ": " + exception.GetType().Name + ": " + exception.Message);
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			// Always returns a new blank object named by the path; Unity returns null when no
			// asset exists at that path.
			T asset = new T();
			asset.name = path;
			return asset;
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
