/*
 * Shows the frame rate in the top-left corner, averaged over each updateInterval of seconds.
 */
using System;
using UnityEngine;

[Serializable()]
public class fps_count : MonoBehaviour
{
	public float updateInterval;
	public GUIStyle ls;
	private float accum;
	private int frames;
	private float timeleft;
	private float ffps;
	
	public fps_count ()
	{
		updateInterval = .5f;
	}
	
	public virtual void Start ()
	{
		timeleft = updateInterval;
	}
	
	public virtual void Update ()
	{
		timeleft -= Time.deltaTime;
		// For example, 30 frames of 1/60 s at timeScale 1 average to 60.
		accum += Time.timeScale / Time.deltaTime;
		frames += 1;
		if (timeleft <= 0) {
			ffps = accum / frames;
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
	
	public virtual void OnGUI ()
	{
		GUI.Label(new Rect(0f, 0f, 100f, 30f), ffps.ToString("F2"), ls);
	}
	// Main function of Mono behaviour
	public virtual void Main ()
	{
	}
}
