using UnityEngine;

/// <summary>
/// Puts a hurdle back at its starting position and rotation so hurdles that were knocked over can
/// be jumped again.
/// </summary>
public class hurdelscript : MonoBehaviour 
{
	private float delayTime = 3.0f;										//delay time to reset the hurdle orientation and position

	private Transform mHurdle;											//reference to the transform on which this script is attached

	private Vector3 orignalPosition;									//Reference to the orignal position 
	private Vector3 orignalRotation;									//Reference to the orignal orientation 

	private bool isCollidedwithTriger;
	private bool isCollidedwithFence;
	private bool checkForHurdleReset;

	//awake method is called before the game start
	void Awake()
	{
		mHurdle = transform;
		orignalPosition = mHurdle.position;
		orignalRotation = mHurdle.eulerAngles;
	}
	

	void Update()
	{
		// The reset runs every three seconds whether or not the hurdle was hit; velocities are
		// zeroed too, so a falling hurdle doesn't keep moving after it is snapped back.
		delayTime -= Time.deltaTime;
		if (delayTime <= 0)
		{
			mHurdle.position = orignalPosition;
			mHurdle.eulerAngles = orignalRotation;
			delayTime = 3.0f;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals("player"))
			isCollidedwithTriger = true;
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag.Equals("player"))
			isCollidedwithTriger = false;
	}

	void OnCollisionExit(Collision obj)
	{
		if (obj.transform.tag.Equals("player"))
			isCollidedwithFence = false;
	}
}
