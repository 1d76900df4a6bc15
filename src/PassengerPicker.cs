/*
 * Runs on a vehicle: a collision with an object tagged "hit" costs a life, and staying 1.5 seconds
 * inside a stop trigger picks up or drops off a passenger. A stop freezes the vehicle by making
 * the active vehicle's Rigidbody kinematic, shows one of two passengers and passCam, and hides
 * steering. It then either advances GameController to the next target or, at a stop trigger that
 * has children, reports a win after 5 seconds. Losing the last of 5 lifes reports a loss after 2
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PassengerPicker : MonoBehaviour
{

	private Transform passCam;
	private Transform randomPass;
	private GameObject tempGameObject;
	private GameObject steering;
	private bool triggerOnce = true;
	private bool oneBlast = true;
	private AudioClip crash;
	private int lifes = 5;
	private GameController tempGC;
	private GameObject mapDot;
	private Transform tempHolder;
	private int activeVI;
	private bool once = true;

	void Start ()
	{
		// passCam is the last child; pickPass draws passengers from the second-to-last child and
		// dropPass from the third-to-last.
		passCam = transform.GetChild (transform.childCount - 1).transform;
		crash = Resources.Load ("crash", typeof(AudioClip)) as AudioClip;
		// OnCollisionEnter plays the crash through this AudioSource, so it has to exist before the
		// first collision.
		gameObject.AddComponent <AudioSource> ();
		steering = GameObject.Find ("BusCanvas").transform.GetChild (3).gameObject;
		tempGC = GameObject.Find ("GameController").GetComponent<GameController> ();
		mapDot = GameObject.Find ("Map Sprites");
		tempHolder = GameObject.FindGameObjectWithTag ("Vehicals").transform;
		for (int i = 0; i < tempHolder.childCount; i++) {
			if (tempHolder.GetChild (i).gameObject.activeInHierarchy == true) {
				activeVI = i;
				break;
			}
		}
	}

	void OnCollisionEnter (Collision other)
	{
		// once gives a 2 second grace period, so a burst of contacts costs one life: five hits
		// within a second take lifes from 5 only to 4.
		if (other.gameObject.tag == "hit" && once) {
			once = false;
			lifes--;
			GameObject.Find ("life").GetComponent<Text> ().text = lifes.ToString ();
			if (lifes == 0) {
				StartCoroutine (wait());
			}  
			gameObject.GetComponent<AudioSource> ().PlayOneShot (crash);
			StartCoroutine (onceReset());
		}
	}

	IEnumerator wait(){
		yield return new WaitForSeconds (2.0f);
		PlayerPrefs.SetString ("gameover", "lose");
		GameObject.Find ("UIController").GetComponent<UITriger> ().GameOver ();
	}

	IEnumerator onceReset(){
		yield return new WaitForSeconds (2.0f);
		once = true;
	}

	void OnTriggerStay (Collider other)
	{
		// tempGameObject follows the stop being touched on every physics step, while triggerOnce
		// lets only the first step schedule the 1.5 second call; leaving the trigger cancels that
		// call and arms it again.
		if (other.tag == "StopTriggerPick") {
			tempGameObject = other.gameObject;
			if (triggerOnce) {
				triggerOnce = false;
				Invoke ("pickPass", 1.5f);
			}
		} else if (other.tag == "StopTriggerDrop") {
			tempGameObject = other.gameObject;
			if (triggerOnce) {
				triggerOnce = false;
				Invoke ("dropPass", 1.5f);
			}
		} 
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag == "StopTriggerPick") {
			CancelInvoke ("pickPass");
			triggerOnce = true;
		} else if (other.tag == "StopTriggerDrop") {
			CancelInvoke ("dropPass");
			triggerOnce = true;
		} 
	}

	void pickPass ()
	{
		transform.root.GetChild (activeVI).GetComponent<Rigidbody> ().isKinematic = true;
		// With int bounds Random.Range leaves out the upper bound, so this picks child 0 or 1.
		randomPass = transform.GetChild (transform.childCount - 2).transform.GetChild (Random.Range (0, 2)).transform;
		randomPass.gameObject.SetActive (true);
		passCam.gameObject.SetActive (true);
		steering.SetActive (false);
		// A stop trigger with no children hands over to changeTarget; one with any child schedules
		// the win instead.
		if (tempGameObject.transform.childCount == 0) {
			tempGC.changeTarget ();
		} else {
			StartCoroutine (GameWin ());
		}
		if (tempGameObject != null) {
			// Every map sprite whose name matches the stop's parent is hidden, not just the first
			// one found.
			for (int i = 0; i < mapDot.transform.childCount; i++) {
				if (mapDot.transform.GetChild (i).name == tempGameObject.transform.parent.name) {
					mapDot.transform.GetChild (i).gameObject.SetActive (false);
				}
			}
			// Deactivating the trigger and its parent's child 2 stops this stop from firing again,
			// and triggerOnce is re-armed so the next stop can schedule its own call.
			tempGameObject.SetActive (false);
			tempGameObject.transform.parent.GetChild (2).gameObject.SetActive (false);
			triggerOnce = true;
		}

	}

	void dropPass ()
	{
		transform.root.GetChild (activeVI).GetComponent<Rigidbody> ().isKinematic = true;
		// Same sequence as pickPass, but the passenger comes from the third-to-last child.
		randomPass = transform.GetChild (transform.childCount - 3).transform.GetChild (Random.Range (0, 2)).transform;
		randomPass.gameObject.SetActive (true);
		passCam.gameObject.SetActive (true);
		steering.SetActive (false);
		if (tempGameObject.transform.childCount == 0) {
			tempGC.changeTarget ();
		} else {
			StartCoroutine (GameWin ());
		}
		if (tempGameObject != null) {
			for (int i = 0; i < mapDot.transform.childCount; i++) {
				if (mapDot.transform.GetChild (i).name == tempGameObject.transform.parent.name) {
					mapDot.transform.GetChild (i).gameObject.SetActive (false);
				}
			}
			tempGameObject.SetActive (false);
			tempGameObject.transform.parent.GetChild (2).gameObject.SetActive (false);
			triggerOnce = true;
		}

	}



	/// <summary>
	/// Five seconds after a final stop, stores "win" under "gameover" and calls GameOver on the
	/// UIController's UITriger.
	/// </summary>
	IEnumerator GameWin ()
	{
		yield return new WaitForSeconds (5);
		PlayerPrefs.SetString ("gameover", "win") ;
		GameObject.Find ("UIController").GetComponent<UITriger> ().GameOver ();


	}
}
