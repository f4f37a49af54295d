/*
 * Counts the whole seconds in which the racer is slower than 10 or below a height of -100 while
 * the go field on gc's game component is set; any other second resets the count. When the count
 * reaches three, Update puts the racer at its previous checkpoint, turns it toward that
 * checkpoint's next, and then blinks the body.
 */
using System;
using System.Collections;
using UnityEngine;


[System.Serializable]
public class respawn : MonoBehaviour
{

	public Transform body;
	private int counter;
	private GameObject gc;

	public respawn()
	{

	}

	public virtual void Start()
	{
		gc = GameObject.FindWithTag("MainCamera");
		StartCoroutine_Auto(check());
	}

	public virtual IEnumerator check()
	{
		while (true)
		{
			if (((rigidbody.velocity.magnitude < 10) || (!(transform.position.y >= -100))) && ((gc.GetComponent(typeof(game)) as game).go))
			{
				counter++;
			}
			else
			{
				counter = 0;
			}

			yield return new WaitForSeconds(1);
		}
	}

	public virtual void Update()
	{
		if ((counter >= 3))
		{
			if (((GetComponent(typeof(racer)) as racer)).previous != null)
			{
				transform.position = (((GetComponent(typeof(racer)) as racer)).previous).transform.position;
			}

			if (((GetComponent(typeof(racer)) as racer)).previous != null)
			{
				transform.LookAt((((GetComponent(typeof(racer)) as racer)).previous.next).transform.position);
			}

			counter = 0;
			StartCoroutine_Auto(appear());
		}
	}

	public virtual IEnumerator appear()
	{
		// Twenty toggles, 0.1 s apart, blink the body for two seconds and leave the renderer as it
		// started.
		for (int i = 0; i < 20; i++)
		{
			if (body.renderer.enabled)
			{
				body.renderer.enabled = false;
			}
			else
			{
				body.renderer.enabled = true;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void Main()
	{
	}
}
