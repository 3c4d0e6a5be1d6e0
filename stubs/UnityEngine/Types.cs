// Stand-in for the Unity engine (not Unity's code): plain data types and static services.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float sqrMagnitude { get { return x * x + y * y; } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z); }
		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	// Copies keep their original's rotation; the scripts only ask for none.
	public struct Quaternion
	{
		/// <summary>
		/// Ignores all three angles and returns a default value, whereas Unity's obsolete
		/// EulerAngles builds a rotation from the given angles.
		/// </summary>
		public static Quaternion EulerAngles(float x, float y, float z) { return new Quaternion(); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public static class Random
	{
		internal static System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		internal static float time;
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public enum KeyCode { Escape }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, IPhonePlayer, Android }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static string inputString { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Derived only from the screen size, Portrait when taller than wide and LandscapeLeft
		/// otherwise, whereas Unity reports the device's physical orientation.
		/// </summary>
		public static DeviceOrientation deviceOrientation { get { return Screen.height > Screen.width ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft; } }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }

		// The level loads at the end of the frame.
		public static void LoadLevel(int index) { Host.RequestLevel(index); }
		public static void LoadLevel(string name) { Host.RequestLevel(Host.SceneIndex(name)); }

		// Stand-in: prints the url that a device would open.
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class QualitySettings
	{
		internal static int level;
		/// <summary>
		/// Only records the index and ignores applyExpensiveChanges, whereas Unity switches the
		/// active quality settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable }

	// Stand-in for the on-screen keyboard: the host types into the last one opened.
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard last;
		public string text;
		public bool active = true;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			// The keyboard type is ignored here, while Unity opens a native keyboard of that type.
			return last = new TouchScreenKeyboard { text = text };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
