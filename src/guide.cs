/*
 * Shows the briefing for the event chosen by the saved "event" value, and moves on when OnGuide is
 * called. From here, a race goes to the result scene and a smash or chase goes to the Loading
 * scene. The smash and chase texts quote their saved time limits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class guide : MonoBehaviour
{
    public Text textTitle;
    public Text textDescription;
    float event_;
    float event_smash_time;
    float event_chase_time;

    public virtual void Start()
    {
        // The music starts at a random point in its clip.
        audio.time = UnityEngine.Random.Range(0, audio.clip.length);
        event_ = PlayerPrefs.GetFloat("event");
        event_smash_time = PlayerPrefs.GetFloat("event_smash_time");
        event_chase_time = PlayerPrefs.GetFloat("event_chase_time");
        // An event value other than 0, 1 or 2 leaves both texts as they were set in the scene.
        if (event_ == 0)
        {
            textTitle.text = "race guide";
            textDescription.text = "this event has three stages : quarter, semi and final. complete the race in 3 laps. stay between the white lines or look for gem as the checkpoint.";
        }
        if (event_ == 1)
        {
            textTitle.text = "smash guide";
            textDescription.text = "smash all cars in less than " + event_smash_time + " seconds. use the arrow to guide you to the nearest car.";
        }
        if (event_ == 2)
        {
            textTitle.text = "chase guide";
            textDescription.text = "chase the opponent's car and shoot or smash to give damage within " + event_chase_time + " seconds.";
        }
    }

    public virtual void Update()
    {

    }

    public virtual void OnGuide()
    {
        if (event_ == 0)
        {
            Application.LoadLevel("result");
        }
        else
        {
            Application.LoadLevel("Loading");
        }
    }
}
