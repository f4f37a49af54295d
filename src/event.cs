/*
 * Sets up event-screen objects from saved PlayerPrefs. An opponent records a turret level for the
 * chosen map and is removed in event 1. Labels with a TextMesh show the saved race, smash or chase
 * points, or the completion percentage. A total label refreshes the points every second.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class @event : MonoBehaviour
{
	
	public bool opponent;
	
	public bool point_race;
	
	public bool point_smash;
	
	public bool point_chase;
	
	public bool point_total;
	
	public bool completion;
	
	public @event()
	{
	}
	
	public virtual IEnumerator Start()
	{
		if (this.opponent)
		{
			// map1 gives 0, map2 and map3 give 1, map4 gives 2 and map5 gives 3; any other map
			// leaves oTurret unchanged.
			if (PlayerPrefs.GetString("map") == "map1")
			{
				PlayerPrefs.SetFloat("oTurret", 0f);
			}
			if (PlayerPrefs.GetString("map") == "map2")
			{
				PlayerPrefs.SetFloat("oTurret", 1f);
			}
			if (PlayerPrefs.GetString("map") == "map3")
			{
				PlayerPrefs.SetFloat("oTurret", 1f);
			}
			if (PlayerPrefs.GetString("map") == "map4")
			{
				PlayerPrefs.SetFloat("oTurret", 2f);
			}
			if (PlayerPrefs.GetString("map") == "map5")
			{
				PlayerPrefs.SetFloat("oTurret", 3f);
			}
		}
		// Labels are filled only after the first frame has ended, and the opponent check in event
		// 1 also waits for this.
		yield return new WaitForEndOfFrame();
		if (PlayerPrefs.GetFloat("event") == 1 && this.opponent)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (this.point_race)
		{
			((TextMesh)base.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("+", PlayerPrefs.GetFloat("point_race"));
		}
		if (this.point_smash)
		{
			((TextMesh)base.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("+", PlayerPrefs.GetFloat("point_smash"));
		}
		if (this.point_chase)
		{
			((TextMesh)base.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("+", PlayerPrefs.GetFloat("point_chase"));
		}
		if (this.completion)
		{
			((TextMesh)base.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(PlayerPrefs.GetFloat("complete"), "% completed");
		}
		// This loop never ends, so the total keeps tracking points while the object exists. The
		// flags are not exclusive, and a later label overwrites an earlier one on the same
		// TextMesh.
		if (this.point_total)
		{
			while (true)
			{
				((TextMesh)base.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("$", PlayerPrefs.GetFloat("points"));
				yield return new WaitForSeconds(1f);
			}
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
