/*
 * Spins the object at speed degrees per second about its up axis, or about its left axis when left
 * is set; reverse flips the direction.
 */
using UnityEngine;

[System.Serializable]
public class class_circle : MonoBehaviour {
public float speed = 50;
public bool reverse;
public bool left;
public virtual void  FixedUpdate (){
if (!left) {
if (!reverse) {
this.transform.Rotate(Vector3.up * Time.deltaTime * speed);
}
else {
this.transform.Rotate(Vector3.down * Time.deltaTime * speed);
}
}
else {
if (!reverse) {
this.transform.Rotate(Vector3.left * Time.deltaTime * speed);
}
else {
this.transform.Rotate(Vector3.right * Time.deltaTime * speed);
}
}
}
public virtual void  Main (){
}
}
