/*
 * Holds a racer's checkpoint progress, lap timing and health, which race_checkpoint and respawn
 * read and write. When it hits an object tagged Opponent at a relative speed above 10, the
 * opponent loses 10 health and its crash sound plays. With event 2 stored, the waytogo clip also
 * plays, unless any of three clips is already playing.
 */
using System;
using UnityEngine;


[System.Serializable]
public class racer : MonoBehaviour
{

	public race_checkpoint next;
	public race_checkpoint previous;
	public float lap;
	public float pos;
	public float best_lap;
	public float best_lap_history;
	
	public float health;
	public GameObject gc;

	public racer()
	{
		health = 100;
	}

	public virtual void Start()
	{
		Application.targetFrameRate = 60;
		gc = GameObject.FindWithTag("MainCamera");
	}

	public virtual void OnCollisionEnter(Collision collision)
	{

		if (collision.gameObject.tag == "Opponent")
		{
			if (!(collision.relativeVelocity.magnitude <= 10))
			{
				(collision.gameObject.GetComponent(typeof(racer)) as racer).health = (collision.gameObject.GetComponent(typeof(racer)) as racer).health - 10;
				(collision.transform.FindChild("sound_crash")).audio.Play();

				if (PlayerPrefs.GetFloat("event") == 2)
				{
					if ((!(gc.transform.FindChild("sound/youwin")).audio.isPlaying) && (!(gc.transform.FindChild("sound/tryagain")).audio.isPlaying) 
						&& (!(gc.transform.FindChild("sound/waytogo")).audio.isPlaying))
					{
						(gc.transform.FindChild("sound/waytogo")).audio.Play();
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
