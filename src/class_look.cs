using UnityEngine;

[System.Serializable]
public class class_look : MonoBehaviour {
public Transform target;
public virtual void  Start (){
}
public virtual void  Update (){
// The object faces the target, then turns 180° so its back faces it. Only the yaw is kept, while
// pitch and roll are zeroed.
this.transform.LookAt(target);
float temp = this.transform.eulerAngles.y + 180;
float tempFlt;
Vector3 temp2 = this.transform.eulerAngles;
this.transform.eulerAngles = temp2 = new Vector3(temp2.x, tempFlt = temp, temp2.z);
int int1;
Vector3 temp3 = this.transform.eulerAngles;
this.transform.eulerAngles = temp3 = new Vector3(tempFlt = int1 = 0, temp3.y, temp3.z);
int int2;
Vector3 temp4 = this.transform.eulerAngles;
this.transform.eulerAngles = temp4 = new Vector3(temp4.x, temp4.y, tempFlt = int2 = 0);
}
public virtual void  Main (){
}
}
