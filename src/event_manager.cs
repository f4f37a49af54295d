/*
 * Runs when the scene starts: it recomputes overall progress, then resets the point counter of the
 * selected event. CompletionChecking adds a weight for each of fifteen map and event entries
 * stored as 2 and saves the sum under "complete". When all fifteen are 2, it deletes them and
 * loads the gameover scene, so progress starts over.
 */
using System;
using UnityEngine;

[Serializable]
public class event_manager : MonoBehaviour
{
	
	public event_manager()
	{
	}
	
	public virtual void Start()
	{
		// Deletes the saved "iad" key every time this scene starts.
		PlayerPrefs.DeleteKey("iad");
		this.CompletionChecking();
		// Starts the attached clip at a random point in its length instead of at its beginning.
		base.audio.time = UnityEngine.Random.Range(0f, base.audio.clip.length);
		// Negative event values skip the reset. Values 0, 1 and 2 zero the race, smash and chase
		// points, and any other value changes nothing.
		if (!(PlayerPrefs.GetFloat("event") <= -1))
		{
			if (PlayerPrefs.GetFloat("event") == 0)
			{
				PlayerPrefs.SetFloat("point_race", 0f);
			}
			if (PlayerPrefs.GetFloat("event") == 1)
			{
				PlayerPrefs.SetFloat("point_smash", 0f);
			}
			if (PlayerPrefs.GetFloat("event") == 2)
			{
				PlayerPrefs.SetFloat("point_chase", 0f);
			}
		}
	}
	
	public virtual void CompletionChecking()
	{
		// Race events weigh 8 and smash and chase weigh 6, so a finished map gives 20 and five
		// maps give 100. For example, finishing only smash and race on map1 yields 14.
		float complete = 0;
		if (PlayerPrefs.GetFloat("map1_event_smash") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map1_event_race") == 2)
		{
			complete += 8f;
		}
		if (PlayerPrefs.GetFloat("map1_event_chase") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map2_event_smash") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map2_event_race") == 2)
		{
			complete += 8f;
		}
		if (PlayerPrefs.GetFloat("map2_event_chase") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map3_event_smash") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map3_event_race") == 2)
		{
			complete += 8f;
		}
		if (PlayerPrefs.GetFloat("map3_event_chase") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map4_event_smash") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map4_event_race") == 2)
		{
			complete += 8f;
		}
		if (PlayerPrefs.GetFloat("map4_event_chase") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map5_event_smash") == 2)
		{
			complete += 6f;
		}
		if (PlayerPrefs.GetFloat("map5_event_race") == 2)
		{
			complete += 8f;
		}
		if (PlayerPrefs.GetFloat("map5_event_chase") == 2)
		{
			complete += 6f;
		}
		// The sum is saved before the deletions below, so when every event is done "complete"
		// stays at 100 even though the event keys are removed.
		PlayerPrefs.SetFloat("complete", complete);
		if (PlayerPrefs.GetFloat("map1_event_smash") == 2 && PlayerPrefs.GetFloat("map1_event_race") == 2 && PlayerPrefs.GetFloat("map1_event_chase") == 2 && PlayerPrefs.GetFloat("map2_event_smash") == 2 && PlayerPrefs.GetFloat("map2_event_race") == 2 && PlayerPrefs.GetFloat("map2_event_chase") == 2 && PlayerPrefs.GetFloat("map3_event_smash") == 2 && PlayerPrefs.GetFloat("map3_event_race") == 2 && PlayerPrefs.GetFloat("map3_event_chase") == 2 && PlayerPrefs.GetFloat("map4_event_smash") == 2 && PlayerPrefs.GetFloat("map4_event_race") == 2 && PlayerPrefs.GetFloat("map4_event_chase") == 2 && PlayerPrefs.GetFloat("map5_event_smash") == 2 && PlayerPrefs.GetFloat("map5_event_race") == 2 && PlayerPrefs.GetFloat("map5_event_chase") == 2)
		{
			PlayerPrefs.DeleteKey("map1_event_smash");
			PlayerPrefs.DeleteKey("map1_event_race");
			PlayerPrefs.DeleteKey("map1_event_chase");
			PlayerPrefs.DeleteKey("map2_event_smash");
			PlayerPrefs.DeleteKey("map2_event_race");
			PlayerPrefs.DeleteKey("map2_event_chase");
			PlayerPrefs.DeleteKey("map3_event_smash");
			PlayerPrefs.DeleteKey("map3_event_race");
			PlayerPrefs.DeleteKey("map3_event_chase");
			PlayerPrefs.DeleteKey("map4_event_smash");
			PlayerPrefs.DeleteKey("map4_event_race");
			PlayerPrefs.DeleteKey("map4_event_chase");
			PlayerPrefs.DeleteKey("map5_event_smash");
			PlayerPrefs.DeleteKey("map5_event_race");
			PlayerPrefs.DeleteKey("map5_event_chase");
			Application.LoadLevel("gameover");
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
