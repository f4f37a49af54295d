/*
 * Spins the object about its own up axis at 50 degrees per second, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class gems : MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * 50);
    }
}
