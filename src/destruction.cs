/*
 * Makes a smashable object break loose when a player or opponent drives into its trigger. It also
 * plays a crash sound, and when the player hits it, it pays a cash reward and may play a cheer.
 */
using System;
using UnityEngine;

[Serializable]
public class destruction : MonoBehaviour
{
	
	public float cash;
	
	private GameObject display;
	
	private GameObject gc;
	
	public destruction()
	{
		this.cash = 5f;
	}
	
	public virtual void Start()
	{
		this.display = GameObject.FindWithTag("Display");
		this.gc = GameObject.FindWithTag("MainCamera");
		// Tags itself "Smash" at start, replacing whatever tag the scene gave it.
		base.gameObject.tag = "Smash";
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "Opponent")
		{
			// Turning the Back, Center and Front siblings from triggers into solid colliders with
			// gravity lets them fall and collide. The parent needs all three children, and the
			// other object needs a sound_crash child.
			base.transform.parent.FindChild("Back").collider.isTrigger = false;
			base.transform.parent.FindChild("Back").rigidbody.useGravity = true;
			base.transform.parent.FindChild("Center").collider.isTrigger = false;
			base.transform.parent.FindChild("Center").rigidbody.useGravity = true;
			base.transform.parent.FindChild("Front").collider.isTrigger = false;
			base.transform.parent.FindChild("Front").rigidbody.useGravity = true;
			other.transform.FindChild("sound_crash").audio.Play();
			if (other.tag == "Player")
			{
				// Sends cash, 5 by default, through GiveMoney to the object tagged Display.
				this.display.SendMessage("GiveMoney", this.cash);
			}
			// The cheer plays only when none of the three voice clips under the main camera is
			// already playing, so it does not overlap them.
			if (other.tag == "Player" && !this.gc.transform.FindChild("sound/youwin").audio.isPlaying && !this.gc.transform.FindChild("sound/tryagain").audio.isPlaying && !this.gc.transform.FindChild("sound/waytogo").audio.isPlaying)
			{
				this.gc.transform.FindChild("sound/waytogo").audio.Play();
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
