/*
 * Shows a stored value as a bar that shrinks from its right end, refreshed every second.
 */
using UnityEngine;

[System.Serializable]
public class class_progress : MonoBehaviour {
public string tagId;
public float max;
private Vector3 position;
private Vector3 scale;
public virtual System.Collections.IEnumerator  Start (){
position = this.transform.position;
scale = this.transform.localScale;
while (true) {
// The value is clamped to 0..max; max 100, value 25 and width 4 give 1.
float width = Mathf.Clamp(PlayerPrefs.GetFloat(tagId), 0, max) / max * scale.x;
this.transform.localScale = new Vector3(width, this.transform.localScale.y, this.transform.localScale.z);
// Shifting by half the width change keeps the left edge fixed: the centre moves from x to x-1.5.
this.transform.position = new Vector3(position.x - scale.x / 2 + this.transform.localScale.x / 2, this.transform.position.y, this.transform.position.z);
yield return new WaitForSeconds(1);
}
}
public virtual void  Update (){
}
public virtual void  Main (){
}
}
