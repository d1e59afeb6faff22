// Stand-in for the Unity engine: a plain frame loop that runs the game's MonoBehaviours here; it is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static double clock;
		static List<Object> doomed = new List<Object> ();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		/// <summary>
		/// Each frame adds exactly 0.02 s times timeScale and runs FixedUpdate once, or not at all
		/// at timeScale 0, whereas Unity's frame time varies and it may run FixedUpdate several
		/// times or none in a frame.
		/// </summary>
		public static void Frame () {
			clock += 0.02 * Time.timeScale;
			Wake (scene);
			foreach (var b in Live<MonoBehaviour> ()) if (!b.started) { b.started = true; Call (b, "Start"); }
			if (Time.timeScale > 0) { Each ("FixedUpdate"); Contacts (); }
			Each ("Update");
			foreach (var b in Live<MonoBehaviour> ()) b.RunJobs (false);
			foreach (var a in Live<Animator> ()) a.Step ();
			Each ("LateUpdate");
			foreach (var b in Live<MonoBehaviour> ()) b.RunJobs (true);
			foreach (var o in doomed.ToArray ()) Kill (o);
			doomed.Clear ();
		}

		public static void Clear () {
			foreach (var g in scene.ToArray ()) Kill (g);
			doomed.Clear ();
			contacts.Clear ();
		}

		public static void Template (GameObject g) { foreach (var t in Tree (g)) scene.Remove (t); }

		internal static List<T> Live<T> () where T : Component =>
			scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().Where (c => c.enabled).ToList ();

		internal static IEnumerable<GameObject> Tree (GameObject g) => g.transform.kids.ToArray ().SelectMany (k => Tree (k.gameObject)).Prepend (g);

		internal static void Wake (IEnumerable<GameObject> objects) {
			foreach (var b in objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToArray ())
				if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
		}

		static void Each (string method) {
			foreach (var b in Live<MonoBehaviour> ()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call (b, method);
		}

		/// <summary>
		/// Contact here is two spheres of the colliders' radius overlapping, tested only between a
		/// CharacterController and a trigger, and only OnTriggerEnter is sent; Unity uses the real
		/// shapes and also sends OnTriggerStay and OnTriggerExit.
		/// </summary>
		static void Contacts () {
			var triggers = Live<Collider> ().Where (c => c.isTrigger).ToList ();
			foreach (var player in Live<CharacterController> ()) foreach (var c in triggers) {
				if (Vector3.Distance (player.transform.position, c.transform.position) >= player.radius + c.radius) contacts.Remove ((player, c));
				else if (contacts.Add ((player, c))) {
					c.gameObject.SendMessage ("OnTriggerEnter", player);
					player.gameObject.SendMessage ("OnTriggerEnter", c);
				}
			}
		}

		internal static void Destroy (Object o) => doomed.Add (o);

		static void Kill (Object o) {
			o.gone = true;
			if (o is Component c) c.gameObject.components.Remove (c);
			if (!(o is GameObject g)) return;
			g.transform.p?.kids.Remove (g.transform);
			foreach (var t in Tree (g)) {
				t.gone = t.transform.gone = true;
				scene.Remove (t);
				foreach (var k in t.components) k.gone = true;
			}
		}

		internal static object Call (object target, string method, object arg = null) {
			var m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			var p = m.GetParameters ();
			var args = p.Length == 0 ? null : new[] { arg is IConvertible ? Convert.ChangeType (arg, p[0].ParameterType) : arg };
			return m.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Object {
		internal bool gone;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) => !(o is null) && !o.gone;
		public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);

		public static Object Instantiate (Object original) {
			var g = Copy ((GameObject)original, null);
			g.name = original.name + "(Clone)";
			Engine.Wake (Engine.Tree (g));
			return g;
		}

		static GameObject Copy (GameObject o, Transform parent) {
			var g = new GameObject (o.name) { tag = o.tag, active = o.active };
			var t = g.transform;
			t.p = parent;
			parent?.kids.Add (t);
			t.localPosition = o.transform.localPosition;
			t.localRotation = o.transform.localRotation;
			t.localScale = o.transform.localScale;
			foreach (var c in o.components) {
				var k = c.Clone ();
				k.gameObject = g;
				g.components.Add (k);
			}
			foreach (var kid in o.transform.kids) Copy (kid.gameObject, t);
			return g;
		}

		public static void Destroy (Object o) => Engine.Destroy (o);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => active = value;

		/// <summary>
		/// Awake waits for the next Engine.Frame here, whereas Unity calls it inside AddComponent
		/// on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SendMessage (string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ()) Engine.Call (b, methodName, value);
		}

		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag (string tag) => Engine.scene.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		public static GameObject FindWithTag (string tag) => FindGameObjectWithTag (tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal virtual Component Clone () => (Component)MemberwiseClone ();
	}

	public class MonoBehaviour : Component {
		class Job { public IEnumerator routine; public string method; public double due; public float repeat; public bool endOfFrame; }
		internal bool awoken, started;
		List<Job> jobs = new List<Job> ();

		internal override Component Clone () {
			var b = (MonoBehaviour)base.Clone ();
			b.jobs = new List<Job> ();
			b.awoken = b.started = false;
			return b;
		}

		public void Invoke (string methodName, float time) => InvokeRepeating (methodName, time, 0);
		public void InvokeRepeating (string methodName, float time, float repeatRate) =>
			jobs.Add (new Job { method = methodName, due = Engine.clock + time, repeat = repeatRate });

		public void StartCoroutine (IEnumerator routine) {
			var j = new Job { routine = routine };
			jobs.Add (j);
			Step (j);
		}

		public void StartCoroutine (string methodName, object value = null) => StartCoroutine ((IEnumerator)Engine.Call (this, methodName, value));
		public void StopAllCoroutines () => jobs.RemoveAll (j => j.routine != null);

		/// <summary>
		/// A yield of null sets the job due at once, so a coroutine started in Update resumes in
		/// that same frame's job pass; Unity resumes it in the next frame.
		/// </summary>
		void Step (Job j) {
			if (j.routine == null) {
				if (j.repeat > 0) j.due += j.repeat; else jobs.Remove (j);
				Engine.Call (this, j.method);
			} else if (!j.routine.MoveNext ()) {
				jobs.Remove (j);
			} else {
				j.endOfFrame = j.routine.Current is WaitForEndOfFrame;
				j.due = Engine.clock + (j.routine.Current is WaitForSeconds w ? w.seconds : 0);
			}
		}

		/// <summary>
		/// A job only pauses while its object is inactive and carries on once it is active again,
		/// whereas Unity stops a coroutine for good when its object is deactivated.
		/// </summary>
		internal void RunJobs (bool endOfFrame) {
			foreach (var j in jobs.ToArray ())
				if (jobs.Contains (j) && j.endOfFrame == endOfFrame && (endOfFrame || j.due <= Engine.clock + 1e-4) && gameObject.activeInHierarchy)
					Step (j);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class Transform : Component {
		internal Transform p;
		internal List<Transform> kids = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Scale plays no part here: a parent's localScale does not stretch its children's
		/// positions as it does in Unity.
		/// </summary>
		public Vector3 position {
			get => p == null ? localPosition : p.position + p.rotation * localPosition;
			set => localPosition = p == null ? value : Quaternion.Inverse (p.rotation) * (value - p.position);
		}

		public Quaternion rotation {
			get => p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = p == null ? value : Quaternion.Inverse (p.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public Transform parent {
			get => p;
			set {
				var (at, turn) = (position, rotation);
				p?.kids.Remove (this);
				p = value;
				value?.kids.Add (this);
				(position, rotation) = (at, turn);
			}
		}

		public Transform GetChild (int index) => kids[index];
		public void Translate (Vector3 translation) => position += rotation * translation;
		public void Rotate (Vector3 eulers) => rotation = rotation * Quaternion.Euler (eulers);
		public void Rotate (float x, float y, float z) => Rotate (new Vector3 (x, y, z));
		public void LookAt (Transform target) => LookAt (target, Vector3.up);

		public void LookAt (Transform target, Vector3 worldUp) {
			var d = target.position - position;
			if (d.magnitude > 0) rotation = Quaternion.Euler (-MathF.Asin (d.y / d.magnitude) * Mathf.Rad2Deg, MathF.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 ();
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		N.Quaternion q;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		public static Quaternion Euler (float x, float y, float z) =>
			new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);
		internal static Quaternion Inverse (Quaternion a) => new Quaternion { q = N.Quaternion.Inverse (a.q) };
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

		public static Vector3 operator * (Quaternion a, Vector3 v) {
			var r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), a.q);
			return new Vector3 (r.X, r.Y, r.Z);
		}

		public Vector3 eulerAngles {
			get {
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				return new Vector3 (Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
					Degrees (MathF.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					Degrees (MathF.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees (float radians) => Mathf.Wrap (radians * Mathf.Rad2Deg);
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
		public static float Max (float a, float b) => Math.Max (a, b);

		internal static float Wrap (float degrees) => (degrees % 360 + 360) % 360;

		public static float LerpAngle (float a, float b, float t) {
			var d = Wrap (b - a);
			return Lerp (a, a + (d > 180 ? d - 360 : d), t);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
		public static float smoothDeltaTime => deltaTime;
		public static float time => (float)Engine.clock;
	}

	public enum KeyCode { LeftArrow, RightArrow }

	public static class Input {
		public static Vector3 acceleration, mousePosition;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static bool GetKey (KeyCode key) => keys.Contains (key);
		/// <summary>
		/// Horizontal snaps straight to -1, 0 or 1 from the arrow keys, where Unity's default axis
		/// eases toward the key; any other axis name reads 0.
		/// </summary>
		public static float GetAxis (string axisName) => axisName == "Horizontal" ? (GetKey (KeyCode.RightArrow) ? 1 : 0) - (GetKey (KeyCode.LeftArrow) ? 1 : 0) : 0;
	}

	public static class Application {
		public static bool isEditor = true;
		public static string loadedLevelName = "";
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine (message);
	}

	public static class Resources {
		/// <summary>
		/// Any path gives a new empty object named after its last segment and kept out of the
		/// scene; Unity returns null when nothing is found there.
		/// </summary>
		public static Object Load (string path) {
			var g = new GameObject (path.Split ('/').Last ());
			Engine.Template (g);
			return g;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values last only as long as the process, whereas Unity's PlayerPrefs are kept between
		/// runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue) => ints.TryGetValue (key, out var v) ? v : defaultValue;
		public static void SetInt (string key, int value) => ints[key] = value;
	}

	public class Animator : Component {
		public Dictionary<string, string> states = new Dictionary<string, string> ();
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		string state = "";
		public void SetBool (string name, bool value) => bools[name] = value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo { state = state };
		internal void Step () => state = states.FirstOrDefault (s => bools.GetValueOrDefault (s.Key)).Value ?? "";
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName (string name) => name == state;
	}

	public class Collider : Component {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider { }
	public class BoxCollider : Collider { }

	public class CharacterController : Collider {
		public void Move (Vector3 motion) {
			var p = transform.position + motion;
			transform.position = new Vector3 (p.x, Math.Max (0, p.y), p.z);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) => Console.WriteLine ("sound: " + clip.name);
	}

	public class Animation : Component { }
	public class SpriteRenderer : Component { }
	public class Material : Object { }

	public class MeshRenderer : Component {
		public Material material;
	}
}
