/*
 * Makes a world-space object act as a persistent on/off toggle whose state is stored as a float in
 * PlayerPrefs under a key. Start settles the key and texture, and Update flips both when a click
 * lands inside the object's projected screen rectangle.
 */
using UnityEngine;

[System.Serializable]
public class class_checkbox : MonoBehaviour {
public bool enable = true;
public string id;
public string idSaved;
public string idSavedAppend;
public Texture textureOn;
public Texture textureOff;
public bool defaultState;
private Vector3 p1;
private Vector3 p2;
private Vector3 screenPosP1;
private Vector3 screenPosP2;
public virtual void  Start (){
if (!string.IsNullOrEmpty(idSaved)) {
// The key can be built from another stored string plus a suffix.
id = PlayerPrefs.GetString(idSaved) + idSavedAppend;
}
// A stored 0 means unset and is replaced by the default: 2 is on, 1 is off.
if (PlayerPrefs.GetFloat(id) == 0) {
if (defaultState) {
PlayerPrefs.SetFloat(id, 2);
}
else {
PlayerPrefs.SetFloat(id, 1);
}
}
if (PlayerPrefs.GetFloat(id) == 2) {
this.renderer.material.mainTexture = textureOn;
}
else {
this.renderer.material.mainTexture = textureOff;
}
}
public virtual void  Update (){
if (Input.GetMouseButtonDown(0) && enable && ButtonTouch(Input.mousePosition)) {
if (PlayerPrefs.GetFloat(id) == 2) {
this.renderer.material.mainTexture = textureOff;
PlayerPrefs.SetFloat(id, 1);
}
else {
this.renderer.material.mainTexture = textureOn;
PlayerPrefs.SetFloat(id, 2);
}
}
}
/// <summary>
/// Corners come from position plus or minus half the localScale, projected by the main camera; the
/// test needs corner one to land left of and below corner two on screen.
/// </summary>
public virtual bool  ButtonTouch (Vector3 pos){
GameObject gc = GameObject.FindWithTag("MainCamera");
p1.x = this.transform.position.x - this.transform.localScale.x / 2;
p1.y = this.transform.position.y - this.transform.localScale.y / 2;
p1.z = this.transform.position.z;
p2.x = this.transform.position.x + this.transform.localScale.x / 2;
p2.y = this.transform.position.y + this.transform.localScale.y / 2;
p2.z = this.transform.position.z;
screenPosP1 = gc.camera.WorldToScreenPoint(p1);
screenPosP2 = gc.camera.WorldToScreenPoint(p2);
if (screenPosP1.x < pos.x && screenPosP2.x > pos.x && screenPosP1.y < pos.y && screenPosP2.y > pos.y) {
return true;
}
return false;
}
public virtual void  Main (){
}
}
