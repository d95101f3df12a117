// The start: plays the Unity player's part for the game's scripts. It registers the four scenes (built in
// code in Scenes.cs), runs frames of 0.02 s and takes typed commands, one a line (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main (string[] args) {
		// The first argument names the scene to open; with no argument the run begins on "splash".
		Start (args.Length > 0 ? args [0] : "splash");
		string line;
		// The loop ends at the end of input, when a frame sets Engine.quit, or when Command
		// returns false for "quit".
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			try {
				if (!Command (line)) {
					return;
				}
			} catch (Exception e) when (e is FormatException || e is ArgumentException) {
				// A FormatException or ArgumentException from parsing a bad argument only prints
				// this line, and reading goes on; any other exception ends Main.
				Console.WriteLine ("not understood: " + line);
			}
		}
	}

	public static void Start (string scene) {
		Scenes.Register ();
		Engine.Restart (scene);
	}

	// false once the player quits
	public static bool Command (string line) {
		// Group 1 is the command word, group 2 a double-quoted name that may hold spaces, group 3
		// an unquoted name, and group 4 the rest. For example, send "FPS Player" ApplyDamage 100
		// gives send, FPS Player and "ApplyDamage 100". A line that does not match, such as an
		// empty one, leaves every group empty and falls to the unknown-command branch.
		Match m = Regex.Match (line, "^\\s*(\\w+)(?:\\s+(?:\"([^\"]*)\"|(\\S+)))?(?:\\s+(.*))?$");
		// At most one of groups 2 and 3 matches, so joining them gives the name in either form.
		string command = m.Groups [1].Value, name = m.Groups [2].Value + m.Groups [3].Value, rest = m.Groups [4].Value;
		switch (command) {
		case "quit":
			return false;
		case "wait":
			// Seconds become whole frames. With 0.02 s frames, wait 1.9 runs 95 frames. Rounding
			// keeps a quotient such as 4.9999 from losing a frame. The count stops early once a
			// frame sets Engine.quit.
			for (int frames = (int)Math.Round (float.Parse (name, CultureInfo.InvariantCulture) / Engine.frameTime); frames > 0 && !Engine.quit; frames--) {
				Engine.Frame ();
			}
			return true;
		case "show":
			if (name == "") {
				foreach (GameObject o in UnityEngine.SceneManagement.SceneManager.GetActiveScene ().GetRootGameObjects ()) {
					Show (o.transform, "");
				}
			} else {
				// A missing name has already been reported by Active, and ShowComponents then
				// prints nothing.
				ShowComponents (Active (name));
			}
			return true;
		case "key":
			// An unknown key name makes Enum.Parse throw ArgumentException, which Main reports.
			Engine.Press ((KeyCode)Enum.Parse (typeof (KeyCode), name));
			break;
		case "weapon":
			PlayerWeapons.currentSelectedWeapon = int.Parse (name);
			break;
		case "click":
			GameObject pressed = Active (name);
			Button button = pressed ? pressed.GetComponent<Button> () : null;
			// A found object without an enabled Button is reported. A missing one was already
			// reported by Active. Only an enabled button's handlers run, and no frame follows the
			// click.
			if (pressed && (button == null || !button.enabled)) {
				Console.WriteLine (name + " is not an enabled button");
			} else if (button != null) {
				button.onClick.Invoke ();
			}
			return true;
		case "send":
		case "goto":
		case "aim":
			// For send the named object itself receives the message; goto moves "FPS Player" onto
			// the target, and aim turns "FPS Camera" toward it.
			GameObject target = Active (name), mover = command == "send" ? target : Active (command == "goto" ? "FPS Player" : "FPS Camera");
			if (!target || !mover) {
				return true;
			} else if (command == "send") {
				Send (target, rest);
				return true;
			} else if (command == "goto") {
				mover.transform.position = target.transform.position;
			} else {
				mover.transform.LookAt (target.transform.position);
			}
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			return true;
		}
		// the scripts see a key, a move or a weapon in the next frame
		Engine.Frame ();
		return true;
	}

	static GameObject Active (string name) {
		GameObject o = GameObject.Find (name);
		if (!o) {
			Console.WriteLine ("nothing active is named " + name);
		}
		return o;
	}

	// the argument goes as the type that the method takes
	static void Send (GameObject target, string rest) {
		// The text splits at the first space only, so "ApplyDamage 100" gives the method
		// ApplyDamage and the argument "100". A JSON argument keeps its spaces. With no space, the
		// message goes with a null value.
		string[] parts = rest.Split (new[] { ' ' }, 2);
		object value = null;
		if (parts.Length > 1) {
			// The first MonoBehaviour on the target whose type has a method of that name, as
			// Engine.Method finds it, fixes the argument's type. ApplyDamage(float) turns "100"
			// into 100f.
			MethodInfo method = target.GetComponents<MonoBehaviour> ().Select (b => Engine.Method (b.GetType (), parts [0])).FirstOrDefault (x => x != null);
			// When no such method is found, or it does not take exactly one parameter, the
			// argument stays a string.
			Type type = method != null && method.GetParameters ().Length == 1 ? method.GetParameters () [0].ParameterType : typeof (string);
			value = Convert.ChangeType (parts [1], type, CultureInfo.InvariantCulture);
		}
		target.SendMessage (parts [0], value);
	}

	static void Show (Transform t, string indent) {
		// An inactive object hides its whole subtree from the listing.
		if (!t.gameObject.activeSelf) {
			return;
		}
		Text text = t.GetComponent<Text> ();
		// The text of a Text component follows the name after a colon, and the tests read it back
		// from this output.
		Console.WriteLine (indent + t.name + (text != null ? ": " + text.text : ""));
		foreach (Transform child in t) {
			Show (child, indent + "  ");
		}
	}

	static void ShowComponents (GameObject o) {
		foreach (Component c in o ? o.GetComponents<Component> () : new Component[0]) {
			Console.WriteLine (c.GetType ().Name);
			// The walk climbs from the concrete type to Component with DeclaredOnly, so each
			// member prints once at the type that declares it, and members of Component and its
			// bases are left out.
			for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
				foreach (MemberInfo member in t.GetMembers (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)) {
					FieldInfo field = member as FieldInfo;
					PropertyInfo property = member as PropertyInfo;
					// Indexed properties are skipped, because GetValue would need index arguments.
					if (field != null || property != null && property.GetIndexParameters ().Length == 0) {
						Console.WriteLine ("  " + member.Name + " = " + Format (field != null ? field.GetValue (c) : property.GetValue (c)));
					}
				}
			}
		}
	}

	static string Format (object value) {
		if (value is UnityEngine.Object) {
			// A Unity object prints its name, and a destroyed or null one prints "null" through
			// Unity's bool conversion.
			return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
		}
		// Strings are excluded, since they are IEnumerable of char; other collections print
		// recursively, as [a, b].
		if (value is IEnumerable && !(value is string)) {
			return "[" + string.Join (", ", ((IEnumerable)value).Cast<object> ().Select (Format)) + "]";
		}
		return value == null ? "null" : value.ToString ();
	}
}
