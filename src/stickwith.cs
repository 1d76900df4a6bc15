using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class stickwith : MonoBehaviour
{
    Transform stick;
    Transform stickmap;
    // Use this for initialization
    void Start()
    {
        stick =  GameObject.Find("MapDotPlayer").transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Holds the marker at height 500 above the player's ground position, after the player
        // moves.
        stick.position = new Vector3(transform.position.x, 500, transform.position.z);
        // Keeps the marker lying flat, turned 90 degrees from the player's heading.
        stick.eulerAngles = new Vector3(90, transform.eulerAngles.y - 90, 0);
    }

}
