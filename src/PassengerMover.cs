/*
 * Walks a passenger toward target for 4 seconds each time it is enabled, then ends the stop. The
 * active vehicle's Rigidbody is made non-kinematic again, the vehicle's last child is hidden and
 * the steering control on BusCanvas is shown. The passenger then snaps back to a start point and
 * disables itself until it is enabled again.
 */
using UnityEngine;
using System.Collections;

public class PassengerMover : MonoBehaviour
{

	public Transform target;
	private GameObject steering;
	private Transform tempHolder;
	private int activeVI;
	private bool playAnimation = true;

	void OnEnable ()
	{
		// This reset is needed because the object deactivates itself after each walk; without it a
		// re-enabled passenger would stand still.
		playAnimation = true;
		StartCoroutine (stopAnimation ());  
		steering = GameObject.Find ("BusCanvas").transform.GetChild (3).gameObject;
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
		if (playAnimation) {
			transform.LookAt (target);
			// Turning world forward into local space gives the local forward axis, so the
			// Self-space move follows the facing just set by LookAt at 8 units per second, about
			// 32 units over the 4 second walk.
			Vector3 dir = transform.worldToLocalMatrix.MultiplyVector (transform.forward);
			transform.Translate (dir * Time.deltaTime * 8f, Space.Self);   
		}
	}

	IEnumerator stopAnimation(){
		yield return new WaitForSeconds (4f);
		playAnimation = false;
		transform.root.GetChild (activeVI).GetComponent<Rigidbody> ().isKinematic = false;
			transform.root.GetChild (activeVI).GetChild (transform.root.GetChild (activeVI).childCount - 1).gameObject.SetActive(false);
			steering.SetActive (true);
			// Passengers under PassengersOut go back to child 3 of the vehicle's second-to-last
			// child, and all others to child 3 of its third-to-last child.
			if (transform.parent.name == "PassengersOut") {
				transform.position = transform.root.GetChild (activeVI).GetChild (transform.root.GetChild (activeVI).childCount - 2).transform.GetChild (3).position;
				transform.rotation = transform.root.GetChild (activeVI).GetChild (transform.root.GetChild (activeVI).childCount - 2).transform.GetChild (3).rotation;
			} else {
				transform.position = transform.root.GetChild (activeVI).GetChild (transform.root.GetChild (activeVI).childCount - 3).transform.GetChild (3).position;
				transform.rotation = transform.root.GetChild (activeVI).GetChild (transform.root.GetChild (activeVI).childCount - 3).transform.GetChild (3).rotation;
			}
			transform.gameObject.SetActive (false);

	}


}
