// A stand-in for the engine, not the engine: values, assets, sound, text, time, prefs, input and GUI, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	// Nothing is drawn, so a rotation holds nothing.
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GUIStyle { }

	public enum KeyCode { Escape = 27 }

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random dice = new System.Random();
		// The maximum is left out.
		public static int Range(int min, int max) { return dice.Next(min, max); }
		// The maximum is included.
		public static float Range(float min, float max) { return min + (float)dice.NextDouble() * (max - min); }
	}

	// Assets are names only.
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class Material : Object { public Texture2D mainTexture; }

	public class Renderer : Component { public Material material; }
	public class TextMesh : Component { public string text; }
	public class GUIText : Behaviour { public string text; }

	// The speaker and the renderer stand in as text.
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) { Console.WriteLine("animation: " + animation); }
	}

	// Counted from the frames that are run, not the wall clock.
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}

	// Kept in memory for the run; either getter reads either kind.
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> entries = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key, int defaultValue = 0) { return entries.TryGetValue(key, out object v) ? (v is int i ? i : (int)(float)v) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return entries.TryGetValue(key, out object v) ? Convert.ToSingle(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { entries[key] = value; }
		public static void SetFloat(string key, float value) { entries[key] = value; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		// Happens at the end of the frame.
		public static void LoadLevel(string name) { Host.levelToLoad = name; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input
	{
		internal static bool buttonDown, buttonUp;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && buttonDown; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && buttonUp; }
	}

	public static class GUI
	{
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { Host.Labels.Add(text); }

		// True in the frame the mouse button is released inside it; GUI's y counts from the top.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.buttonUp && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
	}
}
