/*
 * Runs in Awake and clones five prefabs loaded from Resources (canvas, canvas camera, event
 * system, ground material manager and UI controller) into the scene.
 */
using UnityEngine;
public class CanvasInstatiator : MonoBehaviour
	{
	// Use this for initialization

	void Awake ()
	{
		// A wrong path leaves the cast null, and Instantiate then throws.
		Instantiate (Resources.Load("Prefabs/Canvas", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/CanvasCam", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/EventSystem", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/Ground Material Manager", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/UIController", typeof(GameObject)) as GameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}

}
