/*
 * Keeps this object 5 units ahead of cameras along its forward axis, at the height of banda, every
 * frame.
 */
using System;
using UnityEngine;

[Serializable()]
public class luk_at : MonoBehaviour
{
	public GameObject banda;
	public GameObject cameras;
	private Vector3 fwd_cameras;
	
	public luk_at ()
	{
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		fwd_cameras = cameras.transform.TransformPoint(Vector3.forward * 5f);
		transform.position = new Vector3(fwd_cameras.x, banda.transform.position.y, fwd_cameras.z);
	}
	// Main function of Mono behaviour
	public virtual void Main ()
	{
	}
}
