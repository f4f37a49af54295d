/*
 * Runs one event, from the countdown to the scene change: a three-lap race, a timed smash or a
 * timed chase, chosen by the saved "event" value. Start applies the options, sets both trucks'
 * power and body textures, and for a chase moves the opponent ahead on its waypoints. It then runs
 * the ready/go countdown, which sets go. Update measures time_race from the go moment and calls
 * end once a win or loss holds; end records the result in PlayerPrefs and starts finish, which
 * waits three seconds and loads the next scene. The three reSpawn methods move a truck back along
 * its waypoint chain.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class game : MonoBehaviour
{
    public GameObject font;
    public racer player;
    public racer opponent;
    public float position;
    public Transform gui;
    public bool go;
    public float time_race;
    public Texture[] style;
    float time_deduct;
    bool completed;
    float event_;
    float event_smash_time;
    float event_chase_time;
    bool event_close;

    public virtual IEnumerator Start()
    {
        // menu.cs deletes this key when the menu starts, so it reads 1 only after an event scene
        // has started.
        PlayerPrefs.SetFloat("iad", 1);
        optionResponse();
        
        // Player power grows by 5 per turbo level over a 250 base, against the opponent's fixed
        // 200; for example, turbo 3 gives 250 + 15 = 265.
        float turbo = PlayerPrefs.GetFloat("turbo");
        ((class_car_AI)opponent.gameObject.GetComponent(typeof(class_car_AI))).power = 200;
        ((class_car)player.gameObject.GetComponent(typeof(class_car))).power = (int)(250 + turbo * 5);
        // Cash for this event starts at zero; end sets it only for a won smash or chase.
        PlayerPrefs.SetFloat("cash", 0);
        // Style 10 needs at least 20000 points; a player below that is dropped back to style 9.
        if (!(PlayerPrefs.GetFloat("points") >= 20000) && (PlayerPrefs.GetFloat("style") == 10))
        {
            PlayerPrefs.SetFloat("style", 9);
        }
        // Styles 0 to 9 index the style textures; style 10 hides the body mesh instead of
        // texturing it.
        if (!(PlayerPrefs.GetFloat("style") >= 10))
        {
            player.transform.FindChild("monster_truck_body").renderer.material.mainTexture = style[(int)PlayerPrefs.GetFloat("style")];
            player.transform.FindChild("monster_truck_body").renderer.enabled = true;
        }
        else
        {
            player.transform.FindChild("monster_truck_body").renderer.enabled = false;
        }
        // Integer Range(0, 9) returns 0 to 8, so the opponent never gets texture 9. The loop
        // rerolls only when the pick equals the player's style, so for styles 9 and 10 it never
        // runs.
        int random = UnityEngine.Random.Range(0, 9);
        while (random == PlayerPrefs.GetFloat("style"))
        {
            random = UnityEngine.Random.Range(0, 9);
        }
        opponent.transform.FindChild("monster_truck_bodyAI").renderer.material.mainTexture = style[random];
        PlayerPrefs.DeleteKey("player_best_lap");
        event_ = PlayerPrefs.GetFloat("event");
        event_smash_time = PlayerPrefs.GetFloat("event_smash_time");
        event_chase_time = PlayerPrefs.GetFloat("event_chase_time");
        if (event_ == 2)
        {
            // Waits one frame at a time until opponent.next is set. It then puts the opponent two
            // waypoints ahead, facing the third, to give it a lead; this needs next.next.next
            // whenever next.next exists.
            while (!opponent.next)
            {
                yield return new WaitForEndOfFrame();
            }
            if (opponent.next.next)
            {
                opponent.transform.position = opponent.next.next.transform.position;
                opponent.transform.LookAt(opponent.next.next.next.transform.position);
            }
        }
        transform.FindChild("sound/readygo").audio.Play();
        transform.FindChild("ready").renderer.enabled = true;
        transform.FindChild("go").renderer.enabled = false;
        // The ready sign shows for 2.6 s. After that, go is set and time_deduct is recorded so
        // time_race counts from zero at this moment, and the go sign is hidden a second later.
        yield return new WaitForSeconds(2.6f);
        transform.FindChild("ready").renderer.enabled = false;
        transform.FindChild("go").renderer.enabled = true;
        go = true;
        time_deduct = Time.time;
        yield return new WaitForSeconds(1);
        transform.FindChild("ready").renderer.enabled = false;
        transform.FindChild("go").renderer.enabled = false;
    }

    /// <summary>
    /// Keeps the race clock and ends the event once: a race at 3 laps, a smash when nothing is left
    /// to smash or on time, a chase when the opponent is wrecked or on time.
    /// </summary>
    public virtual void Update()
    {
        // completed is set by end, so no event can end a second time.
        if (!go || completed)
        {
            return;
        }
        time_race = Time.time - time_deduct;
        if (event_ == 0)
        {
            // The player's lap is tested first, so both trucks reaching 3 in the same frame counts
            // as a win.
            if (player.lap >= 3)
            {
                end(true);
            }
            else if (opponent.lap >= 3)
            {
                end(false);
            }
        }
        if (event_ == 1)
        {
            // What is left to smash is what arrow.cs points at: a Smash object still a trigger.
            bool left = false;
            foreach (GameObject smash in GameObject.FindGameObjectsWithTag("Smash"))
            {
                if (smash.collider && smash.collider.isTrigger)
                {
                    left = true;
                }
            }
            // With no Smash trigger left, the smash is won even if the time limit is reached in
            // the same frame.
            if (!left)
            {
                end(true);
            }
            else if (time_race >= event_smash_time)
            {
                end(false);
            }
        }
        if (event_ == 2)
        {
            // A wrecked opponent is checked before the time limit, so both in one frame count as a
            // win.
            if (opponent.health <= 0)
            {
                end(true);
            }
            else if (time_race >= event_chase_time)
            {
                end(false);
            }
        }
    }

    public virtual void end(bool win)
    {
        completed = true;
        gui.name = "finish";
        if (win)
        {
            transform.FindChild("sound/youwin").audio.Play();
        }
        else
        {
            transform.FindChild("sound/tryagain").audio.Play();
        }
        // A lost race sets gameover; a lost smash or chase writes nothing here.
        if (event_ == 0 && !win)
        {
            PlayerPrefs.SetInt("gameover", 1);
        }
        // A won smash or chase is paid as a won tournament is paid in result.cs.
        if (event_ != 0 && win)
        {
            // Any event other than 1 is paid as a chase. Example: with point_smash 500 and points
            // 1200, cash becomes 500, points become 1700, and this map's smash key is set to 2.
            string kind = event_ == 1 ? "smash" : "chase";
            PlayerPrefs.SetFloat("cash", PlayerPrefs.GetFloat("point_" + kind));
            PlayerPrefs.SetFloat("points", PlayerPrefs.GetFloat("points") + PlayerPrefs.GetFloat("point_" + kind));
            PlayerPrefs.SetFloat(PlayerPrefs.GetString("map") + "_event_" + kind, 2);
        }
        StartCoroutine(finish());
    }

    /// <summary>
    /// Puts the player on its previous waypoint, turned toward that waypoint's next one; both steps
    /// need player.previous.
    /// </summary>
    public virtual void reSpawn()
    {
        if (player.previous)
        {
            player.transform.position = player.previous.transform.position;
        }
        if (player.previous)
        {
            player.transform.LookAt(player.previous.next.transform.position);
        }
    }

    /// <summary>
    /// Moves the player two waypoints behind its current next and faces it toward the one between.
    /// That waypoint becomes next, so the target matches the new heading. Needs
    /// next.previous.previous to exist.
    /// </summary>
    public virtual void reSpawnPlayer()
    {
        if (player.next)
        {
            player.transform.position = player.next.previous.previous.transform.position;
            player.transform.LookAt(player.next.previous.transform.position);
            player.next = player.next.previous;
        }
    }

    /// <summary>
    /// The same step back as reSpawnPlayer, for the opponent.
    /// </summary>
    public virtual void reSpawnOpponent()
    {
        if (opponent.next)
        {
            opponent.transform.position = opponent.next.previous.previous.transform.position;
            opponent.transform.LookAt(opponent.next.previous.transform.position);
            opponent.next = opponent.next.previous;
        }
    }

    /// <summary>
    /// Applies the saved options as option.cs does; a stored 0 means never set and leaves that
    /// setting as it is.
    /// </summary>
    public virtual void optionResponse()
    {
        // Example: a stored volume of 51 gives a listener volume of 0.5; an ambient of 50 gives a
        // grey of 1.0, which is full white.
        if (PlayerPrefs.GetFloat("volume") != 0)
        {
            AudioListener.volume = (PlayerPrefs.GetFloat("volume") - 1) / 100;
        }
        if (PlayerPrefs.GetFloat("ambient") != 0)
        {
            float col = PlayerPrefs.GetFloat("ambient") / 50;
            RenderSettings.ambientLight = new Color(col, col, col, 1);
        }
    }

    /// <summary>
    /// Stops the waytogo sound and sets event_close. After three seconds, a race goes to the result
    /// scene and a smash or chase goes to the ads scene.
    /// </summary>
    public virtual IEnumerator finish()
    {
        transform.FindChild("sound/waytogo").audio.Stop();
        event_close = true;
        yield return new WaitForSeconds(3);
        if (event_ == 0)
        {
            Application.LoadLevel("result");
        }
        else
        {
            Application.LoadLevel("ads");
        }
    }
}
