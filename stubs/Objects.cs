// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with Unity's null rules, cloning, messages and coroutines. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		internal static bool IsNull(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// For an object under a parent, this stub keeps that object's whole root across loads,
			// unlike Unity, which honours DontDestroyOnLoad only on root objects and warns
			// otherwise.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public int layer;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		internal bool activeSelfValue = true, asset, keep;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelfValue != value) Engine.ChangeActivity(this, () => activeSelfValue = value);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(need.type) is null) AddComponent(need.type);
			var c = Attach((Component)Activator.CreateInstance(type, true));
			if (!asset && activeInHierarchy) Engine.Wake(this, c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

		public void SendMessage(string methodName) => Engine.Send(this, methodName, false, null);
		public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, true, value);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		// What a clone copies of a built-in component beyond its fields.
		internal virtual void CopyFrom(Component original) { }
		// Called when its object first wakes in the scene.
		internal virtual void OnWake() { }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				// Only turning a script on sends a message in this stub; Unity also calls
				// OnDisable when an awoken script on an active object is turned off.
				if (value && this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) Engine.Call(mb, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal int yieldFrame;
		internal float resumeAt;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform root => parentValue is null ? this : parentValue.root;

		public Vector3 lossyScale => parentValue is null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

		public Vector3 position
		{
			get => parentValue is null ? localPosition : parentValue.TransformPoint(localPosition);
			set => localPosition = parentValue is null ? value : parentValue.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentValue is null ? localRotation : parentValue.rotation * localRotation;
			set => localRotation = parentValue is null ? value : parentValue.rotation.Inverse() * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = rotation.Inverse() * (p - position), s = lossyScale;
			return new Vector3(Over(local.x, s.x, 0), Over(local.y, s.y, 0), Over(local.z, s.z, 0));
		}

		// A parent's zero-scaled axis keeps the child on the parent on that axis, at its own scale.
		static float Over(float a, float b, float zero) => b == 0 ? zero : a / b;

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get => parentValue;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Engine.ChangeActivity(gameObject, () =>
				{
					parentValue?.children.Remove(this);
					parentValue = value;
					value?.children.Add(this);
				});
				position = p;
				rotation = r;
				Vector3 ps = value is null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Over(s.x, ps.x, s.x), Over(s.y, ps.y, s.y), Over(s.z, ps.z, s.z));
				if (value != null && value.gameObject.asset) Engine.MakeAsset(gameObject);
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void Translate(Vector3 translation) => position += rotation * translation;

		public void LookAt(Transform target)
		{
			Vector3 to = target.position - position;
			if (to.magnitude > 1e-6f) rotation = Quaternion.LookRotation(to, Vector3.up);
		}
	}
}
