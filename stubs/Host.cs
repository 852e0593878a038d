// The host side of the engine stand-in: what the player and the Unity player do, for the
// example and the tests. It is not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		public const float FrameTime = 1f / 60;

		// Everything back to a new start: no objects, no scenes, time 0, prefs in memory.
		public static void Reset(int seed = 0)
		{
			foreach (var go in Engine.objects.ToList()) Engine.DestroyNow(go);
			Engine.Reset();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Screen.width = 1024; Screen.height = 768;
			Input.NextFrame();
			Application.urls.Clear(); Application.quit = false; Application.loadedLevel = 0; Application.loadedLevelName = null;
			Debug.lines.Clear();
			UnityEngine.Analytics.Analytics.events.Clear();
			Everyplay.recording = false; Everyplay.maxMinutes = 0;
			PlayerPrefs.Open(null);
			UnityEngine.Random.source = new System.Random(seed);
		}

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Step(); }
		public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-3));

		// Steps until the condition holds (true) or the seconds run out (false).
		public static bool RunUntil(Func<bool> done, float seconds)
		{
			for (int i = 0; i < seconds / FrameTime; i++) { if (done()) return true; Engine.Step(); }
			return done();
		}

		// Input for the next frame only.
		public static void Touch(Vector2 screenPosition, TouchPhase phase) => Input.nextTouches.Add(new UnityEngine.Touch { position = screenPosition, phase = phase });
		public static void Key(KeyCode key) => Input.nextKeys.Add(key);
		public static void Mouse(Vector3 position, bool down = false, bool up = false) { Input.nextMouse = position; Input.nextDown = down; Input.nextUp = up; }
		public static void Click(GameObject go) => Engine.clicks.Add(go);

		// A touch that begins, stays a frame and ends at one screen point.
		public static void Tap(Vector2 screenPosition)
		{
			Touch(screenPosition, TouchPhase.Began); Step();
			Touch(screenPosition, TouchPhase.Ended); Step();
		}

		// The screen point of a world point, seen by a camera (the main one when none is named).
		public static Vector2 ScreenPoint(Vector3 world, Camera camera = null)
		{
			camera ??= Camera.main;
			Vector3 o = camera.ScreenToWorldPoint(Vector3.zero), x = camera.ScreenToWorldPoint(new Vector3(1, 0, 0)) - o, y = camera.ScreenToWorldPoint(new Vector3(0, 1, 0)) - o;
			Vector3 d = world - o;
			return new Vector2(Vector3.Dot(d, x) / Vector3.Dot(x, x), Vector3.Dot(d, y) / Vector3.Dot(y, y));
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void PrefsFile(string path) => PlayerPrefs.Open(path);

		// An asset outside the scene: never found, updated or unloaded; children parented to it
		// become part of it.
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			Engine.MakeAsset(go);
			return go;
		}

		// The builder makes the scene's objects; Application.LoadLevel(name) runs it. Its index is
		// the order of registration.
		public static void Register(string scene, Action builder) => Engine.scenes[scene] = builder;
		public static void Load(string scene) => Engine.Load(scene);
		public static string Scene => Application.loadedLevelName;

		// Any object of the scene by name, active or not.
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

		public static bool Echo { get => Debug.echo; set => Debug.echo = value; }
		public static IReadOnlyList<string> Log => Debug.lines;
		public static IReadOnlyList<string> Urls => Application.urls;
		public static bool QuitCalled => Application.quit;
		public static IReadOnlyList<(string name, Dictionary<string, object> data)> Events => UnityEngine.Analytics.Analytics.events;
		public static bool Recording => Everyplay.recording;
		public static int RecordingMaxMinutes => Everyplay.maxMinutes;
	}
}
