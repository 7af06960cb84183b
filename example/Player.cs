// The host's part, which Unity plays in the real game: it builds the two scenes from the game's
// scripts, as their scene files would, and plays them by commands typed one a line (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	/// <summary>Each frame lasts this many seconds.</summary>
	public const float Step = 0.02f;

	public static void Main()
	{
		Start();
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) {
			try {
				Do(line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("not understood: " + line);
			}
		}
	}

	/// <summary>Registers the scenes, plays as in the editor on a 1280x800 screen and loads the menu.</summary>
	public static void Start()
	{
		Engine.Register(0, "menu", Menu);
		Engine.Register(1, "level", Level);
		Application.isEditor = true;
		Input.axes["Horizontal"] = 0;
		Screen.width = 1280;
		Screen.height = 800;
		Application.LoadLevel(0);
		// The first frame loads the menu, the second draws it.
		Engine.Frame(Step);
		Engine.Frame(Step);
	}

	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w.FirstOrDefault()) {
		case "wait":
			for (int n = (int)Math.Round(F(1) / Step); n > 0; n--) Engine.Frame(Step);
			return;
		case "click":
			Input.click = new Vector3(F(1), F(2), 0);
			break;
		case "key":
			Input.keyUp = Enum.Parse<KeyCode>(w[1]);
			break;
		case "steer":
			Input.axes["Horizontal"] = F(1);
			return;
		case "tilt":
			Application.isEditor = false;
			Input.acceleration = new Vector3(F(1), 0, -1);
			return;
		case "touch":
			GameObject runner = GameObject.FindGameObjectWithTag("Player");
			if (runner == null) {
				Console.WriteLine("no runner in this scene");
				return;
			}
			GameObject trigger = new GameObject(w[1]) { tag = w[2] };
			Engine.Touch(runner, trigger.AddComponent<Collider>());
			// The runner has passed it: it takes no further part in the scene.
			trigger.SetActive(false);
			break;
		case "press" when w[1] == "close":
			menu m = UnityEngine.Object.FindObjectsOfType<menu>().FirstOrDefault();
			if (m != null && m.ppCanvas.activeInHierarchy) m.showPP(false);
			break;
		case "size":
			Screen.width = (int)F(1);
			Screen.height = (int)F(2);
			return;
		case "screen":
			Engine.drawn.ForEach(d => Console.WriteLine("drawn " + d));
			foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine($"text {t.name}: {t.text}");
			Transform eye = GameObject.FindGameObjectWithTag("MainCamera").transform;
			Console.WriteLine($"camera at {eye.position} turned {eye.eulerAngles}");
			foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>().Where(r => r.transform.parent == null))
				Console.WriteLine($"seen {r.name} at {r.transform.position} turned {r.transform.eulerAngles}"
					+ string.Concat(r.materials.Select(mat => $" {mat.name} alpha {mat.color.a:F2}")));
			return;
		default:
			Console.WriteLine("commands: wait S, click X Y, key NAME, steer V, tilt X, touch NAME TAG, press close, size W H, screen");
			return;
		}
		Engine.Frame(Step);
	}

	static GameObject Make(string name, Vector3 position, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>An object seen in the scene.</summary>
	static GameObject Seen(string name, Vector3 position)
	{
		GameObject g = Make(name, position);
		g.AddComponent<Renderer>().materials = new Material[0];
		return g;
	}

	/// <summary>A seen object with a body that moves by its velocity.</summary>
	static GameObject Body(string name, Vector3 position, Vector3 velocity)
	{
		GameObject g = Seen(name, position);
		g.AddComponent<Rigidbody>().velocity = velocity;
		return g;
	}

	/// <summary>Adds the script and gives each art, sound, animation and style field a blank placeholder named after it.</summary>
	static T Script<T>(GameObject g) where T : MonoBehaviour, new()
	{
		T script = g.AddComponent<T>();
		foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(script) == null)) {
			Type type = f.FieldType;
			if (type == typeof(Texture) || type == typeof(AudioClip) || type == typeof(AnimationClip) || type == typeof(GUIStyle)) {
				dynamic art = Activator.CreateInstance(type);
				art.name = f.Name;
				f.SetValue(script, art);
			}
		}
		return script;
	}

	static Text Label(string name, GameObject parent) => Make(name, Vector3.zero, parent).AddComponent<Text>();

	static void Ads() => Script<ishtehaar>(Make("ads", Vector3.zero)).gameObject.tag = "ishtehaar";

	static void Menu()
	{
		Ads();
		GameObject cam = Make("Main Camera", new Vector3(1660, -480, -4500));
		cam.tag = "MainCamera";
		cam.AddComponent<AudioSource>();
		menu m = Script<menu>(cam);
		Text policy = Label("ppCanvas", null);
		policy.text = "privacy policy";
		m.ppCanvas = policy.gameObject;
		m.ppCanvas.SetActive(false);

		// The demo ride: a vehicle on two wheels over a ground, with a look point ahead of it and two loose bodies.
		Make("ground", new Vector3(1643, -500, -4440)).AddComponent<Collider>();
		GameObject car = Body("vehicle", new Vector3(1643, -494.95f, -4440), Vector3.zero);
		menu_banda ride = Script<menu_banda>(car);
		ride.val = 10;
		ride.val2 = 5.05f;
		ride.front = Make("front wheel", new Vector3(0, -1, 2), car).AddComponent<WheelCollider>();
		ride.rear = Make("rear wheel", new Vector3(0, -1, -2), car).AddComponent<WheelCollider>();
		menu_cam look = Script<menu_cam>(cam);
		look.lat = Make("lat", new Vector3(0, 0, 5), car);
		look.lawaris1 = Body("lawaris1", new Vector3(1630, -495, -4400), new Vector3(0, 0, 12));
		look.lawaris2 = Body("lawaris2", new Vector3(1656, -495, -4380), new Vector3(0, 0, 9));
	}

	static void Level()
	{
		Ads();
		Make("Terrain", Vector3.zero).AddComponent<Collider>();
		// The runner stands still until the start frees its position; its velocity stands in for the slope.
		GameObject runner = Body("runner", new Vector3(0, 0, 87), new Vector3(0, 0, 45));
		runner.tag = "Player";
		runner.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
		runner.AddComponent<AudioSource>();
		controller c = Script<controller>(runner);
		c.anim = runner.AddComponent<Animation>();
		c.mat = new Material { name = "fade", color = new Color(0, 0, 0, 1) };
		Make("fade", Vector3.zero).AddComponent<Renderer>().materials = new[] { c.mat };

		c.cnvs = Make("cnvs", Vector3.zero);
		c.lvl_txt = Label("lvl_txt", c.cnvs);
		c.speed_txt = Label("speed_txt", c.cnvs);
		c.dis_txt = Label("dis_txt", c.cnvs);
		c.health_txt = Label("health_txt", c.cnvs);
		c.msn_dis = Make("msn_dis", Vector3.zero, c.cnvs);
		c.msn_blue = Make("msn_blue", Vector3.zero, c.cnvs);
		c.msn_red = Make("msn_red", Vector3.zero, c.cnvs);
		c.msn_dis_txt = Label("msn_dis_txt", c.msn_dis);
		c.msn_blue_txt = Label("msn_blue_txt", c.msn_blue);
		c.msn_red_txt = Label("msn_red_txt", c.msn_red);

		// Two track pieces, and two rows of three flags along them.
		c.pehla_tota = Seen("pehla_tota", Vector3.zero);
		c.dusra_tota = Seen("dusra_tota", new Vector3(0, -634, 2813));
		for (int i = 0; i < 2; i++) {
			c.jhanday_[i] = Make("jhanday_" + i, new Vector3(i * 20 - 10, 0, 600));
			for (int j = 0; j < 3; j++) Make("flag", new Vector3(0, 0, j * 400), c.jhanday_[i]).AddComponent<Renderer>();
		}

		GameObject cam = Make("Main Camera", new Vector3(0, 5, 77));
		cam.tag = "MainCamera";
		cam.AddComponent<AudioListener>();
		Script<audio_controller>(cam);
		Script<SmoothFollow>(cam).target = runner.transform;
		clamp_angle clamp = Script<clamp_angle>(cam);
		clamp.min_x = 0;
		clamp.max_x = 20;
		clamp.min_y = -30;
		clamp.max_y = 30;
		luk_at point = Script<luk_at>(Make("look point", Vector3.zero));
		point.banda = runner;
		point.cameras = cam;
		Script<fps_count>(Make("fps", Vector3.zero));

		bear_handle bear = Script<bear_handle>(Seen("bear", new Vector3(5, 0, 600)));
		bear.banda = runner;
		bear.anim = bear.gameObject.AddComponent<Animation>();
		Script<foxxx>(Seen("fox", new Vector3(0, 3, -13))).mard = runner;
	}
}
