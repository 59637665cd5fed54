using UnityEngine;

/// <summary>
/// The rival horse's race: while enabled it gallops straight ahead until it reaches the race end,
/// where it counts its own finish in RaceID unless our horse got there first.
/// </summary>
public class racinglogic : MonoBehaviour {

	public bool racedone;

	void Update () {
		if (!racedone) {
			transform.Translate (Vector3.forward * gameLogic.move2 * Time.deltaTime);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "raceend2") {
			racedone = true;
			if (!StaticVariables.ourracedone) {
				StaticVariables.RaceID = StaticVariables.RaceID + 1;
			}
		}
	}
}
