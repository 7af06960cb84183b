using UnityEngine;

[System.Serializable]
public class menu_banda : MonoBehaviour {
	public WheelCollider front;
	public WheelCollider rear;
	public float val;
	public float val2;
	RaycastHit hit;
	Rigidbody rb;

	public void Start () {
	}

	public void FixedUpdate()
	{
		front.motorTorque = val;
		rear.motorTorque = val;

		Debug.DrawRay(transform.position, Vector3.down *100 , Color.green);
		// Keeps the demo vehicle a fixed val2 above whatever ground lies within 100 units below
		// it.
		Physics.Raycast (transform.position, Vector3.down, out hit, 100);
		// On a miss the hit is empty, so the vehicle keeps its height.
		if (hit.transform != null) {
			transform.localPosition = new Vector3 (transform.localPosition.x,  hit.point.y + val2, transform.localPosition.z);
		}
	}

}
