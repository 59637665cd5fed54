/*
 * Turns a screen-space joystick texture into movement and animation for the player object. Update
 * decides each frame whether the knob is held, by touch on mobile and by mouse button elsewhere;
 * while held, moveJoyStick clamps the knob around its rest point and picks a speed, walk clip and
 * sound from how far it is pulled and from flags on horsemain, jumpcode and StaticVariables, and
 * moveHorseWithRotation then turns the player and moves its CharacterController. Releasing the
 * knob snaps it back and plays an idle clip. Sounds go through the AudioScript on the HudCamera
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class joystickmouse : MonoBehaviour {
    public float playerSpeed = 1.5f;
    /// <summary>
    /// Largest distance, in screen fractions, the knob may move from its rest position; it also
    /// caps distanceSpeed, which the speed bands in moveJoyStick compare against.
    /// </summary>
    public float maxJoyDelta = 0.05f;
    public Transform player;
    private int fingerId;
    public bool isMovingBackWard;
    public GameObject code;
    /// <summary>
    /// Forward multiplier read by moveHorseWithRotation; it keeps whatever value moveJoyStick last
    /// set, since some offset ranges leave it untouched.
    /// </summary>
    private float speed = 1f;
    public GameObject MainCamera;
    private AudioScript mAudioScript;

    // Use this for initialization
    void Start () {
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
        joyTrans = transform;
        joystickOrigionalpos = transform.position;
        controller = player.gameObject.GetComponent<CharacterController>();
        AnimationClipsIdle = new string[] { "Idlle", "Idlle", "Idlle", "Idlle" };
        AnimationClipsWalk = new string[] { "Trot", "Gallop", "WalkBack", "Jump" };
    }
   
    private Vector3 joystickOrigionalpos, joyDelta;
    private Transform joyTrans;
    public bool isJoyStickTouched = false;
    private float distanceSpeed;

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Cleared each frame and set only while a touch lies over the texture, so a finger
            // dragged off it stops driving the joystick and TouchPosition keeps the last position
            // seen over it.
            isJoyStickTouched = false;
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (GetComponent<GUITexture>() != null)
                {
                    if (GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) && !isJoyStickTouched)
                    {
                        TouchPosition = Input.GetTouch(i).position;
                        isJoyStickTouched = true;
                        fingerId = Input.GetTouch(i).fingerId;
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    // Only the finger that grabbed the knob releases it; other fingers ending
                    // elsewhere leave it alone.
                    if (Input.GetTouch(i).fingerId == fingerId)
                    {
                        isJoyStickTouched = false;
                        joyTrans.position = joystickOrigionalpos;
                        fingerId = -1;
                        runIdleAnim();
                        print("JoystickTouch");
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (GetComponent<GUITexture>() != null)
                {
                    if (GetComponent<GUITexture>().HitTest(Input.mousePosition))
                    {
                        isJoyStickTouched = true;
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isJoyStickTouched = false;
                joyTrans.position = joystickOrigionalpos;
                runIdleAnim();
            }
        }

		if (isJoyStickTouched) {
			if (Input.mousePosition.x < Screen.width) {
                joyTrans.position = moveJoyStick();
                moveHorseWithRotation();
            } else {
                isJoyStickTouched = false;
                joyTrans.position = joystickOrigionalpos;
                runIdleAnim();
            }
		}

    }

    private Vector3 TouchPosition;

    /// <summary>
    /// Moves the JoyStick
    /// </summary>
    /// <returns>Vector3 position of JoyStic</returns>
    Vector3 moveJoyStick()
    {
        // Example: rest point (0.15, 0.25) and pointer at (0.25, 0.25) give an offset of (0.10,
        // 0), clamped to (0.05, 0) with the default maxJoyDelta, so the knob sits at (0.20, 0.25),
        // joyDelta becomes (0, 0, 0.05) and distanceSpeed is 0.05.
        float joyPosX = Input.mousePosition.x / Screen.width;
        float joyPosY = Input.mousePosition.y / Screen.height;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            joyPosX = TouchPosition.x / Screen.width;
            joyPosY = TouchPosition.y / Screen.height;
        }
        Vector3 position = Vector3.ClampMagnitude(new Vector3(joyPosX - joystickOrigionalpos.x,
            joyPosY - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
        // Screen up and down map to the negated x component and left and right to z;
        // moveHorseWithRotation uses only z, for turning.
        joyDelta = new Vector3(-1*(position.y - joystickOrigionalpos.y), 0, position.x - joystickOrigionalpos.x);
        distanceSpeed = Vector3.Distance(position, joystickOrigionalpos);

        // Reads the knob position from the previous frame, because Update assigns this call's
        // result only after it returns.
        if (joyTrans.position.y < 0.27)
        {
            isMovingBackWard = true;
        }
        else
        {
            isMovingBackWard = false;
        }

        // Branches run in priority order: running, then jumping, then a small pull or backward
        // tilt, then the walk band. Offsets from 0.03 to just under 0.04 match no branch and keep
        // the previous speed and clip.
        if (player.GetComponent<horsemain>().isrunning)
        {
            speed = 5;
            mAudioScript.playMusic(7);
            runWalkAnim(1);
        }

        else if (player.GetComponent<horsemain>().isJump)
        {
            // A jump already under way (inputJump set) plays through before another starts.
            if (!player.transform.GetComponent<CharacterMotor>().inputJump)
                JumpButtonClickListener();
			mAudioScript.playMusic (4);
        }
        
        else if (distanceSpeed < 0.03 || isMovingBackWard)
        {
            speed = -.5f;
            print("coming back");
            runWalkAnim(2);
        }
        else if (distanceSpeed >= 0.04 && distanceSpeed <= 0.07 && !code.GetComponent<jumpcode>().walkjump)
        {
            // TigerID values other than 1 to 3 leave speed at its previous value.
            if (StaticVariables.TigerID == 1)
            {
                speed = 1.0f;
            }
            if (StaticVariables.TigerID == 2)
            {
                speed = 2.0f;
            }
            if (StaticVariables.TigerID == 3)
            {
                speed = 3.0f;
            }
			if (!StaticVariables.stopwalking) {
				runWalkAnim (0);
				mAudioScript.playMusic(6);
			} 
			else {
				// With stopwalking set, each speed is half a unit higher and the gallop clip and
				// run sound replace the walk ones.
				if (StaticVariables.TigerID == 1)
				{
					speed = 1.5f;
				}
				if (StaticVariables.TigerID == 2)
				{
					speed = 2.5f;
				}
				if (StaticVariables.TigerID == 3)
				{
					speed = 3.5f;
				}
				runWalkAnim (1);
				mAudioScript.playMusic(7);
			}

        }
        else if (distanceSpeed > 0.07)
        {
            speed = 4;
            runWalkAnim(1);
			mAudioScript.playMusic(7);
        }

        return position;
    }

    public int animIndex = 1;
    /// <summary>
    /// Runs the idle animation.
    /// </summary>
    public void runIdleAnim()
    {
        // With its starting value, animIndex goes 1, 2, 3 and wraps back to 1, so index 0 of the
        // idle list is never read.
        player.GetComponent<Animation>().Play(AnimationClipsIdle[animIndex]);
        animIndex++;
        if (animIndex > 3)
            animIndex = 1;
    }

    /// <summary>
    /// Listener For jump button.
    /// </summary>
    public void JumpButtonClickListener()
    {
		// The coroutine waits the full Jump clip length before clearing inputJump and isJump, so
		// setting the flag after starting it still takes effect first.
		speed = 5;
        player.GetComponent<Animation>().Stop();
        player.GetComponent<Animation>().Play("Jump");

        StartCoroutine(OnJumpAnimEnd_coRoutine());
		player.transform.GetComponent<CharacterMotor> ().inputJump = true;

    }
		
	private IEnumerator OnJumpAnimEnd_coRoutine()
	{
        yield return new WaitForSeconds(player.GetComponent<Animation>()["Jump"].length);
        player.transform.GetComponent<CharacterMotor>().inputJump = false;
        player.GetComponent<horsemain>().isJump = false;
		yield return null;
	}

    /// <summary>
    /// Runs the walk animation.
    /// </summary>
    /// <param name="clipIndex">Index of the animation.</param>
    public void runWalkAnim(int clipIndex)
    {
        if (clipIndex == 1)
        {
            player.GetComponent<Animation>()["Gallop"].speed = 1f;
        }

        // While jumpcode has a jump in progress the walk clips are not started, so they cannot cut
        // the Jump clip short.
        if (!StaticVariables.isHorseAnimatingJumporRearUp)
            {
            player.GetComponent<Animation>().Play(AnimationClipsWalk[clipIndex]);
        }

    }

    //roatating the horse

    public void moveHorseWithRotation()
    {
        // A horizontal offset of 0.05 yields 1.5 degrees per sixtieth of a second, scaled by deltaTime.
        player.Rotate(player.up * joyDelta.z * 30 * 60 * Time.deltaTime);

        // Backing up comes only from speed being negative (-0.5).
        controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
    }



    public string[] AnimationClipsIdle;
    public string[] AnimationClipsWalk;

    private CharacterController controller;
}
