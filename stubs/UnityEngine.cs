// Stand-in for the Unity engine (namespace UnityEngine): a plain, non-rendering replacement that holds
// only the types and members the game's scripts call. It keeps the scene's objects, runs the component
// life cycle, the frame loop with scaled time, coroutines, Invoke and SendMessage as Unity does. There is
// no rendering, physics simulation, animation playback or sound output. The class Host at the end is
// the stand-in's own entry for the program that plays Unity's part (example/) and for the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public class Object
	{
		string object_name;
		internal bool destroyed;

		/// <summary>
		/// Setting name on a component only stores it here, and reading it still gives the object's
		/// name; in Unity the setter renames the GameObject.
		/// </summary>
		public string name
		{
			get { return this is Component c && c.game_object != null ? c.game_object.name : object_name; }
			set { object_name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool a_null = a is null || a.destroyed, b_null = b is null || b.destroyed;
			if (a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object clone() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj is null) return;
			Host.pending_destroys.Add((obj, Host.time + t));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be copied here, and a component original throws; Unity copies
			// that component's object and returns the copied component.
			if (!(original is GameObject src)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject copy = GameObject.copy_tree(src);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.refresh();
			return (T)(Object)copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Host.live_objects().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool is_prefab;
		public Transform transform;
		/// <summary>
		/// Any string is accepted as a tag here, and FindGameObjectWithTag returns null for an
		/// unknown one; Unity throws when a tag not defined in the project is assigned or searched
		/// for.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.game_object = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy { get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool in_scene { get { return !destroyed && !transform.root.gameObject.is_prefab; } }
		internal bool live { get { return in_scene && activeInHierarchy && !Host.building; } }

		public void SetActive(bool value)
		{
			if (active_self == value) return;
			active_self = value;
			refresh();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.game_object = this;
			components.Add(c);
			refresh();
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string t)
		{
			return Host.live_objects().FirstOrDefault(g => g.tag == t);
		}

		public static GameObject[] FindGameObjectsWithTag(string t)
		{
			return Host.live_objects().Where(g => g.tag == t).ToArray();
		}

		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy || destroyed) return;
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != method) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1 || ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)) continue;
					object[] args = ps.Length == 0 ? new object[0] : new object[] { value };
					received = true;
					Host.call(m, b, args);
					break;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Runs Awake, OnEnable and OnDisable for this object and its children as their state changes.
		internal void refresh()
		{
			bool is_live = live;
			foreach (Component c in components.ToList())
			{
				if (c is Behaviour b) b.refresh(is_live);
			}
			if (!is_live) Host.stop_routines(this);
			foreach (Transform child in transform.children.ToList()) child.gameObject.refresh();
		}

		// Field values are copied as they are.
		internal static GameObject copy_tree(GameObject src)
		{
			var copy = new GameObject(src.transform.parent == null ? src.name + "(Clone)" : src.name);
			copy.tag = src.tag;
			copy.active_self = src.active_self;
			copy.transform.local_position = src.transform.local_position;
			copy.transform.rotation = src.transform.rotation;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				// Each copied component still refers to the original's objects, whereas Unity
				// points references within the copied hierarchy at their copies.
				var cc = (Component)c.clone();
				cc.game_object = copy;
				cc.on_copy();
				copy.components.Add(cc);
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject child_copy = copy_tree(child.gameObject);
				child_copy.transform.attach_to(copy.transform);
			}
			return copy;
		}

		internal void destroy()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToList()) child.gameObject.destroy();
			foreach (Component c in components)
			{
				if (c is Behaviour b) b.refresh(false);
				c.destroyed = true;
			}
			Host.stop_routines(this);
			destroyed = true;
			transform.parent?.children.Remove(transform);
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject game_object;
		public GameObject gameObject { get { return game_object; } }
		public Transform transform { get { return game_object.transform; } }
		public T GetComponent<T>() where T : class { return game_object.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return game_object.GetComponentInChildren<T>(); }
		public bool CompareTag(string t) { return game_object.tag == t; }
		public void SendMessage(string method, SendMessageOptions options) { game_object.SendMessage(method, null, options); }
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { game_object.SendMessage(method, value, options); }
		internal virtual void on_copy() { }
	}

	public class Behaviour : Component
	{
		bool is_enabled = true;
		internal bool awoken, started, was_enabled;

		public bool enabled
		{
			get { return is_enabled; }
			set { is_enabled = value; if (game_object != null) refresh(game_object.live); }
		}

		public bool isActiveAndEnabled { get { return is_enabled && game_object.activeInHierarchy; } }

		internal void refresh(bool object_live)
		{
			if (object_live && !awoken)
			{
				awoken = true;
				Host.call_named(this, "Awake");
			}
			bool now = object_live && is_enabled && !destroyed;
			if (now == was_enabled) return;
			was_enabled = now;
			Host.call_named(this, now ? "OnEnable" : "OnDisable");
		}

		internal override void on_copy() { awoken = started = was_enabled = false; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return start(routine, null); }

		// Only a routine started by name can be stopped by name, as in Unity.
		public Coroutine StartCoroutine(string method)
		{
			return start((IEnumerator)Host.named_method(GetType(), method).Invoke(this, null), method);
		}

		public void StopCoroutine(string method) { Host.routines.RemoveAll(r => r.owner == this && r.name == method); }

		Coroutine start(IEnumerator routine, string name)
		{
			var r = new Host.Routine { owner = this, it = routine, name = name };
			if (Host.step(r)) Host.routines.Add(r);
			return new Coroutine();
		}

		public void Invoke(string method, float time)
		{
			Host.invokes.Add((this, method, Host.time + time));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 local_position;
		internal Vector3 euler;
		Transform parent_transform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// World position here is the parent's position plus the local offset, so parent rotation
		/// and scale are ignored; Unity applies both.
		/// </summary>
		public Vector3 position
		{
			get { return parent_transform == null ? local_position : parent_transform.position + local_position; }
			set { local_position = parent_transform == null ? value : value - parent_transform.position; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { euler = euler }; }
			set { eulerAngles = value.euler; }
		}

		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
		}

		static float wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public Transform parent
		{
			get { return parent_transform; }
			set
			{
				Vector3 world = position;
				attach_to(value);
				position = world;
				game_object.refresh();
			}
		}

		internal void attach_to(Transform p)
		{
			parent_transform?.children.Remove(this);
			parent_transform = p;
			p?.children.Add(this);
		}

		public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			if (d.magnitude < 1e-6f) return;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180.0 / Math.PI);
			eulerAngles = new Vector3(pitch, yaw, 0f);
		}

		/// <summary>
		/// Adds the angles to the stored Euler angles, whereas Unity composes the rotation about
		/// the object's own axes.
		/// </summary>
		public void Rotate(float x, float y, float z) { eulerAngles = euler + new Vector3(x, y, z); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float max_distance)
		{
			Vector3 d = target - current;
			float length = d.magnitude;
			if (length <= max_distance || length == 0f) return target;
			return current + d / length * max_distance;
		}

		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	// Holds the rotation as Euler angles: the stand-in composes no rotations beyond what Transform does.
	public struct Quaternion
	{
		internal Vector3 euler;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { euler = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Ray { }

	public static class Mathf
	{
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random source = new System.Random();
		/// <summary>
		/// Seeds System.Random, so a given seed yields different numbers than in Unity; the float
		/// Range also excludes max, which Unity's includes.
		/// </summary>
		public static void InitState(int seed) { source = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Host.frame_time * timeScale; } }
		public static float time { get { return (float)Host.time; } }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process, whereas Unity writes them to disk so they
		/// survive a restart.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static int GetInt(string key, int d = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : d; }
		public static float GetFloat(string key, float d = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : d; }
		public static string GetString(string key, string d = "") { return values.TryGetValue(key, out object v) && v is string s ? s : d; }
		public static void SetInt(string key, int v) { values[key] = v; }
		public static void SetFloat(string key, float v) { values[key] = v; }
		public static void SetString(string key, string v) { values[key] = v; }
		public static IEnumerable<KeyValuePair<string, object>> all() { return values.OrderBy(p => p.Key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.log(message + "", false); }
		public static void LogError(object message) { Host.log(message + "", true); }
	}

	public static class Application
	{
		/// <summary>
		/// Only records and logs the address, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Host.opened_urls.Add(url); Host.log("OpenURL " + url, false); }
		/// <summary>
		/// Only raises quit_asked for the host loop, whereas Unity closes the player.
		/// </summary>
		public static void Quit() { Host.quit_asked = true; Host.log("Application.Quit", false); }
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AnimationClip : Object { }
	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	// Records the state and parameters; the state machine asset is not rebuilt, so whoever plays
	// Unity's part calls Play with the state the controller would enter.
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
		public void Play(string state_name) { state = state_name; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
		public void SetTrigger(string p) { parameters[p] = true; }
		public void SetBool(string p, bool v) { parameters[p] = v; }
		public bool GetBool(string p) { return parameters.TryGetValue(p, out object v) && v is bool b && b; }
		public void SetFloat(string p, float v) { parameters[p] = v; }
		public float GetFloat(string p) { return parameters.TryGetValue(p, out object v) && v is float f ? f : 0f; }
	}

	public class AnimationState { public float speed = 1f; }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		/// <summary>
		/// An unknown clip name creates a state here, whereas Unity returns null for a clip the
		/// Animation lacks.
		/// </summary>
		public AnimationState this[string clip]
		{
			get { if (!states.ContainsKey(clip)) states[clip] = new AnimationState(); return states[clip]; }
		}
		/// <summary>
		/// Records the clip at once and ignores the fade length, and IsPlaying stays true until
		/// another CrossFade; in Unity a non-looping clip stops at its end.
		/// </summary>
		public void CrossFade(string clip, float fade_length) { playing = clip; }
		public bool IsPlaying(string clip) { return playing == clip; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// isPlaying is a settable field that stays true once set, even with no clip; Unity's is
		/// read-only and turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collider : Component { }

	public static class Physics
	{
		/// <summary>
		/// Tests each live Collider's object position against the radius, whatever the collider's
		/// shape or size; Unity tests the colliders' volumes.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Host.live_objects().SelectMany(g => g.components.OfType<Collider>())
				.Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
	}

	// The stand-in's own entry for whoever plays Unity's part: scenes, the frame loop and what was logged.
	public static class Host
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public string name; public int frame; public double resume_at; }

		public const float frame_time = 1f / 60f;
		internal static double time;
		internal static int frame_count;
		internal static bool building;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<(Object obj, double at)> pending_destroys = new List<(Object, double)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pending_scene;
		internal static string active_scene = "";
		public static int scenes_loaded;

		public static readonly List<string> opened_urls = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static bool quit_asked;
		/// <summary>Receives every logged line and whether it is an error.</summary>
		public static Action<string, bool> on_log;

		public static void register_scene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>An object kept out of the scene, as a prefab asset: not found, not updated.</summary>
		public static GameObject prefab(string name)
		{
			return new GameObject(name) { is_prefab = true };
		}

		/// <summary>Replaces every scene object with the named scene now.</summary>
		public static void load_scene(string name)
		{
			clear();
			scenes_loaded++;
			active_scene = name;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) g.refresh();
		}

		internal static void ask_scene(string name) { pending_scene = name; }

		public static GameObject find(string name)
		{
			var all = objects.Where(g => g.in_scene && g.name == name).ToList();
			return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
		}

		public static IEnumerable<GameObject> scene_objects() { return objects.Where(g => g.in_scene).ToList(); }
		internal static List<GameObject> live_objects() { return objects.Where(g => g.live).ToList(); }

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void frame()
		{
			frame_count++;
			time += Time.deltaTime;
			var behaviours = live_objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; call_named(b, "Start"); }
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.started && b.isActiveAndEnabled && !b.destroyed) call_named(b, "Update");
			}
			foreach (var inv in invokes.ToList())
			{
				if (time + 1e-6 < inv.at) continue;
				invokes.Remove(inv);
				if (inv.owner.gameObject.live)
					call(inv.owner.GetType().GetMethod(inv.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), inv.owner, new object[0]);
			}
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r)) continue;
				bool due = r.resume_at < 0 ? frame_count > r.frame : time + 1e-6 >= r.resume_at;
				if (!due) continue;
				bool more = false;
				try { more = step(r); }
				catch (Exception e) { log(e.ToString(), true); }
				if (!more) routines.Remove(r);
			}
			foreach (var d in pending_destroys.ToList())
			{
				if (time + 1e-6 < d.at) continue;
				pending_destroys.Remove(d);
				if (d.obj is GameObject g) g.destroy();
				else if (d.obj is Component c && !c.destroyed)
				{
					if (c is Behaviour b) b.refresh(false);
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			if (pending_scene != null)
			{
				string name = pending_scene;
				pending_scene = null;
				load_scene(name);
			}
		}

		/// <summary>Runs that many seconds of frames.</summary>
		public static void run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / frame_time - 1e-3);
			for (int i = 0; i < frames && !quit_asked; i++) frame();
		}

		/// <summary>Clears the world for a fresh start: objects, time, logs and requests.</summary>
		public static void reset()
		{
			clear();
			Time.timeScale = 1f;
			time = 0;
			pending_scene = null;
			opened_urls.Clear();
			errors.Clear();
			quit_asked = false;
		}

		static void clear()
		{
			foreach (GameObject g in objects.ToList()) g.destroy();
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			pending_destroys.Clear();
		}

		internal static bool step(Routine r)
		{
			if (!r.it.MoveNext()) return false;
			r.frame = frame_count;
			r.resume_at = r.it.Current is WaitForSeconds w ? time + w.seconds : -1;
			return true;
		}

		internal static void stop_routines(GameObject g)
		{
			routines.RemoveAll(r => r.owner.gameObject == g || r.owner.gameObject is null || r.owner.destroyed);
		}

		internal static void log(string line, bool error)
		{
			if (error) errors.Add(line);
			on_log?.Invoke(line, error);
		}

		static readonly Dictionary<(Type, string), MethodInfo> named = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo named_method(Type type, string method)
		{
			if (!named.TryGetValue((type, method), out MethodInfo m))
				named[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return m;
		}

		internal static void call_named(Behaviour b, string method)
		{
			if (!(b is MonoBehaviour)) return;
			var m = named_method(b.GetType(), method);
			if (m == null) return;
			try { call(m, b, new object[0]); }
			catch (Exception e) { log(e.ToString(), true); }
		}

		internal static void call(MethodInfo m, object target, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}
}

namespace UnityEngine.AI
{
	/// <summary>
	/// Has no members, whereas Unity's agent moves its object over a navigation mesh.
	/// </summary>
	public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	public static class SceneManager
	{
		/// <summary>As in Unity, the scene is replaced at the end of the frame.</summary>
		public static void LoadScene(string name) { Host.ask_scene(name); }
		public static Scene GetActiveScene() { return new Scene { name = Host.active_scene }; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1f;
		public Sprite sprite;
		public Color color = Color.white;
		public bool raycastTarget = true;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		float current;
		public float minValue = 0f, maxValue = 1f;
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}
}
