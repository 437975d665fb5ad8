using UnityEngine;
using UnityEngine.UI;

/// <summary>The run's forms: pause, revive, results and the level test tool.</summary>
public static partial class Views
{
	static partial void RegisterMainForms()
	{
		Engine.Prefabs["UI/PausedForm"] = BuildPausedForm;
		Engine.Prefabs["UI/SaveMeForm"] = () => BuildSaveMeForm(false);
		Engine.Prefabs["UI/SaveMeFormFree"] = () => BuildSaveMeForm(true);
		Engine.Prefabs["UI/ResultsForm"] = BuildResultsForm;
		Engine.Prefabs["UI/LevelTestTool"] = BuildLevelTestTool;
	}

	/// <summary>Panel/Menu (to the results) and Panel/Resume are wired by Init; Share shares the capture.</summary>
	static GameObject BuildPausedForm()
	{
		PausedForm form = Node("PausedForm", null, typeof(RectTransform)).AddComponent<PausedForm>();
		Transform panel = Node("Panel", form.transform).transform;
		Btn(panel, "Menu", null);
		form.trsBtn_回到游戏 = Btn(panel, "Resume", null).transform;
		// the prefab passes style 0 to Do暂停分享; it reads nothing of the form, so the asset's form serves every copy
		form.trsBtn_分享 = Btn(panel, "Share", () => form.Do暂停分享(0)).transform;
		return form.gameObject;
	}

	/// <summary>Pay shows the gem price; the free variant adds the video revive.</summary>
	static GameObject BuildSaveMeForm(bool free)
	{
		SaveMeForm form = Node(free ? "SaveMeFormFree" : "SaveMeForm", null, typeof(RectTransform)).AddComponent<SaveMeForm>();
		Transform panel = Node("Panel", form.transform).transform;
		form.textFBPrice = Label(Btn(panel, "Pay", form.Btn_Pay).transform, "Price");
		if (free)
			form.textFree = Label(Btn(panel, "Free", form.Btn_Free).transform, "Text");
		Btn(panel, "Skip", form.Btn_Skip);
		return form.gameObject;
	}

	/// <summary>Gold, gems, share and Continue start hidden; the reveal shows them in turn.</summary>
	static GameObject BuildResultsForm()
	{
		ResultsForm form = Node("ResultsForm", null, typeof(RectTransform)).AddComponent<ResultsForm>();
		Transform panel = Node("Panel", form.transform).transform;
		form.textCurScore = Label(panel, "Depth");
		form.text最好成绩 = Label(panel, "Best");
		form.trs新纪录 = Node("NewRecord", panel, typeof(Image)).transform;
		form.trsGoldItem = Node("Gold", panel, typeof(Image)).transform;
		form.textGold = Label(form.trsGoldItem, "Value");
		form.trsGemItem = Node("Gem", panel, typeof(Image)).transform;
		form.textGem = Label(form.trsGemItem, "Value");
		form.trsShare = Btn(panel, "Share", form.Do结算分享).transform;
		form.trsBtnContuinue = Btn(panel, "Continue", form.Btn_Countinue).transform;
		form.trsGoldItem.gameObject.SetActive(false);
		form.trsGemItem.gameObject.SetActive(false);
		form.trsBtnContuinue.gameObject.SetActive(false);
		form.clip点数 = form.clip发财了 = form.clip收宝石 = Blank<AudioClip>();
		form.clip新记录 = form.clip按钮 = form.clip宝石出现 = Blank<AudioClip>();
		return form.gameObject;
	}

	/// <summary>Character, stage and difficulty, each a label between its left and right buttons, then Ok.</summary>
	static GameObject BuildLevelTestTool()
	{
		LevelTestTool tool = Node("LevelTestTool", null, typeof(RectTransform)).AddComponent<LevelTestTool>();
		Transform t = tool.transform;
		Btn(t, "RoleLeft", tool.Btn_RoleLeft);
		tool.textRoleName = Label(t, "Role");
		Btn(t, "RoleRight", tool.Btn_RoleRight);
		Btn(t, "LevelLeft", tool.Btn_LevelLeft);
		tool.textLevelIndex = Label(t, "Level");
		Btn(t, "LevelRight", tool.Btn_LevelRight);
		Btn(t, "DifficultyLeft", tool.Btn_dLeft);
		tool.textDiffcultyLevel = Label(t, "Difficulty");
		Btn(t, "DifficultyRight", tool.Btn_dRight);
		Btn(t, "Ok", tool.Btn_Ok);
		return tool.gameObject;
	}
}
