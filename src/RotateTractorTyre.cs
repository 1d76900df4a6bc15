/*
 * Makes six wheel transforms follow the world rotation of two source tyres on every frame, after a
 * delayed coroutine finds all eight by scene object name; the first source drives four wheels and
 * the second drives two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateTractorTyre : MonoBehaviour
{
	bool tyresFound;
	Transform[] originalTyre = new Transform[2];
	Transform[] dumyTyre = new Transform[6];

	void Start ()
    {
        StartCoroutine (wait());
    }

	IEnumerator wait ()
	{
        // Lookups start 3 seconds after Start, and Update copies nothing until tyresFound is set.
        yield return new WaitForSeconds(3);
        // GameObject.Find returns only active objects, and if any name is missing the .transform
        // access throws, the coroutine stops and tyresFound stays false.
        originalTyre [0] = GameObject.Find ("BTire_RL").transform;
		originalTyre [1] = GameObject.Find ("BTire_FL").transform;

		dumyTyre [0] = GameObject.Find ("LB_Wheel_LOD2").transform;
		dumyTyre [1] = GameObject.Find("RB_Wheel_LOD2").transform;
		dumyTyre [2] = GameObject.Find ("WL").transform;
		dumyTyre [3] = GameObject.Find ("WR").transform;
		dumyTyre [4] = GameObject.Find("LF_Wheel_LOD2").transform;
		dumyTyre [5] = GameObject.Find ("RF_Wheel_LOD2").transform;

		tyresFound = true;
	}

    void Update()
    {
		if (tyresFound) {
			dumyTyre [0].rotation = originalTyre [0].rotation;
			dumyTyre [1].rotation = originalTyre [0].rotation;
			dumyTyre [2].rotation = originalTyre [0].rotation;
			dumyTyre [3].rotation = originalTyre [0].rotation;
			dumyTyre [4].rotation = originalTyre [1].rotation;
			dumyTyre [5].rotation = originalTyre [1].rotation;
		}
	}
}
