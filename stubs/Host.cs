// Host side of the engine stand-in, for the example and the tests only: loads a scene with its
// builder, steps frames, feeds keys, the mouse, touches and tilt, and reads what the state shows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host {
		// Build index 0 is TigerSelection; each scene added takes the next index.
		public static void AddScene (string name, Action build) => World.scenes.Add ((name, build));
		public static void Load (string name) => World.Load (World.scenes.FindIndex (s => s.name == name));
		public static string Scene => World.scenes [Application.loadedLevel].name;

		public static void Step (int frames = 1) {
			for (int i = 0; i < frames; i++)
				World.Step ();
		}

		public static void Key (KeyCode key, bool held) {
			if (held && Input.held.Add (key))
				Input.down.Add (key);
			else if (!held && Input.held.Remove (key))
				Input.up.Add (key);
		}

		public static void Mouse (float x, float y) => Input.mousePosition = new Vector3 (x, y, 0);
		public static void Button (bool down) {
			if (down)
				Input.buttonDown = true;
			else
				Input.buttonUp = true;
		}

		public static void Tilt (float x) => Input.acceleration = new Vector3 (x, 0, 0);
		public static void Seed (int seed) => Random.source = new System.Random (seed);
		public static void Platform (RuntimePlatform platform) => Application.platform = platform;

		// A finger (0 unless given): put down (Began) or moved (Moved) to the pixel, or lifted (Ended).
		public static void Touch (TouchPhase phase, float x = 0, float y = 0, int finger = 0) {
			int index = Input.fingers.FindIndex (t => t.fingerId == finger);
			var position = phase == TouchPhase.Ended && index >= 0 ? Input.fingers [index].position : new Vector2 (x, y);
			var touch = new Touch { phase = phase, position = position, fingerId = finger };
			if (index >= 0)
				Input.fingers [index] = touch;
			else
				Input.fingers.Add (touch);
		}

		// Empties PlayerPrefs and keeps them in memory only from then on, as the tests do.
		public static void ClearPrefs () {
			PlayerPrefs.file = null;
			PlayerPrefs.Clear ();
		}

		public static GameObject Get (string name) => World.objects.FirstOrDefault (o => o.name == name);
		public static bool Shown (string name) => Get (name)?.activeInHierarchy == true;
		public static string Clip (string name) => Get (name)?.GetComponent<Animation> ()?.current ?? "-";
		public static IEnumerable<string> Playing () =>
			World.objects.SelectMany (o => o.components.OfType<AudioSource> ()).Where (s => s.isPlaying).Select (s => s.clip.name);
		public static IEnumerable<string> ShownUnder (string name) =>
			World.objects.Where (o => o.activeInHierarchy && Under (o.transform, name)).Select (o => o.name);
		static bool Under (Transform t, string name) => t.parent != null && (t.parent.gameObject.name == name || Under (t.parent, name));
	}
}
