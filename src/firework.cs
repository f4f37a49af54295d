/*
 * Plays the attached sound once, after a random delay between 0.1 and 2.1 seconds, so separate
 * fireworks do not all sound together.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class firework : MonoBehaviour
{
	
	public firework()
	{
	}
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 2.1f));
		base.audio.Play();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
