/*
 * Counts goods leaving this trigger against the lifes of the TractorPicker on the active vehicle.
 * Each exit queues the item to be destroyed one second later, lowers lifes by one and updates the
 * "life" label. When lifes reaches 0, a loss is reported after 2 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ObjectCounterTractor : MonoBehaviour
{

	private Transform tempHolder;
	private int activeVI;
	private Queue<Collider> tempCols = new Queue<Collider> ();

	void Start ()
	{
		// activeVI becomes the index of the first active child of the Vehicals object, or stays 0
		// if none is active.
		tempHolder = GameObject.FindGameObjectWithTag ("Vehicals").transform;
		for (int i = 0; i < tempHolder.childCount; i++) {
			if (tempHolder.GetChild (i).gameObject.activeInHierarchy == true) {
				activeVI = i;
				break;
			}
		}
	}

	void Update ()
	{
		
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "goods") {
			tempCols.Enqueue (other);
			// Each exited item is queued; each delayed call destroys the oldest one still queued.
			Invoke ("Destroy", 1f);
			tempHolder.GetChild (activeVI).GetComponent<TractorPicker> ().lifes--;
			if (GameObject.Find("life").GetComponent<Text>().text != "0") {
				GameObject.Find ("life").GetComponent<Text> ().text = tempHolder.GetChild (activeVI).GetComponent<TractorPicker> ().lifes.ToString ();
			}
			// Only the exit that brings lifes to exactly 0 starts the loss; the label stops
			// updating once it reads "0".
			if (tempHolder.GetChild (activeVI).GetComponent<TractorPicker> ().lifes == 0) {
				StartCoroutine (wait ());
			}  
		}
	}

	public void Destroy ()
	{
		// Unity's null check skips an item whose GameObject is already gone.
		Collider tempCol = tempCols.Dequeue ();
		if (tempCol != null) {
			Destroy (tempCol.gameObject);
		}
	}

	IEnumerator wait(){
		yield return new WaitForSeconds (2.0f);
		PlayerPrefs.SetString ("gameover", "lose");
		GameObject.Find ("UIController").GetComponent<UITriger> ().GameOver ();
	}
}
