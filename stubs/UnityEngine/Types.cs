// Stand-in for the Unity engine's value types, components and static services (UnityEngine.dll):
// only the members that the game's scripts and the other stand-ins use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f) {
		}

		public static Vector3 zero {
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one {
			get { return new Vector3(1f, 1f, 1f); }
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>
	/// Holds its Euler angles; the scripts only reset rotations and the tweens turn them.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity {
			get { return new Quaternion(); }
		}

		public static Quaternion Euler(float x, float y, float z) {
			Quaternion q = new Quaternion();
			q.eulerAngles = new Vector3(x, y, z);
			return q;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
		}
	}

	public static class Random {
		private static System.Random generator = new System.Random();

		/// <summary>
		/// The int overload excludes max, the float one includes it, as in Unity.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}

		public static float RandomRange(float min, float max) {
			return Range(min, max);
		}
	}

	public static class Mathf {
		public static int CeilToInt(float f) {
			return (int)Math.Ceiling(f);
		}

		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}
	}

	/// <summary>
	/// The log goes to standard error, so standard output stays the screen.
	/// </summary>
	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Time {
		public static float realtimeSinceStartup {
			get { return Engine.time; }
		}

		public static float time {
			get { return Engine.time; }
		}

		public static float deltaTime {
			get { return Engine.FrameTime; }
		}
	}

	public static class Application {
		public static string loadedLevelName {
			get { return Engine.loadedLevel; }
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.levelToLoad = name;
		}
	}

	/// <summary>
	/// Kept in the key=value text file named by PLAYERPREFS_FILE (in memory when it is not set).
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, string> values;

		private static string FilePath {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); }
		}

		private static Dictionary<string, string> Values() {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath)) {
					foreach (string line in File.ReadAllLines(FilePath)) {
						int eq = line.IndexOf('=');
						if (eq > 0) {
							values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
			}
			return values;
		}

		public static float GetFloat(string key, float defaultValue) {
			string text;
			return Values().TryGetValue(key, out text) ? float.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			Values()[key] = value.ToString("R", CultureInfo.InvariantCulture);
			if (!string.IsNullOrEmpty(FilePath)) {
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> pair in values) {
					lines.Add(pair.Key + "=" + pair.Value);
				}
				File.WriteAllLines(FilePath, lines);
			}
		}

		/// <summary>
		/// Forgets what was read, so the file is read again (a new start of the game).
		/// </summary>
		public static void Reload() {
			values = null;
		}
	}

	public class Texture : Object {
		public int width = 1;
		public int height = 1;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class Camera : Behaviour {
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool mute;
		public AudioClip clip;
		public AudioClip lastPlayed;

		public void Play() {
			lastPlayed = clip;
		}

		public void PlayOneShot(AudioClip oneShot) {
			lastPlayed = oneShot;
		}
	}
}
