/*
 * Builds one AudioSource per assigned clip on this GameObject during Awake and plays them on
 * request through integer codes passed to playMusic. Callers such as the joystick script find this
 * component on the HudCamera object and call playMusic every frame while moving, so most codes
 * play only when their source is idle and a repeated call does not restart the clip. The shared
 * flag StaticVariables.soundsEnabled gates playback, while stopping the looping run sound (code
 * -100) and the walk sound work whatever that flag holds.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {

    public AudioClip HowlingClip;
	public AudioClip DeathClip;
	public AudioClip bgMusic;	
	public AudioClip tigerAttackClip;
	public AudioClip CrocodileAttackClip;
	public AudioClip LevelCompleteClip;
	public AudioClip LevelFailClip;
	public AudioClip eatingClip;
	public AudioClip buttonClick;
	public AudioClip tigerDeathClip;
	public AudioClip smallAttackClip;
	public AudioClip runClip;
	public AudioClip waterSplashClip;
	public AudioClip crashClip;
	public AudioClip ElephantClip;
    public AudioClip zebraClip;
	public AudioClip wolfClip;
	public AudioClip horseClip;
	public AudioClip elephentRoar;

    /// <summary>
    /// One source per clip, each filled in Awake by getAudioSource; playMusic reads them, so none
    /// may be used before Awake has run.
    /// </summary>
    private AudioSource HowlingSource;
    private AudioSource DeathSource;
	private AudioSource bgMusicAudioSource;
	private AudioSource tigerAttackSource;
	private AudioSource CrocodileAttackSource;
	private AudioSource LevelCompleteSource;
	private AudioSource LevelFailSource;
	private AudioSource eatingSource;
	private AudioSource buttonClickSource;
	private AudioSource tigerDeathSource;
	private AudioSource smallAttackSource;
	private AudioSource runSource;
	private AudioSource crashSource;
	private AudioSource waterSplashSource;
	private AudioSource ElephantSource;
    private AudioSource zebraSource;
	private AudioSource horseSource;
	private AudioSource wolfSource;
	private AudioSource elephentroarSource;

    /// <summary>
    /// Looping clip handled apart from the others: code 100 starts it at full volume and code -100
    /// mutes and stops it.
    /// </summary>
    public AudioClip runningSound;
    private AudioSource runningLion;


	void Start () {

		// Resets the global time scale when this component starts, so a time scale left at 0 by
		// earlier code does not persist.
		Time.timeScale = 1;
	}

	/// <summary>
	/// Adds a new AudioSource to this same GameObject on every call, so each clip gets its own
	/// channel and several can sound at once; calling it twice for one clip stacks a second source
	/// rather than replacing the first.
	/// </summary>
	private AudioSource getAudioSource (AudioClip clip, bool loop, bool playAwake, float vol){
		AudioSource tempAudioSource = gameObject.AddComponent<AudioSource>();
		tempAudioSource.clip = clip;
		tempAudioSource.loop = loop;
		tempAudioSource.playOnAwake = playAwake;
		tempAudioSource.volume = vol;
		return tempAudioSource;
	}

	void Awake () {
        // Created in Awake rather than Start so the sources exist before other components' Start
        // methods look this script up and call playMusic. Background music is the only source with
        // playOnAwake set; it and runningLion are the two that loop.
        bgMusicAudioSource = getAudioSource(bgMusic, true, true, 0.5f);
		tigerAttackSource = getAudioSource(tigerAttackClip, false, false, 1f);
		CrocodileAttackSource = getAudioSource(CrocodileAttackClip, false, false, 3);
		LevelCompleteSource = getAudioSource(LevelCompleteClip, false, false, 1f);
		LevelFailSource = getAudioSource(LevelFailClip, false, false, 1f);
		eatingSource = getAudioSource(eatingClip, false, false, 0.5f);
		tigerDeathSource = getAudioSource(tigerDeathClip, false, false, 1f);
		smallAttackSource = getAudioSource(smallAttackClip, false, false, 1);
		crashSource = getAudioSource(crashClip, false, false, 1f);
		runSource = getAudioSource(runClip, false, false, 0.1f);
		waterSplashSource = getAudioSource(waterSplashClip, false, false, 1f);
		HowlingSource = getAudioSource(HowlingClip, false, false, 1f);
		ElephantSource = getAudioSource(ElephantClip, false, false, 1f);
        zebraSource = getAudioSource(zebraClip, false, false, 1f);
        horseSource = getAudioSource(horseClip, false, false, 1f);
        wolfSource = getAudioSource(wolfClip, false, false, 1f);
        DeathSource = getAudioSource(DeathClip, false, false, 1f);
        elephentroarSource = getAudioSource(elephentRoar, false, false, 1f);
        buttonClickSource = getAudioSource(buttonClick, false, false, 1f);
      runningLion= getAudioSource(runningSound, true, false, 1f);
        
    }

    /// <summary>
    /// Controls all the sounds played in the game
    /// </summary>
    /// <param name="sound">index of the sound to be played</param>
    /// 
    ///     = 100       Running Sound

    public void playMusic(int sound)
    {
        // Code -100 is handled before the soundsEnabled check, so the running loop can be silenced
        // even with sound turned off; its volume and loop changes are undone by code 100 when it
        // starts again.
        if (sound == -100)
        {
            runningLion.volume = 0f;
            runningLion.loop = false;
            runningLion.Stop();
        }
            // Each code picks one source. Codes 0, 1, 3, 4, 5 through 9, 11, 12, 13 and 100 play
            // only if the source is idle, so per-frame calls do not restart them; codes 2, -1,
            // 111, 121, 131, 141 and 500 to 502 call Play directly and restart the clip on every
            // call. Codes with no branch, such as 10, do nothing.
            if (StaticVariables.soundsEnabled)
            {
                if (sound == 0)
                {
                    if (!tigerAttackSource.isPlaying)
                        tigerAttackSource.Play();
                }
                else if (sound == 1)
                {
                    if (!CrocodileAttackSource.isPlaying)
                        CrocodileAttackSource.Play();
                }
                else if (sound == 3)
                {
                    if (!LevelCompleteSource.isPlaying)
                        LevelCompleteSource.Play();
                }
                else if (sound == 4)
                {
                    if (!LevelFailSource.isPlaying)
                        LevelFailSource.Play();
                }
                else if (sound == 2)
                {
                    eatingSource.Play();
                }
                else if (sound == -1)
                {
                    bgMusicAudioSource.Play();
                }
                else if (sound == 111)
                {
                    // Unlike code 0, this restarts the tiger attack clip even while it is still
                    // playing.
                    tigerAttackSource.Play();
                }
                else if (sound == 121)
                {
                    elephentroarSource.Play();
                }
                else if (sound == 131)
                {
                    // Codes 131 and 501 both reach the wolf source, and 141 and 502 both reach the
                    // horse source.
                    wolfSource.Play();
                }
                else if (sound == 141)
                {
                    horseSource.Play();
                }
                else if (sound == 500)
                {

                    zebraSource.Play();
                }
            else if (sound == 501)
            {
                wolfSource.Play();
            }
            else if (sound == 502)
            {
                horseSource.Play();
            }
            else if (sound == 5)
                {
                    if (!(tigerDeathSource.isPlaying))
                    {
                        tigerDeathSource.Play();
                    }
                }
                else if (sound == 6)
                {
                    if (!(smallAttackSource.isPlaying))
                    {
                        smallAttackSource.Play();
                    }
                }
                else if (sound == 7)
                {
                    if (!(runSource.isPlaying))
                    {
                        runSource.Play();
                    }
                }
                else if (sound == 8)
                {
                    if (!(waterSplashSource.isPlaying))
                    {
                        waterSplashSource.Play();
                    }
                }
                else if (sound == 9)
                {
                    if (!(crashSource.isPlaying))
                    {
                        crashSource.Play();
                    }
                }
                else if (sound == 11)
                {
                    if (!(HowlingSource.isPlaying))
                    {
                        HowlingSource.Play();
                    }
                }
                else if (sound == 12)
                {
                    if (!(DeathSource.isPlaying))
                    {
                        DeathSource.Play();
                    }
                }

                else if (sound == 13)
                {
                    if (!(ElephantSource.isPlaying))
                    {
                        ElephantSource.Play();
                    }
                }
                else if (sound == 100)
                {
                    if (!runningLion.isPlaying)
                    {
                        // Restores full volume and looping because code -100 set them to 0 and
                        // false.
                        runningLion.volume = 1f;
                        runningLion.loop = true;
                        runningLion.Play();
                    }
                }
            }
            else
            {
                // Code -2 stops the background music only while sound is disabled; with sound
                // enabled the call matches no branch and does nothing.
                if (sound == -2)
                {
                    print("stop bg music");
                    bgMusicAudioSource.Stop();
                }
        }

	}

	public void playButtonClickSound(){
		// The click honours the sound setting, unlike stopWalkingSound, which stops the walk
		// source regardless of it.
		if (StaticVariables.soundsEnabled) {
			buttonClickSource.Play ();
		}
	}
	public void stopWalkingSound(){
		runSource.Stop ();
	}
}
