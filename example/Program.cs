// The engine's part: loads the game scene, steps its frames (60 a second) and feeds it the commands
// typed on standard input, one a line (README). The optional argument is the horse, 1 to 3.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// With the invariant culture, float.Parse reads a point as the decimal mark and printed numbers
// use one, whatever the machine's locale.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// With no argument the horse is 1.
StaticVariables.TigerID = args.Length > 0 ? int.Parse (args [0]) : 1;
GameScene.Register ();
Host.Load ("Game");
string line;
while ((line = Console.ReadLine ()) != null) {
	// Empty entries are dropped, so runs of spaces split cleanly and a blank line gives no words,
	// which the null case skips.
	var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	float At (int i) => float.Parse (word [i]);
	switch (word.FirstOrDefault ()) {
		case null: break;
		// Seconds become frames at 60 a second, rounded: wait 0.5 steps 30 frames, and wait 0.01
		// steps 1.
		case "wait": Host.Step ((int)Math.Round (At (1) * 60)); break;
		// The word must name a KeyCode member, such as Space or LeftArrow.
		case "key": Host.Key (Enum.Parse<KeyCode> (word [1]), true); break;
		case "release": Host.Key (Enum.Parse<KeyCode> (word [1]), false); break;
		case "mouse": Host.Mouse (At (1), At (2)); break;
		case "press": Host.Button (true); break;
		case "lift": Host.Button (false); break;
		case "touch": Host.Touch (TouchPhase.Began, At (1), At (2)); break;
		case "drag": Host.Touch (TouchPhase.Moved, At (1), At (2)); break;
		case "untouch": Host.Touch (TouchPhase.Ended); break;
		case "tilt": Host.Tilt (At (1)); break;
		case "seed": Host.Seed (int.Parse (word [1])); break;
		case "state": State (); break;
		// The last word is the method and the words between it and the command form the object's
		// name, so click horse_022 (1) Go sends Go to horse_022 (1).
		case "click" when word.Length > 2:
			// A UI button: its method goes to its object, and every button plays the click.
			var target = GameObject.Find (string.Join (" ", word [1..^1]));
			if (target == null)
				Console.WriteLine ("no object " + string.Join (" ", word [1..^1]) + " is shown");
			else {
				target.transform.SendMessage (word [^1]);
				// The ?. skips the sound when no active HudCamera is found.
				GameObject.Find ("HudCamera")?.transform.SendMessage ("playButtonClickSound");
			}
			break;
		default: Console.WriteLine ("unknown command: " + line); break;
	}
}

static void State () {
	Console.WriteLine ("-- state: scene " + Host.Scene + ", timeScale " + Time.timeScale);
	var horse = Host.Get ("ArabianHorse");
	// Outside the game scene there is no horse, so only the header line is written.
	if (horse == null)
		return;
	var main = horse.GetComponent<horsemain> ();
	string Text (string name) => Host.Get (name).GetComponent<Text> ().text;
	string Place (string name) => Host.Get (name).transform.position + " clip " + Host.Clip (name);
	Console.WriteLine ($"time {Text ("time")} | level {Text ("level")} | health_level {PlayerPrefs.GetInt ("health_level")} | quest {string.Join (" ", StaticVariables.quest)} | RaceID {StaticVariables.RaceID}");
	Console.WriteLine ($"horse {Place ("ArabianHorse")} heading {horse.transform.eulerAngles.y:0.#} | isrunning {main.isrunning} | infiniterunstart {main.infiniterunstart}");
	Console.WriteLine ($"rival {Place ("horse_022 (1)")} | lion {Place ("Source")}");
	Console.WriteLine ("meters " + string.Join (", ", new[] { "food", "water", "Energy", "eatSlider" }.Select (n => n + " " + Host.Get (n).GetComponent<Slider> ().value.ToString ("0.000"))));
	Console.WriteLine ("shown " + string.Join (", ", Host.ShownUnder ("Canvas")));
	Console.WriteLine ("world " + string.Join (", ", new[] { "Source", "dummylion", "sun", "moon", "watermarker", "grassmarker", "runcoin" }.Where (Host.Shown)));
	Console.WriteLine ("sounds " + string.Join (", ", Host.Playing ()));
}
