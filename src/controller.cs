/*
 * Runs one play session. Start picks one of three missions at random (reach a distance, or reach a
 * blue or red count), then a timed chain of Invoke calls (shuru_karo, ooo_false, ttt_false) steps
 * through the ready and go screens before play begins. Update steers the body from editor axes or
 * device tilt, tracks speed and distance, checks the mission goal, handles pause and fades the
 * alpha of mat. Trigger hits drain taqat, count passes through Box004 and move the two track
 * pieces forward. A win raises the static level and reloads the scene; game_over resets level to 1
 * and counts down before reloading.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable()]
public class controller : MonoBehaviour
{
	public GameObject cnvs;
	
	public Text lvl_txt;
	public Text speed_txt;
	public Text dis_txt;
	public Text health_txt;
	public Text msn_dis_txt;
	public Text msn_blue_txt;
	public Text msn_red_txt;
	public GameObject msn_dis;
	public GameObject msn_blue;
	public GameObject msn_red;
	public GameObject pehla_tota;
	public GameObject dusra_tota;
	public GameObject cb_cam;
	private GameObject ads;
	private RaycastHit hit;
	private Rigidbody rb;
	private bool isgo;
	private bool isgp;
	private bool ywyl;
	private bool mc_show;
	private bool fin_fout;
	private bool fade;
	private bool shuru_kar_dia;
	private bool cdown;
	private int mode;
	private int red_count;
	private int blue_count;
	private int target_red;
	private int target_blue;
	public Material mat;
	private float native_width;
	private float native_height;
	private float taqat;
	private float speed;
	private float dis;
	private float hdis;
	private float tame;
	
	/// <summary>
	/// Static, so it keeps its value across Application.LoadLevel reloads. kuta_jeet_gya increments
	/// it, game_over resets it to 1, and Start scales every mission target from it.
	/// </summary>
	public static int level = 1;
	
	public Texture score_bg1;
	public Texture score_bg2;
	public Texture gpaused;
	public Texture new_mission;
	public Texture mission_comp;
	public Texture mission_fail;
	public Texture gstart_bg;
	public Texture new_game;
	public Texture gover;
	public Texture three3;
	public Texture two2;
	public Texture one1;
	
	private Texture wnum;
	public GUIStyle ls_ltor;
	public GUIStyle ls_rtol;
	public GUIStyle menu;
	public GUIStyle restart;
	public GUIStyle resume;
	public GUIStyle ls_neela;
	public GUIStyle ls_laal;
	public GUIStyle ls_score;
	private AudioSource asource;
	
	public AudioClip takkar_ki_awaz;
	public AudioClip marne_ki_awaz;
	public AudioClip flag_ki_awaz;
	public AudioClip naqami_ki_awaz;
	public AudioClip countdown;
	public AudioClip jeet_ki_awaz;
	
	public Texture readyy;
	public Texture goo;
	public Texture successs;
	private bool ooo;
	private bool ttt;
	private bool awaz_de_di;
	public Animation anim;
	public AnimationClip idle;
	public AnimationClip sk;
	
	public Texture bluf;
	public Texture redf;
	public Texture sped;
	public Texture dist;
	public Texture bdis;
	public Texture heal;
	public GameObject flr;
	
	public GUIStyle new_ls;
	private bool satt_lag_gai;
	
	public AudioClip watta;
	public AudioClip pine;
	public AudioClip tehni;
	
	/// <summary>
	/// Start assigns one of these arrays to all three children of both jhanday_ objects, so each
	/// jhanday_ needs at least three children with a Renderer.
	/// </summary>
	public Material[] laal_mat = new Material[2];
	public Material[] neela_mat = new Material[2];
	public GameObject[] jhanday_ = new GameObject[2];
	
	/// <summary>
	/// Distance goal for mode 0, in the same units as dis; for example, level 3 gives 6.
	/// </summary>
	private int target;
	public Texture target_bg;
	public Texture lvl_bg;
	public GUIStyle tstyle;
	public Texture title;
	public Texture gpTxt;
	public Texture kala;
	
	// Variables Initialisation
	public controller () {
		// OnGUI lays everything out on this 1280x800 virtual canvas and scales it to the real
		// screen; taqat starts at 100 and is shown as a percent.
		native_width = 1280;
		native_height = 800;
		taqat = 100f;
	}
	
	public virtual void Start ()
	{
		// The HUD canvas stays hidden until ttt_false shows it when play begins.
		cnvs.SetActive(false);
		asource = GetComponent<AudioSource>();
		// Sets alpha to 1; Update then lowers it by 0.01 per frame, so the overlay clears in about
		// 100 frames.
		fade_out ();
		asource.PlayOneShot (countdown);
		wnum = three3;
		hdis = PlayerPrefs.GetFloat ("best");
		rb = GetComponent<Rigidbody>();
		// With the further 1 s and 2 s delays in shuru_karo, control starts 6 seconds after Start.
		// Invoke runs on scaled time, so a pause holds the sequence.
		Invoke ("shuru_karo", 4f);
		// The integer Range excludes its maximum, so mode is 0, 1 or 2.
		mode = UnityEngine.Random.Range (0, 3);
		if (mode == 0) {
			jhanday_ [0].SetActive (false);
			jhanday_ [1].SetActive (false);
			target = 2 * level;
			msn_dis.SetActive (true);
			msn_blue.SetActive (false);
			msn_red.SetActive (false);
		} else if (mode == 1) {
			jhanday_ [0].SetActive (true);
			jhanday_ [1].SetActive (true);
			jhanday_ [0].transform.GetChild (0).gameObject.GetComponent<Renderer> ().materials = neela_mat;
			jhanday_ [0].transform.GetChild (1).gameObject.GetComponent<Renderer> ().materials = neela_mat;
			jhanday_ [0].transform.GetChild (2).gameObject.GetComponent<Renderer> ().materials = neela_mat;
			jhanday_ [1].transform.GetChild (0).gameObject.GetComponent<Renderer> ().materials = neela_mat;
			jhanday_ [1].transform.GetChild (1).gameObject.GetComponent<Renderer> ().materials = neela_mat;
			jhanday_ [1].transform.GetChild (2).gameObject.GetComponent<Renderer> ().materials = neela_mat;
			// Range(0, 2) yields 0 or 1, so level 2 gives 4 or 5. The targets of the other modes
			// stay 0.
			target_blue = UnityEngine.Random.Range (0, 2) + (2 * level);
			msn_dis.SetActive (false);
			msn_blue.SetActive (true);
			msn_red.SetActive (false);
		} else if (mode == 2) {
			jhanday_ [0].SetActive (true);
			jhanday_ [1].SetActive (true);
			jhanday_ [0].transform.GetChild (0).gameObject.GetComponent<Renderer> ().materials = laal_mat;
			jhanday_ [0].transform.GetChild (1).gameObject.GetComponent<Renderer> ().materials = laal_mat;
			jhanday_ [0].transform.GetChild (2).gameObject.GetComponent<Renderer> ().materials = laal_mat;
			jhanday_ [1].transform.GetChild (0).gameObject.GetComponent<Renderer> ().materials = laal_mat;
			jhanday_ [1].transform.GetChild (1).gameObject.GetComponent<Renderer> ().materials = laal_mat;
			jhanday_ [1].transform.GetChild (2).gameObject.GetComponent<Renderer> ().materials = laal_mat;
			// Range(0, 3) yields 0 to 2, so level 2 gives 4, 5 or 6.
			target_red = level + UnityEngine.Random.Range (0, 3) + 2;
			msn_dis.SetActive (false);
			msn_blue.SetActive (false);
			msn_red.SetActive (true);
		}
	}
	
	public virtual void shuru_karo ()
	{
		// OnGUI shows the ready screen while ooo is true, and the go screen while ttt is true,
		// after ooo_false swaps them.
		ooo = true;
		Invoke ("ooo_false", 1f);
		Invoke ("ttt_false", 2f);
	}
	
	public virtual void ooo_false ()
	{
		ooo = false;
		ttt = true;
	}
	
	public virtual void ttt_false ()
	{
		ttt = false;
		// Assigning the field replaces the whole constraint set, so earlier position freezes are
		// dropped and only the three rotations stay locked.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		SendMessage ("chootia");
		// From here Update stops advancing the countdown digit, and OnGUI switches to the HUD
		// branch.
		shuru_kar_dia = true;
		cnvs.SetActive(true);
		anim.clip = sk;
		anim.Play ();
	}
	
	public virtual void fade_out ()
	{
		// Color is a struct, so it is copied, edited and assigned back; setting mat.color.a
		// directly would not compile.
		Color color = mat.color;
		color.a = 1;
		mat.color = color;
		fin_fout = false;
		fade = true;
	}
	
	public virtual void fade_in ()
	{
		Color color = mat.color;
		color.a = 0;
		mat.color = color;
		// fin_fout selects direction in Update: true raises alpha by 0.075 per frame, reaching 1
		// in about 14 frames.
		fin_fout = true;
		fade = true;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// These checks run every frame, but kuta_jeet_gya sets isgo before its first yield, so it
		// starts only once. game_over also sets isgo, so a win cannot follow a loss. The dis used
		// here is from the previous frame.
		if (mode == 0) {
			if (dis >= target && !isgo) {
				StartCoroutine (kuta_jeet_gya());
			}
            
		} else if (mode == 1) {
			if (blue_count >= target_blue && !isgo) {
				StartCoroutine (kuta_jeet_gya());
			}
            
		} else if (mode == 2) {
			if (red_count >= target_red && !isgo) {
				StartCoroutine (kuta_jeet_gya());
			}

		}
		speed = rb.velocity.magnitude;
		// Distance counts from z = 87 in steps of 1500 units; z = 3087 gives 2.0, which meets the
		// level-1 distance goal.
		dis = (transform.position.z - 87f) / 1500f;
		if (!isgp) {
			if (Application.isEditor) {
				// In the editor, the sideways shift is axis / 1.5 × speed / 50. With the axis at 1
				// and speed 75, that is 1 unit this frame, and the yaw is set outright to 22.5
				// degrees rather than added.
				float posX = transform.position.x + Input.GetAxis ("Horizontal") / 1.5f * rb.velocity.magnitude / 50f;
				Vector3 position = transform.position;
				position.x = posX;
				transform.position = position;
				float yaw = Input.GetAxis ("Horizontal") * 15f*rb.velocity.magnitude/50;
				Vector3 angles = transform.eulerAngles;
				angles.y = yaw;
				transform.eulerAngles = angles;
			} else {
				// On device, the normalized tilt x is scaled by speed / 30. At speed 30 and tilt x
				// 0.5, that gives a 0.5-unit shift and a yaw of 15 degrees.
				float posX = transform.position.x + Input.acceleration.normalized.x*rb.velocity.magnitude/30f;
				Vector3 position = transform.position;
				position.x = posX;
				transform.position = position;
				float yaw = Input.acceleration.normalized.x * 30f*rb.velocity.magnitude/30;
				Vector3 angles = transform.eulerAngles;
				angles.y = yaw;
				transform.eulerAngles = angles;
			}

		}
		if (ads == null) {
			// The lookup repeats every frame until an object with this tag exists; every ad call
			// below checks for null first.
			ads = GameObject.FindGameObjectWithTag("ishtehaar");
		}
		if (!shuru_kar_dia) {
			// tame counts up before play: the digit is three at first, two after 1 s and one after
			// 2 s. game_over reuses tame as a countdown.
			tame += Time.deltaTime;
			if (tame > 2) {
				wnum = one1;
			} else if (tame > 1) {
				wnum = two2;
			}
            
		}
		if (cdown) {
			mc_show = false;
			// Unscaled time lets the countdown run at any timeScale. Starting from 3, the reload
			// comes after about 2 seconds.
			tame -= Time.unscaledDeltaTime;
			if (tame < 1f) {
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
		// Setting timeScale to 0 also stalls physics and every WaitForSeconds. The pause menu's
		// restart button sets it back to 1, and its menu button loads the menu, which does too.
		if (Input.GetKeyUp(KeyCode.Escape) && !isgo && !isgp) {
			if (ads != null) {
				ads.SendMessage("showNativeAd");
				ads.SendMessage("InterstitialAD");
			}
			isgp = true;
			Time.timeScale = 0f;
		}
		if (fade) {
			if (fin_fout) {
				// The alpha can go past 1 or below 0 by one step before fading stops.
				if (mat.color.a >= 1f) {
					fade = false;
				} else {
					float fadedAlpha = mat.color.a +0.075f;
					Color fadedColor = mat.color;
					fadedColor.a = fadedAlpha;
					mat.color = fadedColor;
				}
                
			} else if (mat.color.a <= 0f) {
				fade = false;
			} else {
				float fadedAlpha = mat.color.a - .01f;
				Color fadedColor = mat.color;
				fadedColor.a = fadedAlpha;
				mat.color = fadedColor;
			}
            
		}
        
	}
	
	/// <summary>
	/// Win path: isgo and ywyl choose the success screen in OnGUI. The scene reloads after 1 s of
	/// scaled time, at the same moment mc_false hides that screen.
	/// </summary>
	public virtual IEnumerator kuta_jeet_gya ()
	{
		isgo = true;
		ywyl = true;
		level++;
		mc_show = true;
		StartCoroutine (mc_false());
		// "best" keeps the highest dis; GetFloat returns 0 when the key is missing.
		if (dis > PlayerPrefs.GetFloat("best")) {
			PlayerPrefs.SetFloat ("best", dis);
		}
		fade_in ();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public virtual IEnumerator mc_false ()
	{
		yield return new WaitForSeconds(1f);
		mc_show = false;
	}
	
	/// <summary>
	/// Lose path. It sets tame to 3 for the countdown shown in OnGUI, and then cdown lets Update
	/// run that countdown and reload.
	/// </summary>
	public virtual IEnumerator game_over ()
	{
		isgo = true;
		ywyl = false;
		level = 1;
		if (dis > PlayerPrefs.GetFloat("best")) {
			PlayerPrefs.SetFloat ("best", dis);
		}
		tame = 3;
		fade_in ();
		yield return new WaitForSeconds(1f);
		cdown = true;
	}
	
	/// <summary>
	/// Clears satt_lag_gai 1 s after a hurdle hit, so hurdle damage lands at most once per second.
	/// </summary>
	public virtual IEnumerator bahaal_karo ()
	{
		yield return new WaitForSeconds(1f);
		satt_lag_gai = false;
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		// Damage scales with speed / 5. At speed 50, names containing MEP_Con take 9 to 10, Mesh 7
		// to 8 and pine 5 to 6; at speed 0 there is no damage. A hurdle matching none of the names
		// still starts the one-second lock.
		if (other.gameObject.tag.Equals("hurdle") && !satt_lag_gai) {
			satt_lag_gai = true;
			if (other.gameObject.name.Contains("MEP_Con")) {
				Debug.Log ("sukhi tehni");
				taqat -= UnityEngine.Random.Range(0.9f, 1f) * (speed / 5);
				if (taqat <= 0 && !isgo) {
					asource.PlayOneShot (marne_ki_awaz);
					StartCoroutine (game_over());
				} else {
					asource.PlayOneShot (tehni);
				}
				
			} else if (other.gameObject.name.Contains ("pine")) {
				Debug.Log ("harra bhara drakht");
				taqat -= UnityEngine.Random.Range(0.5f, 0.6f) * (speed / 5);
				if (taqat <= 0 && !isgo) {
					asource.PlayOneShot (marne_ki_awaz);
					StartCoroutine (game_over());
				} else {
					asource.PlayOneShot (pine);
				}
			} else if (other.gameObject.name.Contains ("Mesh")) {
				Debug.Log ("watta");
				taqat -= UnityEngine.Random.Range(0.7f, 0.8f) * (speed / 5);
				if (taqat <= 0 && !isgo) {
					asource.PlayOneShot (marne_ki_awaz);
					StartCoroutine (game_over());
				} else {
					asource.PlayOneShot (watta);
				}
				
			}
			StartCoroutine (bahaal_karo());
		}
		// Ends the run at once, whatever satt_lag_gai is; the shake moves up to 1 unit per axis
		// over 1 s.
		if (other.gameObject.tag.Equals("panda") && !isgo) {
			taqat = 0f;
			iTween.ShakePosition (gameObject, Vector3.one, 1f);
			asource.PlayOneShot (marne_ki_awaz);
			StartCoroutine (game_over());
		}
		if (other.gameObject.tag.Equals("one1")) {
			Debug.Log ("oneee");
			// Puts the second piece 634 lower and 2813 further than the first, keeping its own x.
			// The two2 trigger does the reverse, so the two pieces take turns moving ahead.
			dusra_tota.transform.localPosition = new Vector3(dusra_tota.transform.localPosition.x, pehla_tota.transform.localPosition.y - 634f, pehla_tota.transform.localPosition.z + 2813f);
		}
		if (other.gameObject.tag.Equals("two2")) {
			Debug.Log ("twooo");
			pehla_tota.transform.localPosition = new Vector3(pehla_tota.transform.localPosition.x, dusra_tota.transform.localPosition.y - 634f, dusra_tota.transform.localPosition.z + 2813f);
		}
		if (other.gameObject.name.Equals("Box004")) {
			asource.PlayOneShot (flag_ki_awaz);
			// In mode 0 neither count changes.
			if (mode == 1) {
				blue_count += 1;
			} else if (mode == 2) {
				red_count += 1;
			}
			// The target for the unused colour is 0, so only the active count decides. In mode 0
			// both are 0, so the first Box004 plays the sound; awaz_de_di limits it to once per
			// scene.
			if (red_count >= target_red && blue_count >= target_blue && !awaz_de_di) {
				awaz_de_di = true;
				StartCoroutine (awaz_nikalo());
			}
		} else if (other.gameObject.tag.Equals("finish") && !isgo) {
			StartCoroutine (game_over());
		}
	}
	
	public virtual IEnumerator awaz_nikalo ()
	{
		yield return new WaitForSeconds(1f);
		asource.PlayOneShot (jeet_ki_awaz);
	}
	
	public virtual void OnGUI ()
	{
		// For example, a 1920x1080 screen gives scales of 1.5 and 1.35.
		float scaleX = Screen.width / native_width;
		float scaleY = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		// Branch order sets priority: end screens override pause, pause overrides the HUD, and the
		// HUD overrides the start screens.
		if (isgo) {
			if (ywyl) {
				if (mc_show) {
					// Each image is drawn twice, once in each 640-wide half of the canvas.
					GUI.DrawTexture(new Rect(0f, 0f, 640f, 800f), successs);
					GUI.DrawTexture(new Rect(640f, 0f, 640f, 800f), successs);
				}
                
			} else {
				GUI.DrawTexture(new Rect(0f, 400f, 640f, 232f), gover);
				GUI.DrawTexture(new Rect(640f, 400f, 640f, 232f), gover);
				// F0 rounds, so a tame of 2.6 shows as 3.
				GUI.Label(new Rect(160f, 580f, 40f, 20f), "STARTING IN " + tame.ToString("F0"), new_ls);
				GUI.Label(new Rect(800f, 580f, 40f, 20f), "STARTING IN " + tame.ToString("F0"), new_ls);
			}
            
		} else if (isgp) {
			GUI.DrawTexture(new Rect(0f, 0f, 1280f, 800f), kala);
			GUI.DrawTexture(new Rect(648f, 88f, 625f, 625f), gpaused);
			GUI.DrawTexture(new Rect(689f, 150f, 543f, 74f), gpTxt);
			GUI.DrawTexture(new Rect(30f, 250f, 506f, 216f), title);
			if (GUI.Button(new Rect(800f, 460f, 90f, 80f), string.Empty, this.menu)) {
				if (ads != null) {
					ads.SendMessage("showAdmobBanner");
					ads.SendMessage("hideNativeAd");
				}
				Application.LoadLevel(0);
			}
			if (GUI.Button(new Rect(1040f, 460f, 80f, 80f), string.Empty, restart)) {
				if (ads != null) {
					ads.SendMessage("hideNativeAd");
				}
				Time.timeScale = 1f;
				// Restart loads build index 1 directly, not the loaded scene's name as the other
				// reloads do.
				Application.LoadLevel(1);
			}
            
		} else if (shuru_kar_dia) {
			lvl_txt.text = level.ToString();
			// Speed is shown as magnitude / 3; a velocity of 60 reads "20.0 Km/h".
			speed_txt.text = (speed / 3f).ToString("F1") + " Km/h";
			dis_txt.text = dis.ToString("F1") + " Km";
			health_txt.text = taqat.ToString("F0") + "%";
			if (mode == 0) {
				msn_dis_txt.text = target.ToString() + " Km";
				
			} else if (mode == 1) {
				msn_blue_txt.text = blue_count + " / " + target_blue;
				
			} else if (mode == 2) {
				msn_red_txt.text = red_count + " / " + target_red;
				
			}
            
		} else if (ooo) {
			GUI.DrawTexture(new Rect(0f, 400f, 640f, 232f), readyy);
			GUI.DrawTexture(new Rect(640f, 400f, 640f, 232f), readyy);
		} else if (ttt) {
			GUI.DrawTexture(new Rect(0f, 400f, 640f, 232f), goo);
			GUI.DrawTexture(new Rect(640f, 400f, 640f, 232f), goo);
		} else {
			// The pre-start screen shows the countdown digit and the mission target chosen in
			// Start.
			GUI.DrawTexture(new Rect(0f, 0f, 640f, 800f), gstart_bg);
			GUI.DrawTexture(new Rect(640f, 0f, 640f, 800f), gstart_bg);
			GUI.DrawTexture(new Rect(0f, 400f, 640f, 232f), new_game);
			GUI.DrawTexture(new Rect(640f, 400f, 640f, 232f), new_game);
			GUI.DrawTexture(new Rect(271f, 650f, 97f, 129f), wnum);
			GUI.DrawTexture(new Rect(911f, 650f, 97f, 129f), wnum);
			if (mode == 0) {
				GUI.Label(new Rect(160f, 525f, 40f, 20f), "Survive for " + target.ToString() + " Km", new_ls);
				GUI.Label(new Rect(800f, 525f, 40f, 20f), "Survive for " + target.ToString() + " Km", new_ls);
			} else if (mode == 1) {
				GUI.DrawTexture(new Rect(275f, 525f, 36f, 42f), bluf);
				GUI.DrawTexture(new Rect(915f, 525f, 36f, 42f), bluf);
				GUI.Label(new Rect(325f, 536f, 40f, 20f), target_blue.ToString(), ls_neela);
				GUI.Label(new Rect(965f, 536f, 40f, 20f), target_blue.ToString(), ls_neela);
			} else if (mode == 2) {
				GUI.DrawTexture(new Rect(275f, 525f, 36f, 42f), redf);
				GUI.DrawTexture(new Rect(915f, 525f, 36f, 42f), redf);
				GUI.Label(new Rect(325f, 536f, 40f, 20f), target_red.ToString(), ls_laal);
				GUI.Label(new Rect(965f, 536f, 40f, 20f), target_red.ToString(), ls_laal);
			}
            
		}
        
	}
	// Main function of Mono behaviour
	public virtual void Main ()
	{
	}
}
