using UnityEngine;

/// <summary>
/// Holds the level's stops in order. Each pick or drop calls changeTarget, which shows the next
/// stop, aims the arrow at it and gives the timer more time.
/// </summary>
public class GameController : MonoBehaviour
{
	public GameObject[] stops;
	private int current;

	public void changeTarget ()
	{
		current++;
		if (current < stops.Length) {
			stops [current].SetActive (true);
			GameObject.Find ("arrow").GetComponent<arrow> ().goal = stops [current].transform;
		}
		GetComponent<timer> ().IncreaseTime ();
	}
}
