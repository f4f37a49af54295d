/*
 * Prepares saved state when the menu opens, then fades its music in. On a first run, style is set
 * to 9. Pending temp upgrade levels become the real ones, the iad flag is cleared, and event is
 * set to -1, which matches none of the event values 0, 1 or 2.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class menu : MonoBehaviour
{
    public virtual IEnumerator Start()
    {
        Application.targetFrameRate = 60;
        if (PlayerPrefs.GetFloat("first_time") == 0)
        {
            PlayerPrefs.SetFloat("style", 9);
            PlayerPrefs.SetFloat("first_time", 1);
        }
        PlayerPrefs.DeleteKey("iad");
        if (PlayerPrefs.GetFloat("tempHud") != 0)
        {
            PlayerPrefs.SetFloat("hud", PlayerPrefs.GetFloat("tempHud"));
        }
        if (PlayerPrefs.GetFloat("tempTurbo") != 0)
        {
            PlayerPrefs.SetFloat("turbo", PlayerPrefs.GetFloat("tempTurbo"));
        }
        if (PlayerPrefs.GetFloat("tempTurret") != 0)
        {
            PlayerPrefs.SetFloat("turret", PlayerPrefs.GetFloat("tempTurret"));
        }
        PlayerPrefs.SetFloat("event", -1);
        audio.volume = 0;
        // Volume rises by 0.1 every 0.1 s, reaching full in about one second.
        while (audio.volume < 1)
        {
            audio.volume = audio.volume + 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    public virtual void Update()
    {
    }
}
