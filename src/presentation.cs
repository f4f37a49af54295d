/*
 * Animates from the parent's audio spectrum each frame: an exhaust's particle start size is twice
 * the sum of the lowest three bins, and a tyre spins about its local x axis at 3000 times a
 * smoothed low-band level.
 */
using System;
using UnityEngine;


[System.Serializable]
public class presentation : MonoBehaviour
{

	public bool exhaust;
	public bool tyre;
	private Transform parent;
	private float[] sample;

	private float val;

	public presentation()
	{
	}

	public virtual void Start()
	{
		parent = transform.parent;
		sample = new float[64];
	}
	
	public virtual void Update()
	{
	 parent.audio.GetSpectrumData(sample, 0, FFTWindow.BlackmanHarris);
	 val = Mathf.Lerp(val,sample[1]+sample[2]+sample[3],Time.deltaTime*5);
	
	 if(exhaust)
	 {
	 particleSystem.startSize = (sample[0]+sample[1]+sample[2])*2;
	 }
	
	 if(tyre)
	 {
	 transform.Rotate(Vector3.right * Time.deltaTime*3000*val);
	 }
	}

	public virtual void Main()
	{
	}
}
