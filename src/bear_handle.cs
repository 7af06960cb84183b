/*
 * Moves this object toward decreasing z at 8 units per second until it is within 45 units of
 * banda's z and 30 units of its x. It then stops, plays the attack clip and keeps facing banda.
 * Reaching that z range alone also starts a timer. Five seconds later the timer plays walk and
 * puts the object back at its starting local position, so the approach repeats.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bear_handle : MonoBehaviour
{
    public GameObject banda;
    private bool donee;
    private bool chuss;
    public Animation anim;
    public AnimationClip walk;
    public AnimationClip attack;
    private Vector3 opos;

    public bear_handle() {
    }

    public virtual void Start() {
        this.opos = this.transform.localPosition;
    }

    public virtual void Update() {
        if (!this.donee) {
            // Example: with banda at z 100, this triggers once this object's z drops below 145.
            if (this.transform.position.z < (this.banda.transform.position.z + 45)) {
                if (this.banda.transform.position.x < (this.transform.position.x + 30)) {
                    if (this.banda.transform.position.x > (this.transform.position.x - 30)) {
                        this.donee = true;
                        this.chokus();
                    }
                }
            }
        }
        if (!this.donee) {
            float newZ = (this.transform.position.z - (Time.deltaTime * 8));
            Vector3 pos = this.transform.position;
            pos.z = newZ;
            this.transform.position = pos;
        }
        if (this.donee) {
            this.transform.LookAt(this.banda.transform);
        }
        // chuss allows only one timer per approach; it is cleared only when that timer finishes.
        if (!this.chuss) {
            if (this.transform.position.z < (this.banda.transform.position.z + 45)) {
                this.chuss = true;
                this.StartCoroutine(this.wpp());
            }
        }
    }

    public virtual IEnumerator wpp() {
        yield return new WaitForSeconds(5f);
        this.anim.clip = this.walk;
        this.anim.Play();
        this.donee = false;
        this.transform.localPosition = this.opos;
        this.chuss = false;
    }

    public virtual void chokus() {
        this.anim.clip = this.attack;
        this.anim.Play();
    }

    public virtual void Main() {
    }

}
