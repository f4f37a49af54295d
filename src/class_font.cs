using UnityEngine;

[System.Serializable]
public class class_font : MonoBehaviour {
public float percent = 10;
public bool hideAndUnhide;
public virtual void  Start (){
}
public virtual void  Update (){
((GUIText)this.guiText).fontSize = (int)(percent * Screen.width / 100);
if (hideAndUnhide) {
// The text is shown only while its parent has the same name as the root.
if (((Object)this.transform.parent).name == ((Object)this.transform.root).name) {
((Behaviour)((GUIText)this.gameObject.guiText)).enabled = true;
}
else {
((Behaviour)((GUIText)this.gameObject.guiText)).enabled = false;
}
}
}
public virtual void  Main (){
}
}
