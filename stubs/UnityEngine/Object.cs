// A plain stand-in for the Unity engine, not Unity itself: objects, components, prefabs, Instantiate and
// Destroy, and the player loop that runs the scripts' Awake, Start, Update and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		[NonSerialized] internal bool destroyed;

		public static T Instantiate<T>(T original) where T : Object {
			return Instantiate(original, null);
		}

		/// <summary>
		/// Copies the whole hierarchy. Each component is made anew, so its field initialisers run, then takes
		/// the original's engine fields and the script fields that hold engine objects, pointed at the copies
		/// where they point inside the hierarchy. Awake runs at the end, where the copy is live.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			GameObject root = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			var copies = new List<Component>();
			foreach (GameObject g in root.hierarchy()) {
				var copy = new GameObject(g == root ? g.name + "(Clone)" : g.name, false) { tag = g.tag };
				map[g] = copy;
				foreach (Component c in g.components) {
					Component d = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.attach(d);
					map[c] = d;
					copies.Add(d);
				}
			}
			foreach (Component c in map.Keys.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Script fields of other types, such as int or string, are not copied and
						// keep their initial values here, unlike Unity, which copies their
						// serialized values.
						if (f.IsDefined(typeof(NonSerializedAttribute)) || t.Assembly != typeof(Object).Assembly && !typeof(Object).IsAssignableFrom(f.FieldType)) {
							continue;
						}
						object value = f.GetValue(c);
						f.SetValue(map[c], value is Object o && map.TryGetValue(o, out Object m) ? m : value);
					}
				}
			}
			foreach (GameObject g in root.hierarchy()) {
				((GameObject)map[g]).transform.parent = g == root ? parent : ((GameObject)map[g.transform.parent.gameObject]).transform;
			}
			if (((GameObject)map[root]).live) {
				copies.ForEach(c => PlayerLoop.send(c, "Awake"));
			}
			return (T)map[original];
		}

		/// <summary>
		/// Takes effect at once here, and no OnDestroy message reaches scripts, unlike Unity, which
		/// destroys at the end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject g) {
				foreach (GameObject h in g.hierarchy().ToList()) {
					h.destroyed = true;
					h.components.ForEach(c => Destroy(c));
				}
				g.transform.parent = null;
			}
			else if (obj is Component c && !c.destroyed) {
				c.destroyed = true;
				c.ondestroy();
			}
		}

		/// <summary>
		/// Does nothing here; Unity keeps the object across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
		}

		public static T FindObjectOfType<T>() where T : Object {
			return PlayerLoop.components.Where(c => c.running).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		/// <summary>The host's mark for a prefab: made outside the scene, its scripts run only in live copies.</summary>
		public bool isPrefab;
		[NonSerialized] internal List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool withTransform) {
			this.name = name;
			PlayerLoop.objects.Add(this);
			if (withTransform) {
				attach(new RectTransform());
			}
		}

		public Transform transform => (Transform)components[0];

		public bool live {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (t.gameObject.isPrefab || t.gameObject.destroyed) {
						return false;
					}
				}
				return true;
			}
		}

		public T GetComponent<T>() {
			return GetComponents<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>() {
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			attach(c);
			if (live) {
				PlayerLoop.send(c, "Awake");
			}
			return c;
		}

		public static GameObject FindWithTag(string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return PlayerLoop.objects.FirstOrDefault(g => g.tag == tag && g.live);
		}

		internal void attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			PlayerLoop.components.Add(c);
		}

		/// <summary>This object and every object below it, parents first.</summary>
		public IEnumerable<GameObject> hierarchy() {
			yield return this;
			foreach (Transform child in transform.children.ToList()) {
				foreach (GameObject g in child.gameObject.hierarchy()) {
					yield return g;
				}
			}
		}
	}

	public class Component : Object {
		[NonSerialized] public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal bool running => !destroyed && gameObject.live;

		internal virtual void ondestroy() {
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool started;

		/// <summary>Runs the routine up to its first yield at once, then on later frames.</summary>
		public void StartCoroutine(IEnumerator routine) {
			var r = new PlayerLoop.Routine { owner = this, routine = routine };
			if (r.step()) {
				PlayerLoop.routines.Add(r);
			}
		}

		public void StopCoroutine(IEnumerator routine) {
			PlayerLoop.routines.RemoveAll(r => r.routine == routine);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		[NonSerialized] Transform parentfield;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get => parentfield;
			set {
				parentfield?.children.Remove(this);
				parentfield = value;
				value?.children.Add(this);
			}
		}

		public Vector3 TransformDirection(Vector3 direction) {
			// Uses only this transform's own rotation, not its parents', unlike Unity, which uses
			// the world rotation.
			return rotation * direction;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>The engine's part of each frame, which the host drives.</summary>
	public static class PlayerLoop {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int frame;
			public float wake;

			public bool step() {
				if (!routine.MoveNext()) {
					return false;
				}
				frame = frameCount;
				// Any yielded value other than WaitForSeconds waits one frame, so a yielded
				// IEnumerator is not run as a nested coroutine, as Unity would run it.
				wake = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
				return true;
			}
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frameCount;

		/// <summary>Start for each live script not yet started, in the order they were made, then Update, then the coroutines.</summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			frameCount++;
			MonoBehaviour[] scripts = components.OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour m in scripts) {
				if (!m.started && m.enabled && m.running) {
					m.started = true;
					send(m, "Start");
				}
			}
			foreach (MonoBehaviour m in scripts) {
				if (m.started && m.enabled && m.running) {
					send(m, "Update");
				}
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner.running || r.frame < frameCount && Time.time >= r.wake && !r.step()) {
					routines.Remove(r);
				}
			}
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		/// <summary>Destroys every object and starts the clock again, as at a new launch.</summary>
		public static void Reset() {
			objects.ToList().ForEach(Object.Destroy);
			objects.Clear();
			components.Clear();
			routines.Clear();
			Time.time = 0;
			Input.axes.Clear();
			PlayerPrefs.store = null;
		}

		internal static void send(Component c, string message) {
			var key = (c.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method)) {
				for (Type t = c.GetType(); method == null && typeof(MonoBehaviour).IsAssignableFrom(t); t = t.BaseType) {
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[key] = method;
			}
			try {
				method?.Invoke(c, null);
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
