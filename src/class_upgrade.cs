/*
 * Keeps child upgrade models in step with purchases saved in PlayerPrefs. One frame after start,
 * install walks the parallel resource, resourceId and resourceName arrays. For each entry whose
 * saved value equals its id, it spawns a prefab under this object through load. For each entry
 * that no longer matches, it destroys the child spawned earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class class_upgrade : MonoBehaviour
{
	
	public string[] resource;
	
	public float[] resourceId;
	
	public string[] resourceName;
	
	private class_upgrade_part part;
	
	public class_upgrade()
	{
	}
	
	public virtual IEnumerator Start()
	{
		// install runs only after the first frame has ended, not during Start itself.
		yield return new WaitForEndOfFrame();
		this.install();
	}
	
	public virtual void install()
	{
		int i = 0;
		while (i < this.resource.Length)
		{
			// Children are found by Unity's instance naming, prefab name plus "(Clone)"; for
			// resource "wheel" and id 2 the child searched for is "wheel2(Clone)". resourceId, and
			// resourceName when it is not empty, must be at least as long as resource.
			if (this.purchased(this.resource[i]) == this.resourceId[i])
			{
				if (!this.transform.FindChild(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.resource[i], this.resourceId[i]), "(Clone)")))
				{
					if (this.resourceName.Length != 0)
					{
						this.part = this.load(this.resourceName[i]);
					}
					else
					{
						this.part = this.load(RuntimeServices.op_Addition(this.resource[i], this.resourceId[i]));
					}
				}
			}
			else if (this.transform.FindChild(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.resource[i], this.resourceId[i]), "(Clone)")))
			{
				UnityEngine.Object.Destroy(this.transform.FindChild(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.resource[i], this.resourceId[i]), "(Clone)")).gameObject);
			}
			i++;
		}
	}
	
	public virtual float purchased(string type)
	{
		return PlayerPrefs.GetFloat(type);
	}
	
	public virtual class_upgrade_part load(object obj)
	{
		object obj2 = obj;
		if (!(obj is string))
		{
			obj2 = RuntimeServices.Coerce(obj2, typeof(string));
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load((string)obj2, typeof(GameObject)));
		gameObject.transform.parent = this.gameObject.transform;
		// The new object's scale is multiplied by the parent's x scale, so a parent at 0.5 halves
		// a prefab of scale 1. Its local rotation and position are then reset to the parent's
		// origin.
		gameObject.transform.localScale = gameObject.transform.localScale * gameObject.transform.parent.transform.localScale.x;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localPosition = Vector3.zero;
		return (class_upgrade_part)gameObject.GetComponent(typeof(class_upgrade_part));
	}
	
	public virtual void Main()
	{
	}
}
