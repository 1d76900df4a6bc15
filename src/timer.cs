using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour
{
    private int goalTime;
    private int guiTime;
    public int totalTime;
    private string textTime;
    private Text timetext;
    private int seconds = 90000;
    private int minutes = 90000;
    private bool timeUp;
    // Use this for initialization
    void Start()
    {
        timetext = GameObject.Find("time").GetComponent<Text>();
        // Deadline is absolute game time, so IncreaseTime just moves it.
        goalTime = (int)Time.time + totalTime;

    }

    // Update is called once per frame
    void Update()
    {

        guiTime = goalTime - (int)Time.time;
        // Whole seconds left, split for display: 95 gives 1 and 35.
        minutes = guiTime / 60;
        seconds = guiTime % 60;

        // Stays true for every frame in that whole second; timeUp lets the game over run once.
        if (minutes == 0 && seconds == 0 && !timeUp)
        {
            timeUp = true;
            PlayerPrefs.SetString("gameover", "lose");
            GameObject.Find("UIController").GetComponent<UITriger>().GameOver();
        }

        timetext.text = minutes.ToString() + ":" + seconds.ToString();
    }

    public void IncreaseTime()
    {
        goalTime += 30;
    }
}
