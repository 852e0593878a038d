// Stand-in for Unity's static services: time, input, screen, application and scene loading,
// PlayerPrefs, the log, and the physics queries and trigger messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameTime = 1f / 60;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// What the host feeds for the next frame, seen by the scripts during that frame only.
	public static class Input
	{
		internal static List<Touch> nextTouches = new List<Touch>();
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		internal static bool nextDown, nextUp;
		internal static Vector3 nextMouse;
		static Touch[] frameTouches = new Touch[0];
		static HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
		static bool down, up;

		public static int touchCount => frameTouches.Length;
		public static Touch[] touches => (Touch[])frameTouches.Clone();
		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) => frameKeys.Contains(key);
		/// <summary>
		/// Only button 0 can ever read as pressed or released in this stub; Unity also reports the
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		internal static void NextFrame()
		{
			frameTouches = nextTouches.ToArray();
			frameKeys = new HashSet<KeyCode>(nextKeys);
			down = nextDown; up = nextUp; mousePosition = nextMouse;
			nextTouches.Clear(); nextKeys.Clear(); nextDown = nextUp = false;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public static class Application
	{
		internal static List<string> urls = new List<string>();
		internal static bool quit;
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get; internal set; }
		internal static string loadedLevelName;

		// Like Unity, the load happens at the end of the frame.
		public static void LoadLevel(string name) => Engine.pendingLoad = name;
		public static void LoadLevel(int index) => LoadLevel(Engine.scenes.Keys.ElementAtOrDefault(index) ?? index.ToString());
		/// <summary>
		/// No browser opens in this stub; the address is only recorded for the host and logged.
		/// </summary>
		public static void OpenURL(string url) { urls.Add(url); Debug.Log("OpenURL (no browser here): " + url); }
		/// <summary>
		/// The program keeps running in this stub; only the flag is set and a line logged, unlike a
		/// Unity player, which exits.
		/// </summary>
		public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		internal static List<string> lines = new List<string>();
		internal static bool echo = true;
		public static void Log(object message) => Write(message?.ToString() ?? "Null");
		internal static void LogError(string message) => Write("Error: " + message);
		internal static void LogException(Exception ex) => Write("Exception: " + ex);
		static void Write(string line) { lines.Add(line); if (echo) Console.WriteLine(line); }
	}

	// Kept in memory, and in a plain text file when the host names one (a line a key:
	// name, type, value, tab-separated).
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[parts[0]] = parts[1] switch
				{
					"i" => int.Parse(parts[2], CultureInfo.InvariantCulture),
					"f" => float.Parse(parts[2], CultureInfo.InvariantCulture),
					_ => (object)parts[2],
				};
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			// When a file is named, this stub rewrites it on every set, unlike Unity, which keeps
			// changes until PlayerPrefs.Save or a normal quit.
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
	}

	public static class Physics
	{
		static IEnumerable<Collider> Active() =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();

		// The nearest active collider on the mask's layers along the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			float best = maxDistance;
			foreach (var c in Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float? t = Enter(ray, c);
				if (t.HasValue && t.Value <= best)
				{
					best = t.Value;
					hit = new RaycastHit { point = ray.origin + ray.direction * t.Value, collider = c, distance = t.Value };
				}
			}
			return hit.collider != null;
		}

		static float? Enter(Ray ray, Collider c)
		{
			Vector3 d = ray.origin - c.Center, h = c.Half;
			Vector3[] axes = c.Axes;
			float[] half = { h.x, h.y, h.z };
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = Vector3.Dot(d, axes[i]), dir = Vector3.Dot(ray.direction, axes[i]);
				if (Math.Abs(dir) < 1e-7f) { if (Math.Abs(o) > half[i]) return null; continue; }
				float t1 = (-half[i] - o) / dir, t2 = (half[i] - o) / dir;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return null;
			}
			// A ray that starts inside a box hits it at distance 0 in this stub, unlike Unity,
			// whose Raycast does not detect colliders that contain its origin.
			return near;
		}

		class Box { internal Collider c; internal Vector3 center, half; internal Vector3[] axes; internal Rigidbody body; }

		// Separating axes of two turned boxes.
		static bool Overlap(Box a, Box b)
		{
			Vector3 d = b.center - a.center;
			float[] ea = { a.half.x, a.half.y, a.half.z }, eb = { b.half.x, b.half.y, b.half.z };
			var tests = a.axes.Concat(b.axes).Concat(a.axes.SelectMany(p => b.axes.Select(q => Vector3.Cross(p, q)))).Where(v => v.magnitude > 1e-5f);
			foreach (var axis in tests)
			{
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++) { ra += ea[i] * Math.Abs(Vector3.Dot(a.axes[i], axis)); rb += eb[i] * Math.Abs(Vector3.Dot(b.axes[i], axis)); }
				if (Math.Abs(Vector3.Dot(d, axis)) >= ra + rb) return false;
			}
			return true;
		}

		// Each frame: OnTriggerEnter/OnTriggerExit to both objects when two colliders start or
		// stop touching, one a trigger, one with a Rigidbody (on it or above), not the same body.
		internal static void Simulate()
		{
			foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
			{
				body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * body.gravityScale * Time.deltaTime);
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;
			}
			var all = Active().Select(c => new Box { c = c, center = c.Center, half = c.Half, axes = c.Axes, body = c.attachedRigidbody }).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Box a = all[i], b = all[j];
					if (!a.c.isTrigger && !b.c.isTrigger || a.body is null && b.body is null || ReferenceEquals(a.body, b.body)) continue;
					Vector3 gap = a.center - b.center;
					float r = (a.half + b.half).magnitude;
					if (Math.Abs(gap.x) > r || Math.Abs(gap.y) > r || Math.Abs(gap.z) > r || !Overlap(a, b)) continue;
					now.Add((a.c, b.c));
				}
			var gone = Engine.touching.Where(p => !now.Contains(p)).ToList();
			var began = now.Where(p => !Engine.touching.Contains(p)).ToList();
			Engine.touching = now;
			foreach (var (a, b) in gone)
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
			foreach (var (a, b) in began) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
		}

		static void Tell(Collider to, string message, Collider other)
		{
			if (!to.gameObject.activeInHierarchy || to.destroyed) return;
			foreach (var s in Engine.Scripts(to.gameObject)) Engine.Call(s, message, true, other);
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point) =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
				.FirstOrDefault(c => c.enabled && c.Contains(point));
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
	}
}
