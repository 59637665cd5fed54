using UnityEngine;
using Xunit;

public class StartTests : Play {

	[Fact]
	public void TheSceneRunsWithTheHealthRaisedAndTheClockCountingDown () {
		Wait (2.1);
		Assert.Equal ("10", Get ("level").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal ("0 : 17", Get ("time").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (Playing ("bgMusic"));
	}
}

public class SoundTests : Play {

	AudioScript Sounds => Get ("HudCamera").GetComponent<AudioScript> ();

	[Fact]
	public void LevelCompletePlaysAndNothingPlaysWithSoundsOff () {
		Sounds.playMusic (3);
		Assert.True (Playing ("LevelCompleteClip"));
		Wait (1);
		StaticVariables.soundsEnabled = false;
		Sounds.playMusic (3);
		Sounds.playMusic (7);
		Assert.False (Playing ("LevelCompleteClip"));
		Assert.False (Playing ("runClip"));
	}
}
