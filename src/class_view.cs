/*
 * Every half second, sets the camera's orthographic size from the screen's height-to-width ratio,
 * using one of three configured sizes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class class_view : MonoBehaviour
{
	
	public float iPad;
	
	public float iPhone4;
	
	public float iPhone5;
	
	public class_view()
	{
	}
	
	public virtual IEnumerator Start()
	{
		while (true)
		{
			// Below 0.6 uses iPhone5, below 0.7 uses iPhone4, below 0.8 uses iPad, and 0.8 or more
			// leaves the size unchanged; a 1136×640 landscape screen gives about 0.56.
			float ratio = (float)Screen.height / Screen.width;
			if (!(ratio >= 0.6f))
			{
				base.camera.orthographicSize = this.iPhone5;
			}
			else if (!(ratio >= 0.7f))
			{
				base.camera.orthographicSize = this.iPhone4;
			}
			else if (!(ratio >= 0.8f))
			{
				base.camera.orthographicSize = this.iPad;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public virtual void Main()
	{
	}
}
