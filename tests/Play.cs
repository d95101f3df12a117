/*
 * These helpers drive the game in this process exactly as typed commands drive Program. Each test
 * gets a fresh instance, whose constructor redirects the console and resets PlayerPrefs and the
 * static fields that tests change. Do records how long the captured output was, runs commands, and
 * returns only the text printed since. Run instead starts a separate process, for behaviour that
 * must survive a restart. The game's state is static and shared, so tests must not run in
 * parallel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Drives the host's commands as a player types them, each test from cleared PlayerPrefs and a new run.
public abstract class Play {
	readonly StringWriter log = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from empty prefs and these
	/// statics reset.
	/// </summary>
	protected Play () {
		Console.SetOut (log);
		PlayerPrefs.DeleteAll ();
		Pointer.autocheck = false;
		PlayerWeapons.currentSelectedWeapon = 0;
		AdManager.displayStatus = 0;
	}

	protected string Start (string scene) {
		return Do (() => Program.Start (scene));
	}

	protected string Level (int level) {
		PlayerPrefs.SetInt (PP.LevelToLoadPrefs, level);
		// The 0.1 s wait, five frames, gives the level time to load.
		return Start ("gameplay") + Do ("wait 0.1");
	}

	// what the game printed meanwhile
	protected string Do (params string[] commands) {
		// Command's result is ignored, so "quit" does nothing here.
		return Do (() => Array.ForEach (commands, c => Program.Command (c)));
	}

	string Do (Action action) {
		int from = log.GetStringBuilder ().Length;
		action ();
		return log.ToString ().Substring (from);
	}

	// a whole run of the program in folder, its standard input given
	protected static string Run (string folder, string scene, string input) {
		// This launches the built assembly through dotnet, with the scene as its argument.
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", typeof (Program).Assembly.Location + " " + scene) { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process run = Process.Start (start)) {
			run.StandardInput.Write (input);
			// Closing input makes ReadLine return null in Main, which ends the run even without
			// quit.
			run.StandardInput.Close ();
			// All output is read before WaitForExit, so a full output pipe cannot stall the child.
			string output = run.StandardOutput.ReadToEnd ();
			run.WaitForExit ();
			return output;
		}
	}

	protected static bool Shown (string name) {
		// This relies on GameObject's bool conversion, so a name not found gives false.
		return GameObject.Find (name);
	}

	protected static T Get<T> (string name) {
		// A name not found throws NullReferenceException here.
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static string TextOf (string name) {
		return Get<Text> (name).text;
	}

	protected static GameObject[] Zombies () {
		return SceneManager.GetActiveScene ().GetRootGameObjects ().Where (o => o.name.StartsWith ("Zombie")).ToArray ();
	}

	protected void Kill (int count) {
		for (int i = 0; i < count; i++) {
			// Each round sends lethal damage to the first zombie and runs one frame, so the next
			// call finds a different first zombie.
			Do ("send " + Zombies () [0].name + " ApplyDamage 1000", "wait 0.02");
		}
	}
}
