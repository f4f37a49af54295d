/*
 * Checkpoints form a chain through next, and each one sets its next's previous to itself at start.
 * A racer touching a checkpoint records it as previous. Only if that checkpoint was the racer's
 * target does the racer move on, and the start checkpoint also counts laps and best lap time. With
 * the stored event at 0, each checkpoint carries a gem that grows while it is the player's target,
 * shrinks otherwise and makes a sound as it begins to shrink.
 */
using System;
using System.Collections;
using UnityEngine;


[System.Serializable]
public class race_checkpoint : MonoBehaviour
{

	public bool start;
	public race_checkpoint next;
	public race_checkpoint previous;
	private GameObject gem;
	private GameObject gc;
	private racer player;


	private float @event;

	public race_checkpoint()
	{
	}

	public virtual IEnumerator Start()
	{

		gc = GameObject.FindWithTag("MainCamera");
		player = GameObject.FindWithTag("Player").GetComponent(typeof(racer)) as racer;

		@event = PlayerPrefs.GetFloat("event");
		// next must be set in the scene; the previous links are filled in here rather than by
		// hand.
		next.previous = gameObject.GetComponent(typeof(race_checkpoint)) as race_checkpoint;

		if (@event == 0)
		{
			//load gem
			gem = Instantiate(Resources.Load("gem", typeof(GameObject)) as GameObject) as GameObject;
			gem.transform.parent = gameObject.transform;
			gem.transform.localPosition = Vector3.zero;
			var height = gem.transform.localPosition.y + 2;
			var gemPosition = gem.transform.localPosition;
			gemPosition.y = height;
			gem.transform.localPosition = gemPosition;
		}

		(gc.transform.FindChild("sound/pling")).audio.volume = 0;
		yield return new WaitForSeconds(1);
		(gc.transform.FindChild("sound/pling")).audio.volume = 1;
	}

	public virtual void Update()
	{
		if (@event == 0)
		{
			if (player.next != null)
			{

				// The gem grows 0.3 per frame until x reaches 7, so from 0 it stops near 7.2 after
				// 24 frames.
				if (player.next.gameObject == gameObject)
				{
					//enlargue
					if (!(((transform.FindChild("gem(Clone)")).transform.localScale.x >= 7)))
					{
						(transform.FindChild("gem(Clone)")).transform.localScale = (transform.FindChild("gem(Clone)")).transform.localScale + new Vector3(0.3f, 0.3f, 0.3f);
					}
				}
				else
				{
					//denlargue
					if (!(((transform.FindChild("gem(Clone)")).transform.localScale.x <= 0)))
					{
						(transform.FindChild("gem(Clone)")).transform.localScale = (transform.FindChild("gem(Clone)")).transform.localScale - new Vector3(0.3f, 0.3f, 0.3f);
					}

					// The pling sounds only while a shrinking gem is still above 6: from 7.2 that
					// is about three frames, and the isPlaying check stops it restarting.
					if (!(((transform.FindChild("gem(Clone)")).transform.localScale.x <= 6)))
					{
						if (!((gc.transform.FindChild("sound/pling")).audio.isPlaying))
						{
							(gc.transform.FindChild("sound/pling")).audio.Play();
						}
					}
				}
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = new Color(0, 1, 0, 0.5f);
		Gizmos.DrawSphere(transform.position, ((transform.GetComponent(typeof(SphereCollider)) as SphereCollider)).radius);
		Gizmos.color = new Color(1, 0, 0, 0.5f);
		Gizmos.DrawSphere(transform.position, 2);

		if (next != null)
		{
			Gizmos.color = new Color(0, 0, 1, 0.5f);
			Gizmos.DrawLine(transform.position, next.transform.position);
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// This runs every physics step while the racer is inside. Once next has moved on, the
		// target test fails, so the racer advances once per visit, but previous is still set on
		// each step.
		if ((((other.transform.GetComponent(typeof(racer)) as racer)) != null))
		{
			if ((((other.transform.GetComponent(typeof(racer)) as racer)).next != null))
			{
				(other.transform.GetComponent(typeof(racer)) as racer).previous = GetComponent(typeof(race_checkpoint)) as race_checkpoint;

				if (((other.transform.GetComponent(typeof(racer)) as racer)).next.transform == transform)
				{
					//laps
					if (start)
					{
						(other.transform.GetComponent(typeof(racer)) as racer).lap = (other.transform.GetComponent(typeof(racer)) as racer).lap + 1;
						(other.transform.GetComponent(typeof(racer)) as racer).pos = 0;

						// best_lap_history holds time_race at the last start crossing, so a lap's
						// time is time_race minus it. For example, history 60, best 55 and time
						// 110 give a 50 lap, which becomes the new best.
						if (((other.transform.GetComponent(typeof(racer)) as racer)).best_lap > 0)
						{
							if (!((gc.GetComponent(typeof(game)) as game).time_race >= ((other.transform.GetComponent(typeof(racer)) as racer)).best_lap + ((other.transform.GetComponent(typeof(racer)) as racer)).best_lap_history))
							{
								(other.transform.GetComponent(typeof(racer)) as racer).best_lap = (gc.GetComponent(typeof(game)) as game).time_race - (other.transform.GetComponent(typeof(racer)) as racer).best_lap_history;
							}
						}
						else
						{
							(other.transform.GetComponent(typeof(racer)) as racer).best_lap = (gc.GetComponent(typeof(game)) as game).time_race;
						}

						(other.transform.GetComponent(typeof(racer)) as racer).best_lap_history = (gc.GetComponent(typeof(game)) as game).time_race;
					}

					//next
					(other.transform.GetComponent(typeof(racer)) as racer).next = next;
					(other.transform.GetComponent(typeof(racer)) as racer).pos = (other.transform.GetComponent(typeof(racer)) as racer).pos + 1;
				}
			}
			else
			{
				(other.transform.GetComponent(typeof(racer)) as racer).next = next;
			}
		}
	}

	public virtual void Main()
	{
	}
}
