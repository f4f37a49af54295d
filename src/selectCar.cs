/*
 * Keeps this car's look in step with the "style" number saved in PlayerPrefs. Start applies it
 * once, then polls every 0.1 seconds and reapplies it only when the saved value changes. Style 10
 * shrinks this body to zero and activates the sibling Dino_Truck; other values restore full scale,
 * hide the truck and set a texture.
 */
using System;
using UnityEngine;

[Serializable]
public class selectCar : MonoBehaviour
{
    public Texture[] style;
    /// <summary>
    /// Last style applied; each poll compares it with PlayerPrefs to skip redundant updates.
    /// </summary>
    private float currentStyle;

    public virtual System.Collections.IEnumerator Start()
    {
        currentStyle = PlayerPrefs.GetFloat("style");
        if (currentStyle == 10) {
            gameObject.transform.localScale = Vector3.zero;
            gameObject.transform.parent.FindChild("Dino_Truck").gameObject.SetActive(true);
        } else {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            gameObject.transform.parent.FindChild("Dino_Truck").gameObject.SetActive(false);
            // The float is truncated to an index, so 2.7 selects style[2]; style needs an entry
            // for each saved value other than 10.
            gameObject.renderer.material.mainTexture = style[(int) currentStyle];
        }
        while (true) {
            if (currentStyle != PlayerPrefs.GetFloat("style")) {
                currentStyle = PlayerPrefs.GetFloat("style");
                if (currentStyle == 10) {
                    gameObject.transform.localScale = Vector3.zero;
                    gameObject.transform.parent.FindChild("Dino_Truck").gameObject.SetActive(true);
                } else {
                    gameObject.transform.localScale = new Vector3(1, 1, 1);
                    gameObject.transform.parent.FindChild("Dino_Truck").gameObject.SetActive(false);
                    gameObject.renderer.material.mainTexture = style[(int) currentStyle];
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
