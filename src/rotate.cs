/*
 * Spins this object about its local back axis at 200 degrees per second, scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class rotate : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * 200);
    }

    public virtual void Main()
    {
    }
}
