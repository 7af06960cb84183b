/*
 * Limits local pitch and yaw to the inspector ranges and forces roll to zero. The same steps run
 * in FixedUpdate and LateUpdate, so rotation changed during Update is corrected before the frame
 * renders.
 */
using UnityEngine;

[System.Serializable]
public class clamp_angle : MonoBehaviour
{
    private float angle_x;
    private float angle_y;
    public float min_x;
    public float max_x;
    public float min_y;
    public float max_y;

    public clamp_angle() {
    }

    public virtual void Start() {
    }

    public virtual void FixedUpdate() {
        this.angle_x = this.transform.localEulerAngles.x;
        this.angle_y = this.transform.localEulerAngles.y;
        // Euler angles read back in 0 to 360, so values above 180 are shifted into -180 to 180 for
        // negative limits to work; 350 becomes -10.
        if (this.angle_y > 180f) this.angle_y -= 360f;
        if (this.angle_x > 180f) this.angle_x -= 360f;
        // With min_x -30 and max_x 30, an angle of 200 reads as -160 and is clamped to -30.
        float clampedX = Mathf.Clamp(angle_x, min_x, max_x);
        Vector3 eulerX = this.transform.localEulerAngles;
        eulerX.x = clampedX;
        this.transform.localEulerAngles = eulerX;
        float clampedY = Mathf.Clamp(angle_y, min_y, max_y);
        Vector3 eulerY = this.transform.localEulerAngles;
        eulerY.y = clampedY;
        this.transform.localEulerAngles = eulerY;
        // Each axis is written back separately, so this read already carries the clamped x and y.
        Vector3 eulerZ = this.transform.localEulerAngles;
        eulerZ.z = 0;
        this.transform.localEulerAngles = eulerZ;
    }

    public virtual void LateUpdate() {
        this.angle_x = this.transform.localEulerAngles.x;
        this.angle_y = this.transform.localEulerAngles.y;
        if (this.angle_y > 180f) this.angle_y -= 360f;
        if (this.angle_x > 180f) this.angle_x -= 360f;
        float clampedX = Mathf.Clamp(angle_x, min_x, max_x);
        Vector3 eulerX = this.transform.localEulerAngles;
        eulerX.x = clampedX;
        this.transform.localEulerAngles = eulerX;
        float clampedY = Mathf.Clamp(angle_y, min_y, max_y);
        Vector3 eulerY = this.transform.localEulerAngles;
        eulerY.y = clampedY;
        this.transform.localEulerAngles = eulerY;
        Vector3 eulerZ = this.transform.localEulerAngles;
        eulerZ.z = 0;
        this.transform.localEulerAngles = eulerZ;
    }

    public virtual void Main() {
    }

}
