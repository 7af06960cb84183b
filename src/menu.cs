/*
 * Runs the main menu as immediate-mode GUI, drawn on a fixed 1280x800 canvas that is scaled to the
 * real screen. The field sind picks the screen: 0 is the main menu and -1 is the quit dialog.
 * Update moves between the two screens on Escape, and the Play button starts a delayed scene load.
 * Calls to the ad object are always sent by message and are skipped while no tagged object exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class menu : MonoBehaviour
{
	private float native_width = 1280;
	private float native_height = 800;

	private int sind;
	/// <summary>
	/// Set once Play is pressed, so the loading texture replaces every button until the scene
	/// changes.
	/// </summary>
	private bool loding = false;
	public Texture title;
	public Texture ms_bg;
	public Texture quit_bg;
	public Texture kala;
	public Texture loading1;

	public GUIStyle ls;
	public GUIStyle play_btn;
	public GUIStyle s_off;
	public GUIStyle s_on;
	public GUIStyle more_btn;
	public GUIStyle rate_btn;
	public GUIStyle yes;
	public GUIStyle no;

	private GameObject ads;
	AudioSource asource;
	public AudioClip mclik;
	/// <summary>
	/// While true, OnGUI draws nothing, which leaves the screen to ppCanvas.
	/// </summary>
	private bool pp = false;
	public GameObject ppCanvas;
	public GUIStyle iii;
	public Texture quitTxt;
	public void Start()
	{
		// Restores normal time and the stored sound setting in case a previous scene left the game
		// paused, which also silences the listener.
		Time.timeScale = 1;
		// A stored sound value of 0 means sound on, and 1 means muted.
		AudioListener.volume = PlayerPrefs.GetInt ("sound") == 0 ? 1 : 0;
		asource = GetComponent<AudioSource> ();
	}


	public void showPP(bool val)
	{
		ppCanvas.SetActive (val);
		pp = val;
	}

	public void Update()
	{
		// The tag lookup repeats every frame until an ad object appears.
		if (ads == null) 
		{
			ads = GameObject.FindGameObjectWithTag ("ishtehaar");
		}
		// From the main menu, Escape takes sind from 0 to -1 and opens the quit dialog with a
		// native ad. From the dialog it returns to 0 and brings back the banner.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (sind == -1) {
				if (ads != null) {
					ads.SendMessage ("hideNativeAd");
					ads.SendMessage ("showAdmobBanner");
				}
				sind = 0;
			} else {
				if (ads != null) {
					ads.SendMessage ("HideAdmobbanner");
					ads.SendMessage ("showNativeAd");
				}
				sind--;
			}
				
		}
	}
	public IEnumerator lod_lvl()
	{
		if (ads != null) 
		{
			ads.SendMessage ("HideAdmobbanner");
		}
		// The delay keeps the loading screen and interstitial visible before the switch to build
		// index 1.
		yield return new WaitForSeconds (3f);
		
		Application.LoadLevel (1);
	}
	public void OnGUI()
	{

		// For example, a 1920x1200 screen gives sx = sy = 1.5, so every rect below is in 1280x800
		// units.
		float sx = Screen.width /native_width;
		float sy = Screen.height /native_height;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(sx,sy,1));

		if (!pp) {
			if (loding) 
			{
				GUI.DrawTexture (new Rect (0, 0, 1280 / 2, 800), loading1);
				GUI.DrawTexture (new Rect (1280 / 2, 0, 1280 / 2, 800), loading1);
			} 
			else if (sind == 0) {
				GUI.DrawTexture (new Rect (686 , 100, 548, 241), title);
				// Integer division makes 67/2 equal 33, so the button sits at x = 640-33+250 = 857
				// and y = 567.
				if (GUI.Button (new Rect (1280 / 2 - 67/2 +250, 800 / 2 - 67/2+ 200, 134, 134), string.Empty, play_btn)) {
					if (ads != null) {
						ads.SendMessage ("AdmobInterstital");
					}
					controller.level = 1;
					asource.PlayOneShot (mclik);
					loding = true;
					StartCoroutine (lod_lvl ());

				}

				if (GUI.Button (new Rect (1280 / 2 - 50/2 +343, 800 / 2 -50/2+ 210, 60, 60),string.Empty, iii))
					showPP (true);
				
				// Each toggle writes the preference and the listener volume together, so Start
				// restores the same state.
				if (PlayerPrefs.GetInt ("sound") == 0) {
					if (GUI.Button (new Rect (1280 / 2 - 98/2 +224, 800 / 2 - 98/2+ 33, 98, 98), string.Empty, s_on)) {
						PlayerPrefs.SetInt ("sound", 1);
						AudioListener.volume = 0;
					}
				} else {

					if (GUI.Button (new Rect (1280 / 2 - 98/2 +224, 800 / 2 - 98/2+ 33, 98, 98), string.Empty, s_off)) {
						PlayerPrefs.SetInt ("sound", 0);
						AudioListener.volume = 1;

					}
				}

				if (GUI.Button (new Rect (1280 / 2 - 98/2 -130, 800 / 2 - 98/2+33, 98, 98), string.Empty, more_btn)) {
					asource.PlayOneShot (mclik);
					Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
				}
			} else if (sind == -1) {
				///===============QUIT MENU
			
				GUI.DrawTexture (new Rect (0, 0, 1280, 800), kala);
				GUI.DrawTexture(new Rect(1280/3*2-625/2+1,800/2-625/2-112,625,625), quit_bg);
				GUI.DrawTexture(new Rect(1280/3*2-450/2+1,800/2-76/2-150,450,76), quitTxt);
				GUI.DrawTexture (new Rect (30, 800 / 2 - 216 / 2-150, 506, 216), title);
				if (GUI.Button (new Rect (1280 / 3 * 2 - 80/2, 800 / 2 -80/2+ 150, 80, 80), string.Empty, yes)) {
					Application.Quit ();
				}
				if (GUI.Button (new Rect (1280 / 3 * 2 - 80/2 +240, 800 / 2  -80/2+ 150, 80, 80), string.Empty, no)) {

					if (ads != null) {
						ads.SendMessage ("hideNativeAd");
						ads.SendMessage ("showAdmobBanner");
					}
					asource.PlayOneShot (mclik);
					sind = 0;
				}
			}

		}

	}

}
