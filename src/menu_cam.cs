/*
 * Keeps the camera aimed at lat. Once lat drifts past z = -3400, its parent and both other bodies
 * are put back at fixed or starting positions with their velocity cleared, so the scene loops.
 */
using UnityEngine;

[System.Serializable]
public class menu_cam : MonoBehaviour {
	public GameObject lat;
	public GameObject lawaris1;
	public GameObject lawaris2;

	Vector3 lawaris1_start;
	Vector3 lawaris2_start;
	public void Start()
	{
		// Start records these positions so that every reset returns the bodies to them.
		lawaris1_start = lawaris1.transform.position;
		lawaris2_start = lawaris2.transform.position;
	}

	public void Update () {
		transform.LookAt (lat.transform);

		// The reset fires for any z above -3400, for example at -3399.
		if (!(lat.transform.position.z <= (-3400))) 
		{
			Debug.Log ("sdadasfaasfa");
			lat.transform.parent.gameObject.transform.position = new Vector3 (1643, -494.95f, -4440);
			lat.transform.parent.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			lawaris1.transform.position = lawaris1_start ;
			lawaris1.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			lawaris2.transform.position = lawaris2_start;
			lawaris2.GetComponent<Rigidbody> ().velocity = Vector3.zero;

		}
		}
}
