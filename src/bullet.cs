/*
 * Launches a projectile on start and applies damage on impact. When enabled it plays the
 * grandparent's audio, pushes itself along its local up axis and destroys itself after one second;
 * when disabled it is moved far below the scene and left there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class bullet : MonoBehaviour
{
    public bool enable;
    public bullet()
    {
        enable = true;
    }

    public virtual IEnumerator Start()
    {
        // Ignoring the root collider keeps the shot from hitting the object that carries it.
        if (transform.root.collider)
            Physics.IgnoreCollision(transform.root.collider, collider);
        if (enable)
        {
            if (!transform.parent.parent.audio.isPlaying)
                transform.parent.parent.audio.Play();
            rigidbody.AddRelativeForce(0, 10000, 0);
        }
        else
        {
            var hiddenHeight = -1000;
            var position = transform.position;
            position.y = hiddenHeight;
            transform.position = position;
        }

        yield return new WaitForSeconds(1);
        if (enable)
            Destroy(gameObject);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Contacts with other "shell(Clone)" objects are ignored from then on and deal no damage.
        if (collision.gameObject.name == "shell(Clone)")
        {
            Physics.IgnoreCollision(collision.collider, collider);
        }
        else
        {
            if (enable)
                (GetComponent(typeof(TrailRenderer)) as TrailRenderer).time = -1;
            // Damage needs an impact speed above 10; opponents lose 5 health, the player loses 5
            // plus the "hud" preference, so hud 2 costs 7.
            if (collision.gameObject.tag == "Opponent")
            {
                if (!(collision.relativeVelocity.magnitude <= 10))
                    (collision.gameObject.GetComponent(typeof(racer)) as racer).health = (collision.gameObject.GetComponent(typeof(racer)) as racer).health - 5;
            }

            float hud;
            if (collision.gameObject.tag == "Player")
            {
                if (!(collision.relativeVelocity.magnitude <= 10))
                {
                    hud = PlayerPrefs.GetFloat("hud");
                    (collision.gameObject.GetComponent(typeof(racer)) as racer).health = (collision.gameObject.GetComponent(typeof(racer)) as racer).health - (5 + hud);
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
