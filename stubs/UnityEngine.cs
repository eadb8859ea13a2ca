// Stand-in for the Unity engine (UnityEngine): game objects, components, messages, coroutines, frames
// and a simple 2D raycast, enough for the game's scripts to run as they do in Unity 4. Nothing is drawn
// or heard. Host, at the end, does the part of Unity's player: it loads the scene and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float resumeAt;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s here; in Unity it is the measured length of the last frame, so it
		/// varies.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static bool mouseDown;
		/// <summary>
		/// Only button 0 can be down here, and only during the frame after a tap; every other
		/// button gives false.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Draws nothing here; Unity draws the ray in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		// as in Unity, a destroyed object equals null
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Both overloads cast to GameObject, so passing a component throws InvalidCastException
		/// here; Unity copies the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Host.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj) { Host.destroying.Add(obj); }

		// the host plays one scene: nothing is unloaded
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, loaded;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (!loaded) return;
			if (value) Host.Awake(this);
			else foreach (Coroutine c in Host.coroutines) if (!c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.go = this;
			components.Add(component);
			if (loaded) Host.Awake(this);
			return component;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName)
		{
			// A method that no behaviour has is skipped silently here; Unity's SendMessage logs an
			// error when nothing receives it.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) Host.Send(behaviour, methodName);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }

		/// <summary>
		/// Looks through inactive children as well; Unity's GetComponentInChildren returns only
		/// components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) if (found == null) found = child.GetComponentInChildren<T>();
			return found;
		}

		public T GetComponentInParent<T>() where T : class
		{
			Transform parent = transform.parentT;
			return GetComponent<T>() ?? ((object)parent == null ? null : parent.GetComponentInParent<T>());
		}
	}

	// A parent's rotation and scale are not applied to its children's positions.
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return (object)parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = (object)parentT == null ? value : value - parentT.position; }
		}

		public Quaternion rotation
		{
			get { return (object)parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		// keeps the world position
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if ((object)parentT != null) parentT.children.Remove(this);
				parentT = value;
				if ((object)value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Host.StartCoroutine(this, (IEnumerator)Host.Send(this, methodName), methodName); }

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.name == methodName) c.done = true;
		}
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public Vector2 size;
		/// <summary>
		/// A box of size centred on the world position, ignoring scale, rotation and offset;
		/// PolygonCollider2D gets the same box here, while Unity takes its shape from its points.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class PolygonCollider2D : Collider2D { }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D
	{
		// Each enabled collider of an active object on a layer of the mask whose box the segment meets, nearest first.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (GameObject g in Host.objects)
			{
				if ((layerMask & 1 << g.layer) == 0 || !g.activeInHierarchy) continue;
				foreach (Collider2D c in g.components.OfType<Collider2D>())
				{
					Bounds b = c.bounds;
					float enter = 0, exit = distance;
					if (c.enabled && Slab(origin.x, d.x, b.center.x, b.size.x, ref enter, ref exit) && Slab(origin.y, d.y, b.center.y, b.size.y, ref enter, ref exit))
						hits.Add(new RaycastHit2D { collider = c, point = origin + d * enter, distance = enter });
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		// narrows [enter, exit] to where the segment lies between the box's two sides on one axis
		static bool Slab(float origin, float dir, float center, float size, ref float enter, ref float exit)
		{
			float min = center - size / 2, max = center + size / 2;
			if (Math.Abs(dir) < 1e-6f) return origin >= min && origin <= max;
			float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	public class AudioClip : Object { }

	// a sound device: plays nothing
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	// Unity's player: loads the scene, runs its frames, passes on taps and pauses.
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroying = new List<Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frame;
		static bool tapped;

		// Loads the scene's root objects in place of the last scene; Awake runs on the active ones.
		public static void Load(params GameObject[] roots)
		{
			objects.Clear();
			coroutines.Clear();
			destroying.Clear();
			foreach (GameObject root in roots) Register(root);
			foreach (GameObject root in roots) Awake(root);
		}

		// GetMouseButtonDown(0) is true in the next frame.
		public static void Tap() { tapped = true; }

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Send(b, "OnApplicationPause", paused);
		}

		// One frame of 1/60 s: Start, Update, coroutines, then what was destroyed goes.
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			frame++;
			Input.mouseDown = tapped;
			tapped = false;
			foreach (MonoBehaviour b in Behaviours()) if (Live(b) && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours()) if (Live(b) && b.started) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToList()) if (!c.done && c.frame < frame && Time.time >= c.resumeAt) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (Object o in destroying) Remove(o);
			destroying.Clear();
			Input.mouseDown = false;
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }
		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		static void Register(GameObject g)
		{
			g.loaded = true;
			objects.Add(g);
			foreach (Transform child in g.transform.children) Register(child.gameObject);
		}

		internal static void Awake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			foreach (Transform child in g.transform.children.ToList()) Awake(child.gameObject);
		}

		// Calls a message by name, private ones too; what it throws is logged.
		internal static object Send(MonoBehaviour b, string method, params object[] args)
		{
			string key = b.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.owner == null) { c.done = true; return; }
			c.frame = frame;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { Debug.LogError(e); c.done = true; return; }
			// Any yielded value other than WaitForSeconds resumes on the next frame here; Unity
			// waits for a yielded Coroutine to finish first.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			Component component = o as Component;
			if ((object)component != null)
			{
				component.destroyed = true;
				component.go.components.Remove(component);
				return;
			}
			Transform t = ((GameObject)o).transform;
			if ((object)t.parentT != null) t.parentT.children.Remove(t);
			Kill(t);
		}

		static void Kill(Transform t)
		{
			t.gameObject.destroyed = true;
			objects.Remove(t.gameObject);
			foreach (Component c in t.gameObject.components) c.destroyed = true;
			foreach (Transform child in t.children) Kill(child);
		}

		// Instantiate: copies the object with its children and components, then loads the copy.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, copies);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = original.transform.position;
			copy.transform.localRotation = original.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in copies) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, copies);
			Register(copy);
			Awake(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			Transform from = original.transform, to = copy.transform;
			copies[original] = copy;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in original.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				copies[c] = n;
			}
			copies[from] = to;
			foreach (Transform child in from.children)
			{
				Transform t = Copy(child.gameObject, copies).transform;
				t.parentT = to;
				to.children.Add(t);
			}
			return copy;
		}

		// What Unity serializes: public and [SerializeField] fields; a reference into the copied objects points at the copy.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object value = f.GetValue(from);
					Object copy;
					if (value is Object && copies.TryGetValue((Object)value, out copy)) value = copy;
					// Arrays and lists are shared with the original here, whereas Unity's
					// Instantiate gives the copy its own.
					f.SetValue(to, value);
				}
			}
		}
	}
}
