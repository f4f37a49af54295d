/*
 * Keeps a camera behind a target after other updates each frame, easing its yaw and height toward
 * the target's while holding a fixed horizontal distance and always facing it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public float heightDamping;
    public float rotationDamping;
    public SmoothFollow()
    {
        distance = 10.0f;
        height = 5.0f;
        heightDamping = 2.0f;
        rotationDamping = 3.0f;
    }

    public virtual void LateUpdate()
    {
        if (!target)
            return;
        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;
        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;
        // Blending by damping times deltaTime closes a fraction of the gap per frame; at 60 fps
        // with rotationDamping 3, about 5% of the remaining angle.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = target.position;
        // Only yaw is eased; the camera is set distance units behind the target along that
        // heading, then its height is replaced by the eased value.
        transform.position -= ((currentRotation * Vector3.forward) * distance);
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target);
    }

    public virtual void Main()
    {
    }
}
