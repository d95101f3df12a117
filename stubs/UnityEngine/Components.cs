// Stand-in for Unity's built-in components, plain physics and PlayerPrefs (not rebuilt): nothing is
// drawn or sounded; colliders are spheres; PlayerPrefs are kept in a plain file in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		public bool mute;
		public float volume = 1;
		public bool isPlaying;

		/// <summary>
		/// Play only sets isPlaying, and nothing here ever clears it; Unity plays the clip and
		/// clears the flag when the clip ends.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Light : Behaviour {
	}

	public class Animator : Behaviour {
	}

	public class Animation : Behaviour {
		public void Play () {
		}
	}

	/// <summary>
	/// A collider here is a sphere of the given radius around its object's position, and any object
	/// can carry one; Unity's base Collider is abstract and has no radius.
	/// </summary>
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();

		static Collider[] Colliders () {
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<Collider> ()).ToArray ();
		}

		// a fixed step: colliders that begin to overlap meet
		internal static void Step () {
			Collider[] all = Colliders ();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all [i], b = all [j];
					if (Vector3.Distance (a.transform.position, b.transform.position) < a.radius + b.radius) {
						Tuple<Collider, Collider> pair = Tuple.Create (a, b);
						now.Add (pair);
						if (!touching.Contains (pair)) {
							Meet (a, b);
							Meet (b, a);
						}
					}
				}
			}
			touching = now;
		}

		static void Meet (Collider self, Collider other) {
			foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour> ()) {
				if (self.isTrigger || other.isTrigger) {
					Engine.Call (b, "OnTriggerEnter", other);
				} else {
					Engine.Call (b, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
				}
			}
		}

		// the nearest collider met within maxDistance; one that holds the origin is not met
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = maxDistance };
			Vector3 dir = direction.normalized;
			foreach (Collider c in Colliders ()) {
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot (toCentre, dir);
				float aside = toCentre.sqrMagnitude - along * along;
				if (toCentre.magnitude < c.radius || along < 0 || aside > c.radius * c.radius) {
					continue;
				}
				float distance = along - (float)Math.Sqrt (c.radius * c.radius - aside);
				if (distance <= hitInfo.distance) {
					hitInfo = new RaycastHit { distance = distance, point = origin + dir * distance, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			return values.TryGetValue (key, out value) ? value : 0;
		}

		/// <summary>
		/// Every SetInt writes the file at once, whereas Unity holds changes until PlayerPrefs.Save
		/// or quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			values [key] = value;
			Save ();
		}

		public static bool HasKey (string key) {
			return values.ContainsKey (key);
		}

		public static void DeleteAll () {
			values.Clear ();
			Save ();
		}

		static void Save () {
			File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
		}
	}
}
