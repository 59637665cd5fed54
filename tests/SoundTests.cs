/*
 * Checks AudioScript on the HudCamera. Each playMusic code starts its clip, and
 * playButtonClickSound and stopWalkingSound work. Some codes leave a clip that is already playing
 * untouched. With sounds off nothing new starts, and -100 and -2 stop the loop and the music.
 * Host.Playing lists the clips now sounding, so each check reads the audio state directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoundTests : Play {

	static AudioScript Sounds => Get ("HudCamera").GetComponent<AudioScript> ();

	[Fact]
	public void EachCodePlaysItsClip () {
		// The codes are not contiguous: 10 is absent, and several codes share a clip, such as 131
		// and 501 for wolfClip.
		var clips = new Dictionary<int, string> {
			[0] = "tigerAttackClip", [1] = "CrocodileAttackClip", [2] = "eatingClip", [3] = "LevelCompleteClip",
			[4] = "LevelFailClip", [5] = "tigerDeathClip", [6] = "smallAttackClip", [7] = "runClip", [8] = "waterSplashClip",
			[9] = "crashClip", [11] = "HowlingClip", [12] = "DeathClip", [13] = "ElephantClip", [111] = "tigerAttackClip",
			[121] = "elephentRoar", [131] = "wolfClip", [141] = "horseClip", [500] = "zebraClip", [501] = "wolfClip",
			[502] = "horseClip", [100] = "runningSound",
		};
		foreach (var (code, clip) in clips) {
			Sounds.playMusic (code);
			Assert.True (Playing (clip), code + " plays " + clip);
			Wait (1);
		}
		Sounds.playButtonClickSound ();
		Assert.True (Playing ("buttonClick"));
		Sounds.playMusic (7);
		Sounds.stopWalkingSound ();
		Assert.False (Playing ("runClip"));
	}

	[Fact]
	public void CodesThatCheckIsPlayingDontRestartAClipThatPlays () {
		// LevelCompleteClip is asked for again 0.5 s in. It must have ended by 1.1 s, so the
		// second call cannot have restarted it.
		Sounds.playMusic (3);
		Sounds.playMusic (2);
		Wait (0.5);
		Sounds.playMusic (3);
		Sounds.playMusic (2);
		Wait (0.6);
		Assert.False (Playing ("LevelCompleteClip"));
		Assert.True (Playing ("eatingClip"));
	}

	[Fact]
	public void WithSoundsOffNothingPlaysMinusTwoStopsTheMusicAndMinusHundredTheLoop () {
		Sounds.playMusic (100);
		Wait (5);
		Assert.True (Playing ("runningSound"));
		StaticVariables.soundsEnabled = false;
		// With soundsEnabled false none of these codes or the click start anything, leaving only
		// bgMusic and runningSound. Then -100 stops the loop and -2 the music.
		foreach (int code in new[] { 0, 3, 7, 11, 111, 500 })
			Sounds.playMusic (code);
		Sounds.playButtonClickSound ();
		Assert.Equal (new[] { "bgMusic", "runningSound" }, Host.Playing ());
		Sounds.playMusic (-100);
		Sounds.playMusic (-2);
		Assert.Empty (Host.Playing ());
	}
}
