// Stand-in for the Unity engine: only the members that the game's scripts and the host call. No
// renderer and no physics simulation: positions change only where code sets them, and the host
// drives the frames with Time.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal virtual bool gone { get { return false; } }
		static List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>> ();

		public static implicit operator bool (Object o) {
			return o != null && !o.gone;
		}
		/// <summary>
		/// Acts at once and only on GameObjects. Unity destroys at the end of the frame and also
		/// removes a component passed to it.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject g = obj as GameObject;
			if (g != null) {
				g.destroyed = true;
				GameObject.all.Remove (g);
			}
		}
		public static void Destroy (Object obj, float t) {
			delayed.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}
		internal static void RunDelayed () {
			foreach (var d in delayed.Where (d => d.Value <= Time.time).ToList ()) {
				Destroy (d.Key);
				delayed.Remove (d);
			}
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal bool destroyed;
		internal bool started;
		List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		internal override bool gone { get { return destroyed; } }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}
		/// <summary>
		/// Only sets the flag. Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}
		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			Call (c, "Awake", null);
			return c;
		}
		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}
		/// <summary>
		/// Calls the method, public or not, on each component that has it, as the engine reaches the
		/// scripts. An inactive object gets no message.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			if (activeSelf) {
				foreach (Component c in components.ToList ())
					Call (c, methodName, value);
			}
		}
		static void Call (Component c, string methodName, object value) {
			MethodInfo m = c.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null)
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new object[] { value });
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		internal override bool gone { get { return !gameObject; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>> ();

		/// <summary>
		/// Runs to the first yield at once and returns nothing, where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add (new KeyValuePair<MonoBehaviour, IEnumerator> (this, routine));
		}
		/// <summary>
		/// Resumes each coroutine whose wait has run out; those of removed objects end with them.
		/// </summary>
		internal static void RunCoroutines () {
			foreach (var r in routines.ToList ()) {
				WaitForSeconds wait = r.Value.Current as WaitForSeconds;
				if (wait != null)
					wait.seconds -= Time.deltaTime;
				if (!r.Key || (wait == null || wait.seconds <= 0) && !r.Value.MoveNext ())
					routines.Remove (r);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		public void Rotate (Vector3 eulers) {
			eulerAngles = new Vector3 (eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1f;
		public void AddForce (Vector2 force) {
			velocity = new Vector2 (velocity.x + force.x * Time.fixedDeltaTime / mass, velocity.y + force.y * Time.fixedDeltaTime / mass);
		}
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2 (1, 1);
	}

	public class Camera : Component {
		public static Camera main {
			get { return GameObject.all.Where (o => o.tag == "MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (); }
		}
	}

	public class Animator : Component {
		Dictionary<string, object> values = new Dictionary<string, object> ();
		public void SetBool (string name, bool value) {
			values [name] = value;
		}
		public void SetFloat (string name, float value) {
			values [name] = value;
		}
		public float GetFloat (string name) {
			object value;
			return values.TryGetValue (name, out value) ? (float)value : 0f;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		/// <summary>
		/// The names of the clips played at a point, for the host and the tests to read.
		/// </summary>
		public static List<string> played = new List<string> ();
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Plays no audio; only isPlaying changes.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}
		public void Stop () {
			isPlaying = false;
		}
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			played.Add (clip.name);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
		public override string ToString () {
			return string.Format ("({0:0.##}, {1:0.##})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString () {
			return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask mask) {
			return mask.value;
		}
		public static implicit operator LayerMask (int value) {
			return new LayerMask { value = value };
		}
	}

	public static class Physics2D {
		/// <summary>
		/// The first active collider on a layer in the mask whose box lies within radius of point.
		/// </summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask) {
			foreach (GameObject o in GameObject.all) {
				Collider2D c = o.GetComponent<Collider2D> ();
				if (c == null || !o.activeSelf || (layerMask & 1 << o.layer) == 0)
					continue;
				float dx = Math.Max (Math.Abs (point.x - o.transform.position.x) - c.size.x / 2, 0);
				float dy = Math.Max (Math.Abs (point.y - o.transform.position.y) - c.size.y / 2, 0);
				if (dx * dx + dy * dy <= radius * radius)
					return c;
			}
			return null;
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs (f);
		}
		public static int RoundToInt (float f) {
			return (int)Math.Round (f);
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }

		/// <summary>
		/// One frame of step seconds: Start once, FixedUpdate while time runs, Update, then the
		/// coroutines and delayed destroys that are due.
		/// </summary>
		public static void Step (float step) {
			deltaTime = step * timeScale;
			time += deltaTime;
			List<GameObject> objects = GameObject.all.ToList ();
			foreach (GameObject o in objects.Where (o => !o.started && o.activeSelf)) {
				o.started = true;
				o.SendMessage ("Start");
			}
			if (timeScale > 0) {
				foreach (GameObject o in objects.Where (o => o))
					o.SendMessage ("FixedUpdate");
			}
			foreach (GameObject o in objects.Where (o => o))
				o.SendMessage ("Update");
			MonoBehaviour.RunCoroutines ();
			Object.RunDelayed ();
			Input.pressed.Clear ();
		}
	}

	public enum KeyCode {
		UpArrow
	}

	public static class Input {
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		/// <summary>
		/// Presses key for the next frame.
		/// </summary>
		public static void Press (KeyCode key) {
			pressed.Add (key);
		}
		public static bool GetKeyDown (KeyCode key) {
			return pressed.Contains (key);
		}
	}

	/// <summary>
	/// Kept in memory only. Unity's PlayerPrefs persist between runs.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();
		public static int GetInt (string key) {
			int value;
			return values.TryGetValue (key, out value) ? value : 0;
		}
		public static void SetInt (string key, int value) {
			values [key] = value;
		}
		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public static class Application {
		/// <summary>
		/// What the game asked for: "quit", or the page to open. No browser opens.
		/// </summary>
		public static List<string> asked = new List<string> ();
		/// <summary>
		/// Records the call instead of quitting, as Unity does in a player.
		/// </summary>
		public static void Quit () {
			asked.Add ("quit");
		}
		public static void OpenURL (string url) {
			asked.Add (url);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
	}

	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		/// <summary>
		/// The scenes in the build, and who builds a scene's objects when it loads: both set by the
		/// host.
		/// </summary>
		public static string[] scenesInBuild;
		public static Action<Scene> sceneLoaded;
		static Scene active;

		public static Scene GetActiveScene () {
			return active;
		}
		public static void LoadScene (string sceneName) {
			LoadScene (Array.IndexOf (scenesInBuild, sceneName));
		}
		/// <summary>
		/// Destroys the old objects and builds the new scene at once, where Unity finishes the load
		/// in the next frame.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex) {
			foreach (GameObject o in GameObject.all.ToList ())
				Object.Destroy (o);
			active = new Scene { name = scenesInBuild [sceneBuildIndex], buildIndex = sceneBuildIndex };
			sceneLoaded (active);
		}
	}
}
