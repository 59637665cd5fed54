/*
 * Controls the player horse from touch swipes, keys and UI buttons. The bool infiniterunstart
 * switches between free movement under the joystick and an auto-run mode that drives the horse
 * forward inside a fixed x lane. infiniterun turns the auto-run on, while simulationOn, resumeSim
 * and a hurdle hit turn it off. Tagged trigger volumes start quests, add coins, end races or end
 * the run, and results go to the gameLogic component on the object named "code" through
 * SendMessage. While running, energy on the "Energy" slider drains each frame, and it refills
 * otherwise, at a rate picked by StaticVariables.TigerID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class horsemain : MonoBehaviour  {

	AnimationState horsegallop ;
	public Vector3 jump = new Vector3(0.0f, 300.0f, 0.0f);
	public Vector3 User = Vector3.forward;
	/// <summary>
	/// Forward speed in units per second during the auto-run. It is static, so every instance
	/// shares it.
	/// </summary>
	public static int move=18;
	public bool infiniterunstart;
	public bool isrunning;
	public bool isJump;
	public GameObject joystick;
	public GameObject DrinkSlider;
	public GameObject dummylion;
	/// <summary>
	/// Holds the touch from its Began phase, so later Moved phases measure the drag from there. It
	/// is reset to a default Touch when the finger lifts.
	/// </summary>
	Touch initialtouch = new Touch();
	float distance;
	bool hasswiped=false;
	public Slider slider;
	public Slider slider2;
	public Slider eatSlider,drinkSilder;
	CharacterController controller;
	public int questvalue=0;
	public GameObject info;
	public GameObject eatbtn;
	public GameObject canv;
	public GameObject raceblocker;
	public GameObject raceCamera;
	public GameObject opplayer;
	public GameObject opplayerforcollide;
	public GameObject loading;
	public GameObject failed;
	public GameObject speedbtn;
	public GameObject pauseobj;
	public GameObject questcompleted;
	CharacterMotorC cmotor;
	GameObject coincheck;
	/// <summary>
	/// True from the start of a jump until the Jump clip's length has passed. While it is set,
	/// Space and swipes cannot start another jump.
	/// </summary>
	public bool walkjump=false; 
	public bool distaceblocker;
	public int level,val;
	AudioScript mAudioScript;

	void Start()
	{
		questcompleted.SetActive(false);
		// Restarts the clock, which pausebtn sets to 0 and which stays at 0 across the scene
		// reload done by restart.
		Time.timeScale = 1;

		mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioScript> ();
		mAudioScript.playMusic (-1);

		level= PlayerPrefs.GetInt ("health_level");

		info.SetActive (false);
		eatbtn.SetActive (false);
		DrinkSlider.SetActive (false);

		val= PlayerPrefs.GetInt ("unlock_level_race");
		// Only TigerID values 1, 2 and 3 swap the body texture. Any other value keeps the model's
		// own material.
		if (StaticVariables.TigerID == 1) {
			GameObject.Find ("polySurface8").transform.GetComponent<Renderer> ().material.mainTexture = (Texture)Resources.Load ("ArabianHorseTex_02", typeof(Texture));
		}
		if (StaticVariables.TigerID == 2) {
			GameObject.Find ("polySurface8").transform.GetComponent<Renderer> ().material.mainTexture = (Texture)Resources.Load ("ArabianHorseTex_04", typeof(Texture));
		}
		if (StaticVariables.TigerID == 3) {
			GameObject.Find ("polySurface8").transform.GetComponent<Renderer> ().material.mainTexture = (Texture)Resources.Load ("ArabianHorseTex_01", typeof(Texture));
		}

		eatbtn.GetComponent<DialogButton>().TouchDown_Click_Event += EatButtonClickListener;
		eatbtn.GetComponent<DialogButton>().TouchUp_Click_Event += EatButtonClickUpListener;
		// GameObject.Find returns only active objects, so the sliders are looked up only while the
		// canvas is shown.
		if(canv.activeSelf)
		{
			eatSlider = GameObject.Find ("food").GetComponent<Slider> ();
			drinkSilder = GameObject.Find ("water").GetComponent<Slider> ();
			slider = GameObject.Find ("Energy").GetComponent<Slider> ();

		}

		cmotor=GetComponent<CharacterMotorC>();

		controller = transform.GetComponent<CharacterController>();


		horsegallop = GetComponent<Animation>() ["Gallop"];

		horsegallop.speed=1;

	}

	/// <summary>
	/// Plays the eating clip, then the coroutine switches to Idle02 after the clip's length. Each
	/// press starts its own coroutine.
	/// </summary>
	public	void EatButtonClickListener(GameObject Sender)
	{
		this.gameObject.GetComponent<Animation>().Play("eating");

		StartCoroutine(OnEatAnimEnd_coRoutine());
	}

	public void EatButtonClickUpListener(GameObject Sender)
	{
	}
	
	IEnumerator OnEatAnimEnd_coRoutine()
	{
		
		yield return new WaitForSeconds(this.gameObject.GetComponent<Animation>()["eating"].length);
		
	this.gameObject.GetComponent<Animation>().Play("Idle02");
		
	}
	/// <summary>
	/// A swipe fires only once per touch: hasswiped stays true until the touch ends, so one long
	/// drag jumps once. It runs once every frame, as a touch's Began and Ended last one frame only.
	/// </summary>
	void LateUpdate()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				initialtouch = touch;
			} else if (touch.phase == TouchPhase.Moved && !hasswiped)
			{
				// The delta is start minus current, so a drag up the screen gives a negative
				// deltaY. Example: start (100,100), now (130,260): deltaX -30, deltaY -160,
				// distance about 162.8, which is above 100 and not sideways, so the deltaY <= 0
				// branch jumps.
				float deltaX = initialtouch.position.x - touch.position.x;
				float deltaY = initialtouch.position.y - touch.position.y;
				distance = Mathf.Sqrt((deltaX * deltaX) + (deltaY * deltaY));
				bool swipedSideways = Mathf.Abs(deltaX) > Mathf.Abs(deltaY);
				
				if (distance > 100f)
				{
					if (swipedSideways && deltaX >  0){
						
					}
					else if (swipedSideways && deltaX <= 0){
					}

					else if (!swipedSideways && deltaY >  0){
					}
					else if (!swipedSideways && deltaY <= 0)
					{
						// Swipe jumps work only in auto-run, and walkjump stops a new jump while
						// one is playing.
						if(infiniterunstart && !walkjump)
						{
					JumpButtonClickListener();
						}
				}
					// Set for every direction once the drag passes 100 pixels, including the
					// directions that do nothing.
					hasswiped = true;
				}
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				initialtouch = new Touch();
				hasswiped = false;
			}
		}

	}

	void Update() {

		// In free mode with the joystick shown and not running, the height is pinned at 89.43 each
		// frame.
		if (!infiniterunstart && joystick.activeSelf && !isrunning) {

			gameObject.transform.position=new Vector3(gameObject.transform.position.x,89.43f,gameObject.transform.position.z);

		}

				if(canv.activeSelf)
				{
				eatSlider = GameObject.Find ("food").GetComponent<Slider> ();
				drinkSilder = GameObject.Find ("water").GetComponent<Slider> ();
				slider = GameObject.Find ("Energy").GetComponent<Slider> ();

				}
				// The height is set to 50.1 before the tilt step and to 49.9 after it. The tilt
				// moves along local x by Input.acceleration.x units per frame.
				if (infiniterunstart) {

					gameObject.transform.position=new Vector3(gameObject.transform.position.x,50.1f,gameObject.transform.position.z);

					transform.Translate(Input.acceleration.x,0, 0);

					gameObject.transform.position=new Vector3(transform.position.x,49.9f,transform.position.z);

					// Keeps x between 923.00 and 947.30, a lane 24.3 units wide.
					if(transform.position.x >= 947.30f)
					{
						gameObject.transform.position=new Vector3(947.30f,transform.position.y,transform.position.z);
					}
					if(transform.position.x <= 923.00f)
					{
						gameObject.transform.position=new Vector3(923.00f,transform.position.y,transform.position.z);
					}

					// With the defaults (forward, move 18) this is 18 units per second, for
					// example 0.3 per frame at 60 fps.
					transform.Translate(User * move * Time.deltaTime);

				}

				// The arrow keys add one world unit per second after the clamp, so the next
				// frame's clamp pulls back any step past the lane edge.
				if (infiniterunstart && Input.GetKey (KeyCode.LeftArrow)) {
					transform.position += Vector3.left * Time.deltaTime;
				}

				if (infiniterunstart && Input.GetKey (KeyCode.RightArrow)) {
					transform.position += Vector3.right * Time.deltaTime;
				}

				if (Input.GetKeyDown (KeyCode.Z)) {
					isrunning = true;
				}
				if (Input.GetKeyUp (KeyCode.Z)) {
					isrunning = false;
				}
				// Holding Space retries every frame, but walkjump lets a new jump start only after
				// the last one has ended. Unlike swipes, this does not need auto-run.
				if (Input.GetKey (KeyCode.Space) && !walkjump)
				{
					JumpButtonClickListener ();
				}

				if (Input.GetKey (KeyCode.A)) {
					isJump = true;

				}
				// The drain per frame is 0.003, 0.002 or 0.001 for TigerID 1, 2 or 3. For example,
				// at 0.003 a drop of 1.0 takes about 334 frames.
				if(isrunning && canv.activeSelf){
				slider = GameObject.Find ("Energy").GetComponent<Slider> ();
				slider.interactable=false;
				if (StaticVariables.TigerID == 1) {
					slider.value = slider.value - 0.003f;
				}
				if (StaticVariables.TigerID == 2) {
					slider.value = slider.value - 0.002f;
				}
				if (StaticVariables.TigerID == 3) {
					slider.value = slider.value - 0.001f;
				}

				}
				if (!isrunning && canv.activeSelf) {
				slider = GameObject.Find ("Energy").GetComponent<Slider> ();
				slider.interactable=false;
				if (StaticVariables.TigerID == 1) {
					slider.value = slider.value + 0.003f;
				}
				if (StaticVariables.TigerID == 2) {
					slider.value = slider.value + 0.002f;
				}
				if (StaticVariables.TigerID == 3) {
					slider.value = slider.value + 0.001f;
				}

				}
				// At zero energy running stops. Z fires isrunning only on key-down, so holding Z
				// does not restart it and the slider begins to refill the next frame.
				if(canv.activeSelf&&slider.value<=0)
				{
					isrunning=false;
				}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			simulationOn ();
		}
		
	}




	public void OnTriggerEnter(Collider other){

		// The tag checks are separate ifs, but each tag string matches one branch.
		if (other.gameObject.tag == "raceend2") {
			// Finishing the race moves to the next race id and gives one health level.
			StaticVariables.RaceID =  StaticVariables.RaceID + 1;
			StaticVariables.ourracedone = true;
			gameObject.GetComponent<Animation> ().Stop ();
			gameObject.GetComponent<Animation> ().Play ("Idle02");
			GameObject.Find ("code").GetComponent<gameLogic> ().SendMessage ("loadingResume2");
			StaticVariables.stopwalking = false;
			int health = PlayerPrefs.GetInt ("health_level");
			PlayerPrefs.SetInt ("health_level", health + 1);
		}
		if (other.gameObject.tag == "coincollection") {
			coincheck = other.gameObject;
			mAudioScript.playMusic (11);
			int health = PlayerPrefs.GetInt ("health_level");
			PlayerPrefs.SetInt ("health_level", health + 1);
			StartCoroutine (coinhide ());
		}


		if (other.gameObject.tag == "water") {
			// The quest at index i reacts only when StaticVariables.quest[i] holds i+1, and water
			// also needs gameLogic.okwater.
			if (StaticVariables.quest [0] == 1 ) {
				if(GameObject.Find ("code").GetComponent<gameLogic> ().okwater)
				{
				
					drinkwater ();

					}
			}

		}
		if (other.gameObject.tag == "coin") {
			if (StaticVariables.quest [1] == 2) {
				infiniterun ();
				

			}
						
		}

		if (other.gameObject.tag == "Finish") {
			if (StaticVariables.quest [2] == 3) {
					simulationOn ();
			}

		}
		if (other.gameObject.tag == "grass") {
			if (StaticVariables.quest [3] == 4) {
				if(GameObject.Find ("code").GetComponent<gameLogic> ().okgrass)
				{
					eatgrass ();
				}
			}

		}
		// A hurdle ends only an auto-run. fallforeat then waits for the Death clip, tips the horse
		// 90 degrees about z and shows the failed panel.
		if (other.gameObject.tag == "Hurdle") {
			if(infiniterunstart)
			{
				infiniterunstart = false;
				gameObject.GetComponent<Animation> ().Stop ();
				gameObject.GetComponent<Animation> ().Play ("Death");
				dummylion.GetComponent<Animation>().Play("Lion_Idle");
				StartCoroutine (fallforeat ());
			}
			

		}

		if (other.gameObject.tag == "raceend") {
			dummylion.SetActive (false);
			resumeSim ();
		}

		if(other.gameObject.tag=="justForRace")
		{
			raceblocker.SetActive(true);
			raceCamera.SetActive(true);
		}


	}
	IEnumerator fallforeat()
	{
		yield return new WaitForSeconds (gameObject.GetComponent<Animation> () ["Death"].length);
		gameObject.transform.rotation=Quaternion.Euler(0.0f, 0.0f,90.0f);
		failed.SetActive(true);
	}
	public void beforeRaceCam ()
	{
		raceCamera.SetActive(true);
	}
	/// <summary>
	/// Hides a coin for two seconds, then brings it back; each call keeps its own coin, so a new
	/// coin picked up within that time doesn't leave the earlier one hidden.
	/// </summary>
	IEnumerator coinhide()
	{
		GameObject coin = coincheck;
		coin.SetActive (false);
		yield return new WaitForSeconds (2);
		coin.SetActive (true);
	}

	void resumeSim()
	{
		infiniterunstart = false;
		gameObject.GetComponent<Animation> ().Stop ();
		gameObject.GetComponent<Animation> ().Play ("Idle02");
		GameObject.Find ("code").GetComponent<gameLogic> ().SendMessage ("loadingResume");
	}
	IEnumerator resumeSimBlock()
	{
		GameObject.Find("code").GetComponent<gameLogic>().loadingResume();

		yield return null;
	}
	/// <summary>
	/// Shows the drink slider panel and eat button, then eatingBlock decides the result after seven
	/// seconds. drinkwater uses the same panel, button and "eatSlider" slider.
	/// </summary>
	void eatgrass()
	{
		DrinkSlider.SetActive(true);
		slider2 = GameObject.Find ("eatSlider").GetComponent<Slider> ();
		slider2.interactable=false;
		eatbtn.SetActive(true);
		StartCoroutine(eatingBlock());
	}
	IEnumerator eatingBlock()
	{
		// WaitForSeconds counts scaled time, so a pause (timeScale 0) holds the window open.
		yield return new WaitForSeconds(7);
		
		eatbtn.SetActive(false);
		DrinkSlider.SetActive(false);

		// The result depends only on StaticVariables.eatingdone at the end of the window. True
		// sends setValueseating and shows the quest banner for two seconds, false sends
		// decreaseValue.
		if (StaticVariables.eatingdone) {
			GameObject.Find ("code").GetComponent<gameLogic> ().SendMessage ("setValueseating");
			questcompleted.SetActive(true);
			StartCoroutine(questimager());
		} else {
			GameObject.Find ("code").GetComponent<gameLogic> ().SendMessage ("decreaseValue");
		}

	}
	void drinkwater()
	{
		DrinkSlider.SetActive(true);
		slider2 = GameObject.Find ("eatSlider").GetComponent<Slider> ();
		slider2.interactable=false;
		eatbtn.SetActive(true);
		StartCoroutine(drinkingBlock());
	}

	/// <summary>
	/// Hides the joystick and starts the auto-run gallop. Update then drives the horse forward and
	/// holds it inside the lane.
	/// </summary>
	public void infiniterun()
	{
		joystick.SetActive (false);
		isrunning = false;
		gameObject.GetComponent<Animation> ().Stop ();
		gameObject.GetComponent<Animation> ().Play ("Gallop");
		infiniterunstart =true;
	}

	/// <summary>
	/// Returns control to the joystick and speed button and ends both running and auto-run.
	/// </summary>
	public void simulationOn()
	{
		joystick.SetActive (true);		
		speedbtn.SetActive (true);
		isrunning = false;
		infiniterunstart = false;
	}

	IEnumerator drinkingBlock()
	{
		yield return new WaitForSeconds(7);

		eatbtn.SetActive(false);
		DrinkSlider.SetActive(false);

		// Same shape as eatingBlock, but it reads StaticVariables.waterdone and sends setValues
		// when it is true.
		if (StaticVariables.waterdone) {
			GameObject.Find ("code").GetComponent<gameLogic> ().SendMessage ("setValues");
			questcompleted.SetActive(true);
			StartCoroutine(questimager());
		} else {
			GameObject.Find ("code").GetComponent<gameLogic> ().SendMessage ("decreaseValue");
		}
	}

	/// <summary>
	/// Sets walkjump and the shared jump flag, which joystick checks before it plays walk clips.
	/// </summary>
	public void JumpButtonClickListener()
	{
		
		print ("jump clicked");
		walkjump = true;
		StaticVariables.isHorseAnimatingJumporRearUp = true;
		gameObject.GetComponent<Animation> ().Stop ();

		gameObject.GetComponent<Animation>().Play("Jump");
		mAudioScript.playMusic (4);

		// Raises the box collider to y 2.46 and the controller centre to y 2 for the length of the
		// jump. OnJumpAnimEnd_coRoutine must put back the same ground values, 1.069987 and 0.84.
		gameObject.GetComponent<BoxCollider> ().center = new Vector3(-0.06784019f,2.46f,1.203377f);

		controller.center = new Vector3(0f,2f,0f);

		StartCoroutine(OnJumpAnimEnd_coRoutine());

// CharacterMotorC stays off during the jump and is turned back on by the coroutine.
cmotor.enabled=false;

	}

	IEnumerator questimager()
	{
		yield return new WaitForSeconds (2);
		questcompleted.SetActive(false);
	}
	IEnumerator OnJumpAnimEnd_coRoutine()
	{
		
		// Waits one Jump clip length, then clears both jump flags, restores the colliders and
		// blends back into Gallop.
		yield return new WaitForSeconds(gameObject.GetComponent<Animation>()["Jump"].length);
		walkjump=false;
		StaticVariables.isHorseAnimatingJumporRearUp = false;

cmotor.enabled=true;
		controller.center = new Vector3(0f,0.84f,0f);
		gameObject.GetComponent<BoxCollider> ().center = new Vector3(-0.06784019f,1.069987f,1.203377f);

		GetComponent<Animation>().Blend("Gallop");

	}
	//for button

	public void running()
	{
		isrunning=true;
	}
	public void runningup()
	{
		isrunning = false;
	}

	public void jumpup()
	{
		StaticVariables.isHorseAnimatingJumporRearUp = true;
		isJump = true;
	}
	public void jumpupMy()
	{
		isJump = false;
	}
	/// <summary>
	/// Sets ourracedone again on every physics step while the horse stays inside the race end.
	/// </summary>
	public void OnTriggerStay(Collider other) {
		if (other.gameObject.tag == "raceend2") {
			StaticVariables.ourracedone = true;
		}
	}

	public void pausebtn()
	{
		// A timeScale of 0 also stops every WaitForSeconds coroutine until timeScale is set back
		// above 0.
		Time.timeScale = 0;
		pauseobj.SetActive (true);
	}
	public void restart()
	{
		// Clears all five quest entries before the current scene reloads.
		StaticVariables.quest [2] = 0;
		StaticVariables.quest [1] = 0;
		StaticVariables.quest [0] = 0;
		StaticVariables.quest [3] = 0;
		StaticVariables.quest [4] = 0;
		Application.LoadLevel (Application.loadedLevel);
		GssAdSdk.TenlogixAds.getInterestitial("MainMenu","pictureZone");
	}
	public void mainmenu()
	{
		Application.LoadLevel ("TigerSelection");

		GssAdSdk.TenlogixAds.getInterestitial("MainMenu","pictureZone");
	}
}
