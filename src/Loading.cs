/*
 * Waits one second after the scene starts, then loads the level whose name is stored under the
 * "map" player preference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Loading : MonoBehaviour
{
    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevel(PlayerPrefs.GetString("map"));
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
