/*
 * Scales the text to a share of screen width, e.g. 10 on an 800 wide screen gives 80.
 */
using UnityEngine;

[System.Serializable]
public class class_font : MonoBehaviour {
public float percent = 10;
public bool hideAndUnhide;
public virtual void  Start (){
}
public virtual void  Update (){
this.guiText.fontSize = (int)(percent * Screen.width / 100);
if (hideAndUnhide) {
// Shows the text only while its parent's name matches the root's name.
if (this.transform.parent.name == this.transform.root.name) {
this.guiText.enabled = true;
}
else {
this.guiText.enabled = false;
}
}
}
public virtual void  Main (){
}
}
