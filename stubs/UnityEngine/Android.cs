// Stand-in for Unity's Android bridge to the ad plugin (com.brirevio.ad.ADManager), which is not rebuilt:
// each GetStatic, CallStatic and Call is logged, and answered with a stand-in object named after the call.
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		protected string name;

		public AndroidJavaObject (string name) {
			this.name = name;
		}

		protected string Logged (string member, object[] args) {
			string call = name + "." + member + (args == null ? "" : "(" + string.Join (", ", args) + ")");
			Debug.Log ("Android: " + call);
			return call;
		}

		public void Call (string methodName, params object[] args) {
			Logged (methodName, args);
		}

		public void Dispose () {
		}

		public override string ToString () {
			return name;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}

		public T GetStatic<T> (string fieldName) {
			return (T)(object)new AndroidJavaObject (Logged (fieldName, null));
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			return (T)(object)new AndroidJavaObject (Logged (methodName, args));
		}
	}
}
