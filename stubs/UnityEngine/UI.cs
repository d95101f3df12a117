// Stand-in for Unity's UI (UnityEngine.UI, not rebuilt): Text, Image and Button hold their state; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		// the handlers that the scene wires to the button
		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action> ();

			public void AddListener (Action call) {
				listeners.Add (call);
			}

			public void Invoke () {
				listeners.ForEach (Engine.Run);
			}
		}
	}
}
