/*
 * Hides this object's GUI texture once if deviceTilt is set and the stored tilt option is 2. After
 * that it checks every second and, when iad is set, moves both class_texture offsets down by 8
 * while the iad and iad_loaded preferences are both nonzero, or puts them back at 0 otherwise.
 */
using System;
using UnityEngine;


[System.Serializable]
public class option_manager : MonoBehaviour
{

	public bool deviceTilt;
	public bool iad;
	[NonSerialized]
	public static bool loaded;

	public option_manager()
	{
	}

	public virtual System.Collections.IEnumerator Start()
	{
		if ((deviceTilt) && (PlayerPrefs.GetFloat("option_tilt") == 2) )
		{
			guiTexture.enabled = false;
		}

		yield return new WaitForEndOfFrame();

		while (true)
		{

			if (iad)
			{
				if ((PlayerPrefs.GetFloat("iad") != 0) && (PlayerPrefs.GetFloat("iad_loaded") != 0))
				{
					(gameObject.GetComponent(typeof(class_texture)) as class_texture).offsetIphone.y = -8;
					(gameObject.GetComponent(typeof(class_texture)) as class_texture).offsetIpad.y = -8;
				}
				else
				{
					(gameObject.GetComponent(typeof(class_texture)) as class_texture).offsetIphone.y = 0;
					(gameObject.GetComponent(typeof(class_texture)) as class_texture).offsetIpad.y = 0;
				}
			}

			yield return new WaitForSeconds(1);
		}
	}
	
	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
