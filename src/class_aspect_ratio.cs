/*
 * Repositions this object, and resizes its orthographic camera if it has one, to suit the screen's
 * width-to-height ratio, adding one of three offsets to the values captured at start and
 * rechecking twice a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class class_aspect_ratio : MonoBehaviour
{
    public Vector3 cameraSize;
    public Vector3 positionIphone5;
    public Vector3 positionIphone4;
    public Vector3 positionIpad;
    Vector3 originalPosition;
    float originalSize;
    public virtual IEnumerator Start()
    {
        originalPosition = transform.localPosition;
        if (camera)
            originalSize = camera.orthographicSize;
        while (true)
        {
            // Above 1.6 uses positionIphone5 and cameraSize.x, above 1.45 positionIphone4 and .y,
            // otherwise positionIpad and .z; 1136x640 gives 1.775, the first case.
            float screenSize = Screen.width;
            screenSize /= Screen.height;
            if (screenSize > 1.6f)
            {
                // Offsets add to the start values, so repeated passes don't accumulate.
                transform.localPosition = originalPosition + positionIphone5;
                if (camera)
                    camera.orthographicSize = originalSize + cameraSize.x;
            }
            else if (screenSize > 1.45f)
            {
                transform.localPosition = originalPosition + positionIphone4;
                if (camera)
                    camera.orthographicSize = originalSize + cameraSize.y;
            }
            else
            {
                transform.localPosition = originalPosition + positionIpad;
                if (camera)
                    camera.orthographicSize = originalSize + cameraSize.z;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    public virtual void Main()
    {
    }
}
