/*
 * Drives the player's car from keyboard, tilt or on-screen touch input and keeps the visible
 * tyres, engine sound and skid smoke in step with four WheelColliders. Start sets global physics
 * and frame rate once, then loops forever as a coroutine that rereads the handedness option every
 * half second. Update runs each frame: it applies input only while the camera's game component
 * reports go and the gui object is not named finish, then clamps speed, animates the tyres and
 * handles audio. UpdateWheelHeight and Button are helpers that Update calls.
 */
using UnityEngine;

[System.Serializable]
public class class_car : MonoBehaviour {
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
public float audioTransRPM = 50;
public float audioRamStart = 5.5f;
public float audioRamEnd = 13;
public float audioMoveStart = 0.9f;
public float audioMoveEnd = 4;
public Transform gui;
/// <summary>
/// Accumulated spin angles in degrees, one per tyre mesh, grown each frame from the matching
/// collider's rpm.
/// </summary>
private float tyrefrRotation;
private float tyreflRotation;
private float tyrerrRotation;
private float tyrerlRotation;
private GameObject gc;
/// <summary>
/// Touch steering strength, ramped up by 0.05 per frame while a steer button is held and back down
/// when none is.
/// </summary>
private float touchSteer;
private bool touchBool;
private float hand;
private float steer;
/// <summary>
/// Tilt option value read once at start; 2 selects accelerometer steering and disables the touch
/// steer buttons.
/// </summary>
private float tiltEnable;
public virtual System.Collections.IEnumerator  Start (){
// Gravity is set for the whole scene, not just this car.
Physics.gravity = new Vector3(0, -30, 0);
Application.targetFrameRate = 60;
tiltEnable = PlayerPrefs.GetFloat("option_tilt");
gc = GameObject.FindWithTag("MainCamera");
((BoxCollider)this.GetComponent(typeof(BoxCollider))).center = new Vector3(0, 0.3f, 0);
((BoxCollider)this.GetComponent(typeof(BoxCollider))).size = new Vector3(1, 0.7f, 1.5f);
while (true) {
// Rereading every half second lets a handedness change take effect without restarting the level.
hand = PlayerPrefs.GetFloat("option_hand");
yield return new WaitForSeconds(0.5f);
}
}
public virtual void  Update (){
// The engine sound is muted while the game is paused through a zero time scale.
if (Time.timeScale == 0) {
audio.volume = 0;
}
else {
audio.volume = 1;
}
// Reapplied every frame, so inspector edits to centerOfMass take effect at once.
this.rigidbody.centerOfMass = centerOfMass;
if (((game)gc.GetComponent(typeof(game))).go && gui.name != "finish") {
wheelrr.motorTorque = Input.GetAxis("Vertical") * speed;
wheelrl.motorTorque = Input.GetAxis("Vertical") * speed;
// Rear wheels steer the opposite way at half the angle, e.g. full right with turning 20 gives
// front +20 and rear -10 degrees.
wheelfr.steerAngle = Input.GetAxis("Horizontal") * turning;
wheelfl.steerAngle = Input.GetAxis("Horizontal") * turning;
wheelrr.steerAngle = Input.GetAxis("Horizontal") / 2 * -turning;
wheelrl.steerAngle = Input.GetAxis("Horizontal") / 2 * -turning;
// Tilt only overrides when no keyboard steering is pressed; acceleration.x of 0.25 with turning 20
// gives front wheels 10 degrees.
if (tiltEnable == 2 && Input.GetAxis("Horizontal") == 0) {
steer = -Input.acceleration.x;
wheelfr.steerAngle = steer * 2 * -turning;
wheelfl.steerAngle = steer * 2 * -turning;
wheelrr.steerAngle = steer * 2 * turning / 2;
wheelrl.steerAngle = steer * 2 * turning / 2;
}
// Cleared each frame so touchSteer decays unless some steer button was touched this frame.
touchBool = false;
foreach (Touch touch in Input.touches) {
if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
// A hand value of 50 or less puts throttle and reverse in the two left columns and steering on the
// right; otherwise the layout is mirrored.
if (hand <= 50) {
// Each button is a 20% wide column covering the bottom 30% of the screen.
if (Button(touch.position, 0, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f)) {
wheelrr.motorTorque = speed;
wheelrl.motorTorque = speed;
}
if (Button(touch.position, Screen.width * 0.2f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f)) {
wheelrr.motorTorque = -speed;
wheelrl.motorTorque = -speed;
}
if (Button(touch.position, Screen.width * 0.6f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f) && tiltEnable != 2) {
wheelfr.steerAngle = touchSteer * -turning;
wheelfl.steerAngle = touchSteer * -turning;
wheelrr.steerAngle = touchSteer * turning / 2;
wheelrl.steerAngle = touchSteer * turning / 2;
if (touchSteer < 1) {
touchSteer += 0.05f;
}
touchBool = true;
}
if (Button(touch.position, Screen.width * 0.8f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f) && tiltEnable != 2) {
wheelfr.steerAngle = touchSteer * turning;
wheelfl.steerAngle = touchSteer * turning;
wheelrr.steerAngle = touchSteer * -turning / 2;
wheelrl.steerAngle = touchSteer * -turning / 2;
if (touchSteer < 1) {
touchSteer += 0.05f;
}
touchBool = true;
}
}
else {
if (Button(touch.position, Screen.width * 0.8f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f)) {
wheelrr.motorTorque = speed;
wheelrl.motorTorque = speed;
}
if (Button(touch.position, Screen.width * 0.6f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f)) {
wheelrr.motorTorque = -speed;
wheelrl.motorTorque = -speed;
}
if (Button(touch.position, 0, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f) && tiltEnable != 2) {
wheelfr.steerAngle = touchSteer * -turning;
wheelfl.steerAngle = touchSteer * -turning;
wheelrr.steerAngle = touchSteer * turning / 2;
wheelrl.steerAngle = touchSteer * turning / 2;
if (touchSteer < 1) {
touchSteer += 0.05f;
}
touchBool = true;
}
if (Button(touch.position, Screen.width * 0.2f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.3f) && tiltEnable != 2) {
wheelfr.steerAngle = touchSteer * turning;
wheelfl.steerAngle = touchSteer * turning;
wheelrr.steerAngle = touchSteer * -turning / 2;
wheelrl.steerAngle = touchSteer * -turning / 2;
if (touchSteer < 1) {
touchSteer += 0.05f;
}
touchBool = true;
}
}
}
}
// Decays by the same 0.05 step it rose by, so releasing after a full turn takes about 20 frames to
// centre.
if (!touchBool && touchSteer > 0) {
touchSteer -= 0.05f;
}
}
// Brakes are released every frame and only reapplied further down when the race is finished.
wheelrr.brakeTorque = 0;
wheelrl.brakeTorque = 0;
// Above the transition rpm the clip loops between audioRamStart and audioRamEnd; below it, it
// loops between audioMoveStart and audioMoveEnd.
if (wheelfr.rpm > audioTransRPM) {
if (audio.time < audioRamStart) {
audio.time = audioRamStart;
}
if (audio.time > audioRamEnd) {
audio.time = audioRamStart;
}
// Pitch rises with wheel speed, e.g. 500 rpm gives 2.1.
audio.pitch = wheelfr.rpm / 250 + 0.1f;
}
else {
if (audio.time > audioMoveEnd) {
audio.time = 0;
}
if (audio.time < audioMoveStart) {
audio.time = audioMoveStart;
}
audio.pitch = 0.7f;
}
// rpm times 360 / 60 is degrees per second; at 60 rpm and 1/60 s frames that adds 6 degrees, then
// scaled by 0.6 when applied.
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
// If the conditions hold but the rear wheel is airborne, emission keeps whatever state it had.
if (wheelrr.rpm > 100 && (wheelfr.steerAngle > 10 || wheelfr.steerAngle < -10)) {
WheelHit skidHit = new WheelHit();
if (wheelrr.GetGroundHit(out skidHit)) {
this.transform.FindChild("TyreRearLeft").particleSystem.enableEmission = true;
this.transform.FindChild("TyreRearRight").particleSystem.enableEmission = true;
}
}
else {
this.transform.FindChild("TyreRearLeft").particleSystem.enableEmission = false;
this.transform.FindChild("TyreRearRight").particleSystem.enableEmission = false;
}
// Forward drive is cut once both rear wheels exceed power rpm; reverse is capped at -100 rpm
// below.
if (wheelrr.rpm > power && wheelrl.rpm > power) {
if (wheelrr.motorTorque > 0) {
wheelrr.motorTorque = 0;
wheelrl.motorTorque = 0;
}
}
if (wheelrr.rpm < -100 && wheelrl.rpm < -100) {
if (wheelrr.motorTorque < 0) {
wheelrr.motorTorque = 0;
wheelrl.motorTorque = 0;
}
}
if (gui.name == "finish") {
wheelrr.brakeTorque = 100;
wheelrl.brakeTorque = 100;
}
}
public virtual void  OnCollisionEnter (Collision collision){
}
/// <summary>
/// Grounded tyres ease toward the collider's x and z at 1.3 above the contact point with lerp
/// factor deltaTime*30, about 0.5 at 60 fps. Airborne tyres ease in local space toward a drop of
/// suspensionDistance/20, e.g. 0.01 for 0.2.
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
/// <summary>
/// Touch positions count y from the bottom, so y is flipped to a top-origin value: on a 500 high
/// screen a touch at y 50 becomes 450, inside the 350 to 500 band. Edges are exclusive.
/// </summary>
public virtual bool  Button (Vector2 pos, float x, float y, float width, float height){
if (pos.x > x && pos.x < x + width && Screen.height - pos.y > y && Screen.height - pos.y < y + height) {
return true;
}
return false;
}
public virtual void  Main (){
}
}
