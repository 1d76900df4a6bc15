using UnityEngine;
using UnityEngine.SceneManagement;

public class arrow : MonoBehaviour
{
    public Transform goal;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate so the arrow aims after the goal has moved this frame.
        transform.LookAt(goal);
    }

}
