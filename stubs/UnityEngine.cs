// Plain stand-in for the Unity engine, which no registry serves and which is not rebuilt here: only
// the types and members that the game's scripts, the replacements and the host (example/) call,
// doing the engine's plain work (objects, frames, scenes, plain physics, input, GUI, sound as text).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: scenes, frames and trigger contacts.</summary>
	public static class Engine
	{
		static readonly Dictionary<int, (string name, System.Action build)> scenes = new();
		static readonly List<(double due, System.Action run)> waiting = new();
		static readonly List<(GameObject body, Collider other)> contacts = new();
		internal static readonly List<GameObject> objects = new();
		internal static int? next;
		internal static string loaded;
		static double time;
		/// <summary>What the last frame drew, in screen coordinates.</summary>
		public static readonly List<string> drawn = new();
		public static bool quit;

		public static void Register(int index, string name, System.Action build) => scenes[index] = (name, build);

		internal static int Index(string name) => scenes.First(s => s.Value.name == name).Key;

		/// <summary>Hands a trigger contact to the body's scripts in the next physics step.</summary>
		public static void Touch(GameObject body, Collider other) => contacts.Add((body, other));

		internal static void Wait(double seconds, System.Action run) => waiting.Add((time + seconds, run));

		internal static void Step(IEnumerator routine)
		{
			// A yield of anything but WaitForSeconds waits zero seconds here, so the next step can
			// run in the same frame's wait pass, unlike Unity, where yield return null resumes in
			// the next frame.
			if (routine.MoveNext()) Wait((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(routine));
		}

		/// <summary>Calls the method on every started script of an active object; the GUI matrix starts anew for each.</summary>
		static void Run(string method)
		{
			foreach (MonoBehaviour s in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.started)) {
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
				Call(s, method);
			}
		}

		internal static bool Call(MonoBehaviour script, string method, params object[] args)
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
				null, args.Select(a => a.GetType()).ToArray(), null);
			// An exception thrown by a script leaves the whole frame here, while Unity logs it and
			// goes on with the other scripts.
			m?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}

		/// <summary>Runs one frame in Unity's order; a scene asked for is swapped in at its end.</summary>
		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			// No Awake or OnEnable is called here, only Start before a script's first frame; Unity
			// calls Awake and OnEnable when the script is loaded.
			foreach (MonoBehaviour s in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started)) {
				s.started = true;
				Call(s, "Start");
			}
			if (Time.timeScale > 0) {
				// FixedUpdate and the plain physics run exactly once a frame with the frame's
				// time, where Unity runs them on its fixed timestep, zero or more times a frame.
				Run("FixedUpdate");
				foreach (WheelCollider w in Object.FindObjectsOfType<WheelCollider>()) {
					Transform t = w.transform;
					while (t.GetComponent<Rigidbody>() == null) t = t.parent;
					t.GetComponent<Rigidbody>().velocity += w.transform.rotation * Vector3.forward * (w.motorTorque * Time.deltaTime);
				}
				foreach (Rigidbody b in Object.FindObjectsOfType<Rigidbody>()) {
					Vector3 v = b.velocity * Time.deltaTime;
					if ((b.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
					if ((b.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
					if ((b.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
					// Velocity alone moves a body here, with no gravity, drag or collision, while
					// Unity's Rigidbody falls under gravity by default.
					b.transform.position += v;
				}
				var touched = contacts.ToList();
				contacts.Clear();
				foreach (var (body, other) in touched) {
					foreach (MonoBehaviour s in body.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", other);
				}
			}
			Run("Update");
			foreach (var w in waiting.ToList().Where(w => w.due <= time + 1e-6)) {
				waiting.Remove(w);
				w.run();
			}
			Run("LateUpdate");
			// As in Unity, a click is an event pass of OnGUI of its own, before the pass that draws.
			drawn.Clear();
			Run("OnGUI");
			if (Input.click != null) {
				Input.click = null;
				drawn.Clear();
				Run("OnGUI");
			}
			Input.keyUp = null;
			if (next is int n) {
				next = null;
				// The old scene's objects are dropped without OnDisable or OnDestroy, which Unity
				// calls on unloading.
				objects.Clear();
				waiting.Clear();
				contacts.Clear();
				loaded = scenes[n].name;
				System.Console.WriteLine($"scene {loaded} loaded");
				scenes[n].build();
			}
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Only null gives false here, while in Unity a destroyed object also does.
		/// </summary>
		public static implicit operator bool(Object o) => o is not null;

		/// <summary>The components of type T on active objects of the scene.</summary>
		public static T[] FindObjectsOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		bool active = true;
		internal readonly List<Component> components = new();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public void SetActive(bool value) => active = value;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SendMessage(string method)
		{
			if (components.OfType<MonoBehaviour>().ToList().Count(s => Engine.Call(s, method)) == 0)
				Debug.Log($"SendMessage {method} has no receiver!");
		}

		/// <summary>
		/// An undefined tag gives null in this stub, like a tag no active object carries, while
		/// Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public void SendMessage(string method) => gameObject.SendMessage(method);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
		public void Invoke(string method, float delay) => Engine.Wait(delay, () => Engine.Call(this, method));
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		/// <summary>Keeps the world position and rotation, as Unity's setter does.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.inverse * value;
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
		public Transform GetChild(int index) => children[index];

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			eulerAngles = new Vector3(-System.MathF.Atan2(d.y, System.MathF.Sqrt(d.x * d.x + d.z * d.z)), System.MathF.Atan2(d.x, d.z), 0) * (180 / System.MathF.PI);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => System.MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		float x, y, z, w;

		Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		internal Quaternion inverse => new Quaternion(-x, -y, -z, w);

		static Quaternion Axis(float x, float y, float z, float degrees)
		{
			float h = degrees * System.MathF.PI / 360, s = System.MathF.Sin(h);
			return new Quaternion(x * s, y * s, z * s, System.MathF.Cos(h));
		}

		/// <summary>Unity's order: z, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		/// <summary>Read back in 0..360, as Unity does.</summary>
		internal Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * Vector3.up;
				float Deg(float radians) => (radians * 180 / System.MathF.PI % 360 + 360) % 360;
				return new Vector3(Deg(System.MathF.Asin(Mathf.Clamp(-f.y, -1, 1))), Deg(System.MathF.Atan2(f.x, f.z)), Deg(System.MathF.Atan2(r.y, u.y)));
			}
		}
	}

	/// <summary>Only the translation and scale act on the GUI (the scripts pass no rotation).</summary>
	public struct Matrix4x4
	{
		Vector3 t, s;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { t = pos, s = s };
		internal Rect Apply(Rect r) => new Rect(r.x * s.x + t.x, r.y * s.y + t.y, r.width * s.x, r.height * s.y);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green => new Color(0, 1, 0, 1);
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		/// <summary>Takes the short way round: the difference is brought into -180..180 first.</summary>
		public static float LerpAngle(float a, float b, float t) => a + (((b - a) % 360 + 540) % 360 - 180) * Clamp(t, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public enum KeyCode { Escape }

	/// <summary>Set by the host for a frame: axes and accelerometer are held, a key or click lasts one frame.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new();
		public static Vector3 acceleration;
		public static KeyCode? keyUp;
		/// <summary>A click at a screen point, top left 0,0.</summary>
		public static Vector3? click;
		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws for an axis not set up in
		/// its input settings.
		/// </summary>
		public static float GetAxis(string axis) => axes.GetValueOrDefault(axis);
		public static bool GetKeyUp(KeyCode key) => keyUp == key;
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	public static class Application
	{
		public static bool isEditor = true;
		public static string loadedLevelName => Engine.loaded;
		public static void LoadLevel(int index) => Engine.next = index;
		public static void LoadLevel(string name) => Engine.next = Engine.Index(name);
		public static void OpenURL(string url) => System.Console.WriteLine("open " + url);

		public static void Quit()
		{
			System.Console.WriteLine("quit");
			// This ends the host's loop even while isEditor is true, while Unity ignores
			// Application.Quit in the editor.
			Engine.quit = true;
		}
	}

	/// <summary>Kept for the run only.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new();
		public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float f ? f : 0;
		public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int i ? i : 0;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
		/// <summary>
		/// This draws nothing, while Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>Rays are cast down: plain colliders are flat ground at their height, and the highest one below
		/// the origin within reach is hit. On a miss the hit is empty.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.GetType() == typeof(Collider))) {
				float y = c.transform.position.y;
				if (y <= origin.y && origin.y - y <= maxDistance && (hit.transform == null || y > hit.point.y))
					hit = new RaycastHit { point = new Vector3(origin.x, y, origin.z), transform = c.transform };
			}
			return hit.transform != null;
		}
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
		FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14
	}

	/// <summary>Moves by its velocity on the axes its constraints leave free.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { }

	/// <summary>Its motor torque speeds up the Rigidbody above it along the wheel's forward.</summary>
	public class WheelCollider : Collider
	{
		public float motorTorque;
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material[] materials;
	}

	public class Texture : Object { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { }

	public class GUIStyle
	{
		public string name;
	}

	public class AudioListener : Component
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("sound " + clip.name + (AudioListener.volume == 0 ? " (muted)" : ""));
	}

	public class Animation : Component
	{
		public AnimationClip clip;
		public void Play() => System.Console.WriteLine($"{name} plays {clip.name}");
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>Records what each frame draws, in screen coordinates; a button is pressed by that frame's click.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix;

		static Rect Draw(string what, Rect rect)
		{
			Rect r = matrix.Apply(rect);
			Engine.drawn.Add($"{what} at {r.x:F0},{r.y:F0} {r.width:F0}x{r.height:F0}");
			return r;
		}

		public static void DrawTexture(Rect position, Texture image) => Draw("texture " + image.name, position);
		public static void Label(Rect position, string text, GUIStyle style) => Draw($"label \"{text}\"", position);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Draw("button " + style.name, position);
			return Input.click is Vector3 c && c.x >= r.x && c.x < r.x + r.width && c.y >= r.y && c.y < r.y + r.height;
		}
	}
}
