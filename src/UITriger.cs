using UnityEngine;

/// <summary>
/// Sits on UIController. Child 0 is the win panel and child 1 the lose panel; a win on the
/// highest unlocked level unlocks the next one.
/// </summary>
public class UITriger : MonoBehaviour
{
	public void GameOver ()
	{
		if (PlayerPrefs.GetString ("gameover") == "win") {
			transform.GetChild (0).gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("Level") == PlayerPrefs.GetInt ("UnlockedLevel")) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("Level") + 1);
			}
		} else {
			transform.GetChild (1).gameObject.SetActive (true);
		}
	}
}
