// Stand-in for the engine's built-in parts: plain physics, camera, rendering data, text and audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// Each collider is an axis-aligned box centred on its object.
	public abstract class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal abstract Vector3 Extents();

		internal bool Overlaps(Collider other) {
			Vector3 d = transform.position - other.transform.position, e = Extents() + other.Extents();
			return Math.Abs(d.x) < e.x - 1e-4f && Math.Abs(d.y) < e.y - 1e-4f && Math.Abs(d.z) < e.z - 1e-4f;
		}

		internal float Distance(Vector3 p) {
			Vector3 d = transform.position - p, e = Extents();
			return new Vector3(Math.Max(Math.Abs(d.x) - e.x, 0), Math.Max(Math.Abs(d.y) - e.y, 0), Math.Max(Math.Abs(d.z) - e.z, 0)).magnitude;
		}

		// Where along the segment from + t * along the box is first met, or MaxValue.
		internal float Hit(Vector3 from, Vector3 along) {
			Vector3 c = transform.position, e = Extents();
			float enter = 0, leave = 1;
			float[] f = { from.x, from.y, from.z }, a = { along.x, along.y, along.z }, lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(a[i]) < 1e-9f) {
					if (f[i] < lo[i] || f[i] > hi[i]) return float.MaxValue;
					continue;
				}
				float t1 = (lo[i] - f[i]) / a[i], t2 = (hi[i] - f[i]) / a[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				leave = Math.Min(leave, Math.Max(t1, t2));
			}
			return enter <= leave ? enter : float.MaxValue;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents() {
			Vector3 s = transform.localScale;
			return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
		}
	}

	public class SphereCollider : Collider {
		internal override Vector3 Extents() {
			Vector3 s = transform.localScale;
			return Vector3.one * 0.5f * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
		/// <summary>
		/// upwardsModifier is ignored here, whereas Unity moves the apparent explosion point down
		/// by it so that bodies are lifted.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier = 0) {
			Vector3 away = transform.position - position;
			if (away.magnitude < radius) AddForce(away.normalized * force * (1 - away.magnitude / radius));
		}
		/// <summary>
		/// Torque has no effect in this stub; in Unity it changes the body's angular velocity.
		/// </summary>
		public void AddTorque(Vector3 torque) { }
	}

	public class Collision {
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		internal Collision(Collider other) { collider = other; }
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders() {
			return Engine.Parts<Collider>().Where(c => c.enabled).ToList();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Colliders().Where(c => c.Distance(position) <= radius).ToArray();
		}

		// Moves the bodies, then tells both sides of each pair that has just started to overlap.
		internal static void Step() {
			foreach (Rigidbody b in Engine.Parts<Rigidbody>()) {
				if (b.constraints == RigidbodyConstraints.FreezeAll) continue;
				if (b.useGravity) b.velocity.y -= 9.81f * 0.02f;
				b.transform.position += b.velocity * 0.02f;
			}
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> started = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				if (!all[i].rigidbody) continue;
				for (int j = 0; j < all.Count; j++) {
					if (j == i || j < i && all[j].rigidbody || all[j].gameObject == all[i].gameObject || !all[i].Overlaps(all[j])) continue;
					now.Add((all[i], all[j]));
					if (!touching.Contains((all[i], all[j]))) started.Add((all[i], all[j]));
				}
			}
			touching = now;
			// Overlapping bodies are only reported here: they are never pushed apart and no Stay
			// or Exit message is sent, unlike Unity's physics.
			foreach ((Collider a, Collider b) in started) {
				if (a.isTrigger || b.isTrigger) {
					Engine.Broadcast(a.gameObject, "OnTriggerEnter", b);
					Engine.Broadcast(b.gameObject, "OnTriggerEnter", a);
				} else {
					Engine.Broadcast(a.gameObject, "OnCollisionEnter", new Collision(b));
					Engine.Broadcast(b.gameObject, "OnCollisionEnter", new Collision(a));
				}
			}
		}
	}

	public class Camera : Component {
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.camera);
				return g ? g.camera : null;
			}
		}

		// Half the view's height at a depth.
		float HalfHeight(float depth) {
			return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);
		}

		// x, y in screen pixels from the bottom left; z is the depth in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float h = HalfHeight(p.z), w = h * Screen.width / Screen.height;
			return transform.position + transform.rotation * new Vector3((2 * p.x / Screen.width - 1) * w, (2 * p.y / Screen.height - 1) * h, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z), w = h * Screen.width / Screen.height;
			return new Vector3((l.x / w + 1) * Screen.width / 2, (l.y / h + 1) * Screen.height / 2, l.z);
		}
	}

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new shader here, where Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		/// <summary>
		/// The width and height are ignored and kept nowhere, unlike Unity's texture, which has
		/// that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object { }

	public class Material : Object {
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	// Reading material gives this renderer its own copy, as in the engine.
	public class Renderer : Component {
		public bool enabled = true;
		Material shared = new Material();
		bool own = true;
		public Material material {
			get {
				if (!own && shared != null) shared = new Material(shared);
				own = true;
				return shared;
			}
			set {
				shared = value;
				own = false;
			}
		}
		internal override Component Clone() {
			Renderer r = (Renderer)base.Clone();
			r.own = false;
			return r;
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer { }

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Component {
		public string text = "";
	}

	public class GUITexture : Component {
		public Texture texture;
	}

	// A blank clip has no samples.
	public class AudioClip : Object {
		internal readonly float[] samples;
		internal readonly int frequency;
		public AudioClip(float[] samples, int frequency) {
			this.samples = samples;
			this.frequency = frequency;
		}
		public AudioClip() : this(new float[0], 44100) { }
	}

	public enum FFTWindow { Rectangular }

	// Audio is a device here: a source keeps its state and play position.
	public class AudioSource : Component {
		public AudioClip clip;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() {
			isPlaying = false;
			time = 0;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			GameObject g = new GameObject("One shot audio");
			g.transform.position = position;
			AudioSource s = g.AddComponent<AudioSource>();
			s.clip = clip;
			s.Play();
		}

		// Magnitudes of the playing clip's spectrum at the play position, from 2n samples.
		public float[] GetSpectrumData(int n, int channel, FFTWindow window) {
			// Any n is accepted and the channel and window are ignored; Unity wants a power of two
			// from 64 to 8192.
			float[] spectrum = new float[n];
			if (!isPlaying || clip == null || clip.samples.Length == 0) return spectrum;
			int start = (int)(time * clip.frequency);
			for (int k = 0; k < n; k++) {
				double re = 0, im = 0;
				for (int i = 0; i < 2 * n; i++) {
					double s = clip.samples[(start + i) % clip.samples.Length], a = Math.PI * k * i / n;
					re += s * Math.Cos(a);
					im -= s * Math.Sin(a);
				}
				spectrum[k] = (float)(Math.Sqrt(re * re + im * im) / n);
			}
			return spectrum;
		}
	}

	public class WWW {
		public static string EscapeURL(string s, System.Text.Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
	}

	// Compiles and draws nothing.
	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
