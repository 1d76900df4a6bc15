using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// fadeIn true fades the screen's Image to clear, false fades it to black, a little each frame.
/// </summary>
public class ScreenFader : MonoBehaviour
{
	public bool fadeIn = true;
	public float fadeSpeed = 1.5f;
	private Image image;

	void Start ()
	{
		image = GetComponent<Image> ();
	}

	void Update ()
	{
		Color c = image.color;
		c.a = Mathf.Clamp01 (c.a + (fadeIn ? -fadeSpeed : fadeSpeed) * Time.deltaTime);
		image.color = c;
	}
}
