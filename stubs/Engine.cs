// Stand-in for the Unity player loop: wakes and starts scripts, runs Update, coroutines,
// InvokeRepeating, trigger messages, end-of-frame destruction and scene loads, one frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float at, rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<(GameObject, Component)> pendingWake = new List<(GameObject, Component)>();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static List<GameObject> clicks = new List<GameObject>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLoad;
		internal static int frame;
		internal static bool inFrame, building;

		internal static void Reset()
		{
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
			pendingWake.Clear(); touching.Clear(); clicks.Clear(); scenes.Clear();
			pendingLoad = null; frame = 0; inFrame = building = false;
		}

		static IEnumerable<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));

		internal static IEnumerable<MonoBehaviour> Scripts(GameObject go) => go.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();

		// Runs a change of activity or parent, then wakes what became active and stops the
		// coroutines of what became inactive.
		internal static void ChangeActivity(GameObject go, Action change)
		{
			var before = Tree(go).Where(o => o.activeInHierarchy).ToList();
			change();
			foreach (var o in Tree(go).ToList())
			{
				bool was = before.Contains(o), now = o.activeInHierarchy;
				if (!was && now && !o.asset) Wake(o, null);
				// Deactivation only stops coroutines in this stub. Unity also calls OnDisable on
				// each script of an object that becomes inactive.
				if (was && !now) coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, o));
			}
		}

		internal static void MakeAsset(GameObject go)
		{
			foreach (var o in Tree(go)) { o.asset = true; objects.Remove(o); }
		}

		// Awake (once) and OnEnable for one script, or for all of an object's scripts; the host's
		// objects wait for the next frame, so that it can set their fields first.
		internal static void Wake(GameObject go, Component only)
		{
			if (!inFrame || building) { if (!pendingWake.Contains((go, only))) pendingWake.Add((go, only)); return; }
			foreach (var c in go.components.ToList())
			{
				if (only != null && !ReferenceEquals(c, only)) continue;
				c.OnWake();
				if (c is MonoBehaviour b)
				{
					if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
					if (b.enabled && go.activeInHierarchy) Call(b, "OnEnable");
				}
			}
		}

		internal static void FlushWakes()
		{
			bool was = inFrame;
			inFrame = true;
			while (pendingWake.Count > 0)
			{
				var (go, only) = pendingWake[0];
				pendingWake.RemoveAt(0);
				if (go.activeInHierarchy && !go.asset) Wake(go, only);
			}
			inFrame = was;
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name)
		{
			if (!methodCache.TryGetValue((t, name), out var found))
			{
				var list = new List<MethodInfo>();
				for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
					list.AddRange(k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(l => l.GetBaseDefinition() == m.GetBaseDefinition())));
				methodCache[(t, name)] = found = list.ToArray();
			}
			return found;
		}

		// Calls a script's method by name, as Unity does for lifecycle and messages; a returned
		// IEnumerator runs as a coroutine. Returns whether the script has such a method.
		internal static bool Call(MonoBehaviour b, string name, bool hasValue = false, object value = null)
		{
			var methods = Methods(b.GetType(), name);
			var m = methods.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? methods.FirstOrDefault();
			if (m == null) return false;
			var ps = m.GetParameters();
			if (ps.Length > (hasValue ? 1 : 0))
			{
				Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": it requires 1 parameter.");
				return true;
			}
			try
			{
				object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(value, ps[0].ParameterType) };
				if (m.Invoke(b, args) is IEnumerator e) StartCoroutine(b, e);
			}
			catch (Exception ex) { Debug.LogException(ex is TargetInvocationException t ? t.InnerException : ex); }
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type);
		}

		internal static void Send(GameObject go, string name, bool hasValue, object value)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (var b in Scripts(go)) received |= Call(b, name, hasValue, value);
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { Finish(c); return; }
			}
			catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
			c.waitFor = c.routine.Current;
			c.yieldFrame = frame;
			if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}

		static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

		static bool Ready(Coroutine c) => c.waitFor switch
		{
			WaitForSeconds _ => Time.time >= c.resumeAt - 1e-5f,
			Coroutine other => other.done,
			_ => frame > c.yieldFrame,
		};

		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (var o in Tree(copy).Where(o => o.activeInHierarchy)) Wake(o, null);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) { parent.children.Add(copy.transform); SetParentField(copy.transform, parent); }
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in source.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static readonly FieldInfo parentField = typeof(Transform).GetField("parentValue", BindingFlags.Instance | BindingFlags.NonPublic);
		static void SetParentField(Transform t, Transform parent) => parentField.SetValue(t, parent);

		// Scripts get their public fields, built-in parts all their own fields; references into
		// the original hierarchy point into the copy.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform) return;
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool script = typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Engine).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// This stub copies script fields by visibility alone. Unlike Unity's
					// Instantiate, it skips private fields marked SerializeField and copies public
					// fields marked NonSerialized.
					if (script && !f.IsPublic || t == typeof(MonoBehaviour)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			to.CopyFrom(from);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// Only arrays are copied. Other reference values, such as a List or an instance of a
			// serializable class, end up shared by the original and the clone, while Unity's
			// Instantiate gives the clone its own copy.
			return value;
		}

		internal static void DestroyNow(Object obj)
		{
			// This stub sends neither OnDisable nor OnDestroy to the scripts of what it destroys,
			// unlike Unity, which calls both.
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (var o in Tree(go).ToList())
				{
					o.destroyed = true;
					objects.Remove(o);
					foreach (var c in o.components) c.destroyed = true;
					coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, o));
					invokes.RemoveAll(i => ReferenceEquals(i.owner.gameObject, o));
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(k => k.owner == (object)c);
				invokes.RemoveAll(i => i.owner == (object)c);
			}
			else obj.destroyed = true;
		}

		internal static void Load(string scene)
		{
			if (!scenes.TryGetValue(scene, out var build)) { Debug.LogError("Scene '" + scene + "' couldn't be loaded"); return; }
			foreach (var go in objects.Where(o => !o.transform.root.gameObject.keep).ToList()) DestroyNow(go);
			Application.loadedLevel = scenes.Keys.ToList().IndexOf(scene);
			Application.loadedLevelName = scene;
			Debug.Log("Loaded scene " + scene);
			building = true;
			try { build(); } finally { building = false; }
			FlushWakes();
		}

		internal static void Step()
		{
			frame++;
			Time.deltaTime = Time.frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.frameTime;
			Input.NextFrame();
			inFrame = true;
			try
			{
				FlushWakes();
				for (bool more = true; more;)
				{
					more = false;
					foreach (var b in Live().Where(b => !b.started).ToList())
					{
						if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
						b.started = more = true;
						Call(b, "Start");
					}
				}
				Physics.Simulate();
				foreach (var go in clicks.ToList()) foreach (var b in Scripts(go)) Call(b, "OnMouseDown");
				clicks.Clear();
				foreach (var b in Live().Where(b => b.started).ToList())
					if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
				foreach (var inv in invokes.Where(i => Time.time >= i.at - 1e-5f).ToList())
				{
					inv.at += inv.rate;
					Call(inv.owner, inv.method);
				}
				foreach (var c in coroutines.ToList())
					if (!c.done && coroutines.Contains(c) && Ready(c)) Advance(c);
				while (destroyQueue.Count > 0)
				{
					var o = destroyQueue[0];
					destroyQueue.RemoveAt(0);
					DestroyNow(o);
				}
			}
			finally { inFrame = false; }
			if (pendingLoad != null)
			{
				var scene = pendingLoad;
				pendingLoad = null;
				Load(scene);
			}
		}

		static IEnumerable<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
	}
}
