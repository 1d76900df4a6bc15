using UnityEngine;
using UnityEngine.SceneManagement;

public class rotateCar : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 0.2 degrees per frame, so spin speed follows the frame rate.
        transform.Rotate(0,0.2f,0);
    }

}
