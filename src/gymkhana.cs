/*
 * Makes a scoring obstacle: when the player hits it, it adds its score to the saved total, then
 * fades out and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class gymkhana : MonoBehaviour
{
    public float score;
    bool hit;

    public virtual void Start()
    {
        // The saved score total is cleared as the scene starts, so it counts only this scene's
        // hits.
        PlayerPrefs.DeleteKey("score");
    }

    public virtual void Update()
    {
        if (hit)
        {
            Color col;
            col = renderer.material.GetColor("_TintColor");
            // Alpha drops by 0.01 per frame, so a fully opaque tint takes about 100 frames to
            // vanish.
            if (col.a > 0)
            {
                col.a = col.a - 0.01f;
            }
            else
            {
                UnityEngine.Object.Destroy(gameObject);
            }
            renderer.material.SetColor("_TintColor", col);
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Hits slower than 2 units per second, or by anything not tagged Player, are ignored.
        // Disabling the collider stops the same object from scoring twice.
        if (!(collision.relativeVelocity.magnitude <= 2) && collision.transform.gameObject.tag == "Player")
        {
            renderer.material.shader = Shader.Find("Particles/Alpha Blended");
            collider.enabled = false;
            hit = true;
            PlayerPrefs.SetFloat("score", PlayerPrefs.GetFloat("score") + score);
        }
    }
}
