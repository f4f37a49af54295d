/*
 * Animates a cash display that slides into place and counts up to newly awarded money. GiveMoney
 * saves the amount at once and queues it in prize. Update moves the object toward x 0 and y 2 by
 * 0.01 per frame. Once the object is close enough, counter moves one unit from prize to the shown
 * pocket every 0.05 s.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class money : MonoBehaviour
{
    float prize;
    float pocket;

    public virtual void Start()
    {
        pocket = PlayerPrefs.GetFloat("money");
        transform.parent.FindChild("text_cash").guiText.text = "$" + pocket;
        StartCoroutine(counter());
    }

    public virtual void GiveMoney(float val)
    {
        PlayerPrefs.SetFloat("money", PlayerPrefs.GetFloat("money") + val);
        prize += val;
    }

    public virtual void Update()
    {
        // x stops within 0.01 of zero, and y within 0.01 of 2.
        if (transform.position.x > 0)
        {
            Vector3 pos = transform.position;
            pos.x = transform.position.x - 0.01f;
            transform.position = pos;
        }
        if (transform.position.y < 2f)
        {
            Vector3 pos = transform.position;
            pos.y = transform.position.y + 0.01f;
            transform.position = pos;
        }
    }

    public virtual IEnumerator counter()
    {
        while (true)
        {
            // Counting runs at 20 units per second, so a prize of 50 takes 2.5 s; the saved money
            // is already correct while it runs.
            if ((prize > 0) && (transform.position.x <= 0.1f) && (transform.position.y >= 1))
            {
                prize -= 1;
                pocket += 1;
                transform.parent.FindChild("text_cash").guiText.text = "$" + pocket;
            }
            yield return new WaitForSeconds(0.05f);
        }
    }
}
