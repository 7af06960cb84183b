/*
 * Sets the global listener volume every frame: muted while time scale is zero, otherwise full only
 * when the stored sound setting is 0, which a missing key also returns.
 */
using UnityEngine;

[System.Serializable]
public class audio_controller : MonoBehaviour
{
    private AudioListener al;

    public audio_controller() {
    }

    public virtual void Start() {
        this.al = (AudioListener)this.GetComponent("Audio Listener");
    }

    public virtual void Update() {
        if (Time.timeScale == 0) {
            AudioListener.volume = 0;
        } else if (PlayerPrefs.GetInt("sound") == 0){
        AudioListener.volume = 1;}
        else { 
            AudioListener.volume = 0;}
    }

    public virtual void Main() {
    }

}
