/*
 * When an object tagged "goods" leaves this trigger, a coroutine waits 2 seconds, stores "lose"
 * under the PlayerPrefs key "gameover" and calls GameOver on the UITriger of the UIController
 * object.
 */
using UnityEngine;
using System.Collections;

public class ObjectCounterPickUp : MonoBehaviour
{

	private Transform tempHolder;
	private int activeVI;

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
			StartCoroutine (wait());
		}
	}

	IEnumerator wait(){
		yield return new WaitForSeconds (2.0f);
		PlayerPrefs.SetString ("gameover", "lose");
		GameObject.Find ("UIController").GetComponent<UITriger> ().GameOver ();
	}

}
