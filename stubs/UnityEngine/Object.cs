// Stand-in for the Unity engine (not rebuilt): objects, components, the hierarchy and behaviours,
// holding real state, with only the members that the game, the other stand-ins and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		public override string ToString () {
			return name + " (" + GetType ().FullName + ")";
		}

		public static void Destroy (Object o) {
			// The cast means that destroying a component throws InvalidCastException here, whereas
			// Unity removes just that component.
			Engine.toDestroy.Add ((GameObject)o);
		}

		public static void DontDestroyOnLoad (Object o) {
			((GameObject)o).transform.root.gameObject.kept = true;
		}

		public static GameObject Instantiate (GameObject original) {
			return Engine.Clone (original);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Clone (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool kept;
		bool active = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			// No OnEnable or OnDisable is called, unlike Unity.
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			// Awake runs even when the object is inactive; Unity waits until the object is first
			// activated.
			Engine.Call (c, "Awake", null);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		// the object itself, then its children whose own active flag is on, depth-first
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> (components.OfType<T> ());
			foreach (Transform child in transform.children) {
				if (child.gameObject.activeSelf) {
					found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
				}
			}
			return found.ToArray ();
		}

		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ()) {
				received |= Engine.Call (b, methodName, value);
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) {
			Debug.Log (message);
		}

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, due = Engine.clock + time, repeat = -1 });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, due = Engine.clock + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName) {
			Engine.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}

		// runs to its first yield now, then a step each frame
		public void StartCoroutine (IEnumerator routine) {
			if (Engine.Run (routine.MoveNext)) {
				Engine.routines.Add (new KeyValuePair<MonoBehaviour, IEnumerator> (this, routine));
			}
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public void Translate (Vector3 translation) {
			position = position + TransformDirection (translation);
		}

		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler (eulers);
		}

		public void LookAt (Vector3 worldPosition) {
			rotation = Quaternion.LookRotation (worldPosition - position);
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault (c => c.name == name);
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator ();
		}
	}
}
