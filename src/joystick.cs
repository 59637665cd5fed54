/*
 * On-screen joystick that claims the first touch landing on its GUITexture, follows that finger by
 * id, and moves the knob toward it within maxJoyDelta of its rest position. From the knob offset
 * and horsemain's isrunning and isJump flags, moveJoyStick picks a speed and a walk or jump clip.
 * moveHorseWithRotation then turns the player and moves it through its CharacterController. When
 * the touch ends, the knob goes home and an idle clip plays.
 */
using UnityEngine;

using System.Collections;




public class joystick : MonoBehaviour


{

	//variables for the joystick
	int fingerId;

	/// <summary>
	/// Index in the touch list of the watched finger, or -1 when no finger is watched.
	/// </summary>
	int touchToWatch = -1;	



	public Transform player;
	public GameObject code;
	public bool isMovingBackWard;
	AudioScript mAudioScript;


	public GameObject MainCamera;


	Vector3 joystickOrigionalpos;
	Vector3 joyDelta;
	float speed=1;
	Transform joyTrans;
	public bool isJoyStickTouched = false;	
	float distanceSpeed;

	public float playerSpeed = 1.5f;



	public string[] AnimationClipsIdle;
	public string[] AnimationClipsWalk;	

	/// <summary>
	/// The largest knob offset, in screen fractions, because touch positions are divided by the
	/// screen size.
	/// </summary>
	public float maxJoyDelta = 0.05f;

	Vector3 TouchPosition;

	/// <summary>
	/// Cycles 1, 2, 3, then back to 1. All four idle entries name the same clip.
	/// </summary>
	public int animIndex = 1;

	private CharacterController controller;


	// Use this for initialization
	void Start () 
	{
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
		joyTrans = transform;
		
		joystickOrigionalpos = transform.position;

		controller = player.gameObject.GetComponent<CharacterController>();

		// Start overwrites whatever the Inspector held. The walk indices are 0 Trot, 1 Gallop, 2
		// WalkBack, 3 Jump.
		AnimationClipsIdle = new string[4] {"Idlle", "Idlle", "Idlle", "Idlle"};
		AnimationClipsWalk = new string[4] {"Trot", "Gallop","WalkBack","Jump"};
	}

	void FixedUpdate ()
	{
		if(Input.touchCount > 0)
		{
			if (!isJoyStickTouched) 
			{
				for (int i = 0; i < Input.touchCount; i++) 
				{
					
					if (GetComponent<GUITexture> () != null) 
					{
						
						if (GetComponent<GUITexture> ().HitTest (Input.GetTouch (i).position)) 
						{
							isJoyStickTouched = true;
							touchToWatch=i;
							fingerId = Input.GetTouch (i).fingerId;
							break;
						}
						
					}
				}
				
			} 
			
		}
		
		else if (Input.touchCount == 0) 
			{
				if (isJoyStickTouched == true) 
				{
					isJoyStickTouched = false;
					
					joyTrans.position = joystickOrigionalpos;
					
					touchToWatch=-1;
					
					runIdleAnim ();

					print ("JoystickTouch");
				
				}
			}
		if (isJoyStickTouched && Input.touchCount > 0) 
		{
			// The watched finger is found again by its id, as the touch list closes up when
			// another finger lifts.
			touchToWatch = -1;
			for (int i = 0; i < Input.touchCount; i++)
				if (Input.GetTouch (i).fingerId == fingerId)
					touchToWatch = i;
			// Any x on the screen passes this check, so the else branch runs only once the
			// watched finger is gone.
			if (touchToWatch >= 0 && Input.GetTouch (0).position.x < Screen.width)
			{
				joyTrans.position = moveJoyStick ();
				
				
				moveHorseWithRotation ();
				
			}
			else
			{
				isJoyStickTouched=false;
				joyTrans.position = joystickOrigionalpos;
				runIdleAnim ();
			}
			


		}
		
		
	}




	Vector3 moveJoyStick ()
	{
		float joyPosX = Input.GetTouch(touchToWatch).position.x/Screen.width;
		float joyPosY = Input.GetTouch(touchToWatch).position.y/Screen.height;

		// Example: rest (0.15,0.2) and touch at (0.3,0.2) give an offset (0.15,0), clamped to
		// 0.05, so the knob is at (0.2,0.2). That gives joyDelta (0,0,0.05) and a distanceSpeed of
		// 0.05, which falls in the walking band.
		Vector3 JoyPos = Vector3.ClampMagnitude(new Vector3(joyPosX - joystickOrigionalpos.x , joyPosY - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;

		// moveHorseWithRotation reads only the z part, the sideways knob offset, as the turn
		// amount.
		joyDelta = new Vector3 (-1 * (JoyPos.y - joystickOrigionalpos.y), 0, JoyPos.x - joystickOrigionalpos.x);
		
		distanceSpeed = Vector3.Distance(JoyPos, joystickOrigionalpos);



		// joyTrans.position is set only after this method returns, so this tests last frame's knob
		// height.
		if (joyTrans.position.y < 0.27) {
			isMovingBackWard = true;

		}
		else {
			isMovingBackWard = false;

		}


		// The branches are tried in order: running, then jump, then slow or backward, then walk,
		// then fast. Offsets between 0.03 and 0.04 match none, so speed and clip stay as before.
		if (player.GetComponent<horsemain>().isrunning && !isMovingBackWard) {
			speed = 4;
			if(!StaticVariables.isHorseAnimatingJumporRearUp){
			runWalkAnim (1);
				mAudioScript.playMusic(7);
			}
		}


		else if(player.GetComponent<horsemain>().isJump)
		{
			StaticVariables.isHorseAnimatingJumporRearUp = true;
			// inputJump stays true until the jump coroutine clears it, so a held isJump does not
			// restart the jump.
			if (!player.transform.GetComponent<CharacterMotor> ().inputJump)
				JumpButtonClickListener ();
		}
		else if(distanceSpeed<0.03 || isMovingBackWard)
		{
			speed=-0.5f;

			print ("coming back");

			runWalkAnim (2);
			mAudioScript.playMusic(6);
		}else if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07 && !code.GetComponent<jumpcode>().walkjump) {

			if (StaticVariables.TigerID == 1) {
				speed = 1;
			}
			if (StaticVariables.TigerID == 2) {
				speed = 2;
			}		if (StaticVariables.TigerID == 3) {
				speed = 3;
			}
			if(!StaticVariables.isHorseAnimatingJumporRearUp){
				// With stopwalking set, the walk band gallops at 0.5 above the TigerID walk speed.
				if (!StaticVariables.stopwalking) 
				{
					

					runWalkAnim (0);
					mAudioScript.playMusic(6);
				}
				else{
					if (StaticVariables.TigerID == 1) {
						speed = 1.5f;
					}
					if (StaticVariables.TigerID == 2) {
						speed = 2.5f;
					}		if (StaticVariables.TigerID == 3) {
						speed = 3.5f;
					}
					
					runWalkAnim (1);

					mAudioScript.playMusic(7);
				
				}
			}
		}


		else if(distanceSpeed>0.07)
		{
			speed=10;

			runWalkAnim (1);
			mAudioScript.playMusic(7);
		}


		return JoyPos;
	}


	public void runIdleAnim()
	{
		player.GetComponent<Animation> ().Play (AnimationClipsIdle[animIndex]);
		
		animIndex++;
		
		if (animIndex > 3) {
			
			animIndex = 1;
			
		}
	}
	public void JumpButtonClickListener()
	{
		speed = 5;

		// Raises the controller centre to y 2 until the coroutine sets it to 1. horsemain's own
		// jump restores 0.84, so whichever runs last decides.
		controller.center = new Vector3(0f,2f,0f);

		
		
		player.GetComponent<Animation> ().Stop ();

		player.GetComponent<Animation>().Play("Jump");
		
		StartCoroutine (OnJumpAnimEnd_coRoutine ());
		
		player.transform.GetComponent<CharacterMotor> ().inputJump = true;
		
	}
	
	IEnumerator OnJumpAnimEnd_coRoutine()
	{
		
		yield return new WaitForSeconds(player.GetComponent<Animation> ()["Jump"].length);
		controller.center = new Vector3(0f,1f,0f);
		
		player.transform.GetComponent<CharacterMotor> ().inputJump = false;
		player.GetComponent<horsemain>().isJump = false;
		StaticVariables.isHorseAnimatingJumporRearUp = false;
		yield return null;      // wait until next frame
		
	}

	public void runWalkAnim(int clipIndex)
	{
		// Gallop's playback speed is reset to 1 before it plays.
		if (clipIndex == 1) {
			player.GetComponent<Animation> () ["Gallop"].speed = 1.0f;
		}

		player.GetComponent<Animation>().Play(AnimationClipsWalk[clipIndex]);
	}
	
	public void moveHorseWithRotation()
	{
	
		// Turns by joyDelta.z times 30 degrees each physics step, at most 1.5 degrees at the
		// default offset of 0.05. The move is playerSpeed times speed, for example 1.5 × 4 = 6
		// units per second when running.
		player.Rotate(player.up * joyDelta.z * 30);

		// Going backward, the negative speed (-0.5) reverses the forward move.
		controller.Move (player.TransformDirection (Vector3.forward * Time.deltaTime * playerSpeed *speed ));

	}
}
