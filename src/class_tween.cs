using System;
using UnityEngine;

/// <summary>
/// Scales its object in and out for class_button: Show() grows it back to the scale it had at
/// Start, Hide() shrinks it to zero, each over duration seconds.
/// </summary>
[Serializable]
public class class_tween : MonoBehaviour
{
    public float duration = 0.3f;
    public float life;
    private Vector3 startScale;
    private Vector3 fromScale;
    private Vector3 toScale;

    public virtual void Start()
    {
        startScale = transform.localScale;
    }

    public virtual void Show()
    {
        fromScale = transform.localScale;
        toScale = startScale;
        life = duration;
    }

    public virtual void Hide()
    {
        fromScale = transform.localScale;
        toScale = Vector3.zero;
        life = duration;
    }

    public virtual void Update()
    {
        // Life counts down to the target; a life set to 0 from outside ends the tween where it is.
        if (life > 0)
        {
            life -= Time.deltaTime;
            transform.localScale = Vector3.Lerp(fromScale, toScale, 1 - Mathf.Clamp(life / duration, 0, 1));
        }
    }
}
