/*
 * Covers the pause, resume, restart and main-menu handlers on "code" and on the horse, and the sun
 * and moon display. The clock text shows whole seconds, with the fraction dropped, counting down
 * from 20.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Play {

	static string Time => Get ("time").GetComponent<UnityEngine.UI.Text> ().text;

	[Fact]
	public void PauseStopsTheClockAndTheTimedCountsUntilResume () {
		// About 17.98 s remain and show as "0 : 17". While paused for 5 s neither the clock nor
		// the raised jump collider changes. One second after resume the clock reads 16 and the
		// jump is over.
		Wait (2);
		Host.Key (KeyCode.Space, true);
		Host.Step ();
		Host.Key (KeyCode.Space, false);
		Click ("code", "pausebtn");
		Wait (5);
		Assert.True (Shown ("pauseobj"));
		Assert.Equal ("0 : 17", Time);
		Assert.Equal (2f, Get ("ArabianHorse").GetComponent<CharacterController> ().center.y);
		Click ("code", "resume");
		Assert.Contains ("interstitial", output.ToString ());
		Assert.False (Shown ("pauseobj"));
		Wait (1);
		Assert.Equal ("0 : 16", Time);
		Assert.Equal (0.84f, Get ("ArabianHorse").GetComponent<CharacterController> ().center.y, 3);
		Click ("ArabianHorse", "pausebtn");
		// The horse's pausebtn is expected to stop time through Time.timeScale, not only show the
		// panel.
		Assert.Equal (0, UnityEngine.Time.timeScale);
		Assert.True (Shown ("pauseobj"));
	}

	[Theory]
	[InlineData ("code")]
	[InlineData ("ArabianHorse")]
	public void RestartReloadsTheGameKeepingHealthAndMainMenuLoadsTigerSelection (string from) {
		// Health starts at 30 and the water offer is open. Restart must reload build index 1 with
		// every quest count zeroed, Health still 30, and an interstitial logged.
		Begin (1, 30);
		Offer ("waterquest");
		Click (from, "restart");
		Host.Step ();
		Assert.Equal (1, Application.loadedLevel);
		Assert.All (StaticVariables.quest, q => Assert.Equal (0, q));
		Assert.Equal (30, Health);
		Assert.Contains ("interstitial", output.ToString ());
		Click (from, "mainmenu");
		Host.Step ();
		Assert.Equal ("TigerSelection", Host.Scene);
		Assert.Null (Get ("ArabianHorse"));
	}

	[Fact]
	public void TheSunCirclesTheOriginFacingItAndShowsByDayTheMoonByNight () {
		Host.Step ();
		// The check uses the local hour, so from 13:00 the moon is expected and before that the
		// sun.
		bool night = DateTime.Now.Hour > 12;
		Assert.Equal (night, Shown ("moon"));
		Assert.Equal (!night, Shown ("sun"));
		Get ("sun").SetActive (true);
		// With the sun forced on, 45 s later it is expected near (?, 0, 300), facing a yaw of 180.
		Wait (45);
		Assert.InRange (At ("sun").z, 299.5f, 300.5f);
		Assert.InRange (At ("sun").y, -0.2f, 0.2f);
		Assert.Equal (180f, Get ("sun").transform.eulerAngles.y, 1);
	}
}
