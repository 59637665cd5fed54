// What every test starts from: the game scene loaded afresh through the example's builder, with
// PlayerPrefs in memory, the shared state and the input cleared, and the console read back.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play : IDisposable {

	static Play () => GameScene.Register ();

	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter ();

	protected Play () {
		Console.SetOut (output);
		foreach (var field in typeof (StaticVariables).GetFields ())
			field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
		StaticVariables.quest = new int[5];
		StaticVariables.soundsEnabled = true;
		Input.held.Clear ();
		Input.fingers.Clear ();
		Host.Tilt (0);
		Host.Platform (RuntimePlatform.LinuxPlayer);
		Time.timeScale = 1;
		Begin ();
	}

	// Loads the game scene for that horse, with that saved health.
	protected static void Begin (int horse = 1, int health = 0) {
		Host.ClearPrefs ();
		PlayerPrefs.SetInt ("health_level", health);
		StaticVariables.TigerID = horse;
		Host.Load ("Game");
	}

	public void Dispose () => Console.SetOut (console);

	protected static void Wait (double seconds) => Host.Step ((int)Math.Round (seconds * 60));
	protected static GameObject Get (string name) => Host.Get (name);
	protected static bool Shown (string name) => Host.Shown (name);
	protected static string Clip (string name) => Host.Clip (name);
	protected static int Health => PlayerPrefs.GetInt ("health_level");
	protected static float Meter (string name) => Get (name).GetComponent<Slider> ().value;
	protected static Vector3 At (string name) => Get (name).transform.position;
	protected static horsemain Horse => Get ("ArabianHorse").GetComponent<horsemain> ();
	protected static gameLogic Logic => Get ("code").GetComponent<gameLogic> ();
	protected static bool Playing (string clip) => Host.Playing ().Contains (clip);
	protected static void Click (string name, string method) => GameObject.Find (name).transform.SendMessage (method);

	// A tap of the key: held for a frame, then let go.
	protected static void Tap (KeyCode key) {
		Host.Key (key, true);
		Host.Step ();
		Host.Key (key, false);
		Host.Step ();
	}

	// The mouse put down on the joystick's centre and moved by (dx, dy) pixels.
	protected static void Stick (float dx, float dy) {
		Host.Mouse (192, 216);
		Host.Button (true);
		Host.Step ();
		Host.Mouse (192 + dx, 216 + dy);
	}

	protected static void Lift () {
		Host.Button (false);
		Host.Step ();
	}

	// Runs the clock to its first offer, with Random seeded so that the draw gives that quest's card.
	protected static void Offer (string card) {
		int draw = card == "waterquest" ? 0 : card == "lionquest" ? 1 : 3;
		Host.Seed (Enumerable.Range (0, 100).First (s => new System.Random (s).Next (0, 4) == draw));
		Wait (20.1);
		Assert.True (Shown (card));
	}
}
