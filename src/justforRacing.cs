/*
 * Offers a race when the player comes near an opponent horse and, if accepted, starts it. Update
 * shows raceblocker once on coming within 15 units and re-arms after leaving; racecancle spends 50
 * of the stored health_level, moves the player to the start and, after a two-second loading
 * screen, starts both horses trotting and sends lodingRace to the gameLogic on the code object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class justforRacing : MonoBehaviour {
    public GameObject opphorse;
    public GameObject raceblocker;
    public GameObject raceCamera;
    public GameObject loading;
    public GameObject opplayer;
    public GameObject raceokbtn;
    public bool distaceblocker;
    public int level1;

    void Start () {
        level1 = PlayerPrefs.GetInt("health_level");
    }
	
	// Update is called once per frame
	void Update () {
        float distance = Vector3.Distance(opphorse.transform.position, this.gameObject.transform.position);
        // distaceblocker latches so the panel and PlayerPrefs read happen once per approach; a
        // distance of exactly 15 neither shows nor hides it.
        if (distance < 15 && distance > 1 && !distaceblocker)
        {
            distaceblocker = true;
            raceblocker.SetActive(true);
            level1= PlayerPrefs.GetInt("health_level");
            // The accept button shows from 50 energy and hides below it, since accepting costs 50.
            raceokbtn.SetActive(level1 >= 50);
        }
        if (distance > 15)
        {
            raceblocker.SetActive(false);
            distaceblocker = false;
        }
    }
    public void racecancle()
    {
        Debug.Log("in race cancel");
        level1 = PlayerPrefs.GetInt("health_level");
        if (level1 >= 50){
            raceblocker.SetActive(false);
            // Example: a stored 120 becomes 70 and is written back before the race loads.
            level1 = level1 - 50;
            PlayerPrefs.SetInt("health_level", level1);
            loading.SetActive(true);
            opplayer.SetActive(true);
            this.raceCamera.SetActive(true);
            // A y angle of 360.5 degrees is the same heading as 0.5.
            this.gameObject.transform.rotation = Quaternion.Euler(0, 360.5f, 0);
            this.gameObject.transform.position = new Vector3(360.1f, 89.52f,-497.6f);
            StaticVariables.stopwalking = true;
            lodingRace();
        }
        else{
            Debug.Log("in race cancel else");
            raceblocker.SetActive(false);
        }
    }

    public void lodingRace()
    {
            StartCoroutine(loadingForRace());
    }

    private IEnumerator loadingForRace()
    {
        yield return new WaitForSeconds(2f);
        loading.SetActive(false);
        this.gameObject.GetComponent<Animation>().Stop();
        this.gameObject.GetComponent<Animation>().Play("Trot");
        opplayer .GetComponent<Animation>().Stop();
        opplayer.GetComponent<Animation>().Play("Trot");
        GameObject.Find("code").GetComponent<gameLogic>().SendMessage("lodingRace");
    }
}
