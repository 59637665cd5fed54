/*
 * Covers the quest cycle. The clock offers a card when it reaches zero, opens a 40 s window, then
 * gives a 30 s break before the next offer. The water and grass quests are won by walking to the
 * spot and holding the eat button until the meter fills. A meter left short or run dry costs
 * health or shows failed. Walk drives horse 1 forward with the stick, the same way in each quest
 * test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTests : Play {

	static string Time => Get ("time").GetComponent<UnityEngine.UI.Text> ().text;
	/// <summary>
	/// The name of the one active card, or null if none is active. SingleOrDefault throws if two
	/// are active, so a double offer also fails the test.
	/// </summary>
	static string Card => Logic.allthings.SingleOrDefault (c => c.activeSelf)?.name;

	// Walks the horse ahead for that long, then lets go of the stick.
	static void Walk (double seconds) {
		Stick (0, 36);
		Wait (seconds);
		Lift ();
	}

	[Fact]
	public void TheClockOffersAQuestAtZeroThenGivesABreakThenAnotherOffer () {
		// 19.9 s leaves "0 : 0" with no card. The offer arrives by 20.1 s, and the clock resets to
		// 39 for the offer's window.
		Wait (19.9);
		Assert.Equal ("0 : 0", Time);
		Assert.Null (Card);
		Wait (0.2);
		Assert.NotNull (Card);
		Assert.True (Shown ("ok") && Shown ("cancel"));
		Assert.Equal ("0 : 39", Time);
		Wait (40);
		Assert.True (Shown ("breakimage"));
		Assert.Null (Card);
		Assert.All (StaticVariables.quest, q => Assert.Equal (0, q));
		Assert.Equal ("0 : 29", Time);
		Wait (30);
		Assert.False (Shown ("breakimage"));
		Assert.NotNull (Card);
		Assert.True (Shown ("ok"));
	}

	[Fact]
	public void TheDrawGivesWaterLionOrGrassTheLionTwiceAsOftenNeverTheRace () {
		var drawn = new List<string> ();
		Host.Seed (7);
		Host.Step ();
		for (int i = 0; i < 400; i++) {
			// Setting game_time to 0 makes the next frame draw an offer, which is read right away.
			// It is zeroed again before the next draw.
			Logic.game_time = 0;
			Host.Step ();
			drawn.Add (Card);
			Logic.game_time = 0;
			Host.Step ();
		}
		Assert.Equal (new[] { "grassquest", "lionquest", "waterquest" }, drawn.Distinct ().OrderBy (c => c));
		// 170 to 230 of 400 is about half, and the three names must be the only ones ever drawn.
		Assert.InRange (drawn.Count (c => c == "lionquest"), 170, 230);
	}

	[Fact]
	public void CancelHidesTheOfferSendsTheLionBackAndCostsOne () {
		Offer ("lionquest");
		Wait (2);
		Click ("code", "CancelCheck");
		Host.Step ();
		Assert.False (Shown ("ok") || Shown ("cancel") || Shown ("lionquest"));
		// Cancelling 2 s into the lion offer sends the lion back to z -702.88 and costs one
		// health.
		Assert.Equal (-702.88f, At ("Source").z, 1);
		Assert.Equal (9, Health);
	}

	[Fact]
	public void DrinkingAtTheWaterCompletesTheWaterQuest () {
		Offer ("waterquest");
		Click ("code", "OkCheck");
		Wait (0.1);
		Assert.True (Shown ("watermarker"));
		// After OK the clock shows 29, a 30 s window for the quest.
		Assert.Equal ("0 : 29", Time);
		Walk (5.3);
		Assert.True (Shown ("eatbtn") && Shown ("eatSlider"));
		// 5.3 s of walking reaches the water, and by then the water meter has fallen to between
		// 0.6 and 0.7.
		Assert.InRange (Meter ("water"), 0.6f, 0.7f);
		Host.Mouse (1024, 144);
		Host.Button (true);
		Wait (1);
		// The eat button is at (1024, 144). One second of holding fills the eatSlider to 0.6, and
		// the second second completes the drink.
		Assert.Equal (0.6f, Meter ("eatSlider"), 2);
		Wait (1);
		Lift ();
		Assert.True (StaticVariables.waterdone);
		Assert.Equal (1f, Meter ("water"));
		Wait (5);
		Assert.Equal ("12", Get ("level").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (Shown ("questcompleted"));
		Assert.False (Shown ("eatbtn") || Shown ("eatSlider") || Shown ("watermarker"));
		Wait (2);
		Assert.False (Shown ("questcompleted"));
	}

	[Fact]
	public void EatingAtTheGrassCompletesTheGrassQuest () {
		Offer ("grassquest");
		Click ("code", "OkCheck");
		Host.Step ();
		Assert.True (Shown ("grassmarker"));
		// Facing 270 degrees sends the same 5.3 s walk to the grass instead of the water.
		Get ("ArabianHorse").transform.rotation = Quaternion.Euler (0, 270, 0);
		Walk (5.3);
		Assert.True (Shown ("eatbtn"));
		Assert.InRange (Meter ("food"), 0.6f, 0.7f);
		Host.Mouse (1024, 144);
		Host.Button (true);
		Wait (2);
		Lift ();
		Assert.True (StaticVariables.eatingdone);
		Assert.Equal (1f, Meter ("food"));
		Wait (5);
		Assert.Equal (12, Health);
		Assert.True (Shown ("questcompleted"));
	}

	[Fact]
	public void AMeterNotFilledInTimeCostsOneAndCompletesNothing () {
		Offer ("waterquest");
		Click ("code", "OkCheck");
		Walk (5.3);
		Host.Mouse (1024, 144);
		Host.Button (true);
		// Half a second of holding does not fill the meter. The quest ends with Health 9 and the
		// failed water quest counted in quest[0].
		Wait (0.5);
		Lift ();
		Wait (7);
		Assert.Equal (9, Health);
		Assert.False (Shown ("questcompleted") || Shown ("eatbtn"));
		Assert.Equal (1, StaticVariables.quest [0]);
	}

	[Fact]
	public void AnEmptyMeterShowsFailed () {
		Offer ("waterquest");
		Click ("code", "OkCheck");
		// Without walking, the water meter reaches 0 between 16.5 and 16.8 s after OK, and only
		// then is failed shown.
		Wait (16.5);
		Assert.False (Shown ("failed"));
		Wait (0.3);
		Assert.Equal (0f, Meter ("water"));
		Assert.True (Shown ("failed"));
	}
}
