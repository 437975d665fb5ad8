using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DataTests
{
	static readonly string[] Tables = { "rule_II", "characterSeed_II", "skill_II", "petSeed_II", "starToProduction_II",
		"prop_II", "shop_II", "level_II", "MultipleLanguage_II" };

	/// <summary>The game's tables, loaded anew from Resources/Bytes (the launch scene touches none), with a new save.</summary>
	static MainData Load()
	{
		Play.Start("Launch");
		return MainData.Instance;
	}

	[Fact]
	public void ConverterSceneWritesTheShippedTablesAndTheGameLoadsThem()
	{
		Play.Start("ReadStage");
		foreach (string table in Tables)
			Assert.Equal(File.ReadAllBytes(Path.Combine(Engine.ProjectRoot, "Resources", "Bytes", table + ".bytes")),
				File.ReadAllBytes(PathKit.GetOSDataPath(table + ".bytes")));

		// each table's Init throws if its file does not load; a key missing from the language table shows as itself
		Load();
		foreach (FieldInfo key in typeof(LangConst).GetFields())
			Assert.True(MultipleLanguage.AllText.ContainsKey((string)key.GetValue(null)), (string)key.GetValue(null));
	}

	[Fact]
	public void PropSchemeDrawsExtrasFromItsListBeforeTheFixedCounts()
	{
		Load();
		// the starter has no luck: fullCount draws, from the only listed prop
		Assert.Equal(new[] { 4, 4, 0 }, new SD_PropScheme("2:4|1|0|0|0|0|0").GetAllPropIds());
	}

	[Fact]
	public void TheStagesWrittenAsTextAreTheirTable()
	{
		string table = File.ReadAllText(Path.Combine(Engine.ProjectRoot, "StreamingAssets", "TXT", "level_II.txt"));
		Assert.Equal(table.Trim().Split('\n').Skip(1), Load().dataManager_StageSeed.GetString().Trim().Split('\n'));
	}

	[Fact]
	public void EveryStageHasAnOxygenPropAndPetsThatCanBeDrawnAndTheLoopedStagesLinesAreSummed()
	{
		// each shipped stage has an oxygen band for the player to reach
		MainData data = Load();
		foreach (SD_Stage stage in data.dataManager_StageSeed.sd_Stage.Values)
		{
			Assert.Contains(0, stage.sd_PropScheme.GetAllPropIds());
			if (stage.pets != null)
				Assert.Contains(stage.GetPetId(), stage.pets);
		}
		Assert.Equal(Enumerable.Range(97, 5).Sum(id => data.dataManager_StageSeed.GetStageSeed(id).lines), data.dataManager_StageSeed.Lines97to101);
	}

	[Fact]
	public void RemovedPetsAreGoneAfterARestart()
	{
		Play.Start("Launch", () => { MainData.Instance.dataManager_PetData.ActivedPet(0); MainData.Instance.dataManager_PetData.Save(); });
		MainData.Instance.dataManager_PetData.Remove();
		Play.Start("Launch", null, true);
		Assert.Empty(MainData.Instance.dataManager_PetData.gd_Pets);
	}

	[Fact]
	public void LuckAddsTheLuckSkillsValueAndTheNewMarkNeedsAnAffordableSkill()
	{
		MainData data = Load();
		GD_Character penguin = data.dataManager_CharacterData.gd_Characters[0];
		penguin.SkillLv[3] = 3;
		// luck adds the skill's value at level 3 (2) to the seed's 0
		Assert.Equal(2, penguin.幸运值);
		data.gameSave.gold = 199;
		penguin.SkillLv[3] = 0;
		Assert.False(penguin.有技能可以升级());
		data.gameSave.gold = 200;
		Assert.True(penguin.有技能可以升级());
	}
}
