/*
 * Turns a pointer toward a goal chosen by the "event" preference read at start: the object held in
 * the target racer's next field for event 0, the nearest Smash-tagged trigger to the player for
 * event 1, or the Opponent-tagged object for event 2. Each frame it also tints itself by its
 * distance to that goal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class arrow : MonoBehaviour
{
    public racer target;
    float @event;
    GameObject opponent;
    GameObject player;
    float distance;
    float range;
    public virtual void Start()
    {
        @event = PlayerPrefs.GetFloat("event");
        opponent = GameObject.FindWithTag("Opponent");
        player = GameObject.FindWithTag("Player");
    }

    public virtual void Update()
    {
        bool active;
        GameObject closest;
        float playerDistance;
        int i;
        GameObject[] gos;
        // The slerp eases the turn, and the two euler rewrites zero pitch and roll so the pointer
        // only yaws.
        if (@event == 0 && target.next)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.next.transform.position - transform.position), Time.deltaTime * 5);
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
            range = Vector3.Distance(target.next.transform.position, transform.position);
        }

        active = false;
        closest = null;
        if (@event == 1)
        {
            // The 10000-unit starting bound means only triggers closer than that to the player can
            // be picked.
            distance = 10000;
            gos = GameObject.FindGameObjectsWithTag("Smash");
            for (i = 0; i < gos.Length; i++)
            {
                // Only trigger colliders count; if none qualifies, active stays false and the
                // pointer destroys itself.
                if (gos[i].collider.isTrigger)
                {
                    playerDistance = Vector3.Distance(gos[i].transform.position, player.transform.position);
                    if (playerDistance < distance)
                    {
                        distance = playerDistance;
                        closest = gos[i];
                        active = true;
                    }
                }
            }

            if (!active)
                Destroy(gameObject);
            // Destroy takes effect after this frame, so the rest of this update still runs, and
            // closest can be null here.
            if (closest)
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(closest.transform.position - transform.position), Time.deltaTime * 5);
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
            if (closest)
                range = Vector3.Distance(closest.transform.position, transform.position);
        }

        if (@event == 2)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(opponent.transform.position - transform.position), Time.deltaTime * 5);
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
            range = Vector3.Distance(opponent.transform.position, transform.position);
        }

        // Range is clamped to 0..100 and mapped from green to red at half alpha; range 25 gives
        // red 0.25, green 0.75.
        renderer.material.color = new Color(Mathf.Clamp(range, 0, 100) / 100, 1 - Mathf.Clamp(range, 0, 100) / 100, 0, .5f);
    }

    public virtual void Main()
    {
    }
}
