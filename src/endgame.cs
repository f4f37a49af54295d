/*
 * Shows the cash total saved in PlayerPrefs under "cash" on this object's TextMesh, once, at
 * start.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class endgame : MonoBehaviour
{
    public virtual void Start()
    {
        ((TextMesh)GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("received cash $", PlayerPrefs.GetFloat("cash"));
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
