/*
 * Draws a two-point textured line from this object to target, created once in Start and updated
 * each frame.
 */
using UnityEngine;

[System.Serializable]
public class class_connect : MonoBehaviour {
public Transform target;
public Texture texture;
public float size = 0.6f;
private int lengthOfLineRenderer = 2;
public virtual void  Start (){
LineRenderer lineRenderer = (LineRenderer)this.gameObject.AddComponent(typeof(LineRenderer));
lineRenderer.material = new Material(Shader.Find("Unlit/Transparent"));
lineRenderer.material.mainTexture = texture;
// Start and end widths are equal, giving a uniform line.
lineRenderer.SetWidth(size, size);
lineRenderer.SetVertexCount(lengthOfLineRenderer);
}
public virtual void  Update (){
LineRenderer lineRenderer = (LineRenderer)this.GetComponent(typeof(LineRenderer));
lineRenderer.SetPosition(0, this.transform.position);
lineRenderer.SetPosition(1, target.position);
}
public virtual void  Main (){
}
}
