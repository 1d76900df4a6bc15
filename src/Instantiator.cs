/*
 * Runs in Start and clones seven prefabs from Resources into the scene: the UI set plus a main
 * camera and trucks.
 */
using UnityEngine;
public class Instantiator : MonoBehaviour
	{
	// Use this for initialization

	void Start ()
	{
		// Runs in Start rather than Awake, so these clones appear after the objects already in the
		// scene have had their Awake.
		Instantiate (Resources.Load("Prefabs/Canvas", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/CanvasCam", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/EventSystem", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/Ground Material Manager", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/Main Camera", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/Trucks", typeof(GameObject)) as GameObject);
		Instantiate (Resources.Load("Prefabs/UIController", typeof(GameObject)) as GameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}

}
