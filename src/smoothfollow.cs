using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
[System.Serializable]
public class SmoothFollow : MonoBehaviour
{
    // The target we are following
    public Transform target;
    // The distance in the x-z plane to the target
    public float distance;
    // the height we want the camera to be above the target
    public float height;
    /// <summary>
    /// Fraction of the height gap closed per second; 2 with deltaTime 0.02 moves 4% of the way each
    /// frame.
    /// </summary>
    public float heightDamping;
    public float rotationDamping;

    public SmoothFollow() {
        this.distance = 10.0f;
        this.height = 5.0f;
        this.heightDamping = 2.0f;
        this.rotationDamping = 3.0f;
    }

    /// <summary>
    /// Runs in LateUpdate so the target has already moved this frame and the camera does not lag
    /// one frame behind.
    /// </summary>
    public virtual void LateUpdate() {
        // Early out if we don't have a target
        if (!this.target) return;
        float wantedRotationAngle;
        float wantedHeight;
        float currentRotationAngle;
        float currentHeight;
        Quaternion currentRotation;
        Vector3 v;
        wantedRotationAngle = this.target.eulerAngles.y;
        wantedHeight = this.target.position.y + this.height;
        currentRotationAngle = this.transform.eulerAngles.y;
        currentHeight = this.transform.position.y;
        // LerpAngle takes the short way across 0/360, so 350 to 10 turns by 20 degrees rather than
        // 340.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);
        currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // Only yaw is damped; the horizontal offset is rebuilt from the target each frame, so
        // distance holds exactly.
        this.transform.position = this.target.position;
        this.transform.position -= currentRotation * Vector3.forward * this.distance;
        v = this.transform.position;
        // Height is replaced after positioning so it follows its own damping instead of the
        // target's y.
        v.y = currentHeight;
        this.transform.position = v;
        this.transform.LookAt(this.target);
    }

    public virtual void Main() {
    }

}
