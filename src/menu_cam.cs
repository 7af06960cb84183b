using UnityEngine;

[System.Serializable]
public class menu_cam : MonoBehaviour {
	public GameObject lat;
	public GameObject lawaris1;
	public GameObject lawaris2;

	Vector3 temp1;
	Vector3 temp2;
	public void Start()
	{
		// Start positions are captured once so each reset restores the same layout.
		temp1 = lawaris1.transform.position;
		temp2 = lawaris2.transform.position;
	}

	public void Update () {
		transform.LookAt (lat.transform);

		// Once the followed target passes z = -3400, the demo vehicle and both extra bodies are
		// put back at their start and stopped so the scene loops.
		if (!(lat.transform.position.z <= (-3400))) 
		{
			Debug.Log ("sdadasfaasfa");
			lat.transform.parent.gameObject.transform.position = new Vector3 (1643, -494.95f, -4440);
			lat.transform.parent.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			lawaris1.transform.position = temp1 ;
			lawaris1.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			lawaris2.transform.position = temp2;
			lawaris2.GetComponent<Rigidbody> ().velocity = Vector3.zero;

		}
		}
}
