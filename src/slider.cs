using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class slider : MonoBehaviour
{
    public Image circularSilder;
    public float time;
    // Use this for initialization
    void Start()
    {
        circularSilder.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Fills over `time` seconds; fillAmount is clamped to 1, and zero time divides by zero.
        circularSilder.fillAmount += Time.deltaTime / time;
    }

}
