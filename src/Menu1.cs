/*
 * Drives a touch menu: each frame every touch is cast as a ray from Camra into the scene, and the
 * sprite it hits is dimmed to 30% alpha when the touch begins and set back to full alpha when it
 * moves or ends. The action fires only on end or cancel, and it uses whatever is under the finger
 * at that moment. Main's child 0 shows the loading panel and loads the VehicleSelection scene,
 * child 1 opens a web page, and children 2 and 3 switch sound off and on. The two children of quit
 * close the app or hide the quit panel. Sound state lives in the PlayerPrefs int "audio", where 1
 * means muted.
 */
using UnityEngine;
using System.Collections;

public class Menu1 : MonoBehaviour
{

	public Camera Camra;
	private RaycastHit hit;
	private Ray myRay;
	public Touch touch;
	public Transform main;

	private int myTouchCount;
	public Transform loading;
	public Transform quit;

	/// <summary>
	/// A stored value of 1 brings back muted sound on entry and hides main's child 2, leaving child
	/// 3 to unmute; any other value, including the 0 returned for a key never set, leaves sound on.
	/// </summary>
	void Start ()
	{
		if (PlayerPrefs.GetInt ("audio") == 1) {
			AudioListener.pause = true;
			AudioListener.volume = 0;
			main.GetChild (2).gameObject.SetActive (false);
		}
	}

	void Update ()
	{
		// Escape, which is also the Android back button, only shows the quit panel; its two
		// children then decide whether the app really quits.
		if (Input.GetKey (KeyCode.Escape)) {
			quit.gameObject.SetActive (true);
		}
	
		for (int i = 0; i < Input.touchCount; i++) {
			touch = Input.GetTouch (i);
				
			// A touch whose ray hits no collider is skipped, so tapping empty space neither
			// highlights nor triggers anything.
			myRay = Camra.ScreenPointToRay (touch.position);
			if (Physics.Raycast (myRay, out hit)) {
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
					if (hit.collider.transform == main.GetChild (0)) {
						main.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.3f);
					}
					if (hit.collider.transform == main.GetChild (1)) {
						main.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.3f);
					}    
					if (hit.collider.transform == main.GetChild (2)) {
						main.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.3f);
					}    
					if (hit.collider.transform == main.GetChild (3)) {
						main.GetChild (3).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.3f);
					}    
					if (hit.collider.transform == quit.GetChild (0)) {
						quit.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.3f);
					}    
					if (hit.collider.transform == quit.GetChild (1)) {
						quit.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.3f);
					}    
				}
				// A moving touch resets the sprite currently under it to full alpha, so sliding on
				// a button clears its highlight; the button still acts if the touch ends over it.
				if (Input.GetTouch (i).phase == TouchPhase.Moved) {
					if (hit.collider.transform == main.GetChild (0)) {
						main.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}
					if (hit.collider.transform == main.GetChild (1)) {
						main.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}    
					if (hit.collider.transform == main.GetChild (2)) {
						main.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}    
					if (hit.collider.transform == main.GetChild (3)) {
						main.GetChild (3).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}    
					if (hit.collider.transform == quit.GetChild (0)) {
						quit.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}    
					if (hit.collider.transform == quit.GetChild (1)) {
						quit.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}    
				}
				if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled) {
					// Whatever was hit is reset to full alpha first, through the SpriteRenderer on
					// the hit object itself, before the checks below pick the action.
					hit.collider.transform.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1); 
					if (hit.collider.transform == main.GetChild (0)) {
						loading.gameObject.SetActive (true);
						// The coroutine is started by name, so renaming loadVehicleSelection breaks
						// this call without any compile error. The scene loads 2 seconds after the
						// loading panel appears.
						StartCoroutine ("loadVehicleSelection");
					
						main.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}
					if (hit.collider.transform == main.GetChild (1)) {
						Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Games");
						main.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}    
					// Muting acts only when "audio" is 0 and unmuting only when it is 1, so
					// repeated taps leave the preference alone; unmuting shows child 2 again.
					if (hit.collider.transform == main.GetChild (2)) {
						if (PlayerPrefs.GetInt ("audio") == 0) {
							PlayerPrefs.SetInt ("audio", 1);
							AudioListener.pause = true;
							AudioListener.volume = 0;
							main.GetChild (2).gameObject.SetActive (false);
						}
						main.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}    
					if (hit.collider.transform == main.GetChild (3)) {
						if (PlayerPrefs.GetInt ("audio") == 1) {
							PlayerPrefs.SetInt ("audio", 0);
							AudioListener.pause = false;
							AudioListener.volume = 1;
							main.GetChild (2).gameObject.SetActive (true);
						}
						main.GetChild (3).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
					}    
					if (hit.collider.transform == quit.GetChild (0)) {
						quit.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
						Application.Quit ();
					}
					if (hit.collider.transform == quit.GetChild (1)) {
						quit.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
						quit.gameObject.SetActive (false);
					}
				}
			}	
		}
	}

	/// <summary>
	/// Waits one second, deactivates main, then stops any coroutine started on this component under
	/// the name waitt_RE.
	/// </summary>
	IEnumerator hideMain ()
	{
		yield return new WaitForSeconds (1f);
		main.gameObject.SetActive (false);	
		StopCoroutine ("waitt_RE");
	}

	IEnumerator loadVehicleSelection ()
	{
		yield return new WaitForSeconds (2f);
		Application.LoadLevel ("VehicleSelection");
	}

	/// <summary>
	/// Reloads the scene that is currently loaded, by its index, 2 seconds after the coroutine
	/// starts.
	/// </summary>
	IEnumerator reloadLevel ()
	{
		yield return new WaitForSeconds (2f);
		Application.LoadLevel (Application.loadedLevel);
	}

}
