/*
 * Repeats some of horsemain's trigger handling for the collider on this object, and reaches the
 * horse each time through GameObject.Find("ArabianHorse"). Each frame it lifts the horse's box
 * collider centre to y 5 during auto-run, and re-enables that collider otherwise. A hurdle ends an
 * auto-run with the Death clip and the failed panel, a coin adds one health level and hides the
 * coin for two seconds, and raceend returns the horse to idle.
 */
using UnityEngine;
using System.Collections;

public class internalscript : MonoBehaviour {
	GameObject coincheck;
	void Start () {
		
	}
	
	void Update () {

		if(GameObject.Find ("ArabianHorse").GetComponent<horsemain> ().infiniterunstart){
			GameObject.Find ("ArabianHorse").GetComponent<BoxCollider>().center = new Vector3(0, 5f, 0);
		}
		if (!GameObject.Find ("ArabianHorse").GetComponent<horsemain> ().infiniterunstart) {
			GameObject.Find ("ArabianHorse").GetComponent<BoxCollider>().enabled = true;
		}

	}
	public void OnTriggerEnter(Collider other){
		
		if (other.gameObject.tag == "Hurdle") {
			if(GameObject.Find("ArabianHorse").GetComponent<horsemain>().infiniterunstart)
			{
				GameObject.Find("ArabianHorse").GetComponent<horsemain>().infiniterunstart = false;
				GameObject.Find("ArabianHorse").GetComponent<Animation> ().Stop ();
				GameObject.Find("ArabianHorse").GetComponent<Animation> ().Play ("Death");
				StartCoroutine (fallforeat ());
			}

		}
		if (other.gameObject.tag == "coincollection") {
			coincheck = other.gameObject;
			int val = PlayerPrefs.GetInt ("health_level");
			PlayerPrefs.SetInt ("health_level", val + 1);
			StartCoroutine (coinhide ());
		}
		if (other.gameObject.tag == "raceend") {
			resumeSim ();
		}
		
	}
	IEnumerator fallforeat()
	{
		yield return new WaitForSeconds (GameObject.Find("ArabianHorse").GetComponent<Animation> () ["Death"].length);
		// Rotates the object this script is on, not the horse, before showing the horse's failed
		// panel.
		gameObject.transform.rotation=Quaternion.Euler(0.0f, 0.0f,90.0f);
		GameObject.Find("ArabianHorse").GetComponent<horsemain>().failed.SetActive(true);
	}
	IEnumerator coinhide()
	{
		GameObject coin = coincheck;
		coin.SetActive (false);
		yield return new WaitForSeconds (2);
		coin.SetActive (true);
	}
	void resumeSim()
	{
		GameObject.Find ("ArabianHorse").GetComponent<horsemain> ().infiniterunstart = false;
		GameObject.Find ("ArabianHorse").GetComponent<Animation> ().Stop ();
		GameObject.Find ("ArabianHorse").GetComponent<Animation> ().Play ("Idle02");
		GameObject.Find("code").GetComponent<gameLogic> ().SendMessage ("loadingResume");


		// Disabling the component stops its Update, so the horse's collider is no longer moved or
		// re-enabled from here.
		GetComponent<internalscript>().enabled = false;
	}

}
