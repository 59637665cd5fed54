/*
 * After 2.1 s of a fresh scene with saved health 0, the level text must read 10, the clock must
 * have fallen from 20 to a shown 17, and bgMusic must be playing.
 */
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
