/*
 * Fires shells from this object at the other side's tagged object. Start picks the opponent once,
 * then every 0.2 seconds fires when the opponent is under 20 degrees off forward and under 100
 * units away, cloning the child "shell" with its bullet enabled.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class shoot : MonoBehaviour
{

    public string Player1;

    public string Player2;

    private GameObject opponent;

    public shoot()
    {
        this.Player1 = "Player";
        this.Player2 = "Opponent";
    }

    public virtual IEnumerator Start()
    {
        // Any root tag other than Player1 makes this side target the Player1-tagged object.
        if (transform.root.tag == Player1) {
            opponent = GameObject.FindWithTag(Player2);
        } else {
            opponent = GameObject.FindWithTag(Player1);
        }
        while (true) {
            // Unity's null check skips aiming while no opponent was found or after it is
            // destroyed; the search is not repeated.
            if (opponent) {
                var targetDir = opponent.transform.position - transform.position;
                var forward = transform.forward;
                var angle = Vector3.Angle(targetDir, forward);
                var dist = Vector3.Distance(opponent.transform.position, transform.position);
                // Both limits are strict, so an opponent exactly 20 degrees off or 100 units away
                // is not fired on.
                if (!(angle >= 20.0f) && !(dist >= 100)) {
                    var clone = (Transform) Instantiate(transform.FindChild("shell"), new Vector3(0, 0, 0), Quaternion.identity);
                    ((bullet)clone.gameObject.GetComponent(typeof(bullet))).enable = true;
                    clone.parent = transform;
                    clone.transform.localPosition = Vector3.zero;
                    clone.transform.localRotation = Quaternion.identity;
                    // Turns the shell 90 degrees about its local x axis, away from this object's
                    // orientation.
                    var tiltX = clone.transform.localEulerAngles.x + 90;
                    var angles = clone.transform.localEulerAngles;
                    angles.x = tiltX;
                    clone.transform.localEulerAngles = angles;
                } else {
                    // Stops the parent's sound whenever no shot is fired this tick.
                    transform.parent.audio.Stop();
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    public virtual void Main()
    {
    }
}
