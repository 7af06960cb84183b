// Replacement for the iTween plug-in, which no registry serves: ShakePosition only. It shakes the
// object's position by up to the amount for the time given, then puts it back.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 amount;
	Vector3 offset;
	float left;

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween shake = target.AddComponent<iTween>();
		shake.amount = amount;
		shake.left = time;
	}

	public void Update()
	{
		left -= Time.deltaTime;
		Vector3 now = left > 0 ? new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)) : Vector3.zero;
		transform.position += now - offset;
		offset = now;
	}
}
