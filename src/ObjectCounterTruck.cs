/*
 * Counts goods leaving this trigger against the lifes of the TruckPicker on the active vehicle.
 * Each exit queues the item to be destroyed 2 seconds later, lowers lifes by one and updates the
 * "life" label. When lifes reaches 0, "lose" is stored and GameOver is called after 2 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ObjectCounterTruck : MonoBehaviour
{

	private Transform tempHolder;
	private int activeVI;
	private Queue<Collider> tempCols = new Queue<Collider> ();

	void Start ()
	{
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
			// The item is destroyed 2 seconds later; each delayed call takes the oldest queued item.
			Invoke ("Destroy", 2f);
			// The picker is looked up under this object's root, so activeVI, which is found among
			// the Vehicals object's children, only points at the right vehicle if that object is
			// the root.
			transform.root.GetChild (activeVI).GetComponent<TruckPicker> ().lifes--;
			if (GameObject.Find("life").GetComponent<Text>().text != "0") {
				GameObject.Find ("life").GetComponent<Text> ().text = transform.root.GetChild (activeVI).GetComponent<TruckPicker> ().lifes.ToString ();
			}
			// Only the exit that brings lifes to exactly 0 starts the loss coroutine; later exits
			// do not start it again.
			if (transform.root.GetChild (activeVI).GetComponent<TruckPicker> ().lifes == 0) {
				StartCoroutine (wait());
			}
		}
	}

	public void Destroy ()
	{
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
