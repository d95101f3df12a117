// The game's four scenes, built in code as Unity's scene files would hold them: the objects, names, tags
// and field values that the scripts use, and every button wired to the handler that the code names.
// Art is absent: an object with a name stands for a picture, a model or a sound.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Each entry maps a scene name to a builder that Engine.Load runs after it destroys every
	/// object that was not kept. A builder therefore only creates objects, and loading a name that
	/// is not registered here logs an error and builds nothing.
	/// </summary>
	public static void Register () {
		Engine.scenes ["splash"] = SplashScene;
		Engine.scenes ["cutscenes"] = CutscenesScene;
		Engine.scenes ["mainmenu"] = MainMenuScene;
		Engine.scenes ["gameplay"] = GameplayScene;
	}

	/// <summary>
	/// The parent is attached before the position is set, so the position is a world position, not
	/// one relative to the parent; for example, menuPath points are placed at world (20,5,0) even
	/// though their parent sits at (0,5,0). The default position is the origin.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true, Vector3 position = default (Vector3)) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = position;
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// AddComponent runs the component's Awake before this returns, so any field the caller assigns
	/// afterwards is not yet set during Awake.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Make (name, parent, active).AddComponent<T> ();
	}

	static Text Label (string name, GameObject parent, string text, bool active = true) {
		Text label = Add<Text> (name, parent, active);
		label.text = text;
		return label;
	}

	/// <summary>
	/// The listener hands the clicked Button to the handler, so one shared handler such as
	/// MainMenuButtonClick receives whichever button was pressed.
	/// </summary>
	static Button Press (string name, GameObject parent, Action<Button> click) {
		Button button = Add<Button> (name, parent);
		button.onClick.AddListener (() => click (button));
		return button;
	}

	/// <summary>
	/// The panel is a root object, and each button becomes a child named by its string, which is
	/// what lets Child find it later.
	/// </summary>
	static GameObject Panel (string name, bool active, Action<Button> click, params string[] buttons) {
		GameObject panel = Make (name, null, active);
		foreach (string button in buttons) {
			Press (button, panel, click);
		}
		return panel;
	}

	static GameObject Child (GameObject parent, string name) {
		// Only direct children are searched, and the first exact name match wins. If there is no
		// match, FindChild gives null and .gameObject throws.
		return parent.transform.FindChild (name).gameObject;
	}

	// count objects named name1, name2 ... from first, each step further
	static GameObject[] Row (GameObject parent, string name, int count, Vector3 first, Vector3 step, bool active = true) {
		GameObject[] row = new GameObject[count];
		for (int i = 0; i < count; i++) {
			// Names count from 1, so three objects are named cutscene1, cutscene2 and cutscene3.
			// Positions run first, first+step, first+2·step; for example, (20,5,0), (20,5,20),
			// (20,5,40).
			row [i] = Make (name + (i + 1), parent, active, first + step * i);
		}
		return row;
	}

	static GameObject Trigger (string name, GameObject parent, Vector3 position) {
		// The object is made active, and its collider is flagged isTrigger, so an overlap that
		// begins sends OnTriggerEnter to both sides instead of OnCollisionEnter. The radius stays
		// at the default 0.5.
		GameObject trigger = Make (name, parent, true, position);
		Collider collider = trigger.AddComponent<Collider> ();
		collider.isTrigger = true;
		return trigger;
	}

	static void SplashScene () {
		Add<AdManager> ("AdManager");
		Add<Splash> ("Splash").logo = Make ("logo");
	}

	static void CutscenesScene () {
		cutscenes c = Add<cutscenes> ("cutscenes");
		// Every image starts inactive, at the origin.
		c.images = Row (null, "cutscene", 3, Vector3.zero, Vector3.zero, false);
		c.loadingScreen = Make ("loadingScreen", null, false);
		// The skip button is a root object, and its handler ignores the button it receives.
		Press ("skip", null, b => c.skipButton ());
	}

	static void MainMenuScene () {
		mainmenucontroller m = Add<mainmenucontroller> ("MainMenu");
		m.gameObject.AddComponent<AudioSource> ();
		// A single handler serves every button on the menu, main menu, settings, exit, store and
		// level panels.
		Action<Button> click = m.MainMenuButtonClick;
		m.menuPanel = Panel ("menuPanel", true, click, "mplay");
		m.mainMenuPanel = Panel ("mainMenuPanel", false, click, "play", "store", "settings", "rateus", "more", "freecash", "exit");
		m.settingsPanel = Panel ("settingsPanel", false, click, "soundon", "soundoff", "musicon", "musicoff", "settingsclose");
		// These lookups must come after the Panel call that created the buttons; otherwise Child
		// throws.
		m.soundOn = Child (m.settingsPanel, "soundon");
		m.soundOff = Child (m.settingsPanel, "soundoff");
		m.musicOn = Child (m.settingsPanel, "musicon");
		m.musicOff = Child (m.settingsPanel, "musicoff");
		m.exitPanel = Panel ("exitPanel", false, click, "exityes", "exitno");
		// The exit button already carries the shared click listener; this second listener also
		// shows exitPanel.
		Child (m.mainMenuPanel, "exit").GetComponent<Button> ().onClick.AddListener (() => m.exitPanel.SetActive (true));
		m.cashText = Label ("cash", null, "");
		m.buttonClickGameObject = Add<AudioSource> ("clickSound").gameObject;
		m.loadingScreen = Make ("loadingScreen", null, false);
		m.loadingScreen2 = Make ("loadingScreen2", null, false);

		m.storePanel = Panel ("storePanel", false, click, "gunequip", "storeback");
		m.storeGameObjects = Make ("storeGameObjects", null, false);
		m.guns = Row (m.storeGameObjects, "gun", 4, Vector3.zero, Vector3.zero, false);
		m.gunsproperties = Row (m.storeGameObjects, "gunProperties", 4, Vector3.zero, Vector3.zero, false);
		// The prices line up by index with guns, so both must hold four entries.
		m.gunPrices = new int[] { 300, 0, 0, 1000 };
		// Buttons are named "1" to "4" after guns.Length, so adding a gun adds a button, but
		// gunPrices has to grow to match.
		for (int i = 1; i <= m.guns.Length; i++) {
			Press (i.ToString (), m.storePanel, m.storeGunsButtonClick);
		}
		m.buyButtonGameObject = Press ("buy", m.storePanel, b => m.buyButtonClick ()).gameObject;
		m.lockGameObject = Make ("lock", m.storePanel, false);
		m.priceText = Label ("price", m.storePanel, "");
		m.notEnoughCashText = Label ("message", m.storePanel, "", false).gameObject;

		m.levelSeletionPanel = Panel ("levelSeletionPanel", false, click, "levelback");
		m.levelsGameObject = Make ("levelButtons", m.levelSeletionPanel);
		// There are twenty buttons, matching the twenty entries of gc.levels in the gameplay
		// scene. Each starts disabled and has a hidden "Text" label and a visible "Lock" child.
		for (int i = 1; i <= 20; i++) {
			Button level = Press (i.ToString (), m.levelsGameObject, m.levelsButtonClick);
			level.enabled = false;
			Label ("Text", level.gameObject, "", false);
			Make ("Lock", level.gameObject);
		}

		uiPathMovement menuCamera = Add<uiPathMovement> ("menuCamera");
		menuCamera.moveInLoop = true;
		menuCamera.pathGameObject = Make ("menuPath", null, true, new Vector3 (0, 5, 0));
		// The path object sits at (0,5,0), and its three points are at world positions (20,5,0),
		// (20,5,20) and (20,5,40).
		menuCamera.pathGameObject.AddComponent<pathGizmos> ().points = Row (menuCamera.pathGameObject, "point", 3, new Vector3 (20, 5, 0), new Vector3 (0, 0, 20));
	}

	static void GameplayScene () {
		GameController gc = Add<GameController> ("GameController");
		// The tag only helps a lookup while the object is active, because FindGameObjectWithTag
		// skips inactive objects.
		gc.gameObject.tag = "GC";
		Action<Button> click = gc.gamePlayButtonClick;

		FPSPlayer player = Add<FPSPlayer> ("FPS Player");
		player.gameObject.tag = "Player";
		player.gameObject.AddComponent<Collider> ().radius = 1;
		gc.playerGameobject = player.gameObject;
		// localPosition is set after Make, so this offset is relative to the player: half a unit
		// above it.
		Pointer pointer = Add<Pointer> ("FPS Camera", player.gameObject);
		pointer.transform.localPosition = new Vector3 (0, 0.5f, 0);
		pointer.gunAimImage = Add<Image> ("crosshair").gameObject;
		gc.headTorchLight = Add<Light> ("headTorch", pointer.gameObject).gameObject;

		// The controls panel starts visible, and its torch and pause buttons go to
		// gamePlayButtonClick.
		Panel ("controls", true, click, "torch", "pause");
		gc.autoshoot = Press ("AutoShooting", null, b => gc.AutoShooting ()).gameObject;
		gc.autoshoot.SetActive (false);
		gc.manualshoot = Press ("ManualShooting", null, b => gc.ManualShooting ()).gameObject;
		gc.firebutton = Make ("fire");
		gc.message = Panel ("message", false, b => gc.messagehide (), "messagehide");
		gc.tutorialPanel = Make ("tutorialPanel", null, false);
		// "replay" and "mainmenu" appear on the pause, win and lose panels. Each is a separate
		// button, but all of them reach the same handler under the same name.
		gc.pausePanel = Panel ("pausePanel", false, click, "resume", "replay", "mainmenu");
		gc.winPanel = Panel ("winPanel", false, click, "cnext", "replay", "mainmenu");
		// The order of the array fixes which counter is which: index 0 is zombieKilled and index 3
		// is totalReward.
		gc.winningTexts = new Text[] { Counter ("zombieKilled", gc.winPanel), Counter ("killCash", gc.winPanel), Counter ("levelReward", gc.winPanel), Counter ("totalReward", gc.winPanel) };
		gc.losePanel = Panel ("losePanel", false, click, "fnext", "loserevive", "mainmenu");
		gc.loseTexts = new Text[] { Counter ("L", gc.losePanel) };
		gc.loadingScreen = Make ("loadingScreen", null, false);

		brefingText briefing = Add<brefingText> ("MessageDialogue");
		briefing.gameObject.tag = "MessageDialogue";
		briefing.gameObject.AddComponent<AudioSource> ();
		// The background starts hidden, so the label under it is inactive in the hierarchy as
		// well.
		briefing.backGround = Add<Image> ("briefingBackground", briefing.gameObject, false).gameObject;
		briefing.backGround.AddComponent<Animation> ();
		briefing.brefingTextGameObject = Label ("briefingText", briefing.backGround, "");

		GameObject timer = Make ("TBG");
		timer.tag = "TBG";
		Label ("TT", timer, "").gameObject.tag = "TT";
		Image bossBar = Add<Image> ("bossBar");
		bossBar.gameObject.tag = "BZH";
		bossBar.gameObject.AddComponent<BossHealthBarScript> ();
		Add<RotatingMap> ("minimap");
		Text headshot = Label ("headshot", null, "HEADSHOT!");
		headshot.gameObject.AddComponent<hideMe> ().headShotText = headshot.gameObject;
		Label ("hint", null, "Kill the zombies").gameObject.AddComponent<HideMeText> ().timeToHide = 3;
		Add<SManager> ("ambientSound").gameObject.AddComponent<AudioSource> ();
		Add<Animator> ("D1").enabled = false;
		Add<Animator> ("ED").enabled = false;
		PlayerPath ambulance = Add<PlayerPath> ("ambulance");
		ambulance.moveInLoop = true;
		ambulance.pathGameObject = Make ("ambulancePath", null, true, new Vector3 (-30, 0, 0));
		// The two points are children of the path object, at world positions (-30,0,10) and
		// (-30,0,20). The returned array is not kept.
		Row (ambulance.pathGameObject, "point", 2, new Vector3 (-30, 0, 10), new Vector3 (0, 0, 10));

		// Because the holder is inactive, every level beneath it is inactive in the hierarchy.
		// Their behaviours get no Start or Update, their colliders are skipped, and tag lookups do
		// not find them.
		GameObject holder = Make ("levels", null, false);
		gc.levels = new GameObject[20];
		// Index 0 holds the training level, and index n-1 holds Level n for n from 2 to 20.
		gc.levels [0] = TrainingLevel (holder);
		for (int n = 2; n <= 20; n++) {
			gc.levels [n - 1] = ZombieLevel (holder, n);
		}
	}

	static Text Counter (string name, GameObject panel) {
		// Each counter starts at the text "0".
		Text counter = Label (name, panel, "0");
		counter.gameObject.AddComponent<AudioSource> ();
		counter.gameObject.AddComponent<textCountingScript> ();
		return counter;
	}

	static GameObject TrainingLevel (GameObject holder) {
		Level1 level = Add<Level1> ("Level1", holder);
		level.initialPositionOfPlayer = Make ("start", level.gameObject, true, new Vector3 (0, 0, -10));
		// The three objectives are hidden, at (0,0,10), (10,0,10) and (20,0,10).
		level.objectives = Row (level.gameObject, "objective", 3, new Vector3 (0, 0, 10), new Vector3 (10, 0, 0), false);
		Arrow arrow = Add<Arrow> ("arrow", level.gameObject);
		// The up trigger sits 2 units above the arrow and the down trigger 2 units below it, at
		// the same x and z.
		arrow.transform.position = new Vector3 (20, 2, -10);
		arrow.gameObject.AddComponent<Collider> ();
		arrow.upArrow = Trigger ("Up", level.gameObject, new Vector3 (20, 4, -10)).transform;
		arrow.downArrow = Trigger ("Down", level.gameObject, new Vector3 (20, 0, -10)).transform;
		Trigger ("table", level.gameObject, new Vector3 (-10, 0, 0)).AddComponent<DialogueShow> ().MessageNo = 10001;
		Trigger ("firingRange", level.gameObject, new Vector3 (-10, 0, 20)).AddComponent<MessageSenderToGameController> ().messageToSend = "ManualShooting";
		return level.gameObject;
	}

	static GameObject ZombieLevel (GameObject holder, int n) {
		Level2 level = Add<Level2> ("Level" + n, holder);
		level.gameObject.tag = "MC";
		// Worked values: at n=2, health is 70 and 2+2/2 gives 3 zombies; at n=20, health is 250
		// and there are 12 zombies. The division is integer division, so n=3 also gives 3 zombies.
		level.enemyZombieHealth = 50 + 10 * n;
		level.totalZombiesToSpawn = 2 + n / 2;
		// Waves fall on levels 3, 6, 9, 12, 15 and 18.
		level.sendWave = n % 3 == 0;
		// The timer runs on levels 4, 9, 14 and 19.
		level.timerActive = n % 5 == 4;
		level.CountDownTime = 60;
		level.initialPositionOfPlayer = Make ("start", level.gameObject, true, new Vector3 (0, 0, -10));
		level.zombiePositionGameObject = Make ("zombiePositions", level.gameObject, true, new Vector3 (0, 0, 20));
		// The four positions are world (-15,0,20), (-5,0,20), (5,0,20) and (15,0,20), not offsets
		// from the parent at (0,0,20).
		Row (level.zombiePositionGameObject, "position", 4, new Vector3 (-15, 0, 20), new Vector3 (10, 0, 0));
		// The templates stay inactive under this hidden parent. A copy made with Instantiate keeps
		// the zombie's own active flag but has no parent, so the copy runs.
		GameObject templates = Make ("zombies", level.gameObject, false);
		level.zombiePrefabs = new GameObject[] { Zombie ("ZombieA", templates), Zombie ("ZombieB", templates) };
		if (n == 20) {
			// The boss is built directly in the level rather than under the templates, so it shows
			// whenever the level does.
			GameObject boss = Zombie ("Boss", level.gameObject);
			boss.transform.position = new Vector3 (0, 0, 40);
			boss.GetComponent<CharacterDamage> ().hitPoints = 500;
			boss.AddComponent<LastLevelBossZombieHealthManager> ();
		}
		if (n == 2 || n == 16 || n == 17) {
			DialogueShow door = Trigger ("dialogue", level.gameObject, new Vector3 (10, 0, 0)).AddComponent<DialogueShow> ();
			// Level 2 gets 20001, level 16 gets 1600099 and level 17 gets 1700099. All of these
			// fit in an int.
			door.MessageNo = n == 2 ? 20001 : n * 100000 + 99;
			door.doNotDestroyMe = n == 17;
		}
		return level.gameObject;
	}

	static GameObject Zombie (string name, GameObject parent) {
		// Make leaves the zombie active; only the inactive templates parent hides it.
		GameObject zombie = Make (name, parent);
		zombie.tag = "Flesh";
		zombie.layer = 13;
		// The Awake of each added component runs here, before the caller sets any fields such as
		// hitPoints.
		zombie.AddComponent<Collider> ().radius = 1;
		zombie.AddComponent<CharacterDamage> ();
		return zombie;
	}
}
