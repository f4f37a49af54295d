/*
 * Draws a number on the GUI as a row of digit textures, using each character of the rounded number
 * as an index into numberTexture. Start loads the number from PlayerPrefs and destroys the object
 * unless the value stored under strictTag equals strictKey. OnGUI re-reads the number at most once
 * per waitforsecond of real time, picks an offset by screen aspect ratio, and lays the digits out
 * from the left, from the right or centred.
 */
using UnityEngine;
using System;

[Serializable]
public class class_score : MonoBehaviour
{
    public Texture[] numberTexture;
    public Vector2 offsetIphone;
    public Vector2 offsetIpad;
    public float number;
    public string numberFromTag;
    public float sizePercent = 64;
    public bool alignLeft;
    public bool alignCenter;
    public bool alignRight;
    public float depth;
    public bool dissappear;
    public float dissappearOnNo;
    public string strictTag;
    public float strictKey;
    public float waitforsecond = 1;
    private float numberSize;
    private string numberString;
    private float alignRightPosition;
    private float alignCenterScreen;
    private float alignCenterTexture;
    private float timeKeep;
    private bool isIphone;
    private Vector2 offset;
    public virtual void Start()
    {
        // Starting at 1 delays the first re-read in OnGUI until real time passes 1 +
        // waitforsecond; Start has already loaded the number once.
        timeKeep = 1;
        if (numberFromTag != String.Empty)
        {
            number = PlayerPrefs.GetFloat(numberFromTag);
        }
        if (PlayerPrefs.GetFloat(strictTag) != strictKey)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void OnGUI()
    {
        if (!(Time.realtimeSinceStartup <= timeKeep + waitforsecond))
        {
            timeKeep = Time.realtimeSinceStartup;
            if (numberFromTag != String.Empty)
            {
                number = PlayerPrefs.GetFloat(numberFromTag);
            }
        }
        // Drawing is skipped only while dissappear is set and the number equals dissappearOnNo.
        if (dissappearOnNo != number || !dissappear)
        {
            float ratio = Screen.width;
            ratio /= Screen.height;
            // Ratios above 1.4 (1136x640 gives 1.78) use offsetIphone; 1.4 or less (1024x768 gives
            // 1.33) use offsetIpad.
            if (!(ratio <= 1.4f))
            {
                isIphone = true;
            }
            else
            {
                isIphone = false;
            }
            if (isIphone)
            {
                offset = offsetIphone;
            }
            else
            {
                offset = offsetIpad;
            }
            number = Mathf.RoundToInt(number);
            numberString = "" + number;
            // Digits are numberSize tall and half as wide: a 600 px high screen with sizePercent
            // 10 gives 60x30 px digits.
            numberSize = Screen.height * sizePercent / 100;
            GUI.depth = (int)depth;
            // Each alignment flag draws on its own, so setting more than one draws the number more
            // than once.
            if (alignLeft)
            {
                for (int i = 0; i < numberString.Length; i++)
                {
                    GUI.DrawTexture(new Rect(Screen.width * offset.x / 100 + numberSize / 2 * i, Screen.height * offset.y / 100, numberSize / 2, numberSize), numberTexture[Int32.Parse(numberString[i].ToString())]);
                }
            }
            if (alignRight)
            {
                for (int i = numberString.Length - 1; i > -1; i--)
                {
                    // The last digit ends at Screen.width plus offset.x percent, so a negative
                    // offset.x pulls the number in from the right edge.
                    GUI.DrawTexture(new Rect(Screen.width + Screen.width * offset.x / 100 - numberSize / 2 * (numberString.Length - i), Screen.height * offset.y / 100, numberSize / 2, numberSize), numberTexture[Int32.Parse(numberString[i].ToString())]);
                }
            }
            if (alignCenter)
            {
                for (int i = 0; i < numberString.Length; i++)
                {
                    // Shifts left by half the total width: three 30 px digits span 90 px, so the
                    // first starts 45 px left of mid-screen, plus the offset.
                    GUI.DrawTexture(new Rect(Screen.width * offset.x / 100 + (float)Screen.width / 2 + numberSize / 2 * i - numberString.Length * numberSize / 2 / 2, Screen.height * offset.y / 100, numberSize / 2, numberSize), numberTexture[Int32.Parse(numberString[i].ToString())]);
                }
            }
        }
    }
}
