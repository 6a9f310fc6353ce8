// Stand-in for the Unity engine (UnityEngine), a host program that is not here: the members the
// game calls, doing their work in plain C#, and MonoBehaviour.runFrame, the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Detaches at once and accepts only GameObjects. Unity defers destruction to the end of
		/// the frame and also destroys components.
		/// </summary>
		public static void Destroy (Object obj) {
			Transform transform = ((GameObject)obj).transform;
			transform.parent = null;
			Transform.roots.Remove(transform);
		}

		public static GameObject Instantiate (GameObject original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			Transform copy = copyTree(original.transform, copies);
			foreach (Object o in copies.Values) {
				for (Type type = o.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(o) is Object value && copies.ContainsKey(value)) {
							field.SetValue(o, copies[value]);
						}
					}
				}
			}
			copy.parentTransform = null;
			Transform.roots.Add(copy);
			List<GameObject> active = new List<GameObject>();
			copy.gameObject.collect(active);
			foreach (MonoBehaviour behaviour in active.SelectMany(go => go.components.OfType<MonoBehaviour>())) {
				behaviour.wake();
			}
			return copy.gameObject;
		}

		static Transform copyTree (Transform original, Dictionary<Object, Object> copies) {
			GameObject go = (GameObject)original.gameObject.MemberwiseClone();
			copies[original.gameObject] = go;
			go.components = new List<Component>();
			foreach (Component component in original.gameObject.components) {
				Component componentCopy = (Component)component.MemberwiseClone();
				copies[component] = componentCopy;
				go.components.Add(componentCopy);
			}
			Transform copy = (Transform)copies[original];
			copy.children = new List<Transform>();
			foreach (Transform child in original.children) {
				Transform childCopy = copyTree(child, copies);
				childCopy.parentTransform = copy;
				copy.children.Add(childCopy);
			}
			return copy;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return GameObject.activeObjects().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Transform.roots.Add(transform);
		}

		public static GameObject Find (string name) {
			return activeObjects().Find(go => go.name == name);
		}

		public static List<GameObject> activeObjects () {
			List<GameObject> active = new List<GameObject>();
			foreach (Transform root in Transform.roots.ToArray()) {
				root.gameObject.collect(active);
			}
			return active;
		}

		internal void collect (List<GameObject> active) {
			if (activeSelf) {
				active.Add(this);
				foreach (Transform child in transform.children) {
					child.gameObject.collect(active);
				}
			}
		}

		public T GetComponent<T> () {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent (Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Only flips the flag, so Awake waits for the next runFrame. Unity calls Awake as soon as
		/// an object is activated for the first time.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		public static List<Coroutine> coroutines = new List<Coroutine>();
		bool awoken;
		bool started;

		/// <summary>
		/// The coroutine stays in a static list until it ends, and any yield other than
		/// WaitForSeconds waits one frame. Unity stops coroutines when their object is deactivated
		/// or destroyed, and waits for a yielded coroutine to finish.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine { routine = routine };
			if (coroutine.step()) {
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		internal void wake () {
			if (!awoken) {
				awoken = true;
				call("Awake");
			}
		}

		void call (string method) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		/// <summary>
		/// Calls only Awake, Start and OnGUI, with OnGUI once per frame. Unity also calls Update
		/// and may call OnGUI several times a frame.
		/// </summary>
		public static void runFrame (float deltaTime) {
			Time.frameCount++;
			Coroutine[] due = coroutines.Where(c => Time.time >= c.resumeAt).ToArray();
			List<MonoBehaviour> behaviours = GameObject.activeObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			behaviours.ForEach(b => b.wake());
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.call("Start");
			}
			foreach (Coroutine coroutine in due) {
				if (!coroutine.step()) {
					coroutines.Remove(coroutine);
				}
			}
			GUILayout.shown.Clear();
			GameObject.activeObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList().ForEach(b => b.call("OnGUI"));
			GUILayout.pressed = null;
			Time.time += deltaTime;
		}
	}

	public class Coroutine {
		public IEnumerator routine;
		public float resumeAt;

		internal bool step () {
			try {
				if (!routine.MoveNext()) {
					return false;
				}
			} catch (Exception e) {
				Debug.LogError(e.Message);
				return false;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public static List<Transform> roots = new List<Transform>();
		public List<Transform> children = new List<Transform>();
		internal Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				(parentTransform == null ? roots : parentTransform.children).Remove(this);
				parentTransform = value;
				(value == null ? roots : value.children).Add(this);
			}
		}

		public Vector3 position {
			// Ignores rotation and scale, which Unity applies through the parents.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public static readonly Color black = new Color();
	}

	public static class Mathf {
		public static int Abs (int value) {
			return Math.Abs(value);
		}

		public static float Abs (float value) {
			return Math.Abs(value);
		}
	}

	public static class Debug {
		public static bool isDebugBuild = true;
		public static List<string> lines = new List<string>();

		public static void Log (object message) {
			lines.Add(message.ToString());
		}

		public static void LogError (object message) {
			lines.Add("Error: " + message);
		}
	}

	public static class PlayerPrefs {
		public static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue) {
			return values.GetValueOrDefault(key, defaultValue);
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		/// <summary>
		/// Values stay in memory; Unity writes them to disk.
		/// </summary>
		public static void Save () {
		}
	}

	public static class Application {
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentData")).FullName;

		public static void OpenURL (string url) {
			Debug.Log("OpenURL " + url + " (no browser here)");
		}
	}

	public static class Caching {
		public static bool enabled = true;
		public static bool ready = true;
	}

	public class WWW : IDisposable {
		public byte[] bytes;
		public string error;
		int frame = Time.frameCount;

		/// <summary>
		/// Reads the whole file or download synchronously in the constructor. Unity downloads in
		/// the background.
		/// </summary>
		public WWW (string url) {
			try {
				Uri uri = new Uri(url);
				bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : new HttpClient().GetByteArrayAsync(uri).Result;
			} catch (Exception e) {
				error = (e.InnerException ?? e).Message;
			}
		}

		/// <summary>
		/// The version is ignored and nothing is cached, unlike in Unity.
		/// </summary>
		public static WWW LoadFromCacheOrDownload (string url, int version) {
			return new WWW(url);
		}

		public bool isDone { get { return Time.frameCount > frame; } }

		public float progress { get { return isDone ? 1 : 0; } }

		public AssetBundle assetBundle {
			get {
				try {
					return new AssetBundle { zip = new ZipArchive(new MemoryStream(bytes)) };
				} catch (InvalidDataException) {
					return null;
				}
			}
		}

		public void Dispose () {
		}
	}

	public class AssetBundle : Object {
		internal ZipArchive zip;

		public T LoadAsset<T> (string name) where T : Object, new() {
			return zip.Entries.Any(e => Path.ChangeExtension(e.FullName, null) == name) ? new T { name = name } : null;
		}
	}

	public class Sprite : Object {
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>
		/// A missing file throws here, whereas Unity's Resources.Load gives null.
		/// </summary>
		public static T Load<T> (string path) where T : TextAsset, new() {
			return new T { name = path, text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) };
		}
	}

	public class Animator : Component {
		public string trigger;

		public void SetTrigger (string name) {
			trigger = name;
		}
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public enum FullScreenMovieScalingMode { AspectFit }

	public static class Handheld {
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) {
			Debug.Log("Movie " + path + " played full screen (" + controlMode + ", " + scalingMode + ")");
		}
	}

	public static class GUILayout {
		public static List<string> shown = new List<string>();
		public static string pressed;

		public static bool Button (string text) {
			shown.Add(text);
			return text == pressed;
		}
	}

	public class BoxCollider : Component {
		public bool enabled = true;
	}

	public static class Screen {
		public static int height = 1080;
	}

	public static class Time {
		public static float time;
		public static int frameCount;
	}

	public static class Social {
		public static LocalUser localUser = new LocalUser();
	}

	public class LocalUser {
		public void Authenticate (Action<bool> callback) {
			Debug.Log("Sign-in asked: no sign-in service here, refused");
			callback(false);
		}
	}
}
