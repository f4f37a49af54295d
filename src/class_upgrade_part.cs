/*
 * Holds inspector data for a spawned upgrade model: a type string, a numeric id and a scale.
 */
using System;
using UnityEngine;

[Serializable]
public class class_upgrade_part : MonoBehaviour
{
	
	public string type;
	
	public float id;
	
	public UnityEngine.Vector3 scale;
	
	public class_upgrade_part()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Main()
	{
	}
}
