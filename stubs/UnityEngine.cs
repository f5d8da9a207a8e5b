// A plain stand-in for the Unity engine: the members that src/, the host and iTween call, and the
// frame loop (Engine). No rendering, physics, audio or navigation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public record struct Vector2(float x, float y);
	public record struct Vector3(float x, float y, float z) {
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x}, {y}, {z})";
	}
	public record struct Quaternion(Vector3 eulerAngles) {
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new(new Vector3(x, y, z));
	}
	public record struct Color(float r, float g, float b, float a);
	public enum KeyCode { Escape }
	public enum ScreenOrientation { Unknown, Landscape }

	public static class Mathf { public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length; }
	public static class Random {
		static System.Random r = new();
		public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
		public static int Range(int min, int max) => r.Next(min, max);
	}
	public static class Time { public static float time, deltaTime, timeScale = 1; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
	public static class Input { public static KeyCode? held; public static bool GetKey(KeyCode key) => held == key; }
	public static class Screen { public static ScreenOrientation orientation; }
	public static class AudioListener { public static bool pause; }
	// Kept in a file, so that the next run sees them.
	public static class PlayerPrefs {
		const string file = "playerprefs.txt";
		/// <summary>
		/// Values live in playerprefs.txt in the working directory, and every SetInt or DeleteAll
		/// rewrites that file at once, unlike Unity, which keeps its own store and writes it on
		/// Save or on quit.
		/// </summary>
		static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
		public static int GetInt(string key) => prefs.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
		public static void DeleteAll() { prefs.Clear(); Save(); }
		public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
	}
	public class AsyncOperation { }
	public record WaitForSeconds(float seconds);

	public static class Application {
		public static Dictionary<string, Action> scenes = new();
		public static string loadedLevelName;
		public static bool quit;
		public static void LoadLevel(string name) {
			Console.WriteLine("scene " + name);
			loadedLevelName = name;
			foreach(GameObject g in GameObject.scene.ToList())
				if(!g.keep && g.transform.parent == null) Object.Destroy(g);
			scenes[name]();
		}
		// The old scene runs on while the level loads.
		public static AsyncOperation LoadLevelAsync(string name) {
			// The load happens after a fixed two seconds of game time, unlike Unity, where the
			// delay depends on the loading itself.
			Engine.At(null, 2, () => LoadLevel(name));
			return new AsyncOperation();
		}
		public static void Quit() { Console.WriteLine("quit"); quit = true; }
	}

	// Runs the frames: Start once, Update, due coroutines and invokes, then LateUpdate.
	public static class Engine {
		public const float step = 1 / 64f;
		static List<(MonoBehaviour owner, float at, Action run)> timers = new();
		internal static void At(MonoBehaviour owner, float delay, Action run) => timers.Add((owner, Time.time + delay, run));
		public static void Frame() {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach(MonoBehaviour b in live) {
				if(!b.started && b.Call("Start")) b.started = true;
				b.Call("Update");
			}
			foreach(var t in timers.Where(t => t.at <= Time.time).ToList()) {
				timers.Remove(t);
				if(t.owner is null || !t.owner.destroyed) t.run();
			}
			foreach(MonoBehaviour b in live) b.Call("LateUpdate");
		}
		// A fresh start: no objects and no timers.
		public static void Reset() {
			foreach(GameObject g in GameObject.scene.ToList()) Object.Destroy(g);
			timers.Clear();
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Destruction takes effect at once and OnDestroy is never sent, unlike Unity, which
		/// destroys at the end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object o) {
			if(o is GameObject g) {
				foreach(Transform c in g.transform.children) Destroy(c.gameObject);
				g.SendMessage("OnDisable");
				foreach(Component c in g.GetComponents<Component>()) c.destroyed = true;
				GameObject.scene.Remove(g);
			} else if(o is Component c) {
				(c as MonoBehaviour)?.Call("OnDisable");
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}
		public static void DontDestroyOnLoad(GameObject g) { g.keep = true; }
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject g = new GameObject(original.name + "(Clone)") { tag = original.tag };
			g.transform.position = position;
			g.transform.rotation = rotation;
			// Only components are copied, shallowly, and each copy gets Awake; children are not
			// cloned, unlike Unity, which copies the whole hierarchy.
			foreach(Component c in original.components.Skip(1)) g.Attach((Component)c.MemberwiseClone());
			return g;
		}
		public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		// The loaded scene's objects; prefabs (assets) are not among them.
		internal static List<GameObject> scene = new();
		internal List<Component> components = new();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject(string name, params Type[] types) {
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			scene.Add(this);
			foreach(Type t in types) AddComponent(t);
		}
		internal Component Attach(Component c) {
			c.gameObject = this;
			if(c is Transform t) components[0] = transform = t; else components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}
		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public Component[] GetComponentsInChildren(Type type) => components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren(type))).ToArray();
		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public void SendMessage(string method, params object[] args) {
			foreach(MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Call(method, args);
		}
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}
	// No parent offsets: the local position is the position.
	public class Transform : Component {
		internal List<Transform> children = new();
		public Transform parent { get; private set; }
		public Vector3 position, localScale = new(1, 1, 1), eulerAngles;
		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion rotation { get => new(eulerAngles); set => eulerAngles = value.eulerAngles; }
		/// <summary>
		/// A null parent throws here, unlike Unity, which unparents; an earlier parent also keeps
		/// this transform in its children.
		/// </summary>
		public void SetParent(Transform p) { parent = p; p.children.Add(this); }
		public void Rotate(Vector3 angles) { eulerAngles += angles; }
	}
	public class RectTransform : Transform { }
	public class Behaviour : Component {
		public bool enabled = true;
	}
	public class MonoBehaviour : Behaviour {
		internal bool started;
		// Calls the script's message method, if any, when it may run; true if it may.
		internal bool Call(string method, params object[] args) {
			if(destroyed || !enabled || !gameObject.activeInHierarchy) return false;
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
			return true;
		}
		public void StartCoroutine(IEnumerator routine) {
			if(routine.MoveNext()) Engine.At(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
		}
		public void Invoke(string method, float time) { Engine.At(this, time, () => Call(method)); }
	}
	public class AudioSource : Component { public float volume = 1; }
	public class Renderer : Component { public Material sharedMaterial; public int sortingOrder; }
	public record Material {
		public Vector2 mainTextureOffset;
		public Vector2 GetTextureOffset(string name) => mainTextureOffset;
		public void SetTextureOffset(string name, Vector2 offset) { mainTextureOffset = offset; }
	}
	public class ParticleSystem : Component { public bool isPlaying; public void Play() { isPlaying = true; } }
	public class Collider : Component { }
	public class Rigidbody : Component { }
	public class CharacterJoint : Component { }
}

namespace UnityEngine.UI {
	public class Button : Behaviour {
		// What the scene's OnClick calls.
		public Action onClick;
	}
	public class Image : Component {
		public Color color = new(1, 1, 1, 1);
	}
}

namespace UnityEngine.AI {
	public class NavMeshAgent : Component {
		public Vector3 destination;
		public void SetDestination(Vector3 target) { destination = target; }
	}
}
