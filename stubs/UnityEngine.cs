// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not a rebuilt one: only the members
// the game's scripts use, plus the frame loop (Engine.Frame) and mouse input (Input.SetMouse) that the
// console host drives. Physics and rendering are not simulated; sounds, vibration, movies, opened URLs
// and level loads are written out through Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	public class Object {
		public string name;

		// Clones the whole hierarchy and points the clone's fields at the cloned parts, as Unity does.
		public static GameObject Instantiate(GameObject original){
			var map = new Dictionary<Object, Object>();
			GameObject copy = cloneTree(original, map);
			copy.isPrefab = false;
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object n))
							f.SetValue(c, n);
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
			GameObject copy = Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map){
			var copy = (GameObject)source.MemberwiseClone();
			map[source] = copy;
			copy.components = source.components.Select(c => {
				var cc = (Component)c.MemberwiseClone();
				cc.gameObject = copy;
				return (Component)(map[c] = cc);
			}).ToList();
			copy.transform.children = source.transform.children.Select(child => cloneTree(child.gameObject, map).transform).ToList();
			GameObject.all.Add(copy);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f){
			Engine.after(t, null, () => (obj as GameObject)?.destroy());
		}

		public static T[] FindObjectsOfType<T>(){
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static T FindObjectOfType<T>(){
			return FindObjectsOfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		// A prefab is kept out of the scene: it takes no part in the frame loop.
		public bool isPrefab;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "GameObject"){
			this.name = name;
			AddComponent<RectTransform>();
			all.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

		// Deactivating an object stops its coroutines, as in Unity.
		public void SetActive(bool value){
			activeSelf = value;
			if (!value)
				Engine.routines.RemoveAll(r => r.owner.gameObject == this);
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public void SendMessage(string methodName, object value = null){
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.call(b, methodName, value == null ? new object[0] : new[] { value });
		}

		internal void destroy(){
			all.Remove(this);
			activeSelf = false;
			transform.parent?.children.Remove(transform);
			foreach (Transform child in transform.children.ToList())
				child.gameObject.destroy();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.after(time, this, () => Engine.call(this, methodName));

		public void StartCoroutine(IEnumerator routine){
			if (routine.MoveNext())
				Engine.routines.Add((this, routine));
		}
	}

	/// <summary>
	/// The stand-in's player loop: the host runs one frame at a time, on game time.
	/// </summary>
	public static class Engine {
		class Timer { public float due; public MonoBehaviour owner; public Action action; }
		static List<Timer> timers = new List<Timer>();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour owner, IEnumerator routine)>();
		static float clock;

		public static void Frame(float frameTime){
			Time.deltaTime = frameTime * Time.timeScale;
			clock += Time.deltaTime;
			List<MonoBehaviour> live = Object.FindObjectsOfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started)) {
				b.started = true;
				call(b, "Start");
			}
			if (Time.timeScale > 0)
				foreach (MonoBehaviour b in live.Where(b => b.gameObject.activeInHierarchy))
					call(b, "FixedUpdate");
			foreach (MonoBehaviour b in live.Where(b => b.gameObject.activeInHierarchy))
				call(b, "Update");
			Timer due;
			while ((due = timers.FirstOrDefault(t => t.due <= clock)) != null) {
				timers.Remove(due);
				if (due.owner == null || GameObject.all.Contains(due.owner.gameObject))
					due.action();
			}
			foreach (var routine in routines.ToList())
				if (routines.Contains(routine) && !routine.routine.MoveNext())
					routines.Remove(routine);
			LeanTween.update(Time.deltaTime);
			Input.endFrame();
		}

		// Empties the scene before another one is built; Time.timeScale starts again at 1.
		public static void Clear(){
			GameObject.all.Clear();
			timers.Clear();
			routines.Clear();
			Time.timeScale = 1f;
		}

		internal static void after(float delay, MonoBehaviour owner, Action action){
			timers.Add(new Timer { due = clock + delay, owner = owner, action = action });
		}

		internal static void call(object target, string methodName, params object[] args){
			Type[] types = args.Select(a => a.GetType()).ToArray();
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
				if (m != null) {
					m.Invoke(target, args);
					return;
				}
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Quaternion localRotation { get => rotation; set => rotation = value; }

		public void SetParent(Transform newParent){
			parent?.children.Remove(this);
			parent = newParent;
			newParent.children.Add(this);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}

	// Holds Euler angles, which is all the game's rotations need.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0f, 0f, 0f);
	}

	public static class Mathf {
		public static float Min(float a, float b) => MathF.Min(a, b);
		public static float Max(float a, float b) => MathF.Max(a, b);
		public static float Abs(float f) => MathF.Abs(f);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Input {
		public static Vector3 mousePosition;
		static bool down, wasDown;

		// The host's mouse: where the pointer is and whether the button is held.
		public static void SetMouse(Vector3 position, bool pressed){
			mousePosition = position;
			down = pressed;
		}

		public static bool GetMouseButton(int button) => down;
		public static bool GetMouseButtonDown(int button) => down && !wasDown;
		public static bool GetMouseButtonUp(int button) => !down && wasDown;
		internal static void endFrame() => wasDown = down;
	}

	public class Camera : Component {
		public float nearClipPlane = 0.3f;
		public static Camera main => Object.FindObjectOfType<Camera>();
		// A plain linear mapping: 100 screen pixels to a world unit.
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x / 100f, p.y / 100f, p.z);
	}

	public class Canvas : Component {
		public float scaleFactor = 1f;
	}

	public class Cloth : Component {
		public ClothSphereColliderPair[] sphereColliders;
		public Vector3 externalAcceleration;
	}

	public struct ClothSphereColliderPair {
		public SphereCollider first, second;
	}

	public class Collider : Component {}
	public class SphereCollider : Collider {}

	public class Collision {
		public GameObject gameObject;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity = velocity + force * Time.deltaTime;
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		bool muted;
		public bool mute {
			get => muted;
			set { muted = value; Debug.Log(gameObject.name + (value ? " muted" : " unmuted")); }
		}
		public void PlayOneShot(AudioClip clip, float volume) => Debug.Log("Sound " + clip.name + " volume " + volume.ToString("0.0"));
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application {
		public static string loadedLevelName = "";
		// The level asked for; the host loads it after the frame.
		public static string levelToLoad;

		public static void LoadLevel(string name){
			Debug.Log("LoadLevel " + name);
			levelToLoad = name;
		}
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public enum FullScreenMovieControlMode { Full, Hidden }

	public static class Handheld {
		public static void Vibrate() => Debug.Log("Vibrate");
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => Debug.Log("Movie " + path + " controls " + controlMode);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Unity fetches in the background; this one fetches when made, so it is done when yielded.
	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient();
		public string text, error;

		public WWW(string url){
			try {
				HttpResponseMessage response = client.GetAsync(url).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
		public void Dispose(){}
	}

	public class WWWForm {
		public Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) => fields[fieldName] = value;
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Color color = new Color(1f, 1f, 1f);
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Component {
		public string text = "";
	}
}
