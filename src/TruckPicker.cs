/*
 * Handles the truck's stops and crash lives the same way as TractorPicker, with two differences.
 * The Rigidbody it freezes is taken from this object's root, using the index of the first active
 * child under the Vehicals-tagged holder. The goods it shows or hides are children of this
 * object's second-to-last child rather than of a scene object named Goods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TruckPicker : MonoBehaviour
{
	GameObject tempGameObject;
	GameObject steering;
    AudioClip crash;

	GameController tempGC;
	GameObject mapDot;
	/// <summary>
	/// Picks which child of the goods container is shown on pick and hidden on drop.
	/// </summary>
	public int activeGudNumb;
	ScreenFader fade;

	Transform tempHolder;
	/// <summary>
	/// Found among the tagged holder's children in Start, but used to index the children of
	/// transform.root.
	/// </summary>
	int activeVI;

    /// <summary>
    /// Cleared when a stop is scheduled, and set again on leaving the trigger or once the stop
    /// finishes.
    /// </summary>
    bool triggerOnce = true;
	bool oneBlast = true;
	public int lifes = 5;
	/// <summary>
	/// Counted hits are at least two seconds apart because onceReset sets this flag back only after
	/// that delay.
	/// </summary>
	bool once = true;

    void Start()
    {
        crash = Resources.Load("crash", typeof(AudioClip)) as AudioClip;
        gameObject.AddComponent<AudioSource> ();

        steering = GameObject.Find ("BusCanvas").transform.GetChild (3).gameObject;
        tempGC = GameObject.Find("GameController").GetComponent<GameController>();
		fade = GameObject.Find("ScreenFader").GetComponent<ScreenFader>();
		mapDot = GameObject.Find("Map Sprites");

		tempHolder = GameObject.FindGameObjectWithTag ("Vehicals").transform;
		for (int z = 0; z < tempHolder.childCount; z++) 
		{
			if (tempHolder.GetChild (z).gameObject.activeInHierarchy) 
			{
				activeVI = z;
				break;
			}
		}
    }

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "hit" && once) 
		{
			once = false;
			// Example: at lifes 1 a hit writes 0 to the label, and after that the label stays 0
			// whatever lifes becomes.
			lifes--;if (GameObject.Find ("life").GetComponent<Text> ().text != "0") {
				GameObject.Find ("life").GetComponent<Text> ().text = lifes.ToString ();
			}
			// The equality test starts the loss coroutine once, on the hit that reaches zero.
			if (lifes == 0) {
				StartCoroutine (wait());
			}
			// The clip plays on every counted hit, including the last.
			gameObject.GetComponent<AudioSource>().PlayOneShot(crash);
			StartCoroutine (onceReset ());
		}
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds (2);           
		PlayerPrefs.SetString ("gameover", "lose");
		GameObject.Find("UIController").GetComponent<UITriger>().GameOver();   
	}

	IEnumerator onceReset()
	{
		yield return new WaitForSeconds (2);         
		once = true;
	}

    void OnTriggerStay(Collider other)
    {
				if (other.tag == "StopTriggerPick") {
						tempGameObject = other.gameObject;
						if (triggerOnce) {
								triggerOnce = false;
								// tempGameObject is refreshed on every physics step inside the
								// trigger, but only the first step schedules the call.
								Invoke ("pickGoods", 1.5f);
						}
				} else if (other.tag == "StopTriggerDrop") {
						tempGameObject = other.gameObject;
						if (triggerOnce) {
								triggerOnce = false;
								Invoke ("dropGoods", 1.5f);
						}
				}
    }

    void OnTriggerExit(Collider other)
    {        
				if (other.tag == "StopTriggerPick") {
						// Leaving before the 1.5 second delay ends drops the pending stop and
						// re-arms the gate.
						CancelInvoke ("pickGoods");
						triggerOnce = true;

				} else if (other.tag == "StopTriggerDrop") {
						CancelInvoke ("dropGoods");
						triggerOnce = true;
				}
    }

	void pickGoods()
    {   
	    
		// Making the Rigidbody kinematic stops the truck from moving during the stop.
		transform.root.GetChild (activeVI).GetComponent<Rigidbody> ().isKinematic = true;
		steering.SetActive (false);
		fade.fadeIn = false;
		StartCoroutine (backOutpick ());

        // Triggers with no children are intermediate stops and call changeTarget; a trigger with
        // children starts GameWin.
        if (tempGameObject.transform.childCount == 0)
            tempGC.changeTarget();
        else            
            StartCoroutine (GameWin ());

        if (tempGameObject != null)
        {
            for (int i = 0; i < mapDot.transform.childCount; i++)
            {
                if (mapDot.transform.GetChild(i).name == tempGameObject.transform.parent.name)
                {
                    mapDot.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            // A deactivated trigger no longer raises OnTriggerStay, so this stop cannot schedule
            // again.
            tempGameObject.SetActive(false);
            tempGameObject.transform.parent.GetChild(2).gameObject.SetActive(false);
            triggerOnce = true;
        }
    }

	void dropGoods()
    {       
		transform.root.GetChild (activeVI).GetComponent<Rigidbody> ().isKinematic = true;
		steering.SetActive (false);	
		StartCoroutine (backOutdrop ());

        if (tempGameObject.transform.childCount == 0)
            tempGC.changeTarget();
        else            
            StartCoroutine (GameWin ());        
        
        if (tempGameObject != null)
        {           
            for (int i = 0; i < mapDot.transform.childCount; i++)
            {
                if (mapDot.transform.GetChild(i).name == tempGameObject.transform.parent.name)
                {
                    mapDot.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            tempGameObject.SetActive(false);
            tempGameObject.transform.parent.GetChild(2).gameObject.SetActive(false);
            triggerOnce = true;
        }
    }

	IEnumerator backOutpick()
	{
		yield return new WaitForSeconds (2);      
		// childCount-2 selects the second-to-last child, so this object needs at least two
		// children and activeGudNumb must index one of that child's children.
		transform.GetChild(transform.childCount-2).GetChild(activeGudNumb).gameObject.SetActive(true);
		fade.fadeIn = true;
		steering.SetActive (true);
		transform.root.GetChild (activeVI).GetComponent<Rigidbody> ().isKinematic = false;
	}

	IEnumerator backOutdrop()
	{
		yield return new WaitForSeconds (2);
		// The drop hides the same goods item and, unlike the pick path, leaves fadeIn unchanged.
		transform.GetChild(transform.childCount-2).GetChild(activeGudNumb).gameObject.SetActive(false);
		steering.SetActive (true);
		transform.root.GetChild (activeVI).GetComponent<Rigidbody> ().isKinematic = false;
	}

	IEnumerator GameWin()
	{
		yield return new WaitForSeconds (2);           
		PlayerPrefs.SetString ("gameover", "win");
		GameObject.Find("UIController").GetComponent<UITriger>().GameOver();          
	}
}
