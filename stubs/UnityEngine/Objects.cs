// Stand-in for the engine's objects: scene objects, their parts and the scripts on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine {
	public enum PrimitiveType { Sphere, Cube }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object counts as null, as in the engine.
		internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) { if (Alive(o)) Engine.doomed.Add(o); }

		/// <summary>
		/// Only a GameObject can be copied here: passing a Component fails the cast and throws,
		/// while Unity's Instantiate also accepts a component and returns the matching component on
		/// the copy.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Copy(); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject g = ((GameObject)original).Copy();
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> parts = new List<Component>();
		internal bool inScene = true;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public GameObject() : this("New Game Object") { }

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		internal bool live { get { return inScene && activeSelf && !destroyed; } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string typeName) {
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName)).First(t => t != null);
			return AddComponent(type);
		}
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			parts.Add(c);
			if (c is MonoBehaviour m && live && Engine.loading == 0) Engine.Wake(m);
			return c;
		}

		public Component GetComponent(Type type) { return parts.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			if (value && inScene && Engine.loading == 0) foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>().ToList()) Engine.Wake(m);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) {
			if (!Engine.Broadcast(this, method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static IEnumerable<GameObject> Scene() { return Engine.objects.Where(g => g.live).ToList(); }
		public static GameObject Find(string name) { return Scene().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag,
		/// unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Scene().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene().Where(g => g.tag == tag).ToArray(); }

		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<Renderer>();
			if (type == PrimitiveType.Cube) g.AddComponent<BoxCollider>();
			else g.AddComponent<SphereCollider>();
			return g;
		}

		// A copy "X(Clone)": new scripts get the public fields; references to the original's own
		// parts point at the copy's.
		internal GameObject Copy() {
			Engine.loading++;
			GameObject g = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { [this] = g, [transform] = g.transform };
			g.transform.position = transform.position;
			g.transform.rotation = transform.rotation;
			g.transform.localScale = transform.localScale;
			foreach (Component c in parts.Skip(1)) {
				Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Clone();
				n.gameObject = g;
				g.parts.Add(n);
				map[c] = n;
			}
			foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>())
				foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object v = f.GetValue(m);
					f.SetValue(map[m], v is Object o && map.ContainsKey(o) ? map[o] : v);
				}
			Engine.loading--;
			if (g.activeSelf) foreach (MonoBehaviour m in g.parts.OfType<MonoBehaviour>()) Engine.Wake(m);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Camera camera { get { return gameObject.camera; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Vector3 localPosition { get { return position; } set { position = value; } }
		/// <summary>
		/// This property can only be set here, while Unity's eulerAngles can also be read.
		/// </summary>
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }

		// Moves along the object's own axes.
		public void Translate(Vector3 by) { position += rotation * by; }
		public void Rotate(Vector3 euler) { rotation = rotation * Quaternion.Euler(euler); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Vector3 target) {
			if (target != position) rotation = Quaternion.LookRotation(target - position, Vector3.up);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
