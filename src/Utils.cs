/*
 * Scales positions from an 800x480 reference layout to the current screen, with x and y scaled
 * separately, and reports an Escape press this frame.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.UI;

public class Utils
{

    public Utils()
    {
    }


    public static float getX(float valX)
    {
        // The value goes to percent and back, so 400 becomes 50, then 0.5 of Screen.width: 960 on
        // a 1920-wide screen.
        float calVal = (valX / 800 * 100);
        return ((calVal / 100) * Screen.width);
    }

    public static float getY(float valY)
    {
        float calVal = (valY / 480 * 100);
        return ((calVal / 100) * Screen.height);
    }

    public bool isBackKeyPressed()
    {
        // 這個會回傳true當使用者按下返回鍵
        return Input.GetKeyDown(KeyCode.Escape);
    }

}
