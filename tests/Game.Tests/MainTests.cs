using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A run (scene Main): the intro, the tutorial, play, props and creatures, stage clear, and the rules they rest on.
/// Each run starts from a new save in a temp folder; the boards come from the fragments a test places on top of a stage.
/// </summary>
public class MainTests
{
	/// <summary>
	/// A fragment's rows, one character (cell code) a column: 0 random colour, 1-4 colours, 5 stone, props 6 oxygen,
	/// 7 locked oxygen, 8 drill machine, 9 gold, a gem, b shield, and C creature 0.
	/// </summary>
	static FragmentData Fragment(int stage, params string[] rows)
	{
		byte[,] data = new byte[rows.Length, 8];
		for (int j = 0; j < rows.Length; j++)
			for (int i = 0; i < 8; i++)
				data[j, i] = (byte)(rows[j][i] == 'C' ? 12 : rows[j][i] >= 'a' ? rows[j][i] - 'a' + 10 : rows[j][i] - '0');
		return new FragmentData { data = data, stage = stage, pos = 0 };
	}

	/// <summary>Starts Main with a new save (the tutorial done or not, a character) and the given fragment on top of
	/// its stage in place of the shipped one; waits out the intro unless asked not to.</summary>
	static SceneManager Run(bool guided, FragmentData top = null, bool intro = true, int role = 0)
	{
		Play.Start("Main", () =>
		{
			MainData.Instance.gameSave.guided1 = guided;
			MainData.Instance.player.sid = role;
			MainData.Instance.dataManager_CharacterData.gd_Characters[role] = new GD_Character { sId = role, lv = 1 };
			if (top != null)
			{
				DataManager_SkinSeed.instance.sd_Skins.RemoveAll(f => f.stage == top.stage && f.pos == 0);
				DataManager_SkinSeed.instance.sd_Skins.Add(top);
			}
		});
		if (intro)
			Host.Execute("wait 5");
		return SceneManager.singleTon;
	}

	/// <summary>Taps cell (x, y) through the host, at the screen point the board's camera shows it.</summary>
	static void Tap(int x, int y, float wait = 0.8f)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(SceneManager.singleTon.blockAnchor.position + new Vector3(x * SceneManager.blockSize, -y * SceneManager.blockSize, 0));
		Host.Execute("tap " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y));
		Host.Execute("wait " + wait);
	}

	/// <summary>One frame at a time until the condition holds, at most that many seconds.</summary>
	static bool Until(System.Func<bool> done, float seconds = 3)
	{
		for (float t = 0; t < seconds; t += Engine.FrameTime)
		{
			if (done())
				return true;
			Host.Execute("wait 0");
		}
		return done();
	}

	static BlockIndex Me { get { return PlayerLogic.singleTon.myPos; } }
	static BaseBlock At(int x, int y) { return SceneManager.singleTon.GetBlock(x, y); }
	static float Oxygen { get { return MainData.Instance.player.oxygen; } }

	[Fact]
	public void IntroLandsTheDrillThenThePlayerTakesOver()
	{
		Run(true, null, false);
		string screen = Host.Execute("screen");
		Assert.Contains("intro playing", screen);
		Assert.False(PlayerLogic.singleTon.gameObject.activeSelf);
		Assert.Contains("role\n", Host.Execute("wait 2.9") + Host.Execute("screen"));
		screen = Host.Execute("wait 2") + Host.Execute("screen");
		Assert.DoesNotContain("intro playing", screen);
		Assert.DoesNotContain("\nStory\n", screen);
		Assert.Contains("\nPlayer\n", screen);
		Assert.Contains("  TopView\n", screen);
		Assert.False(SceneManager.singleTon.isPaused);
		Assert.Equal(9.8f, Camera.main.transform.position.y, 2);
	}

	static string Text(string key, BlockIndex cell)
	{
		string[] colours = { "蓝", "绿", "红", "黄" };
		return MultipleLanguage.GetText(key).Replace("$0", MultipleLanguage.GetText(colours[SceneManager.singleTon.blockIndex[cell.y, cell.x]]));
	}

	[Fact]
	public void TutorialGuidesEachStepAndIgnoresTapsOffTheTarget()
	{
		// the shipped tutorial head: (3,0), (3,1), a group through (4,2), stones (4,5) and (4,6), oxygen (3,6)
		Run(false);
		BlockIndex first = new BlockIndex(3, 0);
		Assert.Contains(Text("Guide_开场白", first), Host.Execute("screen"));
		Host.Execute("click Canvas/DialogBox");
		Host.Execute("wait 0.1");
		Assert.Contains("tutorial target (3,0)", Host.Execute("screen"));
		Tap(1, 0);
		Assert.NotNull(At(1, 0));
		Assert.Equal(4, Me.x);
		Host.Execute("click Canvas/GuideMask");
		Assert.Contains(Text("Guide_第0块点击不中", first), Host.Execute("screen"));
		Host.Execute("click Canvas/DialogBox");
		Tap(3, 0, 1.5f);
		Assert.Null(At(3, 0));
		Tap(3, 1, 1.5f);
		// the group through (4,2) goes as one, tapped through the arrow over it
		Host.Execute("click Canvas/GuideMask/Arrow");
		Host.Execute("wait 2");
		Assert.Null(At(4, 4));
		Assert.Contains("tutorial target (4,5)", Host.Execute("screen"));
		Host.Execute("click Canvas/GuideMask/Arrow");
		Host.Execute("wait 1.5");
		Assert.Contains(MultipleLanguage.GetText("Guide_第3块点击不碎"), Host.Execute("screen"));
		Assert.Equal(2, (int)At(4, 5).hardness);
		Host.Execute("click Canvas/DialogBox");
		Host.Execute("wait 0.6");
		Host.Execute("click Canvas/GuideMask/Arrow");
		// the arrow, pressed again in the frame the stone breaks, finds its cell empty
		GuideMask mask = GameObject.Find("Canvas/GuideMask").GetComponent<GuideMask>();
		Assert.True(Until(() => At(4, 5) == null) && mask != null);
		mask.Btn_Arrow();
		Host.Execute("wait 1");
		Assert.Contains(MultipleLanguage.GetText("Guide_第3块点击快碎了"), Host.Execute("screen"));
		Host.Execute("click Canvas/DialogBox");
		Host.Execute("wait 0.6");
		Assert.Contains(MultipleLanguage.GetText("Guide_第3块点击说氧气"), Host.Execute("screen"));
		Assert.NotNull(GameObject.Find("TopView/Oxygen/Bar/Bar_white").GetComponent<GuideFlashObj>());
		Host.Execute("click Canvas/DialogBox");
		Host.Execute("wait 0.6");
		Host.Execute("click Canvas/GuideMask/Arrow");
		Host.Execute("wait 1");
		Host.Execute("click Canvas/GuideMask/Arrow");
		Host.Execute("wait 1");
		Assert.Contains("tutorial target (3,6)", Host.Execute("screen"));
		Host.Execute("click Canvas/GuideMask/Arrow");
		Host.Execute("wait 2");
		string screen = Host.Execute("screen");
		Assert.Contains(MultipleLanguage.GetText("Guide_教学总结"), screen);
		Assert.DoesNotContain("GuideMask", screen);
		Assert.Null(GuideMask.GuidBlock);
	}

	/// <summary>
	/// Dig (4,0) and (4,1); drill the blue (5,1) under a lone red that falls onto a red group of three: four, so they break.
	/// Drill (3,1), step in under the green pair (2,0)-(3,0), drill its last support (2,1): the pair falls and flattens the player.
	/// </summary>
	static readonly string[] PlayRows = {
		"41221341", "21414124", "12142331", "41214312", "24121424", "12412141", "41241212", "24124124" };

	[Fact]
	public void PlayWalksDrillsDropsMergesAndFlattens()
	{
		SceneManager sm = Run(true, Fragment(2, PlayRows));
		Tap(4, 0);
		Tap(4, 1);
		Assert.True(Me.x == 4 && Me.y == 1);
		int red = sm.blockIndex[0, 5];
		Tap(5, 1, 0);
		Assert.True(Until(() => At(5, 0) != null && At(5, 0).myGroup.myStat == GroupStat.shaking));
		Assert.True(Until(() => At(5, 1) != null && At(5, 1).myGroup.myStat == GroupStat.destroying));
		Assert.Equal(red, sm.blockIndex[1, 5]);
		Assert.Equal(4, At(5, 1).myGroup.myBlocks.Count);
		Assert.True(Until(() => At(5, 2) == null && At(5, 3) == null));
		Tap(3, 1);
		Tap(3, 1);
		Assert.True(Me.x == 3 && Me.y == 1);
		float before = Oxygen;
		Tap(2, 1, 0);
		Assert.True(Until(() => PlayerLogic.singleTon.curState == PlayerState.HitTimer));
		Assert.Contains("flattened", Host.Execute("screen"));
		Assert.True(before - Oxygen >= MainData.Instance.dataManager_AllRules.oxy_BeHurt);
		// a second later the three columns above the player are cleared and it jumps out
		Assert.True(Until(() => PlayerLogic.singleTon.curState == 0));
		Assert.Null(At(2, 0));
		Assert.Null(At(4, 0));
	}

	static float Value(PropType type) { return MainData.Instance.dataManager_PropSeed.GetSeed(type).value; }

	[Fact]
	public void PropsAndACreatureArePickedUpAndTheDrillMachineIsRidden()
	{
		Run(true, Fragment(2, "Cab61798", "23232323"));
		DataManager_Player p = MainData.Instance.player;
		Host.Execute("wait 3");
		float before = Oxygen;
		Tap(3, 0);
		Assert.True(Oxygen > before);
		Assert.True(Until(() => Host.Execute("screen").Contains("    EffectOxyToBar(Clone)\n")));
		Tap(2, 0);
		Assert.True(PlayerLogic.singleTon.IsSuperDefense());
		Assert.Contains("\n  Shield\n", Host.Execute("screen"));
		Tap(1, 0);
		Assert.Equal((int)Value(PropType.PropType_Gem), p.getGem);
		Tap(0, 0);
		Assert.True(MainData.Instance.dataManager_PetData.gd_Pets.ContainsKey(0));
		Assert.Equal("0", MainData.Instance.gameSave.newPets);
		Assert.Contains("Pet_001", Host.Execute("screen"));
		Tap(5, 0, 0);
		Assert.True(Until(() => p.superOxyEndTime > Time.time));
		Assert.True(GameObject.Find("TopView/Oxygen/Lock").activeSelf);
		before = Oxygen;
		Tap(6, 0);
		Assert.Equal(before, Oxygen);
		Assert.Equal((int)Value(PropType.PropType_Gold), p.getGold);
		Tap(7, 0, 0);
		Assert.True(Until(() => GameObject.Find(DrillMachine.objName) != null));
		Assert.True(Until(() => PlayerLogic.singleTon.GetComponent<PlayerInTheCar>() != null && Host.Execute("screen").Contains("riding")));
		Assert.Equal(0f, p.superOxyEndTime);
		// the shaft is bored through the three columns around the drill, the player rides down and jumps off
		Assert.True(Until(() => PlayerLogic.singleTon.GetComponent<PlayerInTheCar>() == null, 8));
		Assert.True(Me.y > 4);
		for (int y = 0; y < Me.y; y++)
			Assert.Null(At(6, y));
		Assert.True(Until(() => GameObject.Find(DrillMachine.objName) == null, 4));
		Tap(Me.x, Me.y + 1);
		Assert.Null(At(Me.x, Me.y));
	}

	[Fact]
	public void BreakingTheNestClearsTheStageAndTheNextIsBuiltBelow()
	{
		// a blue shaft down column 4 takes the player most of the way at one tap
		string[] rows = Enumerable.Repeat("00021200", 21).ToArray();
		SceneManager sm = Run(true, Fragment(2, rows));
		int lines = MainData.Instance.dataManager_StageSeed.GetStageSeed(1).lines;
		Assert.Equal(lines + 8, sm.blocks.GetLength(0));
		Tap(4, 0, 0);
		Assert.True(Until(() => Me.y == 20, 4));
		float oxygen = 0;
		for (int i = 0; i < 40 && !sm.lastLineIsKilled; i++)
			if (At(Me.x, Me.y + 1) == null)
				Host.Execute("wait 0.3");
			else
			{
				oxygen = Oxygen;
				Tap(Me.x, Me.y + 1, 0.6f);
			}
		// the nest row breaks: oxygen comes back, "hurry up", and the player falls through to the next stage
		Assert.True(sm.lastLineIsKilled);
		Assert.True(Oxygen > oxygen);
		Assert.Contains("Hurryup", Host.Execute("wait 0.6") + Host.Execute("screen"));
		Assert.True(Until(() => sm.stageIndex == 2, 5));
		Assert.Equal(MainData.Instance.dataManager_StageSeed.GetStageSeed(2).lines + 8, sm.blocks.GetLength(0));
		Assert.Equal(SceneManager.lastGroupType, sm.blockIndex[sm.blocks.GetLength(0) - 1, 0]);
		Assert.True(Until(() => Me.y == -1 && PlayerLogic.singleTon.curState == 0, 3));
		Assert.Contains("stage 2", Host.Execute("screen"));
		Assert.True(sm.depth > lines);
	}

	/// <summary>Blue (1) L of three top left; lone green (1,1) and red (2,1) touch it only at corners; a stone pair; a gem;
	/// a lone yellow (7,0) on a lone red (7,1), beside a yellow pair (6,1)-(6,2).</summary>
	static readonly string[] GroupRows = { "11233124", "12321543", "2a142541", "34213423" };

	[Fact]
	public void BoardGroupsTouchingCellsOfOneKindAndLandingMergesThem()
	{
		SceneManager sm = Run(true, Fragment(2, GroupRows));
		BlockGroup blue = At(0, 0).myGroup;
		Assert.Same(blue, At(1, 0).myGroup);
		Assert.Same(blue, At(0, 1).myGroup);
		Assert.Equal(3, blue.myBlocks.Count);
		Assert.Equal(1, At(1, 1).myGroup.myBlocks.Count);
		Assert.Equal(1, At(2, 1).myGroup.myBlocks.Count);
		BlockGroup stones = At(5, 1).myGroup;
		Assert.Same(stones, At(5, 2).myGroup);
		Assert.Equal(SceneManager.HardBlockGroupType, stones.myType);
		Assert.Equal(Hardness.Hard, stones.hardness);
		Assert.True(At(1, 2).myGroup.isFood && At(1, 2).myGroup.isSingleBlock);
		Assert.Equal(64, sm.lastGroup.myBlocks.Count);
		Assert.All(sm.myGroups, g => Assert.Equal(GroupStat.stable, g.myStat));

		// the red under the lone yellow goes: the yellow shakes, falls a row, lands beside the pair and joins it (three: it stays)
		BaseBlock yellow = At(7, 0);
		PlayerLogic.singleTon.Callback_DrillBlockGroup(At(7, 1));
		Host.Execute("wait 0.5");
		Assert.Equal(GroupStat.shaking, yellow.myGroup.myStat);
		Assert.Same(yellow, At(7, 0));
		// paused, nothing moves
		sm.isPaused = true;
		Host.Execute("wait 1");
		Assert.Same(yellow, At(7, 0));
		sm.isPaused = false;
		Assert.True(Until(() => yellow.myGroup.myStat == GroupStat.stable, 2));
		Assert.Same(yellow, At(7, 1));
		Assert.Null(At(7, 0));
		Assert.Equal(sm.IndexToWorldPos(new BlockIndex(7, 1)).y, yellow.transform.position.y, 3);
		Assert.Same(At(6, 1).myGroup, yellow.myGroup);
		Assert.Equal(3, yellow.myGroup.myBlocks.Count);
	}

	/// <summary>A hole two deep at column 3 (a lone red (3,0) over a lone blue (3,1)), a green pair (1,1)-(2,1) beside it.</summary>
	static readonly string[] PathRows = { "41234123", "42214343", "12341234" };

	static void Pit(int role)
	{
		Run(true, Fragment(2, PathRows), true, role);
		PlayerLogic.singleTon.Callback_DrillBlockGroup(At(3, 0));
		PlayerLogic.singleTon.Callback_DrillBlockGroup(At(3, 1));
		Host.Execute("wait 0.5");
		PlayerLogic.singleTon.myPos = new BlockIndex(3, 1);
		PlayerLogic.singleTon.transform.position = SceneManager.singleTon.IndexToWorldPos(PlayerLogic.singleTon.myPos);
	}

	static string Path(BlockIndex target, bool drill)
	{
		var path = PlayerLogic.singleTon.FindPath(target, drill);
		return path == null ? null : string.Join(" ", path.Select(c => c.x + "," + c.y));
	}

	[Fact]
	public void PathsWalkClimbAsHighAsTheCharacterJumpsAndDrillNextToThem()
	{
		// the penguin climbs one row: out of a two-deep hole it cannot reach the top, only drill beside it
		Pit(0);
		Assert.Null(Path(new BlockIndex(2, -1), false));
		Assert.Null(Path(new BlockIndex(3, 3), false));
		Assert.Equal("3,1 2,1", Path(new BlockIndex(2, 1), true));
		// the far end of the green pair is out of reach, so the tap drills the touching end
		Assert.Null(Path(new BlockIndex(1, 1), true));
		BlockIndex touching = SceneManager.singleTon.IsNearClickBlock(new BlockIndex(1, 1));
		Assert.True(touching.x == 2 && touching.y == 1);
		// walking on along the top, then down into the hole
		PlayerLogic.singleTon.myPos = new BlockIndex(5, -1);
		PlayerLogic.singleTon.transform.position = SceneManager.singleTon.IndexToWorldPos(PlayerLogic.singleTon.myPos);
		Assert.Equal("4,-1 3,-1 3,0 3,1", Path(new BlockIndex(3, 1), false));

		// the monkey climbs two rows
		Pit(1);
		Assert.Equal("3,0 3,-1 2,-1", Path(new BlockIndex(2, -1), false));
	}

	[Fact]
	public void DrillingTakesThePowerOffTheHardnessAndCostsOxygen()
	{
		// the penguin (power 2): a colour group goes at one hit, a stone (hardness 4) at two
		Run(true, Fragment(2, GroupRows));
		PlayerLogic player = PlayerLogic.singleTon;
		float before = Oxygen;
		player.Callback_DrillBlockGroup(At(0, 0));
		Assert.Equal(GroupStat.destroying, At(1, 0).myGroup.myStat);
		Assert.Equal(before - MainData.Instance.player.curCharacter.氧气工作消耗, Oxygen, 3);
		BaseBlock stone = At(5, 1);
		player.Callback_DrillBlock(stone);
		Assert.Equal(2, (int)stone.hardness);
		Assert.Same(stone, At(5, 1));
		player.Callback_DrillBlock(stone);
		Assert.Null(At(5, 1));
		Assert.Single(At(5, 2).myGroup.myBlocks);
	}

	[Fact]
	public void ShieldTurnsAFallingBlockAsideAndLockedOxygenStopsTheDrain()
	{
		// the play scene's fall onto the player, with the shield on: its column is cleared instead
		Run(true, Fragment(2, PlayRows));
		Tap(4, 0);
		Tap(4, 1);
		Tap(3, 1);
		Tap(3, 1);
		MainData.Instance.player.StartSuperDefence();
		float before = Oxygen;
		Tap(2, 1, 2);
		Assert.NotEqual(PlayerState.HitTimer, PlayerLogic.singleTon.curState);
		Assert.Null(At(3, 0));
		Assert.Null(At(3, 1));
		Assert.NotNull(At(4, 2));
		Assert.True(before - Oxygen < MainData.Instance.dataManager_AllRules.oxy_BeHurt);

		// locked oxygen: nothing drains until it runs out, but a hit still costs
		DataManager_Player p = MainData.Instance.player;
		p.ClearSuperDefense();
		p.StartSuperOxy();
		before = Oxygen;
		Host.Execute("wait 3");
		p.LostOxygen(5);
		Assert.Equal(before, Oxygen);
		p.LostOxygen(5, true);
		Assert.Equal(before - 5, Oxygen);
		Host.Execute("wait " + Value(PropType.PropType_锁定痒气));
		before = Oxygen;
		Host.Execute("wait 2");
		Assert.True(Oxygen < before);
		// oxygen tanks fill up to the cap only
		p.AddOxygen(1000);
		Assert.Equal(p.curCharacter.氧气上限, Oxygen);
	}

	[Fact]
	public void StagesAreBuiltFromFragmentsWithPropsCreaturesAndStonesInBands()
	{
		SceneManager sm = Run(true);
		DataManager_SkinSeed.instance.sd_Skins.Clear();
		// a test stage: 3 stones, 4 around each oxygen, oxygen 2, locked 1, shield 1, drill 1, gem 1, gold 1, creature 0 or 1
		MainData.Instance.dataManager_StageSeed.sd_Stage[200] = new SD_Stage("200$3$4$0|2|1|1|1|1|1$0,1$30$0");
		var skins = DataManager_SkinSeed.instance.sd_Skins;
		skins.Add(Fragment(201, "12341234", "21432143", "34123412"));
		FragmentData middle = Fragment(0, "11111111", "22222222");
		middle.pos = 1;
		skins.Add(middle);
		FragmentData bottom = Fragment(201, "33333333");
		bottom.pos = 2;
		skins.Add(bottom);
		sm.SetLevel(200, 0);
		int[,] b = sm.blockIndex;
		Assert.Equal(38, b.GetLength(0));
		for (int y = 30; y < 38; y++)
			for (int x = 0; x < 8; x++)
				Assert.Equal(SceneManager.lastGroupType, b[y, x]);
		// the top fragment comes in as drawn, its four colours shuffled one for one
		int[] colour = new int[5];
		for (int y = 0; y < 3; y++)
			for (int x = 0; x < 8; x++)
				colour[skins[0].data[y, x]] = b[y, x];
		Assert.Equal(new[] { 0, 1, 2, 3 }, colour.Skip(1).OrderBy(c => c));
		for (int y = 0; y < 3; y++)
			for (int x = 0; x < 8; x++)
				Assert.Equal(colour[skins[0].data[y, x]], b[y, x]);
		// below it, the level-0 middle fragment repeats; the bottom fragment closes the stage
		for (int x = 0; x < 8; x++)
		{
			Assert.True(b[3, x] == colour[1] || b[3, x] > 9);
			Assert.True(b[4, x] == colour[2] || b[4, x] > 9);
			Assert.True(b[29, x] == colour[3] || b[29, x] > 9);
		}
		var cells = Enumerable.Range(0, 30).SelectMany(y => Enumerable.Range(0, 8).Select(x => new { x, y, v = b[y, x] })).ToList();
		int[] props = cells.Where(c => c.v >= SceneManager.PropGroupType && c.v < SceneManager.PetGroupType).Select(c => c.v - SceneManager.PropGroupType).OrderBy(v => v).ToArray();
		Assert.Equal(new[] { 0, 0, 1, 2, 3, 4, 5 }, props);
		Assert.Equal(3 + 2 * 4, cells.Count(c => c.v == SceneManager.HardBlockGroupType));
		var pets = cells.Where(c => c.v >= SceneManager.PetGroupType && c.v < SceneManager.PetGroupType + 30).ToList();
		Assert.Single(pets);
		Assert.Contains(pets[0].v - SceneManager.PetGroupType, new[] { 0, 1 });
		Assert.All(cells.Where(c => c.v > 9), c => Assert.True(c.y >= 3));
		// each oxygen sits inside its own band of rows, ringed by at least four stones
		var oxygen = cells.Where(c => c.v == SceneManager.PropGroupType).ToList();
		// (30 lines - 3 fragment rows) / 2 oxygen: bands of 13 rows, each kept one row inside
		Assert.Contains(oxygen, o => o.y >= 5 && o.y <= 15);
		Assert.Contains(oxygen, o => o.y >= 18 && o.y <= 28);
		foreach (var o in oxygen)
			Assert.True(cells.Count(c => c.v == SceneManager.HardBlockGroupType && System.Math.Abs(c.x - o.x) <= 1 && System.Math.Abs(c.y - o.y) <= 1) >= 4);
		// a creature cell is a creature block with its model; a prop cell shows its own frame
		Assert.Equal("Pet_00" + (pets[0].v - SceneManager.PetGroupType + 1) + "(Clone)", At(pets[0].x, pets[0].y).transform.GetChild(0).name);
		PropBlock gold = (PropBlock)cells.Where(c => c.v == SceneManager.PropGroupType + 3).Select(c => At(c.x, c.y)).Single();
		Assert.True(gold.frame[3].gameObject.activeSelf && !gold.frame[0].gameObject.activeSelf);
		// a stage whose scheme has no oxygen is built all the same
		MainData.Instance.dataManager_StageSeed.sd_Stage[201] = new SD_Stage("201$0$0$0|0|1|0|0|0|0$$30$0");
		sm.SetLevel(201, 0);
		Assert.Single(sm.blockIndex.Cast<int>(), v => v == SceneManager.PropGroupType + 1);
	}

	[Fact]
	public void AfterTheTutorialStageOneIsSkippedAndTheLastStagesLoop()
	{
		SceneManager sm = Run(false);
		Assert.Equal(0, sm.stageIndex);
		sm.NextLevel();
		Assert.True(MainData.Instance.gameSave.guided1);
		Assert.Equal(2, sm.stageIndex);
		sm.SetLevel(DataManager_StageSeed.End_关卡循环, 0);
		sm.NextLevel();
		Assert.Equal(DataManager_StageSeed.Start_关卡循环, sm.stageIndex);
		Assert.Equal(MainData.Instance.dataManager_StageSeed.GetStageSeed(sm.stageIndex).difficultyLevel, sm.difficultyLevel);
		Assert.Equal(1, DataManager_StageSeed.Times_关卡循环);
		// a new run starts at stage 1 once the tutorial is done
		Assert.Equal(1, Run(true).stageIndex);
	}
}
