/*
 * Resizes a progress bar every second to the share of max earned by completed events, keeping its
 * left edge where it started. check adds up stored event results: a race counts double a smash or
 * chase event, so all fifteen events together give 100.
 */
using System;
using System.Collections;
using UnityEngine;


[System.Serializable]
public class progress : MonoBehaviour
{

	public float max;

	private float point;
	private Vector3 position;
	private Vector3 scale;

	public progress()
	{
	}

	public virtual IEnumerator Start()
	{
		// The starting position and scale describe the full bar and are read once, before the loop
		// changes them.
		position = transform.position;
		scale = transform.localScale;

		while (true)
		{
			// With 50 points, max 100 and starting width 4, the width is 2 and posX is x - 2 + 1,
			// so the left edge stays at x - 2.
			var width = Mathf.Clamp(check(),0,max)/max*scale.x;
			var newScale = transform.localScale;
			newScale.x = width;
			transform.localScale = newScale;

			var posX = position.x - scale.x/2 + transform.localScale.x/2;
			var newPosition = transform.position;
			newPosition.x = posX;
			transform.position = newPosition;

			yield return new WaitForSeconds(1);
		}

	}

	public virtual void Update()
	{
	}

	public virtual float check()
	{
		// point is a field, so it is reset here; otherwise totals would pile up across the
		// once-per-second calls.
		point = 0;

		//event_smash
		if (PlayerPrefs.GetFloat("map1_event_smash") == 2) point = point + 5;
		if (PlayerPrefs.GetFloat("map2_event_smash") == 2) point = point + 5;
		if (PlayerPrefs.GetFloat("map3_event_smash") == 2) point = point + 5;
		if (PlayerPrefs.GetFloat("map4_event_smash") == 2) point = point + 5;
		if (PlayerPrefs.GetFloat("map5_event_smash") == 2) point = point + 5;

		//event_chase
		if (PlayerPrefs.GetFloat("map1_event_chase") == 2) point = point + 5;
		if (PlayerPrefs.GetFloat("map2_event_chase") == 2) point = point + 5;
		if (PlayerPrefs.GetFloat("map3_event_chase") == 2) point = point + 5;
		if (PlayerPrefs.GetFloat("map4_event_chase") == 2) point = point + 5;
		if (PlayerPrefs.GetFloat("map5_event_chase") == 2) point = point + 5;

		//event_race
		if (PlayerPrefs.GetFloat("map1_event_race") == 2) point = point + 10;
		if (PlayerPrefs.GetFloat("map2_event_race") == 2) point = point + 10;
		if (PlayerPrefs.GetFloat("map3_event_race") == 2) point = point + 10;
		if (PlayerPrefs.GetFloat("map4_event_race") == 2) point = point + 10;
		if (PlayerPrefs.GetFloat("map5_event_race") == 2) point = point + 10;

		return point;
	}

	public virtual void Main()
	{
	}
}
