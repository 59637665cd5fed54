/*
 * Follows the lion quest. The lion chases the horse while the offer shows, and a run starts from
 * OK or from reaching the coin. The run has a hurdle, coins, lane steering and swipe jumps, and
 * ends at the finish or on the hurdle. StartRun takes the offer and waits through the loading and
 * the count, so each run test starts at the moment infiniterunstart turns true.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LionRunTests : Play {

	/// <summary>
	/// One "jump clicked" line is logged per jump, so the count in the captured console is the
	/// number of jumps.
	/// </summary>
	static int Jumps (string output) => Regex.Matches (output, "jump clicked").Count;

	// Takes the lion offer: the loading, the 3-2-1 count, and the run begins.
	static void StartRun () {
		Offer ("lionquest");
		Click ("code", "OkCheck");
		Host.Step ();
		Assert.True (Shown ("loading"));
		// The controls stay hidden while loading, and the horse is already placed at the run's
		// start z of -731.7.
		Assert.False (Shown ("joystick") || Shown ("jumpbtn") || Shown ("speedbtn"));
		Assert.Equal (-731.7f, At ("ArabianHorse").z, 1);
		Wait (3);
		Assert.True (Shown ("three"));
		// The count shows "three" 3 s in, and the run starts 3.1 s later.
		Wait (3.1);
		Assert.True (Horse.infiniterunstart);
	}

	[Fact]
	public void TheLionRunsAtTheHorseAndAttacksWithinEightUnits () {
		Offer ("lionquest");
		// The distance is measured when the offer appears. One second later the lion must be 10
		// units closer, to whole units.
		float far = Vector3.Distance (At ("Source"), At ("ArabianHorse"));
		Wait (1);
		Assert.Equal ("Lion_Run", Clip ("Source"));
		Assert.Equal (far - 10, Vector3.Distance (At ("Source"), At ("ArabianHorse")), 0);
		// After 24 s more it is expected to stop between 7 and 8 units away and idle, with the
		// failed panel shown and Health at 9.
		Wait (24);
		Assert.True (Shown ("failed"));
		Assert.Equal ("Lion_Idle", Clip ("Source"));
		Assert.Equal (9, Health);
		Assert.InRange (Vector3.Distance (At ("Source"), At ("ArabianHorse")), 7, 8);
	}

	[Fact]
	public void ARunThatJumpsTheHurdleTakesTheCoinAndReachesTheEnd () {
		StartRun ();
		Assert.True (Shown ("dummylion") && Shown ("endlevel"));
		Assert.False (Shown ("Source"));
		Assert.Equal ("Gallop", Clip ("ArabianHorse"));
		// For the run the box collider centre is raised to 5.
		Assert.Equal (5f, Get ("ArabianHorse").GetComponent<BoxCollider> ().center.y);
		Wait (0.8);
		// Space 0.8 s into the run clears the hurdle. The hurdle test below shows that without it
		// the horse dies within 2 s.
		Tap (KeyCode.Space);
		Wait (1);
		Assert.True (Horse.infiniterunstart);
		Assert.True (At ("ArabianHorse").z > -699);
		Wait (1.7);
		Assert.Equal (11, Health);
		Assert.True (Playing ("HowlingClip"));
		// The runcoin object is hidden after being taken and shown again 2.2 s later.
		Assert.False (Shown ("runcoin"));
		Wait (2.2);
		Assert.True (Shown ("runcoin"));
		Wait (0.5);
		Assert.False (Horse.infiniterunstart);
		Assert.Equal ("Idle02", Clip ("ArabianHorse"));
		Assert.False (Get ("internal").GetComponent<internalscript> ().enabled);
		Wait (5);
		// The positions are compared as strings, so only the formatted digits have to match. After
		// 5 s the horse is back at the start and its controls are shown.
		Assert.Equal (new Vector3 (360, 89.43f, -530).ToString (), At ("ArabianHorse").ToString ());
		Assert.True (Shown ("joystick") && Shown ("jumpbtn") && Shown ("speedbtn"));
		Assert.False (Shown ("endlevel") || Shown ("dummylion"));
	}

	[Fact]
	public void HittingTheHurdleEndsTheRunAndTheClockHoldsAtZero () {
		StartRun ();
		// No jump, so the horse meets the hurdle. The Death clip plays at once, and the failed
		// panel waits 1.5 s more.
		Wait (2);
		Assert.False (Horse.infiniterunstart);
		Assert.Equal ("Death", Clip ("ArabianHorse"));
		Assert.False (Shown ("failed"));
		Wait (1.5);
		Assert.True (Shown ("failed"));
		Assert.Equal (90f, Get ("ArabianHorse").transform.eulerAngles.z, 1);
		// After 40 s the clock still shows "0 : 0" and neither a new offer nor the break image has
		// appeared.
		Wait (40);
		Assert.Equal ("0 : 0", Get ("time").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.False (Shown ("lionquest") || Shown ("breakimage"));
	}

	[Fact]
	public void TwoCoinsTakenWithinTwoSecondsBothComeBack () {
		var coins = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Each fake coin is a trigger tagged coincollection, placed on "internal" and moved
			// away once it has deactivated. Two takes half a second apart raise Health to 12, and
			// both coins are active again 2 s later.
			coins [i] = new GameObject ("coin" + i) { tag = "coincollection" };
			coins [i].AddComponent<BoxCollider> ().isTrigger = true;
			coins [i].transform.position = At ("internal");
			Wait (0.5);
			Assert.False (coins [i].activeSelf);
			coins [i].transform.position = Vector3.zero;
		}
		Assert.Equal (12, Health);
		Wait (2);
		Assert.True (coins [0].activeSelf && coins [1].activeSelf);
	}

	[Fact]
	public void TouchingTheCoinDuringALionOfferStartsTheRun () {
		Offer ("lionquest");
		// Facing 90 degrees, 5.3 s of walking reaches the coin and starts the run without OK.
		Get ("ArabianHorse").transform.rotation = Quaternion.Euler (0, 90, 0);
		Stick (0, 36);
		Wait (5.3);
		Assert.True (Horse.infiniterunstart);
		Assert.Equal ("Gallop", Clip ("ArabianHorse"));
	}

	[Fact]
	public void TiltAndTheArrowsMoveTheHorseWithinTheLane () {
		StartRun ();
		Host.Tilt (0.5f);
		Wait (0.5);
		Assert.Equal (947.3f, At ("ArabianHorse").x, 2);
		Host.Tilt (-1);
		Wait (0.5);
		// A tilt of -1 for half a second stops at 923, and the right arrow then moves the horse
		// only 0.5 further in the same time.
		Assert.Equal (923f, At ("ArabianHorse").x, 2);
		Host.Tilt (0);
		Host.Key (KeyCode.RightArrow, true);
		Wait (0.5);
		Assert.Equal (923.5f, At ("ArabianHorse").x, 1);
	}

	[Fact]
	public void OnlyAnUpwardSwipeOfOverAHundredPixelsJumpsAndOneAtATime () {
		StartRun ();
		// Each swipe starts at (600, 300). The moves are 80 up, sideways, 150 up and 300 up. Only
		// the third passes 100 pixels upward, and the fourth comes three frames later while that
		// jump is still on, so exactly one jump is expected.
		foreach (var (x, y) in new[] { (660f, 380f), (750f, 300f), (600f, 450f), (600f, 600f) }) {
			Host.Touch (TouchPhase.Began, 600, 300);
			Host.Step ();
			Host.Touch (TouchPhase.Moved, x, y);
			Host.Step ();
			Host.Touch (TouchPhase.Ended);
			Host.Step ();
		}
		Assert.Equal (1, Jumps (output.ToString ()));
	}

	[Fact]
	public void TheHurdleGoesBackToItsPlaceAndStopsEveryThreeSeconds () {
		Host.Step ();
		var hurdle = Get ("hurdle");
		// The hurdle is moved 2 below and 2 nearer its place, and given a fall. Within 3 s it must
		// be back at (935, 50, -700) with no velocity.
		hurdle.transform.position = new Vector3 (935, 48, -698);
		hurdle.GetComponent<Rigidbody> ().velocity = new Vector3 (0, -1, 0);
		Wait (3);
		Assert.Equal (new Vector3 (935, 50, -700).ToString (), hurdle.transform.position.ToString ());
		Assert.Equal (Vector3.zero.ToString (), hurdle.GetComponent<Rigidbody> ().velocity.ToString ());
	}
}
