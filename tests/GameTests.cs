/*
 * Each test plays one feature of the game in this process through Play's helpers. It opens a scene
 * or a level, types the same commands a player would, and waits in seconds of 0.02 s frames. It
 * then checks which objects are active, the texts on screen, PlayerPrefs, static fields and the
 * printed log. The waits are chosen on either side of a timed step, so a pair of checks pins when
 * that step happens.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each thing the game does, played from the host.
public class GameTests : Play {
	[Fact]
	public void SplashHidesTheLogoThenLoadsTheMainMenuKeepingTheAdManager () {
		// The log holds the Android calls, which the stub logs when the ad bridge starts.
		string log = Start ("splash") + Do ("wait 1.9");
		Assert.Contains ("ADManager.getInstance().init(com.unity3d.player.UnityPlayer.currentActivity, AdManager)", log);
		Assert.True (Shown ("logo"));
		// The logo is still shown at 1.9 s and gone by 2.1 s, while the splash scene stays active
		// until the main menu loads by 4.1 s.
		Do ("wait 0.2");
		Assert.False (Shown ("logo"));
		Assert.Equal ("splash", Engine.activeScene);
		Do ("wait 2");
		Assert.Equal ("mainmenu", Engine.activeScene);
		// The AdManager object is found in the main menu after the scene change.
		Assert.True (Shown ("AdManager"));
	}

	[Fact]
	public void CutscenesShowEachImageInTurnThenTheMainMenuOrAtOnceOnSkip () {
		Start ("cutscenes");
		Do ("wait 0.1");
		Assert.True (Shown ("cutscene1"));
		// cutscene2 has replaced cutscene1 by 6.6 s, and the main menu follows by 19.6 s.
		Do ("wait 6.5");
		Assert.False (Shown ("cutscene1"));
		Assert.True (Shown ("cutscene2"));
		Do ("wait 13");
		Assert.Equal ("mainmenu", Engine.activeScene);
		Start ("cutscenes");
		Do ("click skip");
		Assert.True (Shown ("loadingScreen"));
		// After skip the loading screen shows at once, and one frame later the main menu is
		// active.
		Do ("wait 0.02");
		Assert.Equal ("mainmenu", Engine.activeScene);
	}

	[Fact]
	public void MainMenuButtonsOpenAndCloseTheirPanels () {
		Start ("mainmenu");
		// On the first panel, Escape makes no exit call, and goto finds no player in this scene.
		Assert.DoesNotContain ("onExit", Do ("key Escape"));
		Assert.Contains ("nothing active is named FPS Player", Do ("goto exit"));
		Do ("click mplay");
		Assert.False (Shown ("menuPanel"));
		// Each row holds the opening button, the closing button and the panel. The panel must
		// replace mainMenuPanel and then give way to it again.
		foreach (string[] pair in new[] { new[] { "play", "levelback", "levelSeletionPanel" }, new[] { "store", "storeback", "storePanel" }, new[] { "settings", "settingsclose", "settingsPanel" } }) {
			Do ("click " + pair [0]);
			Assert.True (Shown (pair [2]));
			Assert.False (Shown ("mainMenuPanel"));
			Do ("click " + pair [1]);
			Assert.False (Shown (pair [2]));
			Assert.True (Shown ("mainMenuPanel"));
		}
		// Once back on mainMenuPanel, Escape reaches the plugin's onExit, as the exit button does.
		Assert.Contains ("getInstance().onExit(com.unity3d.player.UnityPlayer.currentActivity)", Do ("key Escape"));
		Assert.Contains ("onExit(", Do ("click exit"));
		Do ("click exitno");
		Assert.False (Shown ("exitPanel"));
		// With two commands, Do returns both outputs joined.
		string log = Do ("click rateus", "click more");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=", log);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/dev?id=", log);
		Do ("click exit", "click exityes");
		// exityes sets Engine.quit, which would also end Main's read loop.
		Assert.True (Engine.quit);
	}

	[Fact]
	public void SoundAndMusicSettingsAreStoredAndKeptOverARestart () {
		string folder = Directory.CreateTempSubdirectory ().FullName;
		// Two separate runs share the folder as their working directory. The second run must show
		// the choices made in the first, which ended with quit.
		Run (folder, "mainmenu", "click mplay\nclick settings\nclick soundon\nclick musicon\nquit\n");
		string shown = Run (folder, "mainmenu", "wait 0.1\nclick mplay\nclick settings\nshow\nshow MainMenu\n");
		// Removing carriage returns keeps the match line-ending neutral, and the two-space indent
		// marks children in the show listing.
		Assert.Contains ("  soundoff\n  musicoff\n  settingsclose", shown.Replace ("\r", ""));
		Assert.Contains ("mute = True", shown);

		// With both prefs at 1, opening the settings plays no click. Pressing soundoff and
		// musicoff stores 0, swaps in the soundon button and unmutes MainMenu, and the next click
		// plays.
		PlayerPrefs.SetInt (PP.soundPrefs, 1);
		PlayerPrefs.SetInt (PP.musicPrefs, 1);
		Start ("mainmenu");
		Do ("wait 0.02", "click mplay", "click settings");
		Assert.False (Get<AudioSource> ("clickSound").isPlaying);
		Do ("click soundoff", "click musicoff");
		Assert.Equal (0, PlayerPrefs.GetInt (PP.soundPrefs));
		Assert.True (Shown ("soundon"));
		Assert.False (Shown ("soundoff"));
		Assert.False (Get<AudioSource> ("MainMenu").mute);
		Do ("click settingsclose");
		Assert.True (Get<AudioSource> ("clickSound").isPlaying);

		PlayerPrefs.SetInt (PP.soundPrefs, 1);
		// A level started with soundPrefs 1 mutes ambientSound and sets MessageDialogue's volume
		// to 0.
		Level (2);
		Assert.True (Get<AudioSource> ("ambientSound").mute);
		Assert.Equal (0, Get<AudioSource> ("MessageDialogue").volume);
	}

	[Fact]
	public void UnlockedLevelsCanBePressedAndLoadTheGameplay () {
		// With three levels unlocked, button 3 shows its number without a Lock, while 4 keeps its
		// Lock and has no enabled Button.
		PlayerPrefs.SetInt (PP.UnlockedLevelPrefs, 3);
		Start ("mainmenu");
		Do ("wait 0.02", "click mplay", "click play");
		Transform three = GameObject.Find ("3").transform;
		Assert.Equal ("3", three.FindChild ("Text").GetComponent<Text> ().text);
		Assert.False (three.FindChild ("Lock").gameObject.activeSelf);
		Assert.True (GameObject.Find ("4").transform.FindChild ("Lock").gameObject.activeSelf);
		Assert.Contains ("4 is not an enabled button", Do ("click 4"));
		// The refused click leaves LevelToLoadPrefs at its default of 0.
		Assert.Equal (0, PlayerPrefs.GetInt (PP.LevelToLoadPrefs));
		Do ("click 3");
		Assert.Equal (3, PlayerPrefs.GetInt (PP.LevelToLoadPrefs));
		Assert.True (Shown ("loadingScreen"));
		Assert.False (Shown ("loadingScreen2"));
		// Two frames after the click, the chosen level's prefab is in the scene.
		Do ("wait 0.04");
		Assert.True (Shown ("Level3(Clone)"));
	}

	[Fact]
	public void StoreShowsAGunAndBuysItFromTheCash () {
		// A cash of 100 is below the price of 300, so the first buy fails with the message shown.
		PlayerPrefs.SetInt (PP.CashPrefs, 100);
		Start ("mainmenu");
		Do ("wait 0.02", "click mplay", "click store", "click 1");
		Assert.True (Shown ("gun1"));
		Assert.True (Shown ("gunProperties1"));
		Assert.True (Shown ("lock"));
		Assert.Equal ("300", TextOf ("price"));
		Do ("click buy");
		Assert.Equal ("金币不足！", TextOf ("message"));
		PlayerPrefs.SetInt (PP.CashPrefs, 500);
		// The cash label shows the new 500 only after the wait.
		Do ("wait 2.1");
		Assert.Equal ("500", TextOf ("cash"));
		Do ("click buy");
		Assert.Equal ("购买成功！", TextOf ("message"));
		// A buy costs 300 here, and 500 − 300 leaves 200.
		Assert.Equal ("200", TextOf ("cash"));
		Assert.False (Shown ("lock"));
		Assert.False (Shown ("buy"));
		Do ("click 2");
		Assert.False (Shown ("gun1"));
		Assert.Equal ("已拥有", TextOf ("price"));
		Do ("click gunequip");
		Assert.Equal ("已装备", TextOf ("message"));
		// Equipping gun 2 sets the static finalSelectedGun to 2.
		Assert.Equal (2, mainmenucontroller.finalSelectedGun);
	}

	[Fact]
	public void GameplayControlsPauseTorchAndShootingModes () {
		Level (1);
		Assert.True (Shown ("message"));
		// While the message is up the tutorial stays hidden. It shows within 0.6 s of messagehide
		// and is gone 2 s later.
		Do ("wait 1");
		Assert.False (Shown ("tutorialPanel"));
		Do ("click messagehide", "wait 0.6");
		Assert.True (Shown ("tutorialPanel"));
		Do ("wait 2");
		Assert.False (Shown ("tutorialPanel"));
		Do ("click torch");
		Assert.False (Get<Light> ("headTorch").enabled);
		Do ("click ManualShooting");
		Assert.True (Pointer.autocheck);
		Assert.True (Shown ("fire"));
		Do ("click AutoShooting");
		Assert.False (Pointer.autocheck);
		Assert.False (Shown ("fire"));
		Do ("click pause");
		// Pausing stops time and silences the listener, resume undoes it, and Escape reopens the
		// pause panel.
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (0, AudioListener.volume);
		Do ("click resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("pausePanel"));
		Do ("key Escape");
		Assert.True (Shown ("pausePanel"));

		// With PlayerPrefs cleared, the gameplay scene falls back to Level1.
		PlayerPrefs.DeleteAll ();
		Start ("gameplay");
		Do ("wait 0.02");
		Assert.True (Shown ("Level1(Clone)"));
		Level (5);
		Assert.True (Shown ("Level5(Clone)"));
	}

	[Fact]
	public void TrainingLevelStepsThroughItsObjectivesToTheWin () {
		Level (1);
		Do ("click messagehide", "wait 0.5");
		Assert.False (Shown ("TBG"));
		Assert.Equal (0, PlayerPrefs.GetInt ("UnlockWeaponNo2"));
		Assert.True (Shown ("objective1"));
		Assert.StartsWith ("Doctor: Vi", TextOf ("briefingText"));
		// Half a second after messagehide, the first objective is shown, the briefing has started
		// typing, and the player stands at (0, 0, -10).
		Assert.Equal (new Vector3 (0, 0, -10), GameObject.Find ("FPS Player").transform.position);
		Do ("send Level1(Clone) UpdateObjective");
		Assert.False (Shown ("objective1"));
		Assert.True (Shown ("objective2"));
		// Each UpdateObjective advances one step, and the third completes the level. The weapon
		// unlock is stored by 1.9 s, while the win panel waits until 2.1 s.
		Do ("send Level1(Clone) UpdateObjective", "send Level1(Clone) UpdateObjective", "wait 1.9");
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockWeaponNo2"));
		Assert.False (Shown ("winPanel"));
		Do ("wait 0.2");
		Assert.True (Shown ("winPanel"));

		Level (1);
		// A levelFailed message brings the lose panel within 2.1 s.
		Do ("click messagehide", "send Level1(Clone) levelFailed", "wait 2.1");
		Assert.True (Shown ("losePanel"));
	}

	[Fact]
	public void ZombieLevelSpawnsItsZombiesAndIsWonWhenAllAreDead () {
		Level (2);
		Do ("wait 2");
		Assert.Equal (3, Zombies ().Length);
		// Two seconds in, three zombies stand with 70 hit points each.
		Assert.All (Zombies (), z => Assert.Equal (70, z.GetComponent<CharacterDamage> ().hitPoints));
		Assert.Equal (new Vector3 (-15, 0, 20), Zombies () [0].transform.position);
		Kill (2);
		// The counter rises once per zombie killed: two kills give 2.
		Assert.Equal (2, Level2.zombieCountingCash);
		Kill (1);
		Do ("wait 2");
		Assert.True (Shown ("winPanel"));
	}

	[Fact]
	public void WinAndLoseDialoguesTallyAndLeadOn () {
		PlayerPrefs.SetInt (PP.UnlockedLevelPrefs, 2);
		Level (2);
		Do ("wait 2");
		Kill (3);
		// Winning level 2 while it is the highest unlocked raises the unlock to 3.
		Assert.Equal (3, PlayerPrefs.GetInt (PP.UnlockedLevelPrefs));
		Do ("wait 2.1");
		// Time is stopped by 2.1 s, and 2 s later the tally reads 3 kills at 50 each, giving 150.
		// With the 200 level reward the total is 350, all added to a cash of 0.
		Assert.Equal (0, Time.timeScale);
		Do ("wait 2");
		Assert.Equal ("3", TextOf ("zombieKilled"));
		Assert.Equal ("150", TextOf ("killCash"));
		Assert.Equal ("200", TextOf ("levelReward"));
		Assert.Equal ("350", TextOf ("totalReward"));
		Assert.Equal (350, PlayerPrefs.GetInt (PP.CashPrefs));
		Do ("click cnext", "wait 0.1");
		Assert.Equal (3, PlayerPrefs.GetInt (PP.LevelToLoadPrefs));
		Assert.True (Shown ("Level3(Clone)"));

		Do ("wait 1");
		Kill (1);
		// One kill, and 100 damage to the player's 100 hit points, brings the lose panel. Its L
		// shows 50 for the one kill, which raises the cash from 350 to 400.
		Do ("send \"FPS Player\" ApplyDamage 100", "wait 2.1");
		Assert.True (Shown ("losePanel"));
		Do ("wait 1");
		Assert.Equal ("50", TextOf ("L"));
		Assert.Equal (400, PlayerPrefs.GetInt (PP.CashPrefs));
		// Reviving restores full health, hides the panel and restarts time.
		Do ("send GameController reviveFunction");
		Assert.Equal (100, Get<FPSPlayer> ("FPS Player").hitPoints);
		Assert.False (Shown ("losePanel"));
		Assert.Equal (1, Time.timeScale);
		Do ("click pause", "click mainmenu", "wait 0.02");
		Assert.Equal ("mainmenu", Engine.activeScene);
	}

	[Fact]
	public void BriefingTypesALetterEach50msThenFadesAndHides () {
		Level (2);
		int before = TextOf ("briefingText").Length;
		Do ("wait 0.5");
		// A letter every 0.05 s gives 10 letters in 0.5 s.
		Assert.Equal (before + 10, TextOf ("briefingText").Length);
		Do ("wait 4.5");
		Assert.Equal ("Zombie with virus can be seen in the hall. You need to kill other zombies before chasing him.", TextOf ("briefingText"));
		Do ("wait 2.5");
		// The full text stays shown until 7.6 s, and its background is gone by 8.6 s.
		Assert.True (Shown ("briefingBackground"));
		Do ("wait 1");
		Assert.False (Shown ("briefingBackground"));
		Do ("goto dialogue", "wait 0.22");
		// The dialogue trigger hides itself once reached and starts typing its own line.
		Assert.Equal ("Offi", TextOf ("briefingText"));
		Assert.False (Shown ("dialogue"));

		Level (16);
		Do ("goto dialogue");
		// On levels 16 and 17 the trigger enables the Animators D1 and ED, and on 17 the trigger
		// stays shown.
		Assert.True (Get<Animator> ("D1").enabled);
		Level (17);
		Do ("goto dialogue");
		Assert.True (Get<Animator> ("ED").enabled);
		Assert.True (Shown ("dialogue"));
		Level (2);
		// A dialogue reached at 4.8 s, during the first briefing, still ends fully typed.
		Do ("wait 4.7", "goto dialogue", "wait 3.2");
		Assert.Equal ("Officer Beware of zombies they are hidden inside ward rooms", TextOf ("briefingText"));
	}

	[Fact]
	public void TriggerSendsItsMessageToTheGameController () {
		Level (1);
		// Walking into firingRange switches to manual shooting, as the ManualShooting button does.
		Do ("click messagehide", "goto firingRange");
		Assert.True (Pointer.autocheck);
		Assert.True (Shown ("fire"));
	}

	[Fact]
	public void PointerTurnsRedAndFiresOnZombiesWithAGun () {
		Level (2);
		Do ("wait 1", "weapon 2", "aim ZombieA(Clone)", "aim ZombieB(Clone)");
		// With weapon 2 aimed at a zombie, the crosshair turns red and autoFire is set; aiming at
		// something else resets both.
		Assert.Equal (Color.red, Get<Image> ("crosshair").color);
		Assert.True (Get<Image> ("crosshair").enabled);
		Assert.True (WeaponBehavior.autoFire);
		Do ("aim dialogue");
		Assert.Equal (Color.white, Get<Image> ("crosshair").color);
		Assert.False (WeaponBehavior.autoFire);
	}

	[Fact]
	public void BossBarShowsOnlyOnLevel20WithTheBossShareOfHealth () {
		Level (2);
		Assert.False (Shown ("bossBar"));
		Level (20);
		Do ("send Boss ApplyDamage 125", "wait 0.02");
		// 125 damage leaving a fill of 0.75 means the bar shows 1 − 125/500, if it holds the
		// boss's remaining share of a 500 maximum.
		Assert.Equal (0.75f, Get<Image> ("bossBar").fillAmount);
	}

	[Fact]
	public void AdsBridgePassesCallsToThePluginAsDisplayStatusAllows () {
		Start ("splash");
		Do ("wait 0.1");
		// A successful init of type 2 sets displayStatus to 2, and then all three ad calls reach
		// the plugin.
		Assert.Contains ("displayStatus = 2", Do ("send AdManager FzInitResult {\"result\":\"success\",\"type\":\"2\"}"));
		string log = Do ("send SuperSDK instl AdManager", "send SuperSDK video AdManager", "send SuperSDK banner AdManager");
		foreach (string call in new[] { "instl", "video", "banner" }) {
			Assert.Contains ("getInstance()." + call + "(com.unity3d.player.UnityPlayer.currentActivity, AdManager)", log);
		}
		Assert.Contains ("show video :over", Do ("send AdManager FzVideoADResult {\"result\":true,\"state\":\"over\"}"));
		// A finished video sets RewardeVal to 1.
		Assert.Equal (1, Get<AdManager> ("AdManager").RewardeVal);
		Assert.Contains ("show inert success", Do ("send AdManager FzInertADResult {\"result\":true}"));
		Assert.Contains ("show inert fail", Do ("send AdManager FzInertADResult {\"result\":false}"));
	}

	[Fact]
	public void MoversBobSpinAndFollowTheirPathsAndTextsHide () {
		Start ("mainmenu");
		Do ("wait 0.02");
		Vector3 start = GameObject.Find ("menuCamera").transform.position;
		// The menu camera starts on point1 and leaves it within 1 s.
		Assert.Equal (GameObject.Find ("point1").transform.position, start);
		Do ("wait 1");
		Assert.NotEqual (start, GameObject.Find ("menuCamera").transform.position);
		Level (1);
		Assert.True (Shown ("headshot") && Shown ("hint"));
		Do ("click messagehide");
		float lowest = 9, highest = -9;
		Quaternion map = GameObject.Find ("minimap").transform.rotation;
		for (int i = 0; i < 40; i++) {
			Do ("wait 0.1");
			lowest = Math.Min (lowest, GameObject.Find ("arrow").transform.position.y);
			highest = Math.Max (highest, GameObject.Find ("arrow").transform.position.y);
		}
		// Over 4 s the arrow bobs below a height of 1 and above 3, the minimap turns, and the two
		// texts hide.
		Assert.True (lowest < 1 && highest > 3);
		Assert.NotEqual (map, GameObject.Find ("minimap").transform.rotation);
		Assert.False (Shown ("headshot") || Shown ("hint"));
		// to and fro between its two points, never at the path's own place
		float nearest = 99, farthest = 0;
		for (int i = 0; i < 100; i++) {
			Do ("wait 0.1");
			float z = GameObject.Find ("ambulance").transform.position.z;
			nearest = Math.Min (nearest, z);
			farthest = Math.Max (farthest, z);
		}
		Assert.True (nearest > 9 && nearest < 12 && farthest > 18);
	}
}
