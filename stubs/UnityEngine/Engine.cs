// Stand-in for the Unity player loop (not rebuilt): frames, Start/Update, Invoke, coroutines,
// end-of-frame destruction and scene loads, driven by the host through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float frameTime = 0.02f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string activeScene;
		public static bool quit;
		internal static KeyCode key;
		internal static float clock;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> toDestroy = new List<GameObject> ();
		internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>> ();
		internal static string sceneToLoad;
		internal static AsyncOperation loading;

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		// the key is down for the next frame
		public static void Press (KeyCode pressed) {
			key = pressed;
		}

		public static void Frame () {
			// Each frame lasts a fixed 0.02 seconds of scaled time and runs FixedUpdate once.
			// Unity uses the real frame time and may run FixedUpdate zero or several times in a
			// frame.
			Time.deltaTime = frameTime * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour b in Running ()) {
				if (IsRunning (b) && started.Add (b)) {
					Call (b, "Start", null);
				}
			}
			if (Time.timeScale > 0) {
				Broadcast ("FixedUpdate");
				Physics.Step ();
			}
			Broadcast ("Update");
			foreach (Invocation i in invokes.ToArray ()) {
				if (i.due <= clock && invokes.Contains (i)) {
					if (i.repeat > 0) {
						i.due += i.repeat;
					} else {
						invokes.Remove (i);
					}
					Call (i.target, i.method, null);
				}
			}
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> r in routines.ToArray ()) {
				// Whatever a coroutine yields, it resumes on the next frame; Unity honours
				// WaitForSeconds and similar yield instructions.
				if (!r.Key || !Run (r.Value.MoveNext)) {
					routines.Remove (r);
				}
			}
			key = KeyCode.None;
			foreach (GameObject o in toDestroy.ToArray ()) {
				DestroyNow (o);
			}
			toDestroy.Clear ();
			if (sceneToLoad != null) {
				string scene = sceneToLoad;
				sceneToLoad = null;
				Load (scene);
			}
		}

		// to every started behaviour that is running
		static void Broadcast (string method) {
			foreach (MonoBehaviour b in Running ()) {
				if (IsRunning (b) && started.Contains (b)) {
					Call (b, method, null);
				}
			}
		}

		// a new run of the player: nothing kept, time running
		public static void Restart (string scene) {
			foreach (GameObject o in objects.ToArray ()) {
				DestroyNow (o);
			}
			toDestroy.Clear ();
			sceneToLoad = null;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			quit = false;
			Load (scene);
		}

		static void Load (string scene) {
			if (!scenes.ContainsKey (scene)) {
				Debug.LogError ("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject o in objects.ToArray ()) {
				if (!o.transform.root.gameObject.kept) {
					DestroyNow (o);
				}
			}
			activeScene = scene;
			scenes [scene] ();
			// The async load completes within the same frame, and allowSceneActivation is ignored.
			// Unity holds a load whose allowSceneActivation is false before activation.
			if (loading != null) {
				loading.isDone = true;
				loading = null;
			}
		}

		static void DestroyNow (GameObject o) {
			foreach (Transform child in o.transform.children.ToArray ()) {
				DestroyNow (child.gameObject);
			}
			o.destroyed = true;
			o.components.ForEach (c => c.destroyed = true);
			objects.Remove (o);
			invokes.RemoveAll (i => i.target.gameObject == o);
			Transform parent = o.transform.parent;
			if (parent != null) {
				parent.children.Remove (o.transform);
			}
		}

		static List<MonoBehaviour> Running () {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static bool IsRunning (MonoBehaviour b) {
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		public static MethodInfo Method (Type type, string name) {
			for (Type t = type; t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == name);
				if (m != null) {
					return m;
				}
			}
			return null;
		}

		// calls the method by name, private ones too; false when there is none
		internal static bool Call (Component target, string name, object value) {
			MethodInfo m = Method (target.GetType (), name);
			if (m == null) {
				return false;
			}
			object[] args = m.GetParameters ().Length == 0 ? null : new object[] { value };
			Run (() => m.Invoke (target, args));
			return true;
		}

		// what a script throws is logged, as Unity does, and the frame goes on
		internal static bool Run (Func<bool> step) {
			try {
				return step ();
			} catch (Exception e) {
				if (e is TargetInvocationException) {
					e = e.InnerException;
				}
				Debug.LogError (e.GetType ().Name + ": " + e.Message);
				return false;
			}
		}

		internal static void Run (Action action) {
			Run (() => {
				action ();
				return true;
			});
		}

		// a copy of the hierarchy; fields that point into it point at the copy
		internal static GameObject Clone (GameObject original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, copies);
			copy.name = original.name + "(Clone)";
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in copies.Where (p => p.Key is Component && !(p.Key is Transform))) {
				// Only public fields are copied to the clone, whereas Unity also copies private
				// serialized fields.
				foreach (FieldInfo f in pair.Key.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
					object value = f.GetValue (pair.Key);
					Array array = value as Array;
					if (array != null && typeof (Object).IsAssignableFrom (array.GetType ().GetElementType ())) {
						array = (Array)array.Clone ();
						for (int i = 0; i < array.Length; i++) {
							array.SetValue (Mapped (array.GetValue (i), copies), i);
						}
						value = array;
					}
					f.SetValue (pair.Value, Mapped (value, copies));
				}
			}
			foreach (MonoBehaviour b in copies.Values.OfType<MonoBehaviour> ()) {
				Call (b, "Awake", null);
			}
			return copy;
		}

		static object Mapped (object value, Dictionary<Object, Object> copies) {
			Object copy;
			return value is Object && copies.TryGetValue ((Object)value, out copy) ? copy : value;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject (original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive (original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				Component made = (Component)Activator.CreateInstance (c.GetType ());
				made.gameObject = copy;
				copy.components.Add (made);
				copies [c] = made;
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, copy.transform, copies);
			}
			return copy;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode {
		None,
		Escape
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.key == key;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("Error: " + message);
		}

		public static void DrawLine (Vector3 start, Vector3 end, Color color) {
		}
	}

	public static class Gizmos {
		public static void DrawLine (Vector3 from, Vector3 to) {
		}
	}

	public enum RuntimePlatform {
		Android
	}

	public static class Application {
		/// <summary>
		/// This always reports Android, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL (string url) {
			// Nothing is opened; the URL is only logged.
			Debug.Log ("OpenURL " + url);
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public class AsyncOperation {
		public bool isDone;
		public bool allowSceneActivation;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;

		public GameObject[] GetRootGameObjects () {
			// Roots kept across loads are listed too; Unity keeps those objects in a separate
			// scene.
			return Engine.objects.Where (o => o.transform.parent == null).ToArray ();
		}
	}

	public static class SceneManager {
		public static Scene GetActiveScene () {
			return new Scene { name = Engine.activeScene };
		}

		// loads at the end of the frame
		public static void LoadScene (string sceneName) {
			Engine.sceneToLoad = sceneName;
		}

		public static AsyncOperation LoadSceneAsync (string sceneName) {
			LoadScene (sceneName);
			return Engine.loading = new AsyncOperation ();
		}
	}
}
