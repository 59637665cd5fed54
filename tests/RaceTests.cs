/*
 * Covers the race with the rival, reached by horse 3. StartRace pays for the race, waits through
 * the loading, the trot to the line and the count, and ends at the start. Finish checks the result
 * panel and the reset 3 s later. The race costs 50 saved health, and the OK button is shown only
 * when the saved health is at least 50.
 */
using UnityEngine;
using Xunit;

public class RaceTests : Play {

	/// <summary>
	/// The rival is named "horse_022 (1)".
	/// </summary>
	static GameObject Rival => Get ("horse_022 (1)");

	// Horse 3 walks north from the start until the rival is within 15 units.
	static void WalkToTheRival () {
		Stick (0, 36);
		Wait (4.3);
		Lift ();
		// Four point three seconds north from the start brings the rival within range, and
		// raceblocker shows the offer.
		Assert.True (Shown ("raceblocker"));
	}

	// Takes the race offer with that saved health, through the trot and the count to the start.
	static void StartRace (int health) {
		Begin (3, health);
		WalkToTheRival ();
		Assert.True (Shown ("raceokbtn"));
		// With 50 or more health, racecancle takes 50 health and starts loading. Under 50 it only
		// closes the offer, as a later test checks.
		Click ("ArabianHorse", "racecancle");
		Assert.Equal (health - 50, Health);
		Assert.False (Shown ("raceblocker"));
		Assert.True (Shown ("loading"));
		Assert.Equal (-497.6f, At ("ArabianHorse").z, 1);
		Wait (2.1);
		Assert.False (Shown ("loading"));
		Assert.Equal ("Trot", Clip ("horse_022 (1)"));
		Wait (8);
		// The horse waits at z -497.6 while loading, is at the line at -450 eight seconds later,
		// and is released 4.6 s after that.
		Assert.Equal (-450f, At ("ArabianHorse").z, 0);
		Assert.True (Shown ("three"));
		Wait (4.6);
		Assert.True (Rival.GetComponent<racinglogic> ().enabled);
		Assert.Equal ("Gallop", Clip ("horse_022 (1)"));
		Assert.True (Shown ("joystick") && Shown ("jumpbtn"));
	}

	// Our horse at the finish: the result panel, then after 3 s everything put back.
	static void Finish (string panel) {
		// Letting go of Z and the stick leaves the horse at the finish. The panel hides 3.1 s
		// later, with RaceID reset to 0.
		Host.Key (KeyCode.Z, false);
		Lift ();
		Assert.True (Shown (panel));
		Assert.InRange (At ("ArabianHorse").z, -530, -527);
		Wait (3.1);
		Assert.False (Shown (panel));
		Assert.Equal ("Idlle", Clip ("horse_022 (1)"));
		Assert.False (Rival.GetComponent<racinglogic> ().enabled);
		Assert.Equal (0, StaticVariables.RaceID);
	}

	[Fact]
	public void ARaceWonCostsFiftyPaysOneAndShowsTheWinPanel () {
		// 60 - 50 leaves 10. A gallop wins within 13.5 s, raising Health to 11 and RaceID to 1,
		// and an "exit ad" is logged.
		StartRace (60);
		Stick (0, 36);
		Host.Key (KeyCode.Z, true);
		Wait (13.5);
		Assert.Equal (11, Health);
		Assert.Equal (1, StaticVariables.RaceID);
		Finish ("loadingjoy");
		Assert.Contains ("exit ad", output.ToString ());
	}

	[Fact]
	public void ARaceLostShowsTheLossPanel () {
		// 50 - 50 leaves 0. A walk loses with RaceID 2, and Health reads 1 after the finish.
		StartRace (50);
		Stick (0, 36);
		Wait (19);
		Assert.Equal (2, StaticVariables.RaceID);
		Finish ("loadingalas");
		Assert.Equal (1, Health);
	}

	[Fact]
	public void UnderFiftyTheOfferHasNoOkAndOkOnlyClosesIt () {
		Begin (3, 49);
		WalkToTheRival ();
		Assert.False (Shown ("raceokbtn"));
		Click ("ArabianHorse", "racecancle");
		Assert.False (Shown ("raceblocker") || Shown ("loading"));
		Assert.Equal (49, Health);
	}

	[Fact]
	public void TheOkButtonFollowsHealthFromOneOfferToTheNext () {
		Begin (3);
		WalkToTheRival ();
		Assert.False (Shown ("raceokbtn"));
		// Putting the horse back at the start closes the offer. The OK button is then decided
		// again from the saved health at each meeting: hidden at 0, shown at 50, hidden at 10.
		Get ("ArabianHorse").transform.position = new Vector3 (360, 89.43f, -530);
		Host.Step ();
		Assert.False (Shown ("raceblocker"));
		PlayerPrefs.SetInt ("health_level", 50);
		WalkToTheRival ();
		Assert.True (Shown ("raceokbtn"));
		PlayerPrefs.SetInt ("health_level", 10);
		Get ("ArabianHorse").transform.position = new Vector3 (360, 89.43f, -530);
		Host.Step ();
		WalkToTheRival ();
		Assert.False (Shown ("raceokbtn"));
	}
}
