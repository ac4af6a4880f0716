// Stand-in for the engine's services (Time, Input, Debug, Application, GUI, PlayerPrefs, Resources) and its components kept as records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		internal static double exact;
		public static float time { get { return (float)exact; } }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float step) {
			exact += step;
			deltaTime = step;
			smoothDeltaTime = frameCount == 0 ? step : smoothDeltaTime + (step - smoothDeltaTime) * 0.2f;
			frameCount++;
		}

		internal static void Reset() {
			exact = 0;
			deltaTime = smoothDeltaTime = 0;
			frameCount = 0;
		}
	}

	public static class Input {
		internal static bool held, wasHeld, down, up;
		public static Vector3 mousePosition;
		public static int touchCount;
		public static Vector3 acceleration;

		/// <summary>
		/// Reports only button 0. Unity also reports the right and middle buttons (1 and 2).
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void Advance() {
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
		}

		internal static void Reset() {
			held = wasHeld = down = up = false;
			mousePosition = acceleration = Vector3.zero;
			touchCount = 0;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Host.Log.Add(message + "");
			Console.WriteLine(message);
		}

		public static void LogError(object message) { Log("Error: " + message); }
	}

	public static class Application {
		public static int targetFrameRate = -1;

		// The platform's URL handler: logs and keeps the URL.
		public static void OpenURL(string url) {
			Host.OpenedURL = url;
			Debug.Log("OpenURL " + url);
		}
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		// The text last drawn.
		public static string lastText;
		public static void Label(Rect position, string text, GUIStyle style) { lastText = text; }
	}

	// Typed as the engine keeps them; Save writes a file that a later run reads.
	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, object> values = Load();

		static Dictionary<string, object> Load() {
			var read = new Dictionary<string, object>();
			if (!File.Exists(file)) return read;
			foreach (var fields in File.ReadAllLines(file).Select(l => l.Split('\t').Select(Uri.UnescapeDataString).ToArray())) {
				if (fields[0] == "i") read[fields[1]] = int.Parse(fields[2]);
				else if (fields[0] == "f") read[fields[1]] = float.Parse(fields[2], System.Globalization.CultureInfo.InvariantCulture);
				else read[fields[1]] = fields[2];
			}
			return read;
		}

		static T Get<T>(string key, T defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }

		internal static void Clear() { values.Clear(); }

		public static void Save() {
			File.WriteAllLines(file, values.Select(p => string.Join("\t", new[] {
				p.Value is int ? "i" : p.Value is float ? "f" : "s", p.Key,
				Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture) }.Select(Uri.EscapeDataString))));
		}
	}

	// Finds the files under the game's Resources folder, copied beside the program.
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			// Returns an empty object named after the file and never reads the file's contents,
			// unlike Unity, which loads the asset's data.
			if (!Directory.Exists(dir) || !Directory.GetFiles(dir).Any(f => Path.GetFileNameWithoutExtension(f) == name)) return null;
			var asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = name;
			return asset;
		}
	}

	public class Sprite : Object { }
	public class Texture : Object { }

	// The device's camera, playing after Play.
	public class WebCamTexture : Texture {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Captures no image: Play only sets isPlaying, unlike Unity, which starts the device
		/// camera.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		// The state the host's animation controller is in.
		public string stateName = "";
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { bool v; return parameters.TryGetValue(name, out v) && v; }
		/// <summary>
		/// Ignores layerIndex, and triggers or bools never change stateName, unlike Unity, whose
		/// controller moves between states in response to them.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = stateName }; }
	}

	public class Animation : Behaviour {
		string clip;
		public void CrossFade(string animation) { clip = animation; }
		/// <summary>
		/// Stays true forever for the last cross-faded clip, while Unity's turns false once a
		/// non-looping clip ends.
		/// </summary>
		public bool IsPlaying(string name) { return clip == name; }
	}

	public class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays from being enabled for its clip's length.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		double started;
		public bool isPlaying { get { return isActiveAndEnabled && clip != null && Time.exact < started + clip.length; } }
		internal override void Began() { started = Time.exact; }
	}

	// Alive for its duration after it starts.
	public class ParticleSystem : Component {
		public float duration = 5;
		double started;
		public bool IsAlive() { return gameObject.activeInHierarchy && Time.exact < started + duration; }
		internal override void Began() { started = Time.exact; }
	}

	public class Renderer : Behaviour {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	// Records where its object went; Clear empties it.
	public class TrailRenderer : Renderer {
		readonly List<Vector3> points = new List<Vector3>();
		Vector3 last;
		public int positionCount { get { return points.Count; } }
		public Vector3 GetPosition(int index) { return points[index]; }
		public void Clear() { points.Clear(); }

		internal override void Began() { last = transform.position; }

		internal override void Tick() {
			// Keeps points until Clear is called, unlike Unity, where trail points fade out after
			// the trail's time.
			if (enabled && transform.position != last) points.Add(last = transform.position);
		}
	}

	public class WindZone : Component {
		public float windPulseMagnitude;
	}
}
