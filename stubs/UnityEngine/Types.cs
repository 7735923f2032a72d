// Stand-in for the Unity engine (UnityEngine): value types, time, maths, logging, prefs and resources.
// Not Unity: only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>
	/// This stub's Quaternion has no fields, so identity is an empty default value; Unity's
	/// identity is the rotation with w at 1 and x, y and z at 0.
	/// </summary>
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Clamp01(float f) { return Math.Max(0f, Math.Min(1f, f)); }
	}

	public sealed class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>A random number from 0 to 1, both included.</summary>
		public static float value { get { return (float)random.Next(0, (1 << 24) + 1) / (1 << 24); } }
	}

	public sealed class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }

		/// <summary>
		/// Unity has no such method, and its engine moves time on each frame; here time, deltaTime
		/// and frameCount change only when this is called.
		/// </summary>
		internal static void Advance(float delta)
		{
			deltaTime = delta;
			time += delta;
			frameCount++;
		}
	}

	public sealed class Application
	{
		/// <summary>Where saved data lives; settable in this stand-in so a test can use its own folder.</summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "Game");
	}

	public sealed class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Key-value settings kept in a file under Application.persistentDataPath, so the next start reads them.</summary>
	public sealed class PlayerPrefs
	{
		private static Dictionary<string, string> values;
		private static string loadedFrom;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(FilePath)
						? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		/// <summary>
		/// Unity also writes changed prefs when the application quits; here a value reaches the
		/// file only through Save.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, Newtonsoft.Json.JsonConvert.SerializeObject(Values));
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	/// <summary>Reads the files shipped under Resources/ beside the game's assembly.</summary>
	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			string file = Path.Combine(Root, path);
			foreach (string extension in new[] { ".json", ".txt", ".bytes" })
				if (File.Exists(file + extension))
					return new TextAsset(File.ReadAllText(file + extension)) { name = Path.GetFileName(path) };
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine
{
	/// <summary>The device's screen; 1024 by 768 here unless SetResolution changes it.</summary>
	public sealed class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;

		/// <summary>
		/// Here the size changes at once and fullscreen is ignored; Unity makes the switch when the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}

namespace UnityEngine.Analytics { }
