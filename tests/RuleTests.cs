/*
 * These tests check the rules and branches behind level progress, rewards, respawns, timers, the
 * boss level, the ad bridge and the pointer. They use Play's helpers and a Win helper that clears
 * a level. Most tests chain several scenes or levels, and each step starts from what the step
 * before left.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules and branches that the game rests on.
public class RuleTests : Play {
	/// <summary>
	/// Two seconds in, every zombie present is killed, then 2.1 s lets the win panel appear.
	/// </summary>
	void Win (int level) {
		Level (level);
		Do ("wait 2");
		Kill (Zombies ().Length);
		Do ("wait 2.1");
	}

	[Fact]
	public void OnlyTheFirstWinOfTheHighestUnlockedLevelUnlocksOneMore () {
		PlayerPrefs.SetInt (PP.UnlockedLevelPrefs, 5);
		Win (2);
		Assert.True (Shown ("winPanel"));
		// A win below the highest unlocked level leaves the unlock at 5.
		Assert.Equal (5, PlayerPrefs.GetInt (PP.UnlockedLevelPrefs));
	}

	[Fact]
	public void NextLeadsToTheFollowingLevelAndAfterTheLastToTheFirst () {
		// Each pair is a level and the level that next should load; after 20 the chain wraps to 1.
		foreach (int[] next in new[] { new[] { 15, 16 }, new[] { 20, 1 } }) {
			Level (next [0]);
			// ShowGameWinDialogue sent to the GameController wins the level without a fight.
			Do ("send GameController ShowGameWinDialogue", "wait 2.1", "click cnext", "wait 0.02");
			Assert.Equal (next [1], PlayerPrefs.GetInt (PP.LevelToLoadPrefs));
		}
	}

	[Fact]
	public void ReplayAndFailNextRestartTheLevelRunning () {
		Win (2);
		Do ("click replay", "wait 2");
		// After a win, replay brings time back and new zombies; fnext after a loss does the same.
		Assert.Equal (1, Time.timeScale);
		Assert.NotEmpty (Zombies ());
		Level (2);
		Do ("send \"FPS Player\" ApplyDamage 100", "wait 2.1", "click fnext", "wait 2");
		Assert.NotEmpty (Zombies ());
	}

	[Fact]
	public void WinningAddsTheCountedCashOnceAndItBuysAGun () {
		Win (5);
		Do ("wait 3");
		Assert.Equal ("4", TextOf ("zombieKilled"));
		// The cash is checked after the further 3 s, so the reward has been added only once.
		Assert.Equal (700, PlayerPrefs.GetInt (PP.CashPrefs));
		Do ("click mainmenu", "wait 0.1", "click mplay", "click store", "click 1", "click buy");
		Assert.Equal ("购买成功！", TextOf ("message"));
		// Buying the 300 gun from 700 leaves 400.
		Assert.Equal ("400", TextOf ("cash"));
	}

	[Fact]
	public void ZombiesRespawnWhileSomeRemainAndWavesComeOneByOne () {
		Level (10);
		Do ("wait 3");
		// Level 10 brings 4 zombies, and after they die a wave of 3 follows within 5 s. Killing
		// those wins.
		Assert.Equal (4, Zombies ().Length);
		Kill (4);
		Do ("wait 5");
		Assert.Equal (3, Zombies ().Length);
		Kill (3);
		Do ("wait 2.1");
		Assert.True (Shown ("winPanel"));

		Level (3);
		Do ("wait 0.5");
		// Level 3 has a single zombie at 0.6 s and a second by 2.1 s.
		Assert.Single (Zombies ());
		Do ("wait 1.5");
		Assert.Equal (2, Zombies ().Length);

		// positions used up while some remain: the next clearing starts one respawn, 2 s on
		Level (16);
		Do ("wait 3");
		Kill (4);
		Do ("wait 5");
		Kill (4);
		Do ("wait 1.9");
		// 1.9 s after the second clearing, the respawn has not come yet.
		Assert.Empty (Zombies ());
	}

	[Fact]
	public void TimedLevelCountsDownAndIsWonAtZero () {
		Level (4);
		Do ("wait 10");
		// The timer reads 50 after 10 s and 0 after 60 s, and the win follows.
		Assert.Equal ("50", TextOf ("TT"));
		Do ("wait 50");
		Assert.Equal ("0", TextOf ("TT"));
		Do ("wait 2.1");
		Assert.True (Shown ("winPanel"));
		Do ("click cnext", "wait 2");
		// Next from the timed level still leads to a level with zombies.
		Assert.NotEmpty (Zombies ());
	}

	[Fact]
	public void Level20IsNotWonBeforeTheBossDiesAndTheMenuStartsWholeAfterIt () {
		PlayerPrefs.SetInt (PP.UnlockedLevelPrefs, 20);
		Win (20);
		for (int wave = 0; wave < 2; wave++) {
			Do ("wait 6");
			// Two more waves come 6 s apart. Even after 12 kills the level is not won while the
			// boss lives.
			Kill (Zombies ().Length);
		}
		Do ("wait 2.1");
		Assert.Equal (12, Level2.zombieCountingCash);
		Assert.False (Shown ("winPanel"));
		Do ("send Boss ApplyDamage 1000", "wait 2.1");
		Assert.True (Shown ("winPanel"));
		// Killing the boss wins, and the unlock passes the last level, to 21.
		Assert.Equal (21, PlayerPrefs.GetInt (PP.UnlockedLevelPrefs));
		PlayerPrefs.SetInt (PP.musicPrefs, 1);
		string log = Start ("mainmenu") + Do ("wait 0.02", "click mplay", "click play");
		// The main menu must build its level buttons with 21 unlocked and print no Error.
		Assert.DoesNotContain ("Error", log);
		Assert.True (Get<AudioSource> ("MainMenu").mute);
		Assert.True (Get<Button> ("20").enabled);
	}

	[Fact]
	public void AdsStaySilentForTheDisplayStatusesThatTheCodeExcludes () {
		Start ("splash");
		Do ("wait 0.1");
		// A failed init leaves displayStatus at 0, and the ad calls then stay silent.
		Assert.Contains ("init fail", Do ("send AdManager FzInitResult {\"result\":\"fail\",\"type\":\"2\"}"));
		Assert.Equal (0, AdManager.displayStatus);
		Assert.DoesNotContain ("Android", Do ("send SuperSDK instl AdManager", "send SuperSDK video AdManager"));
		Do ("send AdManager FzInitResult {\"result\":\"success\",\"type\":\"1\"}");
		// With type 1, the interstitial call goes through but the video call does not.
		string log = Do ("send SuperSDK instl AdManager", "send SuperSDK video AdManager");
		Assert.Contains ("instl start", log);
		Assert.DoesNotContain ("video", log);
		Assert.Contains ("show video fail", Do ("send AdManager FzVideoADResult {\"result\":false}"));
		// A failed video leaves RewardeVal at 0.
		Assert.Equal (0, Get<AdManager> ("AdManager").RewardeVal);
	}

	[Fact]
	public void PointerFiresWithGunsAndCloseMeleeButNotGrenades () {
		Level (2);
		Do ("wait 1");
		GameObject zombie = Zombies () [0];
		// weapon, close, fires, crosshair shown
		foreach (int[] weapon in new[] { new[] { 10, 1, 0, 0 }, new[] { 1, 0, 0, 0 }, new[] { 1, 1, 1, 0 }, new[] { 3, 0, 1, 1 }, new[] { 10, 1, 0, 1 } }) {
			// The player stands 0.5 below the zombie and 2 or 5 units behind it along z.
			GameObject.Find ("FPS Player").transform.position = zombie.transform.position + new Vector3 (0, -0.5f, weapon [1] == 1 ? -2 : -5);
			Do ("weapon " + weapon [0], "aim " + zombie.name, "wait 0.02");
			// The rows run in order in one level, each on the state the previous row left. So
			// weapon 10 close up gives a hidden crosshair in the first row and a shown one in the
			// last, while the crosshair stays red in every row.
			Assert.Equal (weapon [2] == 1, WeaponBehavior.autoFire);
			Assert.Equal (weapon [3] == 1, Get<Image> ("crosshair").enabled);
			Assert.Equal (Color.red, Get<Image> ("crosshair").color);
		}
	}
}
