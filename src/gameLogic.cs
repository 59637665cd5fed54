/*
 * Runs one level of a horse game as a Unity component: each frame it counts down game_time, and
 * when the count reaches zero it alternates between drawing a random quest (drink, flee the lion
 * or eat) and a break. The chosen quest is published as a code in the shared StaticVariables.quest
 * array. The player accepts with OkCheck, which turns the code into an ok flag that Update then
 * acts on, or declines with CancelCheck at the cost of health. Health persists in PlayerPrefs
 * under "health_level" and is reread and shown every frame. Coroutines stage the countdowns,
 * loading screens and returns to previouspos around the race and the infinite run, and
 * raceblocker, questblocker and racequestblock hold the quest cycle meanwhile.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameLogic : MonoBehaviour {

	/// <summary>
	/// Lion's forward speed in units per second, used by the chase in Update.
	/// </summary>
	public static int move = 10;
	private AudioScript mAudioScript;
	/// <summary>
	/// Forward speed of both horses in units per second while racetrack is set.
	/// </summary>
	public static int move2=6;
	public Transform location;
	public Transform location2;
	public Transform myhorse;
	public Transform otherhorse;
	public GameObject loc1;
	public GameObject loc2;
	/// <summary>
	/// Seconds left in the current quest or break window. Update subtracts frame time and handles
	/// the zero crossing; Start sets it to 20, resetval to 40 and timeForbreak to 30.
	/// </summary>
	public float game_time= 20f;
	public GameObject racecamera;
	public GameObject dummylion;
	public GameObject endlevel;
	public Text time;
	public Text level;
	/// <summary>
	/// Index of the quest to show, applied once by Update while check is true. resetval only sets
	/// 0, 1 or 3; -1 and 8 match no branch.
	/// </summary>
	public int value;
	/// <summary>
	/// One-shot flag: resetval sets it, and the Update branch that applies value clears it.
	/// </summary>
	public bool check;
	public GameObject[] allthings;
	public GameObject[] watercylinder;
	public GameObject[] grasscylinder;
	public Slider eatSlider;
	public Slider drinkSilder;
	public GameObject eatObj;
	public GameObject drinkObj;
	public GameObject failed;
	public GameObject canvs;
	public GameObject ok;
	public GameObject cancel;
	public GameObject loading;
	public GameObject player;
	public GameObject opplayer;
	public GameObject three;
	public GameObject two;
	public GameObject one;
	public GameObject loading2;
	public GameObject sun;
	public GameObject moon;
	public GameObject Source;
	public GameObject cont;
	public GameObject loadingalas;
	public GameObject loadingjoy;
	public bool okwater;
	public bool okgrass;
	public bool okrun;
	public bool okrace;
	public bool racequestblock;
	/// <summary>
	/// True while the accept/decline prompt (ok and cancel) should show.
	/// </summary>
	public bool blocker;
	/// <summary>
	/// While true, Update does not hide the loading screen and countdown digits, so a coroutine's
	/// countdown stays visible.
	/// </summary>
	public bool raceblocker;
	public bool timerrevert;
	/// <summary>
	/// While true, Update pins game_time at 0, so no new quest is drawn.
	/// </summary>
	public bool questblocker;
	private int healthLevel;
	private int hour;
	public Transform horse;
	public Transform lion;
	/// <summary>
	/// Player position saved in Start; both resume coroutines put the player back here.
	/// </summary>
	private Vector3 previouspos;

	/// <summary>
	/// Local-space direction used by the Translate calls on the horses and the lion.
	/// </summary>
	public Vector3 User = Vector3.forward;
	public Vector3 User2 = Vector3.forward;
	public GameObject joystick;
	public GameObject speedbtn;
	public GameObject jumpbtn;
	public GameObject breakimage;
	public GameObject pauseobj;
	public bool racetrack;
	public bool breaktime;
	private int runCount;


	// Use this for initialization
	void Start () {
		endlevel.SetActive (false);
		dummylion.SetActive (false);
		pauseobj.SetActive (false);
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		// Pairs water and grass cylinders by index, so grasscylinder needs at least as many
		// entries as watercylinder; a pair is hidden only when both are active.
		for (int i = 0; i < watercylinder.GetLength (0); i++) {
			if (watercylinder [i].activeSelf && grasscylinder [i].activeSelf) {
				watercylinder [i].SetActive (false);
				grasscylinder [i].SetActive (false);
				}
		}
		Debug.Log ("time " + System.DateTime.Now.Hour);
		hour =System.DateTime.Now.Hour;
		// Uses the device's local hour: 13 to 23 shows the moon, and 0 to 12 shows the sun.
		if (hour > 12) {
			moon.SetActive (true);
			sun.SetActive (false);
		} else {
			sun.SetActive (true);
			moon.SetActive (false);
		}
		previouspos = player.transform.position;
		loading.SetActive (false);
		Time.timeScale = 1f;
		failed.SetActive (false);
		if (canvs.activeSelf) {
			eatSlider = GameObject.Find ("food").GetComponent<Slider> ();
			drinkSilder = GameObject.Find ("water").GetComponent<Slider> ();
		}
		// A missing key reads as 0, so a first run, or any stored value up to 10, starts at health
		// 10.
		healthLevel = PlayerPrefs.GetInt ("health_level");
		if (healthLevel <= 10) {
			PlayerPrefs.SetInt ("health_level", 10);
		} else {
			PlayerPrefs.SetInt ("health_level", healthLevel);
		}
		// All quest markers start hidden, and the first quest is drawn when these 20 s run out.
		game_time = 20f;
		for (int i = 0; i < allthings.GetLength (0); i++) {
			allthings [i].SetActive (false);
		}
	}



	/// <summary>
	/// Race countdown of 1.5 s per digit (4.5 s in all), then hands control to the horse found by
	/// name: enables its racinglogic, starts the gallop and clears racedone. Update starts it when
	/// the horses reach the start line, and lodingRace2 starts it directly.
	/// </summary>
	IEnumerator countForRace(){

		raceblocker = true;
		racecamera.SetActive(false);
		
		// 3
		three.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		three.SetActive (false);
		two.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		two.SetActive (false);
		one.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		one.SetActive (false);
		joystick.SetActive (true);
		jumpbtn.SetActive (true);
		GameObject.Find("horse_022 (1)").GetComponent < racinglogic> ().enabled = true;
		// my Horse is starting
		GameObject.Find ("horse_022 (1)").GetComponent<Animation>().Play("Gallop");
		GameObject.Find ("horse_022 (1)").GetComponent<racinglogic> ().racedone=false;
		cont = GameObject.Find ("control");
		cont.SetActive (true);
		raceblocker = false;
		
	}


	/// <summary>
	/// Infinite-run sequence started by Update once the run quest is accepted: moves the player to
	/// a fixed start pose, shows loading for 3 s, counts down at 1 s per digit, then starts
	/// horsemain's infinite run.
	/// </summary>
	IEnumerator loadingstart()
	{
		// Keeps Update from hiding loading and the digits until the countdown ends.
		raceblocker = true;
		loading.SetActive (true);
		player.transform.position = new Vector3 (935.6f,50.1f,-731.7f);
		player.transform.rotation = Quaternion.Euler(0f,0f,0f);
		yield return new WaitForSeconds (3f);
		loading.SetActive (false);

		three.SetActive (true);
		yield return new WaitForSeconds (1);
		three.SetActive (false);
		two.SetActive (true);
		yield return new WaitForSeconds (1);
		two.SetActive (false);
		one.SetActive (true);
		yield return new WaitForSeconds (1);
		one.SetActive (false);
		raceblocker = false;

		dummylion.SetActive (true);
		// runCount counts the runs; endlevel is shown only on the first, and loadingResumeExtended
		// resets the count to 0 once it goes above 1.
		if(runCount==0)
		{
			endlevel.SetActive (true);
		}
		runCount++;
		player.GetComponent<horsemain> ().infiniterun ();
	}

	/// <summary>
	/// Prepares the race approach: with racetrack set, Update drives both horses forward, and with
	/// questblocker set the quest timer is held at 0 for the whole race.
	/// </summary>
	public void lodingRace(){
		mAudioScript.playMusic(-2);
		mAudioScript.playMusic(786);
		racetrack = true;
		questblocker = true;

	}

	public void lodingRace2(){
		StartCoroutine (countForRace ());

	}

	/// <summary>
	/// Shows loading2 for 2 s, switches both horses to trot and sets racetrack so Update moves them
	/// toward the start line.
	/// </summary>
	IEnumerator loadingForRace()
	{
		loading2.SetActive (true);
		yield return new WaitForSeconds (2f);
		loading2.SetActive (false);
		player.GetComponent<Animation>().Stop();
		player.GetComponent<Animation>().Play("Trot");
		opplayer.GetComponent<Animation>().Stop();
		opplayer.GetComponent<Animation>().Play("Trot");
		racetrack = true;
	}

	public void loadingResume(){
		StartCoroutine (loadingResumeExtended ());

	}

	public void loadingResume2(){
		StartCoroutine (loadingResumeExtended2 ());
	}

	/// <summary>
	/// Ends a race. RaceID 1 shows the win panel and 2 the loss panel for 3 s while the player is
	/// back at previouspos; any other value shows no panel and requests no ad but runs the rest. It
	/// then lifts questblocker and racequestblock so the quest cycle resumes, restores horsemain's
	/// simulation, idles and disables the racing horse, and clears RaceID.
	/// </summary>
	IEnumerator loadingResumeExtended2(){


		yield return new WaitForSeconds (0.5f);
		if (StaticVariables.RaceID == 1) {
			loadingjoy.SetActive (true);
			Debug.Log("winning");

		}

		if (StaticVariables.RaceID == 2) {
			loadingalas.SetActive (true);
			Debug.Log("loosing");

		}
		Debug.Log ("sam sample");
		player.transform.position = previouspos;
		yield return new WaitForSeconds (3f);
		StaticVariables.ourracedone = false;
		if (StaticVariables.RaceID == 1) {
			loadingjoy.SetActive (false);
			
			GssAdSdk.TenlogixAds.getExitAd("MainMenu");
			Debug.Log ("winning end");
		}
		
		if (StaticVariables.RaceID == 2) {
			loadingalas.SetActive (false);
			GssAdSdk.TenlogixAds.getExitAd("MainMenu");
			Debug.Log ("loosing end");
		}
		questblocker = false;
		racequestblock =false;
		player.GetComponent<horsemain> ().simulationOn ();
		GameObject.Find("horse_022 (1)").GetComponent < Animation> ().Play("Idlle");
		GameObject.Find("horse_022 (1)").GetComponent < racinglogic> ().enabled = false;
		StaticVariables.RaceID = 0;
		yield return null;
	}

	/// <summary>
	/// Ends the infinite run after 2 s: shows loading2 for 3 s while returning the player to
	/// previouspos and hiding endlevel, then lifts racequestblock and restores the speed and jump
	/// buttons and the simulation.
	/// </summary>
	IEnumerator loadingResumeExtended(){
		yield return new WaitForSeconds (2f);
		if (runCount > 1) {
			runCount = 0;
		}
		Debug.Log ("sam sample");
		loading2.SetActive (true);
		endlevel.SetActive (false);
		player.transform.position = previouspos;
		yield return new WaitForSeconds (3f);
		loading2.SetActive (false);

		racequestblock = false;
		speedbtn.SetActive (true);
		jumpbtn.SetActive (true);
		player.GetComponent<horsemain> ().simulationOn ();
		yield return null;
	}

	// Update is called once per frame
	void Update () {
		
		// Both horses move forward at move2 until myhorse's z reaches -450; clearing racetrack
		// there makes the countdown start only once.
		if (racetrack) {

			joystick.SetActive (false);
			speedbtn.SetActive (false);
			jumpbtn.SetActive (false);
			player.transform.Translate (User * move2 * Time.deltaTime);
			opplayer.transform.Translate (User * move2 * Time.deltaTime);
			if (myhorse.transform.position.z >= -450)
			{
				loc1.SetActive (false);
				loc2.SetActive (false);
				player.GetComponent<Animation>().Stop();
				player.GetComponent<Animation>().Play("Idle03");
				opplayer.GetComponent<Animation>().Stop();
				opplayer.GetComponent<Animation>().Play("Idle03");
				racetrack = false;
				StartCoroutine (countForRace ());

			}
		
		}

		// Health is reread each frame so changes from setValues, decreaseValue and the others show
		// at once; writing it back leaves it unchanged.
		healthLevel = PlayerPrefs.GetInt ("health_level");
		PlayerPrefs.SetInt ("health_level",healthLevel);
		level.text = "" + healthLevel;
		game_time -= Time.deltaTime;
		// The cast truncates, so 19.7 shows "0 : 19" and anything between -1 and 0 shows 0.
		time.text = "0 : " + (int)game_time;
		// Quests, sliders and the lion run only while the canvas is active; the timer above keeps
		// counting regardless.
		if (canvs.activeSelf) {
			if (blocker) {
				ok.SetActive (true);
				cancel.SetActive (true);
			} else {
				ok.SetActive (false);
				cancel.SetActive (false);
			}
			// okrun is consumed on the frame it is seen, so loadingstart starts once per
			// acceptance; racequestblock then holds the quest timer until loadingResumeExtended
			// clears it.
			if (okrun) {
				okrun = false;
				player.GetComponent<horsemain> ().infiniterunstart = false;
				joystick.SetActive (false);
				speedbtn.SetActive(false);
				jumpbtn.SetActive (false);
				player.GetComponent<Animation>().Stop();
				player.GetComponent<Animation> ().Play ("Idle02");
				StartCoroutine(loadingstart ());
				 racequestblock = true;
				

			} else if(!okrun && !raceblocker) {
				loading.SetActive (false);
				three.SetActive (false);
				two.SetActive (false);
				one.SetActive (false);
			}

			// The sliders are looked up again every frame, under the same names as in Start.
			if (canvs.activeSelf) {
				drinkSilder = GameObject.Find ("water").GetComponent<Slider> ();
				drinkSilder.interactable = false;
				eatSlider = GameObject.Find ("food").GetComponent<Slider> ();
				eatSlider.interactable = false;
			}
			// The drain is per frame, not per second, so it runs faster at higher frame rates; at
			// 60 frames per second a slider loses 0.06 a second. Water cylinders show only while
			// the accepted water quest is live, and are hidden otherwise unless questblocker is
			// set.
			if (StaticVariables.quest [0] == 1 && canvs.activeSelf && !StaticVariables.waterdoneblocker && !questblocker && okwater) {
				drinkSilder.value = drinkSilder.value - 0.001f;
				for (int i = 0; i < watercylinder.GetLength (0); i++) {
					if (!watercylinder [i].activeSelf) {
						watercylinder [i].SetActive (true);
					}
				}

			} else if (!questblocker) {
				for (int i = 0; i < watercylinder.GetLength (0); i++) {
					if (watercylinder [i].activeSelf) {
						watercylinder [i].SetActive (false);
					}
				}
			}
				
			// Same pattern as water, for the accepted grass quest.
			if (StaticVariables.quest [3] == 4 && canvs.activeSelf && !StaticVariables.eatingdoneblocker && !questblocker && okgrass) {
				eatSlider.value = eatSlider.value - 0.001f;
				for (int i = 0; i < grasscylinder.GetLength (0); i++) {
					if (!grasscylinder [i].activeSelf) {
						grasscylinder [i].SetActive (true);
					}
				}

			} else if (!questblocker) {
				for (int i = 0; i < grasscylinder.GetLength (0); i++) {
					if (grasscylinder [i].activeSelf) {
						grasscylinder [i].SetActive (false);
					}
				}
			}
			// Either slider at zero or below shows the failed screen; nothing here hides it again.
			if (eatSlider.value <= 0) {
				failed.SetActive (true);
			}
			if (drinkSilder.value <= 0) {
				failed.SetActive (true);
			}

			// The lion is shown only outside the infinite run, and it chases only while quest[1]
			// holds 2 and no run start is pending.
			if (!player.GetComponent<horsemain> ().infiniterunstart) {
				Source.SetActive (true);
				if (StaticVariables.quest [1] == 2 && !okrun &&!questblocker) {
					float distance = Vector3.Distance (Source.transform.position, player.transform.position);
					lion.LookAt (horse);
					// Within 8 units the lion attacks. decreaseValue costs one health and clears
					// quest[1], so the chase condition fails next frame and each catch costs
					// health once.
					if (distance > 8) {
						// RUN RUN
						Source.GetComponent<Animation>().Play("Lion_Run");
					} else {
						//ATTACK
						Source.GetComponent<Animation>().Play("Lion_Attack_Loop");
						failed.SetActive (true);
						decreaseValue ();
					}

					// Runs after either animation choice, so the lion also moves forward on an
					// attack frame.
					Source.transform.Translate (User * move * Time.deltaTime);
				} else {
					Source.GetComponent<Animation>().Play("Lion_Idle");
				}
			} else {
				Source.SetActive (false);
			}
			// Refills the slider to 1 every frame until setValueseating or setValues clears the
			// done flag.
			if (StaticVariables.eatingdone) {
				eatSlider.value = 1;
			}
			if (StaticVariables.waterdone) {
				drinkSilder.value = 1;
			}
			// The first frame after water or grass is accepted grants 30 s to finish; timerrevert
			// keeps this from repeating until resetval or timeForbreak clears it.
			if(okgrass || okwater){
				if(!timerrevert)
				{
					timerrevert=true;
					game_time=30f;
				}
			}
			if (questblocker) {
				game_time = 0;
				ok.SetActive(false);
				cancel.SetActive(false);
			}
			// At zero the level alternates: with breaktime false, resetval draws a quest with 40
			// s; with it true, timeForbreak starts a 30 s break. During a race or a run the timer
			// is held at 0 and all markers stay hidden.
			if (game_time <= 0) {
				if (questblocker || racequestblock) {
					game_time = 0;
					for (int i = 0; i < allthings.GetLength (0); i++) {
						allthings [i].SetActive (false);
					} 
				}else if (!breaktime) {
					resetval ();
				} else {
					timeForbreak();
				}
			}

			// Each value branch runs once per draw because it clears check. It shows only
			// allthings[value] and leaves one quest slot holding its code: slot 0 gets 1, slot 1
			// gets 2, slot 2 gets 3, slot 3 gets 4 and slot 4 gets 5. allthings needs at least
			// value+1 entries.
			if (value == 0 && check) {
				for (int i = 0; i < allthings.GetLength (0); i++) {
					if (allthings [i].activeSelf) {
						allthings [i].SetActive (false);
					}
				}

				allthings [0].SetActive (true);
				StaticVariables.quest [0] = 1;
				StaticVariables.quest [1] = 0;
				StaticVariables.quest [2] = 0;
				StaticVariables.quest [3] = 0;
				check = false;
			}

			if (value == 1 && check) {
				for (int i = 0; i < allthings.GetLength (0); i++) {
					if (allthings [i].activeSelf) {
						allthings [i].SetActive (false);
					}
				}
				allthings [1].SetActive (true);
				check = false;
				StaticVariables.quest [1] = 2;
				StaticVariables.quest [0] = 0;
				StaticVariables.quest [2] = 0;
				StaticVariables.quest [3] = 0;
			}
			if (value == 2 && check) {
				for (int i = 0; i < allthings.GetLength (0); i++) {
					if (allthings [i].activeSelf) {
						allthings [i].SetActive (false);
					}
				}

				allthings [2].SetActive (true);
				check = false;
				StaticVariables.quest [2] = 3;
				StaticVariables.quest [1] = 0;
				StaticVariables.quest [0] = 0;
				StaticVariables.quest [3] = 0;
			}
			if (value == 3 && check) {
				for (int i = 0; i < allthings.GetLength (0); i++) {
					if (allthings [i].activeSelf) {
						allthings [i].SetActive (false);
					}
				}
				allthings [3].SetActive (true);
				check = false;

				StaticVariables.quest [2] = 0;
				StaticVariables.quest [1] = 0;
				StaticVariables.quest [0] = 0;
				StaticVariables.quest [3] = 4;		
			}
			if (value == 4 && check) {
				for (int i = 0; i < allthings.GetLength (0); i++) {
					if (allthings [i].activeSelf) {
						allthings [i].SetActive (false);
					}
				}
				allthings [4].SetActive (true);
				check = false;
				StaticVariables.quest [2] = 0;
				StaticVariables.quest [1] = 0;
				StaticVariables.quest [0] = 0;
				StaticVariables.quest [3] = 0;
				StaticVariables.quest [4] = 5;
			}
		} 
	}

	/// <summary>
	/// Completes the water quest: adds health, clears waterdone so the slider refill stops, sets
	/// value to 8 so no quest branch fires, and clears the markers and quest codes 0 to 3.
	/// </summary>
	public void setValues(){
		Debug.Log ("in drinking");
		// Uses healthLevel as last read in Update, not a fresh read, so drinking gives +2 on top of
		// the value shown. For example, 14 becomes 16.
		PlayerPrefs.SetInt ("health_level", healthLevel + 2);
		StaticVariables.waterdone = false;
		value = 8;
		okwater = false;
		for (int i = 0; i < allthings.GetLength (0); i++) {
			if (allthings [i].activeSelf) {
				allthings [i].SetActive (false);
			}
		}
		StaticVariables.quest [2] = 0;
		StaticVariables.quest [1] = 0;
		StaticVariables.quest [0] = 0;
		StaticVariables.quest [3] = 0;

	}
	/// <summary>
	/// Eating counterpart of setValues, with the same +2 health from the cached value.
	/// </summary>
	public void setValueseating(){
		Debug.Log ("in eating");
		PlayerPrefs.SetInt ("health_level", healthLevel + 2);
		StaticVariables.eatingdone = false;
		value = 8;
		okgrass = false;
		for (int i = 0; i < allthings.GetLength (0); i++) {
			if (allthings [i].activeSelf) {
				allthings [i].SetActive (false);
			}
		}
		StaticVariables.quest [2] = 0;
		StaticVariables.quest [1] = 0;
		StaticVariables.quest [0] = 0;
		StaticVariables.quest [3] = 0;
	}

	/// <summary>
	/// Clearing quest[1] also stops the lion chase in Update.
	/// </summary>
	public void decreaseValue(){
		if (StaticVariables.quest [1] == 2) {
			StaticVariables.quest [1] = 0;
		}
		// Writes healthLevel-1, then keeps the stored health at a floor of 1.
		PlayerPrefs.SetInt ("health_level", healthLevel - 1);
		// For example, a cached 5 stores 4, while a cached 1 stores 0, which is raised back to 1.
		if (PlayerPrefs.GetInt ("health_level") <= 0) {
			PlayerPrefs.SetInt ("health_level", 1);
		}
	}



	/// <summary>
	/// Starts a 30 s break: clears every quest code including slot 4, the ok flags, timerrevert and
	/// both done blockers, hides the prompt and markers, and ends with breakimage shown. value -1
	/// matches no quest branch, and breaktime false makes the next timeout draw a quest.
	/// </summary>
	private void timeForbreak(){
		blocker = false;
		StaticVariables.quest [2] = 0;
		StaticVariables.quest [1] = 0;
		StaticVariables.quest [0] = 0;
		StaticVariables.quest [3] = 0;
		StaticVariables.quest [4] = 0;
		ok.SetActive(false);
		cancel.SetActive(false);
		game_time=30f;
		breaktime=false;
		breakimage.SetActive (false);

		if(okwater ){
			okwater=false;

		}
		if(timerrevert)
		{
			timerrevert=false;
		}
		if(okgrass){
			okgrass=false;
		}
		if (StaticVariables.eatingdoneblocker) {
			StaticVariables.eatingdoneblocker=false;
		}
		if(StaticVariables.waterdoneblocker){
			StaticVariables.waterdoneblocker=false;
		}
		for (int i = 0; i < allthings.GetLength (0); i++) {
			if (allthings [i].activeSelf) {
				allthings [i].SetActive (false);
			}
		}
		breakimage.SetActive (true);
		value = -1;
	}

	/// <summary>
	/// Draws the next quest and opens a 40 s window with the prompt shown. Random.Range with int
	/// bounds excludes 4, so the draw is 0 to 3, and a 2 becomes 1. That makes value 0 (water) a
	/// quarter of the time, 1 (lion run) half and 3 (grass) a quarter. breaktime true makes the
	/// next timeout start a break.
	/// </summary>
	private void resetval(){

		breakimage.SetActive (false);
		breaktime = true;

		if(okwater ){
			okwater=false;
			
		}
		if(timerrevert)
		{
			timerrevert=false;
		}
		if(okgrass){
			okgrass=false;
		}
		if (StaticVariables.eatingdoneblocker) {
			StaticVariables.eatingdoneblocker=false;
		}
		if(StaticVariables.waterdoneblocker){
			StaticVariables.waterdoneblocker=false;
		}
		blocker = true;
		game_time=40f;
		int draw = UnityEngine.Random.Range (0, 4);
		if (draw == 2) {
			draw--;
			value = draw;
		} else {
			value = draw;
		}
		check = true;
		Debug.Log (draw);
	}

	/// <summary>
	/// timeScale 0 makes Time.deltaTime 0, so the timer, the Translate moves and the coroutines'
	/// WaitForSeconds stall until resume; per-frame steps such as the slider drain still run.
	/// </summary>
	public void pausebtn(){
		pauseobj.SetActive (true);
		Time.timeScale = 0;
	}
	public void resume(){
		GssAdSdk.TenlogixAds.getInterestitial("MainMenu", "pictureZone");
		Time.timeScale = 1;
		pauseobj.SetActive (false);
		canvs.SetActive (true);
	}

	/// <summary>
	/// Requests an interstitial ad, then loads the "TigerSelection" scene.
	/// </summary>
	public void mainmenu(){
		
		GssAdSdk.TenlogixAds.getInterestitial("MainMenu", "pictureZone");
		Application.LoadLevel ("TigerSelection");
	}

	/// <summary>
	/// StaticVariables.quest is static and survives a scene reload, so the codes are cleared before
	/// the current scene is reloaded.
	/// </summary>
	public void restart(){
		
		StaticVariables.quest [2] = 0;
		StaticVariables.quest [1] = 0;
		StaticVariables.quest [0] = 0;
		StaticVariables.quest [3] = 0;
		StaticVariables.quest [4] = 0;
		Application.LoadLevel (Application.loadedLevel);
		GssAdSdk.TenlogixAds.getInterestitial("MainMenu", "pictureZone");
	}

	/// <summary>
	/// Accepts the shown quest by turning its code into a flag: okwater and okgrass start the drain
	/// and the 30 s extension in Update, and okrun starts loadingstart.
	/// </summary>
	public void OkCheck(){
		blocker = false;
		ok.SetActive(false);
		cancel.SetActive(false);
		if(StaticVariables.quest [0] == 1){
			okwater=true;
		}
		if (StaticVariables.quest [1] == 2) {
			okrun=true;
		}
		if(StaticVariables.quest [2] == 3){
			okrace=true;
		}
		if (StaticVariables.quest [3] == 4) {
			okgrass=true;
		}
		if (StaticVariables.quest [4] == 1) {
		}
	}

	/// <summary>
	/// Declines the quest: hides the prompt and markers, puts the lion back at a fixed pose and
	/// costs one health through decreaseValue. Only quest[1] is cleared, but the water and grass
	/// codes have no effect without their ok flags.
	/// </summary>
	public void CancelCheck(){
		blocker = false;
		ok.SetActive(false);
		cancel.SetActive(false);
		Source.transform.position = new Vector3 (541.86f, 89.52454f, -702.88f);
		Source.transform.rotation = Quaternion.Euler (0f, 289.9851f, 0f);
		for (int i = 0; i < allthings.GetLength (0); i++) {
			if (allthings [i].activeSelf) {
				allthings [i].SetActive (false);
			}
		}
		decreaseValue ();
	}
}
