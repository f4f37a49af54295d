/*
 * Lets the player trade installed hud, turbo and turret levels for new ones and settle the
 * difference in points. Start copies any pending temp levels back to the real keys, then calls
 * sell. sell snapshots the current levels, prices them as the trade-in value and sets buying equal
 * to it, so the balance starts unchanged. Each buy call reprices the stored levels and shows
 * points + selling - buying; it keeps them as temp levels only if that balance is not negative.
 * Reset restores the snapshot and reprices, and checkout commits the difference and returns to the
 * menu.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class garage : MonoBehaviour
{
    public Transform gc;
    public GameObject textMoney;
    public GameObject proceed;
    public GameObject unlock;
    float sHud;
    float sTurbo;
    float sTurret;
    float saveHud;
    float saveTurbo;
    float saveTurret;
    float selling;
    float buying;

    /// <summary>
    /// Example: a trade-in of 1000 and new levels worth 10100, with 12000 points, leave 2900.
    /// </summary>
    public virtual void checkout()
    {
        PlayerPrefs.SetFloat("points", PlayerPrefs.GetFloat("points") + selling - buying);
        Application.LoadLevel("menu");
    }

    public virtual void sell()
    {
        sHud = PlayerPrefs.GetFloat("hud");
        sTurbo = PlayerPrefs.GetFloat("turbo");
        sTurret = PlayerPrefs.GetFloat("turret");
        PlayerPrefs.SetFloat("tempHud", sHud);
        PlayerPrefs.SetFloat("tempTurbo", sTurbo);
        PlayerPrefs.SetFloat("tempTurret", sTurret);
        saveHud = sHud;
        saveTurbo = sTurbo;
        saveTurret = sTurret;
        // selling stays fixed from here on; buy changes only buying.
        selling = price();
        buying = selling;
        textMoney.guiText.text = "$" + PlayerPrefs.GetFloat("points");
        proceed.transform.FindChild("checkout").gameObject.SetActive(true);
        proceed.transform.FindChild("reset").gameObject.SetActive(false);
    }

    public virtual void buy()
    {
        sHud = PlayerPrefs.GetFloat("hud");
        sTurbo = PlayerPrefs.GetFloat("turbo");
        sTurret = PlayerPrefs.GetFloat("turret");
        buying = price();
        textMoney.guiText.text = "$" + (PlayerPrefs.GetFloat("points") + selling - buying);
        // A negative balance turns the text red and offers reset instead of checkout; the temp
        // keys keep the last affordable levels.
        if (PlayerPrefs.GetFloat("points") + selling - buying < 0)
        {
            textMoney.guiText.color = new Color32(255, 0, 0, 255);
            proceed.transform.FindChild("checkout").gameObject.SetActive(false);
            proceed.transform.FindChild("reset").gameObject.SetActive(true);
        }
        else
        {
            textMoney.guiText.color = new Color32(255, 164, 0, 255);
            proceed.transform.FindChild("checkout").gameObject.SetActive(true);
            proceed.transform.FindChild("reset").gameObject.SetActive(false);
            PlayerPrefs.SetFloat("tempHud", sHud);
            PlayerPrefs.SetFloat("tempTurbo", sTurbo);
            PlayerPrefs.SetFloat("tempTurret", sTurret);
        }
    }

    public virtual void Reset()
    {
        PlayerPrefs.SetFloat("hud", saveHud);
        PlayerPrefs.SetFloat("turbo", saveTurbo);
        PlayerPrefs.SetFloat("turret", saveTurret);
        buy();
    }

    /// <summary>
    /// Each of the three levels adds 100, 1000 or 10000 for level 1, 2 or 3, and any other value
    /// adds nothing. Example: hud 2, turbo 1 and turret 0 cost 1100.
    /// </summary>
    public virtual float price()
    {
        float cost = 0;
        if (sHud == 1)
        {
            cost += 100;
        }
        if (sHud == 2)
        {
            cost += 1000;
        }
        if (sHud == 3)
        {
            cost += 10000;
        }
        if (sTurbo == 1)
        {
            cost += 100;
        }
        if (sTurbo == 2)
        {
            cost += 1000;
        }
        if (sTurbo == 3)
        {
            cost += 10000;
        }
        if (sTurret == 1)
        {
            cost += 100;
        }
        if (sTurret == 2)
        {
            cost += 1000;
        }
        if (sTurret == 3)
        {
            cost += 10000;
        }
        return cost;
    }

    public virtual IEnumerator Start()
    {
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
        sell();
        // The music starts one second into its clip.
        audio.time = 1;
        while (true)
        {
            // Together, the two checks show unlock only when style is 10 and points are below
            // 20000; this is rechecked every 0.1 s.
            if ((PlayerPrefs.GetFloat("style") == 10) && !(PlayerPrefs.GetFloat("points") < 20000))
            {
                unlock.SetActive(false);
            }
            else
            {
                unlock.SetActive(true);
            }
            if (PlayerPrefs.GetFloat("style") != 10)
            {
                unlock.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public virtual void Update()
    {
    }
}
