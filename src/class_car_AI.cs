/*
 * Steers and throttles a computer-driven car toward the next point held by its racer component, or
 * in event 2 sometimes toward the player. Start reads race settings once and then flips a chase
 * flag at random every two seconds. Update sets torque and steering, animates the tyres and limits
 * speed by an rpm cap that drops after sharp turns and recovers one unit per frame.
 */
using UnityEngine;

[System.Serializable]
public class class_car_AI : MonoBehaviour {
public WheelCollider wheelfr;
public WheelCollider wheelfl;
public WheelCollider wheelrr;
public WheelCollider wheelrl;
public Transform tyrefr;
public Transform tyrefl;
public Transform tyrerr;
public Transform tyrerl;
public int speed = 20;
public int braking = 20;
public int turning = 20;
public int power = 150;
public Vector3 centerOfMass;
public Transform waypoint;
public float breaking;
private float tyrefrRotation;
private float tyreflRotation;
private float tyrerrRotation;
private float tyrerlRotation;
private GameObject gc;
private GameObject player;
/// <summary>
/// Event setting from PlayerPrefs; value 2 switches on the chase behaviour and wider steering.
/// </summary>
private float @event;
private bool chase;
public virtual System.Collections.IEnumerator  Start (){
this.@event = PlayerPrefs.GetFloat("event");
((BoxCollider)this.GetComponent(typeof(BoxCollider))).center = new Vector3(0, 0.3f, 0);
((BoxCollider)this.GetComponent(typeof(BoxCollider))).size = new Vector3(1, 0.7f, 0.9f);
this.rigidbody.centerOfMass = centerOfMass;
gc = GameObject.FindWithTag("MainCamera");
player = GameObject.FindWithTag("Player");
// Later races raise the rpm cap by 2.5 per race, truncated to an int, e.g. race 3 turns 150 into
// 157.
power = (int)(power + PlayerPrefs.GetInt("race") * 2.5f);
while (true) {
// A fair coin each two seconds decides whether, in event 2, the car heads for the player or its
// next point.
if (Random.value > 0.5f) {
chase = true;
}
else {
chase = false;
}
yield return new WaitForSeconds(2);
}
}
public virtual void  Update (){
if (Time.timeScale == 0) {
audio.volume = 0;
}
else {
audio.volume = 1;
}
Vector3 hitVec = new Vector3();
Vector3 forVec = new Vector3();
float angle;
if (((racer)this.transform.GetComponent(typeof(racer))).next) {
hitVec = ((racer)this.transform.GetComponent(typeof(racer))).next.transform.position - this.transform.position;
forVec = this.transform.forward;
// The largest recent angle to the next point is kept in breaking and lowers the rpm cap, e.g. a 40
// degree bend with power 150 caps at 110 rpm.
angle = Vector3.Angle(hitVec, forVec);
if (angle > breaking) {
breaking = angle;
}
}
// Decay of one per frame lets the cap climb back after the turn.
if (breaking > 0) {
breaking -= 1;
}
if (((game)gc.GetComponent(typeof(game))).go) {
wheelrr.motorTorque = speed;
wheelrl.motorTorque = speed;
}
Vector3 relative = new Vector3();
if (this.@event != 2) {
if (((racer)this.transform.GetComponent(typeof(racer))).next) {
// The target is flattened to the car's own height, so only horizontal offset affects steering.
relative = this.transform.InverseTransformPoint(new Vector3(((racer)this.transform.GetComponent(typeof(racer))).next.transform.position.x, this.transform.position.y, ((racer)this.transform.GetComponent(typeof(racer))).next.transform.position.z));
}
}
else {
turning = 60;
if (chase) {
// Chasing still needs a next point to exist, even though it aims at the player.
if (((racer)this.transform.GetComponent(typeof(racer))).next) {
relative = this.transform.InverseTransformPoint(new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z));
}
}
else {
if (((racer)this.transform.GetComponent(typeof(racer))).next) {
relative = this.transform.InverseTransformPoint(new Vector3(((racer)this.transform.GetComponent(typeof(racer))).next.transform.position.x, this.transform.position.y, ((racer)this.transform.GetComponent(typeof(racer))).next.transform.position.z));
}
}
}
float distance = relative.magnitude;
// With no target, relative stays zero; the 0.01 floor avoids dividing by zero and gives zero
// steering.
if (distance == 0) {
distance = 0.01f;
}
// relative.x / distance is the sine of the heading error, between -1 and 1: a target 5 right and 5
// ahead gives 0.707, about 14 degrees at turning 20.
float steerPower = relative.x / distance;
wheelfr.steerAngle = steerPower * turning;
wheelfl.steerAngle = steerPower * turning;
wheelrr.steerAngle = steerPower / 2 * -turning;
wheelrl.steerAngle = steerPower / 2 * -turning;
wheelrr.brakeTorque = 0;
wheelrl.brakeTorque = 0;
// Pitch starts at 1 and rises with wheel speed, e.g. 250 rpm gives 1.5.
audio.pitch = wheelfr.rpm / 500 + 1;
tyrefrRotation += Time.deltaTime * wheelfr.rpm * 360 / 60;
tyrefr.localRotation = Quaternion.Euler(tyrefrRotation * 0.6f, wheelfr.steerAngle, 0);
tyreflRotation += Time.deltaTime * wheelfl.rpm * 360 / 60;
tyrefl.localRotation = Quaternion.Euler(tyreflRotation * 0.6f, wheelfl.steerAngle, 0);
tyrerrRotation += Time.deltaTime * wheelrr.rpm * 360 / 60;
tyrerr.localRotation = Quaternion.Euler(tyrerrRotation * 0.6f, wheelrr.steerAngle, 0);
tyrerlRotation += Time.deltaTime * wheelrl.rpm * 360 / 60;
tyrerl.localRotation = Quaternion.Euler(tyrerlRotation * 0.6f, wheelrl.steerAngle, 0);
UpdateWheelHeight(tyrefr, wheelfr);
UpdateWheelHeight(tyrefl, wheelfl);
UpdateWheelHeight(tyrerr, wheelrr);
UpdateWheelHeight(tyrerl, wheelrl);
// Only forward torque is cut; the cap is power minus the decaying turn angle.
if (wheelrr.rpm > power - breaking) {
if (wheelrr.motorTorque > 0) {
wheelrr.motorTorque = 0;
wheelrl.motorTorque = 0;
}
}
}
/// <summary>
/// Same tyre placement as the player car: grounded tyres ease toward 1.3 above the contact,
/// airborne ones toward a small local drop.
/// </summary>
public virtual void  UpdateWheelHeight (Transform wheelTransform, WheelCollider collider){
Vector3 pos = new Vector3();
WheelHit hit = new WheelHit();

if (collider.GetGroundHit(out hit)) {
pos.x = collider.transform.position.x;
pos.z = collider.transform.position.z;
pos.y = hit.point.y + 1.3f;
wheelTransform.position = Vector3.Lerp(wheelTransform.position, pos, Time.deltaTime * 30);
}
else {
pos.x = collider.transform.localPosition.x;
pos.z = collider.transform.localPosition.z;
pos.y = -collider.suspensionDistance / 20;
wheelTransform.localPosition = Vector3.Lerp(wheelTransform.localPosition, pos, Time.deltaTime * 10);
}
}
public virtual void  Main (){
}
}
