// Stand-in for the Unity engine (UnityEngine): it draws and plays nothing, but runs the scripts as
// the engine would: frames, Awake/Start/Update, coroutines, clicks and levels. Engine is not Unity's:
// it is the part that the player drives in place of the engine's own loop.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static List<(string name, Action build)> levels = new List<(string name, Action build)>();
		internal static double time;
		internal static string pendingLevel;
		static List<(MonoBehaviour owner, IEnumerator body, double wake)> routines = new List<(MonoBehaviour owner, IEnumerator body, double wake)>();

		// Destroys every object, the kept ones too, and forgets the levels.
		public static void Reset () {
			Destroy(true);
			levels.Clear();
			routines.Clear();
			pendingLevel = null;
		}

		static void Destroy (bool kept) {
			foreach (GameObject o in objects.Where(o => kept || !o.kept).ToList()) {
				o.destroyed = true;
				objects.Remove(o);
			}
		}

		public static void Load (int index) {
			Destroy(false);
			pendingLevel = null;
			Application.loadedLevel = index;
			levels[index].build();
		}

		public static void Run (float seconds) {
			for (int i = Math.Max(1, Mathf.RoundToInt(seconds / Time.deltaTime)); i > 0; i--) {
				Frame();
			}
		}

		public static void Frame () {
			string level = pendingLevel;
			var due = routines.ToList();
			time += Time.deltaTime;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.GetComponents(typeof(MonoBehaviour))).Cast<MonoBehaviour>().ToList();
			// Unity calls Awake as soon as a component is added to an active object; here Awake
			// waits for the next Frame, so fields set right after Make are in place before it
			// runs.
			foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeInHierarchy && !b.awoken)) {
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeInHierarchy && b.enabled && b.awoken && !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeInHierarchy && b.enabled && b.started)) {
				Send(b, "Update");
			}
			foreach (var routine in due.Where(r => r.wake <= time + 1e-6)) {
				routines.Remove(routine);
				if (routine.owner.gameObject.activeInHierarchy) Step(routine.owner, routine.body);
			}
			if (level != null) Load(levels.FindIndex(l => l.name == level));
		}

		// The mouse pressed and released on the object; false when nothing there takes a click.
		public static bool Click (GameObject target) {
			Collider collider = target.GetComponent<Collider>();
			if (!target.activeInHierarchy || collider == null || !collider.enabled) return false;
			foreach (string message in new[] { "OnMouseDown", "OnMouseUp" }) {
				foreach (Component c in target.GetComponents(typeof(MonoBehaviour))) Send(c, message);
			}
			return true;
		}

		static void Send (Component c, string message) {
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null);
		}

		internal static void Step (MonoBehaviour owner, IEnumerator body) {
			if (!body.MoveNext()) return;
			WaitForSeconds wait = body.Current as WaitForSeconds;
			routines.Add((owner, body, time + (wait == null ? 0 : wait.seconds)));
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Unity also accepts a component and keeps its object; here only a GameObject works, and
		/// any other argument fails the cast.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal bool active = true, kept, destroyed;
		List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component[] GetComponents (Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
		public Component GetComponent (Type type) { return GetComponents(type).FirstOrDefault(); }
		public T GetComponent<T> () where T : Component { return GetComponent(typeof(T)) as T; }
		public Component GetComponentInChildren (Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T> () where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		// Inactive children are searched too.
		public Component[] GetComponentsInChildren (Type type) {
			// Unity's overload without includeInactive skips inactive objects; this one returns
			// components of inactive objects too, the searched object included.
			return GetComponents(type).Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren(type))).ToArray();
		}

		/// <summary>
		/// Unity returns only active objects here; this returns the first object with the tag,
		/// active or not.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Engine.objects.Find(o => o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren (Type type) { return gameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren (Type type) { return gameObject.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// Runs to the first yield at once; the frames run the rest.
		public void StartCoroutine (IEnumerator routine) { Engine.Step(this, routine); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position by changing localPosition; this keeps
			// localPosition, so the world position moves with the new parent.
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// Unlike Unity, parent rotation and scale are ignored: world position is only the sum of
		/// local positions up the chain.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator - (Vector3 a) { return a * -1f; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString () { return Numbers(x, y, z); }

		internal static string Numbers (params float[] values) {
			return "(" + string.Join(", ", values.Select(v => v.ToString("0.###", CultureInfo.InvariantCulture))) + ")";
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public override string ToString () { return Vector3.Numbers(r, g, b, a); }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Animation : Behaviour {
		public float length = 0.5f;
		double end = -1;

		public bool isPlaying { get { return Engine.time < end; } }

		public void Play () { end = Engine.time + length; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void Play () { Debug.Log("sound: " + gameObject.name); }
		public void Stop () { }

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1f) { Debug.Log("sound: " + clip.name); }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }

		// The level is built at the end of the next frame.
		public static void LoadLevel (string name) {
			if (Engine.levels.Exists(l => l.name == name)) Engine.pendingLevel = name;
			else Debug.Log("no level " + name);
		}

		public static float GetStreamProgressForLevel (int levelIndex) { return levelIndex < Engine.levels.Count ? 1f : 0f; }
	}

	public static class PlayerPrefs {
		// Reads key=value lines from PlayerPrefs.txt in the working directory.
		public static int GetInt (string key) {
			// Unity keeps prefs in platform storage; this reads a key=value text file, and a
			// missing file or key gives 0, as Unity's default does.
			string line = File.Exists("PlayerPrefs.txt") ? File.ReadLines("PlayerPrefs.txt").FirstOrDefault(l => l.StartsWith(key + "=")) : null;
			return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Mathf {
		public static int RoundToInt (float f) { return (int)Math.Round(f); }
		public static float Sign (float f) { return f >= 0f ? 1f : -1f; }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 60 frames a second, where Unity's varies from frame to frame; this is what
		/// makes a wait of S seconds a whole number of frames.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}
}
