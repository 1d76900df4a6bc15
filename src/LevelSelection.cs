/*
 * Drives a level-select screen by casting a ray from the mouse into the scene each frame. Pressing
 * a level collider stores that level in PlayerPrefs. If the level is within the unlocked count, it
 * shows the loading object and loads scene "Level"+n after a delay; otherwise it opens the lock
 * dialog. The unlocked count comes from the "UnlockedLevel" pref, which Start sets to 1 if it is
 * missing. The levels row is held between two x limits and moved each frame by the "xaxis" pref.
 * The back button and Escape return to the vehicle-selection scene.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection : MonoBehaviour {

	public int levelNum=1;
	public GameObject leftButton;
	public GameObject rightButton;

	public GameObject page1;
	public GameObject page2;
	public GameObject[] Levels;
	public TextMesh RaceLeftText;
	public GameObject backButton;
	public GameObject nextButton;
	public GameObject loading;
	public TextMesh earning;
	public int pageNo;
	private RaycastHit hit;
	private Ray myRay;
	private int unlockLevelNum;
	public GameObject lockDialog;
	public GameObject lockDialogOkButton;

	public Transform navi_Bars;
	public Transform levels;

	int level_1_races_count = 5;
	int level_2_races_count = 8;
	int level_3_races_count = 12;
	int level_4_races_count = 15;
	int level_5_races_count = 20;


	void Start()
	{

		// Resets the per-frame scroll amount that Update applies to the levels row, so the row
		// starts still.
		PlayerPrefs.SetFloat ("xaxis", 0);
		// A missing key reads as 0, so on first launch 1 is stored and level 1 is playable.
		if(PlayerPrefs.GetInt("UnlockedLevel")==0)
		{
			PlayerPrefs.SetInt("UnlockedLevel",1);
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}
		else
		{
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}

		// Plays the child animation on each unlocked button, up to the buttons there are.
		for(int i=0;i<PlayerPrefs.GetInt("UnlockedLevel") && i<Levels.Length;i++)
		{
			Levels[i].transform.GetChild(0).GetComponent<Animation>().Play();
		}

		PlayerPrefs.SetInt ("racer", 0);


		pageNo = 1;
		levelNum = 1;

		unlockLevels (unlockLevelNum);

	}

	void Update()
	{
		// Holds the row's local x within [-62.2, 1.4] before moving it; for example, x = 2.0 snaps
		// back to 1.4.
		if(levels.transform.localPosition.x<=-62.2f)
		{
			levels.transform.localPosition = new Vector3(-62.2f,levels.transform.localPosition.y,levels.transform.localPosition.z);
		}
		if(levels.transform.localPosition.x>=1.4f)
		{
			levels.transform.localPosition = new Vector3(1.4f,levels.transform.localPosition.y,levels.transform.localPosition.z);
		}
		if(levels.transform.localPosition.x>=-62.2f)
		{
			if(levels.transform.localPosition.x<=1.4f)
			{
				// Moves by "xaxis" units every frame without time scaling; the next frame's limits
				// pull back any overshoot.
				levels.transform.Translate(PlayerPrefs.GetFloat("xaxis"),0, 0);	
			}
		}


		// Needs a camera tagged MainCamera; if the ray hits no collider, that frame's clicks and
		// page update are skipped.
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(myRay, out hit))
		{

			
			
			if(Input.GetMouseButtonDown(0))
			{

				// Presses and releases are routed to separate handlers; the back and OK buttons
				// are checked in both.
				buttonUpFunction(hit);
			}

			if(Input.GetMouseButtonUp(0))
			{
				buttonUpExtraFunction(hit);
			}
			
			setButtons();
		}
		
		// GetKey is true on every frame the key is held, so a new waitandback starts on each such
		// frame.
		if(Input.GetKey(KeyCode.Escape))
		{

			loading.SetActive(true);
			StartCoroutine("waitandback");
		}

	}



	IEnumerator waitandload()
	{
		yield return new WaitForSeconds(2f);

		// levelNum is read when the 2-second wait ends; for example, levelNum 3 loads "Level3".
		Application.LoadLevel("Level"+levelNum);
	}

	void buttonUpExtraFunction(RaycastHit mhit)
	{
		if(mhit.collider.gameObject== backButton.gameObject)
		{
			loading.SetActive(true);
			StartCoroutine("waitandback");
		}

		if(mhit.collider.gameObject == lockDialogOkButton.gameObject)
		{

			lockDialog.SetActive(false);
		}
	}
	void buttonUpFunction(RaycastHit mhit)
	{

		for(int i=0;i<Levels.Length;i++)
		{
			// Button i maps to level i+1; for example, Levels[2] selects level 3, which loads only
			// if unlockLevelNum is at least 3.
			if(mhit.collider.gameObject == Levels[i].gameObject)
			{
				// Writes 1 to "Level"; the SetInt below then replaces it with the chosen number.
				setLevelDefault();
				levelNum=i+1;
				Debug.Log("Level Number "+levelNum+" is Clicked ");
				PlayerPrefs.SetInt("Level",levelNum);
				if(unlockLevelNum>=levelNum)
				{	
					loading.SetActive(true);
					StartCoroutine("waitandload");

				}

				else
				{

					lockDialog.SetActive(true);
					lockDialog.transform.GetComponent<Animation>().Play();
				}
			}
		}
		
		if(mhit.collider.gameObject == leftButton.gameObject)
		{
			pageNo = 1;
			
		}
		
		if(mhit.collider.gameObject == rightButton.gameObject)
		{
			pageNo = 2;
			
		}

		if(mhit.collider.gameObject == lockDialogOkButton.gameObject)
		{
			// Assumes the races-left text has at least three children with SpriteRenderers.
			RaceLeftText.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
			RaceLeftText.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
			RaceLeftText.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
			lockDialog.gameObject.SetActive(false);
			RaceLeftText.text=string.Empty;
		}
		
		
		if(mhit.collider.gameObject == backButton.gameObject)
		{
			loading.gameObject.SetActive(true);
			StartCoroutine("waitandback");
			
		}

		if(mhit.collider.gameObject == nextButton.gameObject)
		{
			// Next uses the last selected levelNum, which is 1 until a level button is pressed,
			// and waits only 0.5 seconds.
			if(unlockLevelNum>=levelNum)
			{
				loading.SetActive(true);
				StartCoroutine("waitandplay");
			}
			else
			{
				lockDialog.SetActive(true);
				lockDialog.transform.GetComponent<Animation>().Play();
			}
		}
	}

	
	void unlockLevels(int num)
	{

	}
	
	void setLevelDefault()
	{
		
		PlayerPrefs.SetInt("Level",1);

		for(int i=0;i<Levels.Length;i++)
		{
			int num = i+1 ;
		}
	}
	
	
	IEnumerator waitandplay()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Level"+levelNum);
		
	}
	
	IEnumerator waitandback()
	{
		yield return new WaitForSeconds(2f);
		
		Application.LoadLevel("VehicleSelection");
		
	}
	
	public void setButtons()
	{
		// Only the values 1 and 2 change anything; any other pageNo leaves both pages as they are.
		if(pageNo==1)
		{
			page1.SetActive(true);
			page2.SetActive(false);
		}
		
		if(pageNo==2)
		{
			page1.SetActive(false);
			page2.SetActive(true);
		}
		
		
	}

}
