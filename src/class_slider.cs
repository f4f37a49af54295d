/*
 * Makes this object a draggable thumb along a bar object, treating the bar's position as its
 * centre and its localScale as its length on x or y. Start restores the thumb from a percentage in
 * PlayerPrefs, then, when saveTag is set, keeps running as a coroutine that saves the percentage
 * every 0.1 s while the thumb is held. Update derives positionPercent from the thumb each frame,
 * moves the thumb under the mouse once ButtonTouch reports a grab, saves on release, and can set
 * Time.timeScale from the thumb's place on the bar.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class class_slider : MonoBehaviour
{
    public bool horizontalSlider;
    public bool verticalSlider;
    public bool timeScale;
    public GameObject bar;
    public GameObject duplicateSliderThumb;
    public float positionPercent;
    public string saveTag;
    private bool hold;
    private GameObject cam;
    private Vector3 originalPosition;
    private Vector3 newPos;
    private Vector3 p1;
    private Vector3 p2;
    private Vector3 screenPosP1;
    private Vector3 screenPosP2;
    public virtual IEnumerator Start()
    {
        cam = GameObject.FindWithTag("MainCamera");
        // A stored 0 counts as nothing saved, so the inspector value stays; saves in this class
        // are clamped to at least 1, which keeps them from being read back as unsaved.
        if (PlayerPrefs.GetFloat(saveTag) != 0)
        {
            positionPercent = PlayerPrefs.GetFloat(saveTag);
        }
        if (horizontalSlider)
        {
            // Left end of the bar plus the percentage of its length: a bar at x = 0 with scale 4
            // starts at -2, so 25% puts the thumb at -1.
            float a = (bar.transform.position.x - (bar.transform.localScale.x / 2)) + ((bar.transform.localScale.x * positionPercent) / 100);
            Vector3 v = transform.position;
            v.x = a;
            transform.position = v;
        }
        if (verticalSlider)
        {
            float b = (bar.transform.position.y - (bar.transform.localScale.y / 2)) + ((bar.transform.localScale.y * positionPercent) / 100);
            Vector3 v = transform.position;
            v.y = b;
            transform.position = v;
        }
        if (!String.IsNullOrEmpty(saveTag))
        {
            // The loop never exits, so saving continues for as long as the coroutine runs.
            while (true)
            {
                if (hold)
                {
                    PlayerPrefs.SetFloat(saveTag, (Mathf.Clamp(positionPercent, 1, 100)));
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public virtual void Update()
    {
        if (horizontalSlider)
        {
            // Inverse of the placement in Start, rounded to a whole percent and recomputed every
            // frame from where the thumb actually is.
            positionPercent = Mathf.Round((transform.position.x - (bar.transform.position.x - (bar.transform.localScale.x / 2))) * 100 / (bar.transform.localScale.x));
        }
        if (verticalSlider)
        {
            positionPercent = Mathf.Round((transform.position.y - (bar.transform.position.y - (bar.transform.localScale.y / 2))) * 100 / (bar.transform.localScale.y));
        }
        if (Input.GetMouseButton(0))
        {
            // A grab starts only when the press lands on the thumb; after that the thumb follows
            // the pointer, even off the thumb, until the button is released.
            if (ButtonTouch(Input.mousePosition) && !hold)
            {
                hold = true;
            }
            if (hold)
            {
                newPos = cam.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                if (horizontalSlider)
                {
                    // The thumb moves only while the pointer is strictly between the bar's ends;
                    // beyond them it stays where it last was instead of snapping to the end.
                    if (!(newPos.x <= bar.transform.position.x - (bar.transform.localScale.x / 2)))
                    {
                        if (!(newPos.x >= bar.transform.position.x + (bar.transform.localScale.x / 2)))
                        {
                            float a = newPos.x;
                            Vector3 v = transform.position;
                            v.x = a;
                            transform.position = v;
                        }
                    }
                }
                if (verticalSlider)
                {
                    if (!(newPos.y <= bar.transform.position.y - (bar.transform.localScale.y / 2)))
                    {
                        if (!(newPos.y >= bar.transform.position.y + (bar.transform.localScale.y / 2)))
                        {
                            float a = newPos.y;
                            Vector3 v = transform.position;
                            v.y = a;
                            transform.position = v;
                        }
                    }
                }
                // The second thumb copies only the slider axis, keeping its own other coordinates.
                if (duplicateSliderThumb)
                {
                    if (horizontalSlider)
                    {
                        float a = transform.position.x;
                        Vector3 v = duplicateSliderThumb.transform.position;
                        v.x = a;
                        duplicateSliderThumb.transform.position = v;
                    }
                    if (verticalSlider)
                    {
                        float a = transform.position.y;
                        Vector3 v = duplicateSliderThumb.transform.position;
                        v.y = a;
                        duplicateSliderThumb.transform.position = v;
                    }
                }
            }
        }
        if (!Input.GetMouseButton(0) && hold)
        {
            hold = false;
            // The release saves too: at a tiny time scale the next save tick may come long after.
            if (!String.IsNullOrEmpty(saveTag))
            {
                PlayerPrefs.SetFloat(saveTag, (Mathf.Clamp(positionPercent, 1, 100)));
            }
        }
        if (timeScale)
        {
            if (horizontalSlider)
            {
                // Maps the thumb from the bar's left end to its right end onto a time scale of 0
                // to 2: at the centre the remaining length is half the bar, so 2 - 0.5 * 2 = 1.
                Time.timeScale = Mathf.Clamp(2 - (((((bar.transform.position.x + (bar.transform.localScale.x / 2)) - transform.position.x) / bar.transform.localScale.x) * 2)), 0, 2);
            }
            if (verticalSlider)
            {
                Time.timeScale = Mathf.Clamp(2 - (((((bar.transform.position.y + (bar.transform.localScale.y / 2)) - transform.position.y) / bar.transform.localScale.y) * 2)), 0, 2);
            }
        }
    }

    public virtual bool ButtonTouch(Vector3 pos)
    {
        // p1 and p2 are the thumb's lower-left and upper-right corners, using localScale as its
        // size; after projecting them the test is strict, so a press exactly on an edge is no
        // grab.
        p1.x = transform.position.x - (transform.localScale.x / 2);
        p1.y = transform.position.y - (transform.localScale.y / 2);
        p1.z = transform.position.z;
        p2.x = transform.position.x + (transform.localScale.x / 2);
        p2.y = transform.position.y + (transform.localScale.y / 2);
        p2.z = transform.position.z;
        screenPosP1 = cam.GetComponent<Camera>().WorldToScreenPoint(p1);
        screenPosP2 = cam.GetComponent<Camera>().WorldToScreenPoint(p2);
        return !(screenPosP1.x >= pos.x) && !(screenPosP2.x <= pos.x) && !(screenPosP1.y >= pos.y) && !(screenPosP2.y <= pos.y);
    }
}
