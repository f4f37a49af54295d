/*
 * Blasts nearby physics bodies away when a player or opponent enters this trigger, then removes
 * this object two seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class explode : MonoBehaviour
{
	
	public float radius;
	
	public float power;
	
	public explode()
	{
		this.radius = 5f;
		this.power = 10f;
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Opponent")
		{
			Collider[] colliders = Physics.OverlapSphere(base.transform.position, this.radius);
			foreach (Collider collider in colliders)
			{
				if (!collider)
				{
					continue;
				}
				// Bodies tagged Player are skipped. Every other body within radius is made
				// non-kinematic so the force applies, with an upward modifier of 3, and the sound
				// restarts for each body hit.
				if (collider.rigidbody && !(collider.gameObject.tag == "Player"))
				{
					collider.rigidbody.isKinematic = false;
					collider.rigidbody.AddExplosionForce(this.power, base.transform.position, this.radius, 3f);
					base.audio.Play();
				}
			}
			yield return new WaitForSeconds(2f);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	
	public virtual void Main()
	{
	}
}
