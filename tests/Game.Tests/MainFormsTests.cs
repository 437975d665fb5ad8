/*
 * Drives the pause, out-of-oxygen, results, level-tool and reminder flows end to end. Each flow
 * starts a scene through Play.Start, whose callback writes PlayerPrefs and save fields for that
 * scene. It then feeds Play.Run command strings (click paths, waits, taps, screen dumps).
 * Assertions check the indented screen tree, the game singletons, PlayerPrefs, Player.log, the
 * recorded Android calls and the scheduled notifications. ToRun is the shared route into a live
 * run, and Took fakes a run's takings. The static properties go through MainData.Instance and the
 * singletons at each use instead of caching them.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.iOS;
using Xunit;

/// <summary>
/// Jobs 15-19: pause, out of oxygen, results, the level test tool and the reminder; then the rules they rest on
/// (the revive price, the results' gold and record, the free-gold count, the reminder's time).
/// </summary>
public class MainFormsTests
{
	/// <summary>
	/// Path prefixes that are joined with a child name to build click commands for the pause,
	/// save-me and results panels and the level tool.
	/// </summary>
	const string Pause = "Canvas/PausedForm/Panel/", SaveMe = "Canvas/SaveMeForm/Panel/", Results = "Canvas/ResultsForm/Panel/", Tool = "Canvas/LevelTestTool/";

	static GameSaveII Save { get { return MainData.Instance.gameSave; } }
	static DataManager_AllRules Rules { get { return MainData.Instance.dataManager_AllRules; } }
	static long Now { get { return UtilityClass.GetTimeStampInt(); } }
	static bool Paused { get { return SceneManager.singleTon.isPaused; } }
	/// <summary>
	/// Reads the whole Player.log on every access, so a check sees everything logged so far in the
	/// run.
	/// </summary>
	static string Log { get { return File.ReadAllText(Path.Combine(Play.SaveFolder, "Player.log")); } }

	/// <summary>From the title through the role selector's Play to a run past its intro, on a save past the tutorial plus what <paramref name="save"/> writes.</summary>
	static void ToRun(Action save = null)
	{
		// Setting guided1 to 1 marks the tutorial as done; the optional save action runs after it,
		// so a test can add to or override that save.
		Play.Start("Cover", () => { PlayerPrefs.SetInt("guided1", 1); if (save != null) save(); });
		// The last wait of 10 seconds covers the run's intro, which the next line checks has
		// ended.
		Play.Run("wait 4", "click Canvas/Cover/But_Start", "wait 2", "click Canvas/MenuView/RoleSelector/But_Play", "wait 10");
		Assert.False(Story.NowPlaying);
	}

	/// <summary>The run's takings as pickups and digging would leave them.</summary>
	static void Took(int gold, int gems, int depth)
	{
		// Writes the counters directly, so the results form sees these takings without any real
		// pickup or digging.
		MainData.Instance.player.getGold = gold;
		MainData.Instance.player.getGem = gems;
		SceneManager.singleTon.depth = depth;
	}

	[Fact]
	public void PauseOffersOptionsSharesTheCaptureResumesAndQuitsToTheResults()
	{
		ToRun(() => PlayerPrefs.SetInt("diamond", 60));
		// The screen dump indents two spaces per level, so the asserted substrings pin exact
		// parent and child nesting as well as order.
		string paused = Play.Run("click Canvas/TopView/ButPuase", "wait 1", "screen");
		Assert.True(Paused);
		Assert.Contains("PausedForm\n    Panel\n      Menu\n      Resume\n      Share\n", paused);
		Assert.Contains("MenuView\n    Cover\n      But_Option\n", paused);
		// the run's start took a mana from a full bar and started the refill clock then
		Assert.Matches("Value \"4\"\n      Time \"(10:00|09:5[0-9])\"", paused);
		// TopView and the Depth readout are hidden while the pause form is up.
		Assert.DoesNotContain("TopView", paused);
		Assert.DoesNotContain("Depth", paused);
		Assert.Contains("FormCanvas\n  Shop\n", Play.Run("click Canvas/ResView/Gold/But_Add", "wait 0.5", "screen"));
		Assert.DoesNotContain("Shop", Play.Run("click FormCanvas/Shop/Panel/But_Close", "wait 1", "screen"));
		// a mana refill bought from the bar leaves the run paused under the pause form
		Play.Run("click Canvas/ResView/Mana/But_Add", "wait 1", "click FormCanvas/EnergyForm/Panel/pay", "wait 1");
		Assert.True(Paused);
		Assert.Contains("FormCanvas\n  OptionList\n", Play.Run("click Canvas/MenuView/Cover/But_Option", "wait 2", "screen"));
		string back = Play.Run("click Canvas/MenuView/Option/But_Close", "wait 1", "screen");
		Assert.DoesNotContain("OptionList", back);
		Assert.Contains("MenuView\n    Cover\n      But_Option\n", back);

		// the picture was taken as the pause began; Share hands it to the share sheet
		string png = Path.Combine(Play.SaveFolder, "screencapture.png");
		Assert.True(File.Exists(png));
		// The log holds no share line before the click, so the imagePath check after Share is
		// caused by that click.
		Assert.DoesNotContain("share result", Log);
		Play.Run("click " + Pause + "Share", "wait 0.5");
		Assert.Contains("\"imagePath\":\"" + png + "\"", Log);

		string resumed = Play.Run("click " + Pause + "Resume", "wait 1", "screen");
		Assert.False(Paused);
		Assert.DoesNotContain("PausedForm", resumed);
		Assert.DoesNotContain("MenuView", resumed);
		Assert.Contains("TopView\n    ButPuase", resumed);
		// Exactly one Depth node at the second indent level after resuming.
		Assert.Single(Regex.Matches(resumed, "\n  Depth\n"));

		// Menu on the pause form goes to the results, and the game stays paused underneath them.
		string results = Play.Run("click Canvas/TopView/ButPuase", "wait 1", "click " + Pause + "Menu", "wait 1", "screen");
		Assert.True(Paused);
		Assert.DoesNotContain("PausedForm", results);
		Assert.Contains("ResultsForm\n    Panel\n", results);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OutOfOxygenExplainsOnceThenRevivesForGemsIfEnoughThenFreeByVideoThenDeclinesToTheResults()
	{
		// Five gems is exactly the first revive price the form shows, so the paid revive leaves
		// zero.
		ToRun(() => PlayerPrefs.SetInt("diamond", 5));
		// About 105 seconds without digging empties the oxygen; only the first time does a dialog
		// explain why.
		Assert.Contains("DialogBox\n    Text \"Out of oxygen!", Play.Run("wait 105", "screen"));
		Assert.True(Paused);
		// A tap at screen centre dismisses the dialog, and guided2 records that it has been shown.
		string form = Play.Run("wait 1", "tap 360 640", "wait 1", "screen");
		Assert.True(Save.guided2);
		Assert.Contains("SaveMeForm\n    Panel\n      Pay\n        Price \"5\"\n      Free\n        Text \"Free revive\"\n      Skip\n", form);

		string revived = Play.Run("click " + SaveMe + "Pay", "wait 1", "screen");
		Assert.False(Paused);
		Assert.DoesNotContain("SaveMeForm", revived);
		// The revive refills oxygen to within 2 of the character's cap, allowing for the drain
		// during the one-second wait.
		Assert.InRange(MainData.Instance.player.oxygen, MainData.Instance.player.curCharacter.氧气上限 - 2, MainData.Instance.player.curCharacter.氧气上限);
		// 5 - 5 = 0 gems and one paid revive; the PlayerPrefs check below shows the spend was
		// saved, not just held in memory.
		Assert.Equal(new[] { 0, 1 }, new[] { Save.diamond, Save.TimesSave });
		Assert.Equal(0, PlayerPrefs.GetInt("diamond"));

		// no dialog the second time; the price has grown past the gems left, so Pay does nothing
		form = Play.Run("wait 105", "screen");
		Assert.DoesNotContain("DialogBox", form);
		// With one paid revive the price is Gem_SaveMe times Gem_SaveMe_Factor once, shown here as
		// 10 from a base of 5.
		Assert.Contains("Price \"10\"", form);
		form = Play.Run("click " + SaveMe + "Pay", "wait 1", "screen");
		Assert.True(Paused);
		Assert.Contains("SaveMeForm\n    Panel\n      Pay\n", form);
		Assert.Equal(new[] { 0, 1 }, new[] { Save.diamond, Save.TimesSave });

		// The free revive goes through the rewarded-video call on the Android bridge, which
		// AndroidJavaObject.Calls records.
		Play.Run("click " + SaveMe + "Free", "wait 1");
		Assert.False(Paused);
		Assert.True(SceneManager.singleTon.usedFree);
		Assert.Contains("com.mobbanana.host.MobAssist.showRewardVideo(reward)", AndroidJavaObject.Calls);

		// once the free revive is used, the form comes without it
		Assert.Contains("SaveMeForm\n    Panel\n      Pay\n        Price \"10\"\n      Skip\n", Play.Run("wait 105", "screen"));
		string results = Play.Run("click " + SaveMe + "Skip", "wait 1", "screen");
		Assert.DoesNotContain("SaveMeForm", results);
		Assert.Contains("ResultsForm\n    Panel\n", results);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ResultsCountUpThenShareAndContinueBanksGoldAndGemsAndReturnsToTheRoleSelector()
	{
		ToRun(() => { PlayerPrefs.SetInt("gold", 100); PlayerPrefs.SetInt("diamond", 5); });
		// Start with 100 gold and 5 gems, then take 12 gold, 3 gems and 37 m.
		Took(12, 3, 37);
		string start = Play.Run("click Canvas/TopView/ButPuase", "wait 1", "click " + Pause + "Menu", "screen");
		// The count starts at 0m with the old best of 0; NewRecord shows straight away because 37
		// beats it, and Share waits for the count to end.
		Assert.Contains("ResultsForm\n    Panel\n      Depth \"0m\"\n      Best \"Best: 0 m\"\n      NewRecord\n", start);
		Assert.DoesNotContain("      Share\n", start);
		string counting = Play.Run("wait 1", "screen");
		Assert.Matches("Depth \"[1-9][0-9]?m\"", counting);
		Assert.DoesNotContain("Continue", counting);
		string done = Play.Run("wait 2.5", "screen");
		// Gold 15 is the 12 picked up plus one per 10 m checkpoint (three checkpoints in 37 m), at
		// gold skill level 0.
		Assert.Contains("Depth \"37m\"\n      Best \"Best: 0 m\"\n      NewRecord\n      Gold\n        Value \"15\"\n      Gem\n        Value \"3\"\n      Share\n      Continue\n", done);

		Play.Run("click " + Results + "Share", "wait 0.5");
		Assert.Contains("\"imagePath\":\"" + Path.Combine(Play.SaveFolder, "screencapture.png") + "\"", Log);

		// Continue is clicked twice but the totals are banked once: 100 + 15 = 115 gold, 5 + 3 = 8
		// gems, best 37.
		Play.Run("click " + Results + "Continue", "click " + Results + "Continue", "wait 1");
		Assert.Equal(new[] { 115, 8, 37 }, new[] { PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("highestScore") });
		// Leaving the results requests an interstitial through the Android bridge.
		Assert.Contains("com.mobbanana.host.MobAssist.showOtherInsert()", AndroidJavaObject.Calls);
		string cover = Play.Run("wait 5", "screen");
		Assert.Equal("Cover", Engine.ActiveScene);
		Assert.Contains("RoleSelector\n    RoleListView", cover);
		Assert.Contains("Gold\n      Icon\n      But_Add\n      Value \"115\"", cover);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelTestToolChangesCharacterStageAndDifficultyAndRebuildsTheBoard()
	{
		// Save string with two "|"-separated character entries, so characters 0 and 2 are owned
		// and 1 is not.
		ToRun(() => PlayerPrefs.SetString("DataManager_CharacterData", "0,1,0,0,0,0,0,0|2,1,0,0,0,0,0,0"));
		PlayerLogic first = PlayerLogic.singleTon;
		string penguin = MainData.Instance.player.curCharacter.seed.name, other = MainData.Instance.dataManager_CharacterData.gd_Characters[2].seed.name;
		int high = 0;
		// The highest fragment level is the top of the tool's difficulty range.
		foreach (FragmentData f in DataManager_SkinSeed.instance.sd_Skins)
			high = Math.Max(high, f.level);
		int stages = MainData.Instance.dataManager_StageSeed.sd_Stage.Count, difficulty = SceneManager.singleTon.difficultyLevel;
		string tool = Play.Run("click Canvas/But_SetLevel", "wait 0.5", "screen");
		Assert.True(Paused);
		Assert.Contains("Role \"" + penguin + "\"", tool);
		Assert.Contains("Level \"1/" + stages + "\"", tool);
		Assert.Contains("Difficulty \"" + difficulty + "/" + high + "\"", tool);

		// owned characters only: past 1 to 2, back to 0, and round from 0 to 2
		Assert.Contains("Role \"" + other + "\"", Play.Run("click " + Tool + "RoleRight", "wait 0.5", "screen"));
		Assert.Equal(2, MainData.Instance.player.sid);
		// Unity's overloaded == reports a destroyed object as null, so the role change replaced
		// the player object.
		Assert.True(first == null);
		Assert.Contains("Role \"" + penguin + "\"", Play.Run("click " + Tool + "RoleLeft", "screen"));
		Assert.Contains("Role \"" + other + "\"", Play.Run("click " + Tool + "RoleLeft", "screen"));
		Assert.Equal("Player", PlayerLogic.singleTon.name);

		string set = Play.Run("click " + Tool + "LevelLeft", "click " + Tool + "LevelLeft", "click " + Tool + "LevelRight", "click " + Tool + "LevelRight",
			"click " + Tool + "LevelRight", "click " + Tool + "DifficultyRight", "screen");
		Assert.Contains("Level \"3/" + stages + "\"", set);
		Assert.Matches("Difficulty \"[0-9]+/" + high + "\"", set);
		// DifficultyRight moves the shown difficulty off its starting value.
		Assert.DoesNotContain("Difficulty \"" + difficulty + "/", set);

		string board = Play.Run("click " + Tool + "Ok", "wait 1", "screen");
		Assert.False(Paused);
		Assert.DoesNotContain("LevelTestTool", board);
		// Ok applies the picked stage, unpauses, closes the tool and rebuilds the board, whose
		// header names stage 3.
		Assert.Equal(3, SceneManager.singleTon.stageIndex);
		Assert.Contains("Board: stage 3,", board);
		// the board is built at the picked difficulty, which the tool shows when opened again
		string picked = Regex.Match(set, "Difficulty \"([0-9]+)/").Groups[1].Value;
		Assert.Equal(picked, SceneManager.singleTon.difficultyLevel.ToString());
		Assert.Contains("Difficulty \"" + picked + "/" + high + "\"", Play.Run("click Canvas/But_SetLevel", "wait 0.5", "screen"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayAndLeavingTheBookScheduleOneReminderForWhenTheEarningsAreFull()
	{
		// Creature 0 is activated with its earnings clock started 1000 seconds back, then saved
		// before the title loads.
		Play.Start("Cover", () => { PlayerPrefs.SetInt("guided1", 1); MainData.Instance.dataManager_PetData.ActivedPet(0); MainData.Instance.dataManager_PetData.gd_Pets[0].sTime = (int)Now - 1000; MainData.Instance.dataManager_PetData.Save(); });
		Play.Run("wait 4", "click Canvas/Cover/But_Start", "wait 2", "click Canvas/MenuView/RoleSelector/But_Book", "wait 1");
		// Opening the book schedules nothing; the reminder is only set on leaving it.
		Assert.Empty(NotificationServices.scheduledLocalNotifications);
		Play.Run("click Canvas/MenuView/Book/But_Return", "wait 1");
		LocalNotification reminder = Assert.Single(NotificationServices.scheduledLocalNotifications);
		// The reminder fires when the earnings cap is reached, less the 1000 seconds already
		// waited, within ±5 s. For a cap of 3600 s it fires about 2600 s out.
		Assert.InRange((reminder.fireDate - DateTime.Now).TotalSeconds, Rules.宠物涨钱时间上限 - 1000 - 5, Rules.宠物涨钱时间上限 - 1000 + 5);
		Assert.False(string.IsNullOrEmpty(reminder.alertBody));

		// the returning selector comes in a page on (the book's Return counts as a swipe here): back to the first page
		Play.Run("click Canvas/RoleSelector/But_Left", "wait 1", "click Canvas/MenuView/RoleSelector/But_Play", "wait 10");
		Assert.Equal("Main", Engine.ActiveScene);
		// Starting a run replaces the reminder with a fresh single one instead of keeping the old
		// object.
		Assert.NotSame(reminder, Assert.Single(NotificationServices.scheduledLocalNotifications));
	}

	[Fact]
	public void RevivePriceMultipliesWithEachPaidReviveAndARunStartsItOver()
	{
		// after three paid revives the price has been multiplied three times
		ToRun();
		Save.TimesSave = 3;
		// Price is base × factor^TimesSave. For example, a base of 5 and a factor of 2 give 5 × 2
		// × 2 × 2 = 40.
		Assert.Equal(Rules.Gem_SaveMe * Rules.Gem_SaveMe_Factor * Rules.Gem_SaveMe_Factor * Rules.Gem_SaveMe_Factor, Rules.GetSaveGem());
		Play.Run("click Canvas/TopView/ButPuase", "wait 1", "click " + Pause + "Menu", "wait 3", "click " + Results + "Continue", "wait 6",
			"click Canvas/MenuView/RoleSelector/But_Play", "wait 10");
		// Going through results, Continue and Play again starts a new run, which resets the
		// paid-revive count to 0.
		Assert.Equal(0, Save.TimesSave);
	}

	[Fact]
	public void ResultsGoldAddsOnePerCheckpointOfDepthTimesTheGoldSkillAndTheRecordsDepthIsNoNewRecord()
	{
		// Penguin: a checkpoint every 10 m; gold skill level 4 is ×1.5, rounded down: (13 + 2) × 1.5 = 22
		ToRun(() => { PlayerPrefs.SetInt("gold", 100); PlayerPrefs.SetString("DataManager_CharacterData", "0,1,0,0,0,0,0,4"); PlayerPrefs.SetInt("highestScore", 25); });
		// 25 m holds two checkpoints, so gold is (13 + 2) × 1.5 = 22.5, floored to 22.
		Took(13, 0, 25);
		string same = Play.Run("click Canvas/TopView/ButPuase", "wait 1", "click " + Pause + "Menu", "wait 3", "screen");
		// A depth equal to the stored best is not a new record, and the best stays 25.
		Assert.DoesNotContain("NewRecord", same);
		Assert.Contains("Best \"Best: 25 m\"", same);
		Assert.Contains("Gold\n        Value \"22\"", same);
		Play.Run("click " + Results + "Continue");
		// 100 + 22 = 122 gold banked.
		Assert.Equal(new[] { 122, 25 }, new[] { PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("highestScore") });
	}

	[Fact]
	public void FreeGoldCountsOneRewardPerIntervalSinceTheLastResetAndStartsANewPeriodWhenAllAreTaken()
	{
		Play.Start("Cover");
		int interval = Rules.ads获取一次赚金币的时间间隔;
		// The last reset was three intervals plus 10 seconds ago, so three rewards are open.
		Save.time上一次赚金清零时间 = Now - 3 * interval - 10;
		Assert.Equal(3, Save.Get广告赚金币次数());
		// Two rewards taken leave one open.
		Save.AddTimesSinceZeroTime();
		Save.AddTimesSinceZeroTime();
		Assert.Equal(1, Save.Get广告赚金币次数());
		// Taking the last open reward zeroes the taken count and moves the reset time to now, so
		// none are open until a new interval passes.
		Save.AddTimesSinceZeroTime();
		Assert.Equal(0, Save.times自清零以来已赚金次数);
		Assert.InRange(Save.time上一次赚金清零时间, Now - 2, Now);
		Assert.Equal(0, Save.Get广告赚金币次数());
	}

	[Fact]
	public void ReminderComesWhenTheLongestWaitingCreatureIsFullAndAtOnceWhenOneAlreadyIs()
	{
		Play.Start("Cover");
		DataManager_PetData pets = MainData.Instance.dataManager_PetData;
		int cap = Rules.宠物涨钱时间上限;
		pets.ActivedPet(0);
		pets.ActivedPet(1);
		pets.gd_Pets[0].sTime = (int)Now - 100;
		// Creature 1 has waited longest (2000 s), so the reminder fires at cap - 2000, within ±5
		// s.
		pets.gd_Pets[1].sTime = (int)Now - 2000;
		MyNotification.添加收钱提醒();
		Assert.InRange((Assert.Single(NotificationServices.scheduledLocalNotifications).fireDate - DateTime.Now).TotalSeconds, cap - 2005, cap - 1995);

		MyNotification.CleanNotification();
		Assert.Empty(NotificationServices.scheduledLocalNotifications);
		// Creature 0 is now 50 seconds past the cap, so the reminder is scheduled to fire at once,
		// within ±5 s.
		pets.gd_Pets[0].sTime = (int)Now - cap - 50;
		MyNotification.添加收钱提醒();
		Assert.InRange((Assert.Single(NotificationServices.scheduledLocalNotifications).fireDate - DateTime.Now).TotalSeconds, -5, 5);
	}
}
