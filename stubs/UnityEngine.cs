// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game's scripts call, doing the work they rely on (shared/ENGINE.md, README).
// It is not Unity: the host (Host.cs) steps the frames, clips and sounds are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object { public string name; }
	public class Texture : Object { }
	public class Material { public Texture mainTexture; }
	public class AudioClip : Object { public float length = 1; }
	public class AnimationState { public float length = 1, speed = 1; }
	public class Collision { public Transform transform; }
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum KeyCode { Escape, Space, A, Z, RightArrow, LeftArrow }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public struct Touch { public TouchPhase phase; public Vector2 position; public int fingerId; }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static float Distance (Vector3 a, Vector3 b) => N.Vector3.Distance (a.V, b.V);
		public static Vector3 ClampMagnitude (Vector3 v, float max) => v.V.Length () > max ? v * (max / v.V.Length ()) : v;
		public static Vector3 operator + (Vector3 a, Vector3 b) => From (a.V + b.V);
		public static Vector3 operator * (Vector3 a, float d) => From (a.V * d);
		public override string ToString () => FormattableString.Invariant ($"({x:0.00}, {y:0.00}, {z:0.00})");
		internal N.Vector3 V => new N.Vector3 (x, y, z);
		internal static Vector3 From (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
	}

	public struct Quaternion {
		internal N.Quaternion q;
		// Turns about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (Rad (y), Rad (x), Rad (z)) };
		internal static float Rad (float degrees) => degrees * MathF.PI / 180;
	}

	public static class Mathf {
		public static float Sqrt (float f) => MathF.Sqrt (f);
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random {
		internal static System.Random source = new System.Random ();
		public static int Range (int min, int max) => source.Next (min, max);
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at timeScale/60 per frame in this stub, unlike Unity, which measures the real
		/// frame time: at timeScale 1 each frame is 1/60 ≈ 0.0167 s, and at 0 it is 0.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	public static class Screen {
		/// <summary>
		/// Always 1280 by 720 in this stub, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		internal static bool buttonDown, buttonUp;
		internal static readonly List<Touch> fingers = new List<Touch> ();
		public static Touch[] touches => fingers.ToArray ();
		public static int touchCount => fingers.Count;
		public static Touch GetTouch (int index) => fingers [index];
		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		public static bool GetKeyUp (KeyCode key) => up.Contains (key);
		/// <summary>
		/// Only button 0 is ever reported here, unlike Unity, where buttons 1 and 2 are read too.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && buttonDown;
		public static bool GetMouseButtonUp (int button) => button == 0 && buttonUp;

		// A touch that began or moved stands still from the next frame; an ended one is gone.
		internal static void EndFrame () {
			down.Clear ();
			up.Clear ();
			buttonDown = buttonUp = false;
			fingers.RemoveAll (t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < fingers.Count; i++)
				fingers [i] = new Touch { phase = TouchPhase.Stationary, position = fingers [i].position, fingerId = fingers [i].fingerId };
		}
	}

	public static class Application {
		public static RuntimePlatform platform { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (string name) => World.queued = World.scenes.FindIndex (s => s.name == name);
		public static void LoadLevel (int index) => World.queued = index;
	}

	// Kept in a plain file in the working directory, or in memory only when file is null.
	public static class PlayerPrefs {
		internal static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> saved;
		static Dictionary<string, int> Saved => saved ??= file != null && File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key) => Saved.GetValueOrDefault (key);
		public static void SetInt (string key, int value) {
			if (Saved.TryGetValue (key, out int old) && old == value)
				return;
			Saved [key] = value;
			if (file != null)
				File.WriteAllLines (file, Saved.Select (p => p.Key + "=" + p.Value));
		}
		internal static void Clear () => saved = new Dictionary<string, int> ();
	}

	public static class Resources {
		public static Object Load (string path, Type systemTypeInstance) {
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources");
			bool found = Directory.Exists (folder) && Directory.EnumerateFiles (folder).Any (f => Path.GetFileNameWithoutExtension (f) == path);
			// The type argument is ignored: any file of that name in the Resources folder beside
			// the program gives a Texture, unlike Unity, which loads the asset of the asked type.
			return found ? new Texture { name = path } : null;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			World.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public static GameObject Find (string name) => World.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) {
			active = value;
			World.Wake ();
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour) {
				World.behaviours.Add (behaviour);
				World.Wake ();
			}
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public void SendMessage (string methodName) {
			bool received = false;
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour> ().ToArray ())
				received |= behaviour.Call (methodName);
			if (!received)
				Debug.Log ("SendMessage " + methodName + ": no behaviour of " + gameObject.name + " has it");
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal bool awoken, started;
		internal bool live => enabled && gameObject.activeInHierarchy;

		public Coroutine StartCoroutine (IEnumerator routine) {
			var coroutine = new Coroutine { routine = routine };
			World.coroutines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		public static void print (object message) => Debug.Log (message);

		// Calls the method of that name, public or not, taking the given arguments; false where there is none.
		internal bool Call (string name, params object[] args) {
			var key = (GetType (), name);
			if (!methods.TryGetValue (key, out var method))
				methods [key] = method = GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == args.Length);
			method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return method != null;
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		double until;
		long frame;
		internal bool Due => routine.Current is WaitForSeconds ? World.time >= until : World.frame > frame;

		internal void Step () {
			if (!routine.MoveNext ()) {
				World.coroutines.Remove (this);
				return;
			}
			frame = World.frame;
			if (routine.Current is WaitForSeconds wait)
				until = World.time + wait.seconds - 1e-6;
		}
	}

	public class Transform : Component {
		internal Transform parent;
		internal N.Vector3 local;
		internal N.Quaternion localRotation = N.Quaternion.Identity;
		internal N.Quaternion Rot => parent == null ? localRotation : parent.Rot * localRotation;

		public Vector3 position {
			get => Vector3.From (parent == null ? local : parent.position.V + N.Vector3.Transform (local, parent.Rot));
			set => local = parent == null ? value.V : N.Vector3.Transform (value.V - parent.position.V, N.Quaternion.Inverse (parent.Rot));
		}
		public Quaternion rotation { set => SetRotation (value.q); }
		public Vector3 up => TransformDirection (new Vector3 (0, 1, 0));

		// Degrees 0 to 360, read back as the x, y and z turns that Quaternion.Euler takes.
		public Vector3 eulerAngles {
			get {
				N.Vector3 f = TransformDirection (Vector3.forward).V, r = N.Vector3.Transform (N.Vector3.UnitX, Rot), u = up.V;
				return new Vector3 (Degrees (MathF.Asin (Math.Clamp (-f.Y, -1, 1))), Degrees (MathF.Atan2 (f.X, f.Z)), Degrees (MathF.Atan2 (r.Y, u.Y)));
			}
			set => rotation = Quaternion.Euler (value.x, value.y, value.z);
		}

		public void Translate (Vector3 translation) => position += TransformDirection (translation);
		public void Translate (float x, float y, float z) => Translate (new Vector3 (x, y, z));
		public void Rotate (Vector3 eulers) => localRotation *= Quaternion.Euler (eulers.x, eulers.y, eulers.z).q;
		public Vector3 TransformDirection (Vector3 direction) => Vector3.From (N.Vector3.Transform (direction.V, Rot));
		public void LookAt (Transform target) => LookAt (target.position);

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			var turn = N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis.V), Quaternion.Rad (angle));
			position = Vector3.From (point.V + N.Vector3.Transform (position.V - point.V, turn));
			SetRotation (turn * Rot);
		}

		// Turns +z toward the point, keeping +y up.
		public void LookAt (Vector3 worldPosition) {
			var d = worldPosition.V - position.V;
			SetRotation (N.Quaternion.CreateFromYawPitchRoll (MathF.Atan2 (d.X, d.Z), MathF.Atan2 (-d.Y, MathF.Sqrt (d.X * d.X + d.Z * d.Z)), 0));
		}

		void SetRotation (N.Quaternion world) => localRotation = parent == null ? world : N.Quaternion.Inverse (parent.Rot) * world;

		static float Degrees (float radians) {
			float d = radians * 180 / MathF.PI % 360;
			return d <= 0 ? (d + 360) % 360 : d;
		}
	}

	public class Renderer : Component { public Material material = new Material (); }
	public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }

	// Colliders are tested as boxes along the world axes, each holding the collider turned with its object.
	public class Collider : Component {
		public bool enabled = true;
		internal virtual bool trigger => false;
		internal virtual Vector3 middle => Vector3.zero;
		internal virtual N.Vector3 half => N.Vector3.Zero;

		internal bool Touches (Collider other) {
			var gap = N.Vector3.Abs (Centre () - other.Centre ()) - Extent () - other.Extent ();
			// Unlike Unity, neither object needs a Rigidbody or CharacterController for trigger
			// messages; one trigger collider in the pair is enough.
			return (trigger || other.trigger) && gap.X < 0 && gap.Y < 0 && gap.Z < 0;
		}
		N.Vector3 Centre () => transform.position.V + transform.TransformDirection (middle).V;
		N.Vector3 Extent () => new[] { N.Vector3.UnitX, N.Vector3.UnitY, N.Vector3.UnitZ }
			.Aggregate (N.Vector3.Zero, (sum, axis) => sum + N.Vector3.Abs (N.Vector3.Transform (axis * half, transform.Rot)));
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = new Vector3 (1, 1, 1);
		public bool isTrigger;
		internal override bool trigger => isTrigger;
		internal override Vector3 middle => center;
		internal override N.Vector3 half => size.V / 2;
	}

	public class CharacterController : Collider {
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		internal override Vector3 middle => center;
		internal override N.Vector3 half => new N.Vector3 (radius, height / 2, radius);
		/// <summary>
		/// Moves by the whole motion and stops at nothing, unlike Unity, where the controller is
		/// blocked by colliders in its way.
		/// </summary>
		public void Move (Vector3 motion) => transform.position += motion;
	}

	public class Animation : Behaviour {
		internal readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState> ();
		internal string current;
		public AnimationState this [string name] => clips.GetValueOrDefault (name);

		public bool Play (string animation) {
			if (!clips.ContainsKey (animation)) {
				Debug.Log (gameObject.name + " has no clip " + animation + " to play");
				return false;
			}
			current = animation;
			return true;
		}
		public void Stop () => current = null;
		public void Blend (string animation) => Play (animation);
	}

	// Plays for its clip's length in unscaled time, or for ever while looping.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, playOnAwake;
		float level = 1;
		double started = -1;
		public float volume { get => level; set => level = Math.Clamp (value, 0, 1); }
		public bool isPlaying => started >= 0 && (loop || World.clock < started + clip.length);
		public void Play () { if (clip != null) started = World.clock; }
		public void Stop () => started = -1;
	}

	// A square of the given pixel size, centred on its position read as viewport units.
	public class GUITexture : Behaviour {
		internal float pixels;
		public bool HitTest (Vector3 screenPosition) {
			var p = transform.position;
			return Math.Abs (screenPosition.x - p.x * Screen.width) <= pixels / 2 && Math.Abs (screenPosition.y - p.y * Screen.height) <= pixels / 2;
		}
	}

	// The loaded scene and its frames.
	static class World {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)> { ("TigerSelection", null) };
		static Dictionary<(GameObject, GameObject), (Collider, Collider)> touching = new Dictionary<(GameObject, GameObject), (Collider, Collider)> ();
		internal static double time, clock;
		internal static long frame;
		internal static int? queued;
		static bool loading;

		internal static void Load (int index) {
			if (index < 0 || index >= scenes.Count) {
				Debug.Log ("no scene " + index + " in the build list");
				return;
			}
			objects.Clear ();
			behaviours.Clear ();
			coroutines.Clear ();
			touching.Clear ();
			Application.loadedLevel = index;
			loading = true;
			scenes [index].build?.Invoke ();
			loading = false;
			Wake ();
			foreach (var source in objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<AudioSource> ()).ToArray ())
				if (source.playOnAwake)
					source.Play ();
		}

		// Awake, once, for the behaviours of active objects; held back while a scene is being built.
		internal static void Wake () {
			if (loading)
				return;
			foreach (var behaviour in behaviours.ToArray ())
				if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy) {
					behaviour.awoken = true;
					behaviour.Call ("Awake");
				}
		}

		internal static void Step () {
			frame++;
			clock = frame / 60.0;
			time += Time.deltaTime;
			var list = behaviours.ToArray ();
			foreach (var behaviour in list)
				if (behaviour.live && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
			// FixedUpdate runs exactly once per frame here, unlike Unity, which calls it on its
			// fixed timestep, so that it may run several times or not at all in a frame.
			foreach (var behaviour in list)
				if (behaviour.live)
					behaviour.Call ("FixedUpdate");
			Triggers ();
			foreach (var behaviour in list)
				if (behaviour.live)
					behaviour.Call ("Update");
			foreach (var coroutine in coroutines.ToArray ())
				if (coroutine.Due)
					coroutine.Step ();
			foreach (var behaviour in list)
				if (behaviour.live)
					behaviour.Call ("LateUpdate");
			if (queued is int level) {
				queued = null;
				Load (level);
			}
			Input.EndFrame ();
		}

		static void Triggers () {
			var now = new Dictionary<(GameObject, GameObject), (Collider, Collider)> ();
			var bodies = objects.Where (o => o.activeInHierarchy)
				.Select (o => (o, colliders: o.components.OfType<Collider> ().Where (c => c.enabled).ToArray ()))
				.Where (b => b.colliders.Length > 0).ToArray ();
			for (int i = 0; i < bodies.Length; i++)
				for (int j = i + 1; j < bodies.Length; j++) {
					var (a, b) = (bodies [i].o, bodies [j].o);
					if (a.transform.parent == b.transform || b.transform.parent == a.transform)
						continue;
					var hit = (from x in bodies [i].colliders from y in bodies [j].colliders where x.Touches (y) select (x, y)).FirstOrDefault ();
					if (hit.x == null)
						continue;
					now [(a, b)] = hit;
					Send (a, b, hit, touching.ContainsKey ((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
				}
			foreach (var parted in touching.Where (p => !now.ContainsKey (p.Key)).ToArray ())
				Send (parted.Key.Item1, parted.Key.Item2, parted.Value, "OnTriggerExit");
			touching = now;
		}

		static void Send (GameObject a, GameObject b, (Collider x, Collider y) hit, string message) {
			foreach (var (target, other) in new[] { (a, hit.y), (b, hit.x) })
				foreach (var behaviour in target.components.OfType<MonoBehaviour> ().ToArray ())
					if (behaviour.live)
						behaviour.Call (message, other);
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : Component {
		float level;
		public float value { get => level; set => level = Math.Clamp (value, 0, 1); }
		public bool interactable = true;
	}

	public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
	static class Namespace { }
}
