/*
 * Seeds default options on first run, then reapplies the saved volume and ambient light every 0.2
 * s, so changes to those keys take effect within that time.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class option : MonoBehaviour
{
    float col;

    public virtual IEnumerator Start()
    {
        // A value of 0 marks an unset key, so each default is written only when the key is
        // missing.
        if (PlayerPrefs.GetFloat("volume") == 0)
        {
            PlayerPrefs.SetFloat("volume", 50);
        }
        if (PlayerPrefs.GetFloat("ambient") == 0)
        {
            PlayerPrefs.SetFloat("ambient", 50);
        }
        if (PlayerPrefs.GetFloat("option_hand") == 0)
        {
            PlayerPrefs.SetFloat("option_hand", 25);
        }
        if (PlayerPrefs.GetFloat("option_sfx") == 0)
        {
            PlayerPrefs.SetFloat("option_sfx", 1);
        }
        if (PlayerPrefs.GetFloat("option_tilt") == 0)
        {
            PlayerPrefs.SetFloat("option_tilt", 1);
        }
        while (true)
        {
            // The stored volume is offset by one, so a stored 1 gives silence while 0 still means
            // unset; 50 gives 0.49.
            AudioListener.volume = (PlayerPrefs.GetFloat("volume") - 1) / 100;
            // An ambient of 50 gives a grey of 1.0, which is full white light.
            col = PlayerPrefs.GetFloat("ambient") / 50;
            RenderSettings.ambientLight = new Color(col, col, col, 1);
            yield return new WaitForSeconds(0.2f);
        }
    }

    public virtual void Update()
    {
    }
}
