// The engine's part for the game scene: builds it in code as the scene file would hold it
// (shared/SCENE.md): the objects the scripts look up, their tags, components and inspector fields.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build makes every object through Make, which records it in named; Wire then reads named to fill
/// GameObject fields by their names, so it runs only after all objects exist, and the direct
/// assignments that follow it set the fields that name matching cannot reach.
/// </summary>
public static class GameScene {

	/// <summary>
	/// Keys ignore case, so a field named "energy" would also get the Energy object; a second Make
	/// of the same name replaces the first entry.
	/// </summary>
	static Dictionary<string, GameObject> named;

	// Build index 1, after TigerSelection.
	public static void Register () => Host.AddScene ("Game", Build);

	static void Build () {
		// A fresh dictionary on each build keeps objects from an earlier load of the scene out of
		// Wire.
		named = new Dictionary<string, GameObject> (StringComparer.OrdinalIgnoreCase);
		var audio = Make ("HudCamera").AddComponent<AudioScript> ();
		// Every public AudioClip field of AudioScript gets its own clip named after the field, so
		// a sound that is playing can be told apart by its name.
		foreach (var field in typeof (AudioScript).GetFields ().Where (f => f.FieldType == typeof (AudioClip)))
			field.SetValue (audio, new AudioClip { name = field.Name });

		var canvas = Make ("Canvas");
		foreach (var name in new[] { "time", "level" })
			Make (name, parent: canvas).AddComponent<Text> ();
		foreach (var name in new[] { "food", "water", "Energy", "eatSlider" })
			Make (name, parent: canvas).AddComponent<Slider> ().value = name == "eatSlider" ? 0 : 1;
		// Pad places the centre in screen fractions: the joystick sits at 0.15 × 1280 = 192 and
		// 0.3 × 720 = 216 pixels, and its 200-pixel square takes presses within 100 pixels of that
		// point on each axis.
		var stick = Pad ("joystick", 0.15f, 0.3f, 200, canvas);
		var mouseStick = stick.AddComponent<joystickmouse> ();
		var touchStick = stick.AddComponent<joystick> ();
		Pad ("jumpbtn", 0.9f, 0.2f, 120, canvas).AddComponent<DialogButton> ();
		Pad ("eatbtn", 0.8f, 0.2f, 120, canvas).AddComponent<DialogButton> ();
		foreach (var name in "control speedbtn ok cancel failed loading three two one pauseobj endlevel questcompleted info".Split (' '))
			Make (name, parent: canvas);
		foreach (var name in "loading2 loadingalas loadingjoy breakimage racecamera raceblocker".Split (' '))
			Make (name, parent: canvas, active: false);
		// As a child of raceblocker, raceokbtn is shown only while raceblocker is active.
		Make ("raceokbtn", parent: named ["raceblocker"]);
		// The quest cards keep this order in the array handed to allthings below.
		var cards = "waterquest lionquest racequest grassquest quest5".Split (' ').Select (n => Make (n, parent: canvas, active: false)).ToArray ();

		var horse = Make ("ArabianHorse", 360, 89.43f, -530, tag: "player");
		var main = horse.AddComponent<horsemain> ();
		var racing = horse.AddComponent<justforRacing> ();
		var clips = Clips (horse, "Idlle", "Idle02", "Idle03", "Trot", "Gallop", "WalkBack", "Jump", "eating", "Death");
		// Clips returns the Animation's own dictionary, so these lengths reach the component; the
		// other clips keep the default length.
		clips ["eating"].length = clips ["Death"].length = 1.5f;
		var body = horse.AddComponent<CharacterController> ();
		body.center = new Vector3 (0, 0.84f, 0);
		body.height = 1.7f;
		Box (horse, 1, 1.5f, 2.5f, false).center = new Vector3 (-0.06784019f, 1.069987f, 1.203377f);
		horse.AddComponent<Rigidbody> ();
		horse.AddComponent<CharacterMotor> ();
		horse.AddComponent<CharacterMotorC> ();
		Make ("polySurface8", parent: horse).AddComponent<Renderer> ();
		var inner = Make ("internal", 0, 3.2f, 0, horse);
		inner.AddComponent<internalscript> ();
		// A trigger box on a child 3.2 units above the horse; a parent and its own child are never
		// tested against each other.
		Box (inner, 1, 0.5f, 2.5f, true);

		var rival = Make ("horse_022 (1)", 365, 89.52f, -497.6f, tag: "justForRace");
		// Disabled, its Update is not called until a script enables it.
		rival.AddComponent<racinglogic> ().enabled = false;
		Clips (rival, "Idlle", "Idle02", "Idle03", "Trot", "Gallop");
		Box (rival, 3, 3, 3, true);

		var code = Make ("code");
		var logic = code.AddComponent<gameLogic> ();
		var jump = code.AddComponent<jumpcode> ();

		var lion = Make ("Source", 541.86f, 89.52454f, -702.88f);
		lion.transform.rotation = Quaternion.Euler (0, 289.9851f, 0);
		Clips (lion, "Lion_Run", "Lion_Attack_Loop", "Lion_Idle");
		Clips (Make ("dummylion", 935, 50, -745), "Lion_Idle");
		Make ("sun", 0, 300, 0).AddComponent<sun> ();
		Make ("moon");
		var water = Make ("watermarker", 360, 89.43f, -518, tag: "water");
		var grass = Make ("grassmarker", 348, 89.43f, -530, tag: "grass");
		Box (water, 4, 4, 4, true);
		Box (grass, 4, 4, 4, true);
		Box (Make ("coin", 372, 89.43f, -530, tag: "coin"), 4, 4, 4, true);
		var hurdle = Make ("hurdle", 935, 50, -700, tag: "Hurdle");
		hurdle.AddComponent<hurdelscript> ();
		hurdle.AddComponent<Rigidbody> ();
		Box (hurdle, 30, 2, 1, true);
		Box (Make ("runcoin", 935, 50.5f, -670, tag: "coincollection"), 30, 1, 1, true);
		Box (Make ("runend", 935, 55, -620, tag: "raceend"), 40, 20, 2, true);
		Box (Make ("racefinish", 362, 90, -350, tag: "raceend2"), 40, 10, 2, true);
		Make ("loc1", 358, 89.52f, -495);
		Make ("loc2", 367, 89.52f, -495);

		foreach (var component in new Component[] { logic, main, racing, jump, mouseStick, touchStick })
			Wire (component);
		// These come after Wire, so they override any value it set; they cover fields whose names
		// differ from the objects or whose types are components or transforms.
		logic.canvs = main.canv = canvas;
		logic.player = jump.player = horse;
		logic.horse = logic.myhorse = mouseStick.player = touchStick.player = horse.transform;
		logic.opplayer = main.opplayer = racing.opphorse = racing.opplayer = rival;
		logic.otherhorse = rival.transform;
		logic.lion = lion.transform;
		logic.time = named ["time"].GetComponent<Text> ();
		logic.level = named ["level"].GetComponent<Text> ();
		logic.allthings = cards;
		logic.watercylinder = new[] { water };
		logic.grasscylinder = new[] { grass };
		main.DrinkSlider = named ["eatSlider"];
		jump.JumpButton = named ["jumpbtn"];
		jump.slider = named ["eatSlider"].GetComponent<Slider> ();
	}

	static GameObject Make (string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true, string tag = "Untagged") {
		var o = new GameObject (name) { tag = tag };
		// The position is local to the parent when one is given, so internal at (0, 3.2, 0) sits
		// 3.2 units above the horse's origin.
		o.transform.parent = parent?.transform;
		o.transform.local = new System.Numerics.Vector3 (x, y, z);
		o.active = active;
		return named [name] = o;
	}

	static GameObject Pad (string name, float x, float y, float pixels, GameObject parent) {
		var o = Make (name, x, y, 0, parent);
		o.AddComponent<GUITexture> ().pixels = pixels;
		return o;
	}

	/// <summary>
	/// Each name gets a new state of default length and speed; a name given twice keeps only the
	/// last state.
	/// </summary>
	static Dictionary<string, AnimationState> Clips (GameObject o, params string[] names) {
		var animation = o.AddComponent<Animation> ();
		foreach (var name in names)
			animation.clips [name] = new AnimationState ();
		return animation.clips;
	}

	static BoxCollider Box (GameObject o, float x, float y, float z, bool trigger) {
		var box = o.AddComponent<BoxCollider> ();
		box.size = new Vector3 (x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	// Each GameObject field takes the object of its name, as the inspector wires them.
	static void Wire (Component component) {
		// Only public fields typed GameObject are matched; a field whose name has no object keeps
		// its current value.
		foreach (var field in component.GetType ().GetFields ().Where (f => f.FieldType == typeof (GameObject)))
			if (named.TryGetValue (field.Name, out var o))
				field.SetValue (component, o);
	}
}
