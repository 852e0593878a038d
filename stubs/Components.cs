// Stand-in for Unity's built-in components: cameras, box colliders, bodies, renderers, sound,
// particles, lines and the old GUI parts. They keep the state the scripts set and read.
using System;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		// The enabled camera tagged MainCamera.
		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		// Orthographic: the screen spans 2 * orthographicSize in height, the aspect in width.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// This stub maps every camera as orthographic and has no perspective case, unlike
			// Unity, which follows the camera's projection.
			float half = orthographicSize, aspect = (float)Screen.width / Screen.height;
			float sx = (p.x / Screen.width * 2 - 1) * half * aspect, sy = (p.y / Screen.height * 2 - 1) * half;
			Quaternion r = transform.rotation;
			return transform.position + r * Vector3.right * sx + r * Vector3.up * sy + r * Vector3.forward * p.z;
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
	}

	// A box: its centre and size in the object's space, scaled and turned with the object.
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal Vector3 Center => transform.TransformPoint(center);
		internal Vector3[] Axes => new[] { Vector3.right, Vector3.up, Vector3.forward }.Select(a => transform.rotation * a).ToArray();
		internal Vector3 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}
	}

	public sealed class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale, c = transform.position;
			return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2;
		}
	}

	public sealed class Rigidbody : Component { }

	// Falls under gravity * gravityScale, frame by frame.
	public sealed class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		Material materialValue;
		public Material material { get => materialValue ??= new Material(); set => materialValue = value; }
		internal override void CopyFrom(Component original) =>
			materialValue = new Material { color = ((Renderer)original).material.color };
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class Sprite : Object { }

	public sealed class Texture2D : Object { }

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub, isPlaying stays true until Stop is called. In Unity it turns false on its
		/// own once the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		internal override void OnWake() { if (playOnAwake && !woken) Play(); woken = true; }
		bool woken;
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;
		public void Stop() => isPlaying = false;
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public float startWidth { get; private set; }
		public float endWidth { get; private set; }
		public int positionCount => positions.Length;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
	}

	// Drawn at its viewport position (transform x, y in 0-1) plus pixelInset, in screen pixels.
	public sealed class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture2D texture;
		public Color color = Color.gray;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			var r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return enabled && gameObject.activeInHierarchy && r.Contains(screenPosition);
		}
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
	}
}
