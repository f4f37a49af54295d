/*
 * Turns the object each frame to face away from target, keeping only the yaw.
 */
using UnityEngine;

[System.Serializable]
public class class_look : MonoBehaviour {
public Transform target;
public virtual void  Start (){
}
public virtual void  Update (){
this.transform.LookAt(target);
// Adding 180 to yaw reverses the look, then pitch and roll are zeroed so the object stays upright.
this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y + 180, this.transform.eulerAngles.z);
this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, 0);
}
public virtual void  Main (){
}
}
