// Stand-in for the Unity engine's values, services and devices, not Unity's code: audio, renderers,
// particles and navigation hold what the scripts set and read; nothing is heard, drawn or walked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ", " + w + ")"; }
	}

	public static class Time {
		public static float timeScale = 1f, deltaTime, unscaledDeltaTime;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	/// <summary>
	/// Kept in memory for the run of the program.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt (string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogWarning (object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Application {
		public static bool isLoadingLevel { get { return Engine.loading != null; } }
		/// <summary>
		/// A browser is the host's: the address is printed.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine("Opening " + url); }
	}

	public static class Resources {
		/// <summary>
		/// One AudioClip for each sound file in the game's _assets/Resources/path folder, shipped beside
		/// the build, named by its file name.
		/// </summary>
		public static Object[] LoadAll (string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "_assets", "Resources", path);
			if (!Directory.Exists(folder)) return new Object[0];
			return Directory.GetFiles(folder).OrderBy(f => f).Select(f => {
				byte[] wav = File.ReadAllBytes(f);
				// A plain WAV header: the bytes per second at 28, the size of the samples at 40.
				return (Object)new AudioClip { name = Path.GetFileNameWithoutExtension(f), length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
			}).ToArray();
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, mute;
		public float pitch = 1f, volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void PlayOneShot (AudioClip oneShot) { clip = oneShot; isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
	}

	public class ParticleSystemRenderer : Renderer {
	}

	public class ParticleSystem : Component {
		public float time;
		public void Simulate (float t, bool withChildren, bool restart) { time += t; }
	}

	public class Collider : Component {
	}

	public class WaitForSecondsRealtime {
		public float seconds;
		public WaitForSecondsRealtime (float time) { seconds = time; }
	}

	public class AsyncOperation {
		public bool isDone;
		internal int index;
		internal decimal elapsed;
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) { }
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
	}
}

namespace UnityEngine.AI {
	public class NavMeshAgent : Component {
		public bool isStopped;
		public void Stop () { isStopped = true; }
		public void Resume () { isStopped = false; }
	}
}
