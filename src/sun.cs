using UnityEngine;

public class sun : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits the world origin at 2 degrees per second, one full turn every 180 seconds.
		transform.RotateAround (Vector3.zero, Vector3.right, 2 * Time.deltaTime);

		// Keeps the light aimed at the origin.
		transform.LookAt (Vector3.zero);
	}
}
