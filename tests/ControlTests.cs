/*
 * Checks how the player drives the horse with the mouse joystick, touches, keys and the jump
 * button. Each test sets input through Host, steps frames with Wait, and reads back the horse's
 * position, clip, sounds, colliders and energy meter. The Play base loads the scene for horse 1
 * before each test body runs, so a test that calls Begin loads it again for another horse.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ControlTests : Play {

	static GameObject Body => Get ("ArabianHorse");

	[Theory]
	[InlineData (1, 1.5f, "ArabianHorseTex_02")]
	[InlineData (2, 3f, "ArabianHorseTex_04")]
	[InlineData (3, 4.5f, "ArabianHorseTex_01")]
	public void EachHorseWearsItsLookAndTheMouseJoystickWalksItAtItsSpeed (int horse, float speed, string texture) {
		Begin (horse);
		// Pulls 36 pixels up from the joystick centre at (192, 216) and holds there until Lift.
		Stick (0, 36);
		Assert.Equal (texture, Get ("polySurface8").GetComponent<Renderer> ().material.mainTexture.name);
		Wait (1);
		// z is sampled only after the first second, so the two-second span is measured with the
		// stick already held.
		float z = At ("ArabianHorse").z;
		Wait (2);
		Assert.Equal (z + 2 * speed, At ("ArabianHorse").z, 1);
		Assert.Equal ("Trot", Clip ("ArabianHorse"));
		Assert.True (Playing ("smallAttackClip"));
		Lift ();
		Assert.Equal ("Idlle", Clip ("ArabianHorse"));
	}

	[Fact]
	public void TheStickBacksNearItsCentreAndLowDownAndTurnsSideways () {
		// A pull of only 18 pixels is expected to back the horse rather than walk it. A point 36
		// below the centre, at (192, 180), backs it further. A point 64 to the right, at (256,
		// 216), turns it to about 90 degrees and trots.
		Stick (0, 18);
		Wait (1);
		Assert.Equal ("WalkBack", Clip ("ArabianHorse"));
		Assert.Equal (-530.76f, At ("ArabianHorse").z, 1);
		Host.Mouse (192, 180);
		Wait (1);
		Assert.Equal (-531.51f, At ("ArabianHorse").z, 1);
		Host.Mouse (256, 216);
		Wait (1);
		Assert.InRange (Body.transform.eulerAngles.y, 89f, 91f);
		Assert.Equal ("Trot", Clip ("ArabianHorse"));
	}

	[Fact]
	public void TouchesSteerTheHorseAndLiftingTheFingerIdlesIt () {
		// The touch begins on the joystick centre, and one frame passes before it moves 36 pixels
		// up.
		Host.Touch (TouchPhase.Began, 192, 216);
		Host.Step ();
		Host.Touch (TouchPhase.Moved, 192, 252);
		Wait (2);
		Assert.Equal (-527.03f, At ("ArabianHorse").z, 1);
		Assert.Equal ("Trot", Clip ("ArabianHorse"));
		// Two taps of A 1.3 s apart, with the check 0.4 s after the second, expect the Jump clip.
		Tap (KeyCode.A);
		Wait (1.3);
		Tap (KeyCode.A);
		Wait (0.4);
		Assert.Equal ("Jump", Clip ("ArabianHorse"));
		Host.Touch (TouchPhase.Ended);
		Wait (0.1);
		// Ending the touch is expected to write a line containing JoystickTouch to the console,
		// which Play captures in output.
		Assert.Contains ("JoystickTouch", output.ToString ());
		Assert.Equal ("Idlle", Clip ("ArabianHorse"));
	}

	[Fact]
	public void TheTouchJoystickKeepsToItsOwnFingerWhileAnotherComesAndGoes () {
		// Finger 0 touches far from the joystick while finger 1 steers. Ending finger 0 must leave
		// the horse trotting. Only ending finger 1 idles it, even while finger 0 touches again.
		Host.Touch (TouchPhase.Began, 900, 400);
		Host.Touch (TouchPhase.Began, 192, 216, 1);
		Host.Step ();
		Host.Touch (TouchPhase.Moved, 192, 252, 1);
		Host.Touch (TouchPhase.Ended);
		Wait (1);
		Assert.Equal ("Trot", Clip ("ArabianHorse"));
		Host.Touch (TouchPhase.Began, 900, 400);
		Host.Touch (TouchPhase.Ended, finger: 1);
		Wait (0.1);
		Assert.Equal ("Idlle", Clip ("ArabianHorse"));
	}

	[Fact]
	public void OnAPhoneTheMouseJoystickTakesTheTouch () {
		// On Android a single touch 36 pixels above the joystick centre is expected to set
		// isJoyStickTouched on joystickmouse, with no mouse button.
		Host.Platform (RuntimePlatform.Android);
		Host.Touch (TouchPhase.Began, 192, 252);
		Wait (1);
		Assert.True (Get ("joystick").GetComponent<joystickmouse> ().isJoyStickTouched);
		Assert.Equal ("Trot", Clip ("ArabianHorse"));
	}

	[Fact]
	public void ZGallopsTheHeldJoystickAndDrainsEnergy () {
		Stick (0, 36);
		Host.Key (KeyCode.Z, true);
		Wait (1);
		Assert.Equal ("Gallop", Clip ("ArabianHorse"));
		Assert.True (Playing ("runClip"));
		// 0.82 is 1 minus 60 frames at horse 1's 0.003 a frame, the rate the energy test uses.
		Assert.Equal (0.82f, Get ("Energy").GetComponent<UnityEngine.UI.Slider> ().value, 3);
		float z = At ("ArabianHorse").z;
		Wait (1);
		// A gallop covers 7.5 units in one second, against 1.5 for horse 1's trot.
		Assert.Equal (z + 7.5f, At ("ArabianHorse").z, 1);
	}

	[Theory]
	[InlineData (1, 0.003f)]
	[InlineData (2, 0.002f)]
	[InlineData (3, 0.001f)]
	public void EnergyGoesAtTheHorsesRateAndRunningStopsAtEmpty (int horse, float rate) {
		Begin (horse);
		Click ("ArabianHorse", "running");
		Wait (1);
		Assert.Equal (1 - 60 * rate, Meter ("Energy"), 3);
		Wait (1 / rate / 60);
		Assert.False (Horse.isrunning);
		float low = Meter ("Energy");
		Wait (1);
		Assert.Equal (low + 60 * rate, Meter ("Energy"), 3);
	}

	[Fact]
	public void RunningWhileTheHudIsHiddenLeavesTheEnergyAlone () {
		// One frame runs before the Canvas is hidden. With it hidden, the run must leave the meter
		// at exactly 1.
		Host.Step ();
		Get ("Canvas").SetActive (false);
		Click ("ArabianHorse", "running");
		Wait (1);
		Assert.Equal (1f, Meter ("Energy"));
	}

	[Fact]
	public void SpaceJumpsOnceWithTheCollidersRaisedAndTheMotorOffForTheClip () {
		// Space is held for 30 frames, yet output must hold exactly one "jump clicked". During the
		// clip the colliders sit raised at 2 and 2.46 with the motor off, and 0.6 s later they are
		// back at 0.84 and 1.07.
		Host.Key (KeyCode.Space, true);
		Wait (0.5);
		Host.Key (KeyCode.Space, false);
		Assert.Equal ("Jump", Clip ("ArabianHorse"));
		Assert.True (Playing ("LevelFailClip"));
		Assert.Equal (2f, Body.GetComponent<CharacterController> ().center.y);
		Assert.Equal (2.46f, Body.GetComponent<BoxCollider> ().center.y, 3);
		Assert.False (Body.GetComponent<CharacterMotorC> ().enabled);
		Assert.Single (Regex.Matches (output.ToString (), "jump clicked"));
		Wait (0.6);
		Assert.Equal (0.84f, Body.GetComponent<CharacterController> ().center.y, 3);
		Assert.Equal (1.07f, Body.GetComponent<BoxCollider> ().center.y, 2);
		Assert.True (Body.GetComponent<CharacterMotorC> ().enabled);
	}

	[Fact]
	public void TheJumpButtonJumpsWhenLetGoAndAJumpsTheHeldJoystick () {
		// (1152, 144) is on the jump button. Pressing it alone must not jump; the jump starts only
		// on release.
		Host.Mouse (1152, 144);
		Host.Button (true);
		Host.Step ();
		Assert.NotEqual ("Jump", Clip ("ArabianHorse"));
		Lift ();
		Assert.Equal ("Jump", Clip ("ArabianHorse"));
		Assert.Equal (2f, Body.GetComponent<CharacterController> ().center.y);
		Wait (1);
		Assert.Equal (0.84f, Body.GetComponent<CharacterController> ().center.y, 3);
		// With the stick held, A sets inputJump on CharacterMotor as well as playing the Jump
		// clip.
		Stick (0, 36);
		Tap (KeyCode.A);
		Assert.Equal ("Jump", Clip ("ArabianHorse"));
		Assert.True (Body.GetComponent<CharacterMotor> ().inputJump);
		Wait (1.3);
		Tap (KeyCode.A);
		Wait (0.4);
		Assert.Equal ("Jump", Clip ("ArabianHorse"));
	}
}
