/*
 * Moves this object along z behind mard and keeps it on the ground. FixedUpdate casts a ray down
 * from 0.2 units above the pivot and snaps y to the hit point when the hit object is named
 * Terrain. Update speeds up while more than 30 units behind and slows otherwise, clamped to
 * 30–200, and keeps x within 10 units of mard.
 */
using System;
using UnityEngine;

[Serializable()]
public class foxxx : MonoBehaviour
{
	public GameObject mard;
	private float dis;
	private float speed;
	private RaycastHit Hit;
	
	public foxxx ()
	{
		speed = 30f;
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void FixedUpdate ()
	{
		Debug.DrawRay(transform.TransformPoint(Vector3.up * .2f), Vector3.down * 100f, Color.green);
		Physics.Raycast(transform.TransformPoint(Vector3.up * .2f), Vector3.down, out Hit, 100f);
		if (Hit.transform != null && Hit.transform.name.Equals("Terrain")) {
			float groundY = Hit.point.y;
			Vector3 position = transform.position;
			position.y = groundY;
			transform.position = position;
		}
	}
	
	public virtual void Update ()
	{
		dis = mard.transform.position.z - transform.position.z;
		if (dis > 30) {
			// For example, at 60 fps this adds 0.25 per frame.
			speed += Time.deltaTime * 15f;
		} else {
			speed -= Time.deltaTime * 20f;
		}
		speed = Mathf.Clamp(speed, 30f, 200f);
		float clampedX = Mathf.Clamp(transform.position.x, mard.transform.position.x - 10f, mard.transform.position.x + 10f);
		Vector3 position = transform.position;
		position.x = clampedX;
		transform.position = position;
		float forwardZ = transform.position.z + Time.deltaTime * speed;
		Vector3 movedPosition = transform.position;
		movedPosition.z = forwardZ;
		transform.position = movedPosition;
	}
	// Main function of Mono behaviour
	public virtual void Main ()
	{
	}
}
