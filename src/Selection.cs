/*
 * Shows this object's renderer only while the "parts" preference equals partId, rechecked every
 * frame so preference changes show at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Selection : MonoBehaviour
{
    public float partId;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (PlayerPrefs.GetFloat("parts") == partId)
            renderer.enabled = true;
        else
            renderer.enabled = false;
    }

    public virtual void Main()
    {
    }
}
