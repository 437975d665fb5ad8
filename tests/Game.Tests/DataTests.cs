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

		// each table's Init throws if its file does not load
		MainData data = Load();
		Assert.Equal(Enumerable.Range(0, 6), data.dataManager_CharacterSeed.sd_Characters.Keys.OrderBy(k => k));
		Assert.Equal(Enumerable.Range(0, 5), data.dataManager_SkillSeed.sd_Skills.Keys.OrderBy(k => k));
		Assert.Equal(Enumerable.Range(0, 102), data.dataManager_StageSeed.sd_Stage.Keys.OrderBy(k => k));
		foreach (FieldInfo key in typeof(LangConst).GetFields())
			Assert.True(MultipleLanguage.AllText.ContainsKey((string)key.GetValue(null)), (string)key.GetValue(null));
		string[] best = { "最好成绩：7米", "Best: 7 m", "Recorde: 7 m", "Рекорд: 7 м" };
		for (int lang = 0; lang < 4; lang++)
		{
			data.gameSave.curLanguageType = lang;
			Assert.Equal(best[lang], MultipleLanguage.GetText("UI.最好成绩").Replace("$0", "7"));
		}
	}

	[Fact]
	public void PropSchemeListsFixedCountsByPropIdAndDrawsExtrasFromItsList()
	{
		MainData data = Load();
		Assert.Equal(new[] { PropType.PropType_少量痒气, PropType.PropType_少量痒气, PropType.PropType_锁定痒气, PropType.PropType_防护罩,
			PropType.PropType_钻头, PropType.PropType_Gem, PropType.PropType_Gold },
			new SD_PropScheme("0|2|1|1|1|1|1").GetAllPropIds().Select(id => (PropType)id));
		// the starter has no luck: fullCount draws, from the only listed prop
		Assert.Equal(new[] { 4, 4, 0 }, new SD_PropScheme("2:4|1|0|0|0|0|0").GetAllPropIds());
		foreach (PropType type in System.Enum.GetValues(typeof(PropType)))
			Assert.Equal(type.ToString(), "PropType_" + data.dataManager_PropSeed.GetSeed(type).name);
		Assert.True(data.dataManager_PropSeed.GetSeed(PropType.PropType_钻头).value > 0);
	}

	[Fact]
	public void StageLineParsesAndEveryStageHasAnOxygenPropAndPetsThatCanBeDrawn()
	{
		SD_Stage line = new SD_Stage("2$3$4$2:0,5|2|1|1|1|1|2$0,1$40$1");
		Assert.Equal(new[] { 2, 3, 4, 40, 1 }, new[] { line.level_Id, line.blockNumMust, line.blockNumAroundProp, line.lines, line.difficultyLevel });
		Assert.Equal(new[] { 2, 2, 1, 1, 1, 1, 2 }, new[] { line.sd_PropScheme.fullCount, line.sd_PropScheme.oxyNum, line.sd_PropScheme.lockOxyNum,
			line.sd_PropScheme.defenceNum, line.sd_PropScheme.diggerNum, line.sd_PropScheme.gemNum, line.sd_PropScheme.goldNum });
		Assert.Equal(new[] { 0, 5 }, line.sd_PropScheme.propIds);
		Assert.Equal(new[] { 0, 1 }, line.pets);
		Assert.Null(new SD_Stage("0$0$0$0|1|0|0|0|0|0$$24$0").pets);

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
	public void SkillPriceIsTheEntryOfTheLevelHeldAndValueTheEntryBelowIt()
	{
		MainData data = Load();
		SD_Skill skill = new SD_Skill("0$x$1.1,1.2,1.3,1.4,1.5$x$gold:1;gold:2;gold:3;gem:4;gem:5");
		Assert.Equal(new[] { "gold:1", "gem:4", null }, new[] { SD_Skill.GetPrice(skill, 0), SD_Skill.GetPrice(skill, 3), SD_Skill.GetPrice(skill, 5) });
		Assert.Equal(new[] { 1f, 1.1f, 1.5f }, new[] { SD_Skill.GetValue(skill, 0), SD_Skill.GetValue(skill, 1), SD_Skill.GetValue(skill, 5) });

		GD_Character penguin = data.dataManager_CharacterData.gd_Characters[0];
		penguin.SkillLv[0] = 5;
		penguin.SkillLv[3] = 3;
		Assert.Equal(5 * 1.5f, penguin.速度);
		// luck adds the skill's value at level 3 (2) to the seed's 0
		Assert.Equal(2, penguin.幸运值);
		data.gameSave.gold = 199;
		penguin.SkillLv[0] = penguin.SkillLv[1] = penguin.SkillLv[2] = penguin.SkillLv[3] = penguin.SkillLv[4] = 0;
		Assert.False(penguin.有技能可以升级());
		data.gameSave.gold = 200;
		Assert.True(penguin.有技能可以升级());
	}

	[Fact]
	public void ShopRechargeAddsEveryPartOfTheContentAndSaves()
	{
		MainData data = Load();
		SD_Production.Recharge(data.dataManager_Shop.sd_Productions[2]);
		SD_Production.Recharge(new SD_Production("9$x$gem:7|gold:3$0.99$x"));
		Assert.Equal(new[] { 5003, 5 + 107 }, new[] { PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("diamond") });
	}
}
