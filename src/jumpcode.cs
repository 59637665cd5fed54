/*
 * Handles the jump and eat buttons for the player object. DialogButton touch events and the Z key
 * start a jump that lifts the CharacterController centre and disables CharacterMotorC until the
 * Jump clip ends, while walkjump and StaticVariables.isHorseAnimatingJumporRearUp tell the
 * joystick script to hold back its walk logic. Holding the eat button fills the eatSlider in
 * Update and releasing it drains the slider; a full slider marks the eating or water quest step
 * done in StaticVariables.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class jumpcode : MonoBehaviour {
	public GameObject JumpButton;
    public GameObject eatbtn;
    public GameObject player;

    private CharacterController controller;
    public Slider slider;
    public Slider waterSlider;
    public Slider grassSlider;

	private CharacterMotorC cmotor;

    public bool walkjump;
    public bool eating;
    public bool backwrd;
    public bool check;

	private AudioScript mAudioScript;

    // Use this for initialization
    void Start () {
		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
       cmotor=player.GetComponent<CharacterMotorC>();
        controller = player.transform.GetComponent<CharacterController>();
		if (JumpButton != null) {

			JumpButton.GetComponent<DialogButton> ().TouchDown_Click_Event += JumButtonClickListener;
			JumpButton.GetComponent<DialogButton> ().TouchUp_Click_Event += JumButtonClickUpListener;
		}
        if (eatbtn != null) {
            grassSlider = GameObject.Find("food").GetComponent<Slider>();
            waterSlider = GameObject.Find("water").GetComponent<Slider>();


            eatbtn.GetComponent<DialogButton>().TouchDown_Click_Event += EatButtonClickListener;
            eatbtn.GetComponent<DialogButton>().TouchUp_Click_Event += EatButtonClickUpListener;
        }
    }

	void EatButtonClickListener(GameObject Sender){
		slider = GameObject.Find("eatSlider").GetComponent<Slider>();
		slider.interactable = false;
		player.GetComponent<Animation> ().Play ("eating");
		eating = true;
		backwrd = false;

		// check is seen by the next Update, which empties the slider, so a press on an already
		// full slider starts over from 0.
		if(slider.value >= 1f)
		{
			check =true;
		}

        StartCoroutine(OnEatingEnd_coRoutine());


    }


	void EatButtonClickUpListener(GameObject Sender){

		slider = GameObject.Find("eatSlider").GetComponent<Slider>();
		slider.interactable = false;
		backwrd = true;
		eating = false;
		if(slider.value >= 1f)
		{
			check =true;
		}

	}


    private IEnumerator OnEatingEnd_coRoutine()
    {
        yield return new WaitForSeconds(player.GetComponent<Animation>()["eating"].length);
        player.GetComponent<Animation>().Play("Idlle");


    }

	public void JumButtonClickUpListener (GameObject Sender) {
        print("jump clicked");

        // walkjump blocks a second jump until the coroutine clears it after the Jump clip length.
        if(!walkjump){
			walkjump = true;
			StaticVariables.isHorseAnimatingJumporRearUp = true;
			player.GetComponent<Animation> ().Stop ();
			player.GetComponent<Animation> ().Play ("Jump");
			mAudioScript.playMusic (4);

			controller.center = new Vector3 (0, 2f, 0);

			StartCoroutine (OnJumpAnimEnd_coRoutine ());
			cmotor.enabled = false;
		}
    }

	public void JumButtonClickListener (GameObject Sender) {
        Debug.Log("elribex");
    }


    private IEnumerator OnJumpAnimEnd_coRoutine()
	{
		yield return new WaitForSeconds(player.GetComponent<Animation>()["Jump"].length);
		walkjump = false;
		StaticVariables.isHorseAnimatingJumporRearUp = false;
		cmotor.enabled = true;

		controller.center = new Vector3 (0, .84f, 0);

	}

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Z))
        {
            JumButtonClickUpListener(player);
        }

		if (backwrd )
			{
			
			// One step of 0.01 per frame: a fill from 0 to 1 takes 100 frames of holding, so the
			// rate follows the frame rate.
			slider.value = slider.value -0.01f;
		}
		if (eating){
			slider.value =slider.value + 0.01f;
			// A full slider ends eating and sets the done flags only when the matching quest entry
			// is at the expected stage; otherwise eating stays true and keeps adding each frame.
			if (slider.value >= 1f && StaticVariables.quest[3] == 4 ) {
				eating = false;
				StaticVariables.eatingdoneblocker = true;
				StaticVariables.eatingdone = true;
				slider.value = 1f;
			}
			if (slider.value >= 1f && StaticVariables.quest [0] == 1) {
				
				eating = false;
				StaticVariables.waterdoneblocker = true;
				StaticVariables.waterdone = true;
				slider.value = 1f;
			} 
				
		}

		// Hiding the eat button also empties the slider and stops eating.
		if (check || !eatbtn.activeSelf ) {
			slider.value = 0f;
				
			eating = false;
			check = false;

		}



    }
		

}
