/*
 * Keeps one persistent banner listener across scenes, and copies whether a banner has loaded into
 * the iad_loaded preference every 0.1 s.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class iad : MonoBehaviour
{
    Texture iadClose;
    /// <summary>
    /// Both flags are static, so every instance shares them and they outlive scene loads.
    /// </summary>
    public static bool created = false;
    public static bool created_iad = false;

    public virtual IEnumerator Start()
    {
        // Any later copy destroys its own object, so only the first listener persists.
        if (created)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        yield return new WaitForEndOfFrame();
        created = true;
        UnityEngine.Object.DontDestroyOnLoad(this);
        StartCoroutine(OnBannerCheck());
    }

    public virtual IEnumerator OnBannerCheck()
    {
        while (true)
        {
            PlayerPrefs.SetFloat("iad_loaded", created_iad ? 1 : 0);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public virtual void OnBannerClicked()
    {
        Debug.Log("Clicked!\n");
    }

    public virtual void OnBannerLoaded()
    {
        Debug.Log("Loaded!\n");
        // Once this is set, iad_loaded reads 1 within 0.1 s.
        created_iad = true;
    }
}
