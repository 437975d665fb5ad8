/*
 * Test panel that pauses the game and lets the tester change the character, stage index and
 * difficulty level. Show pauses the game, creates the panel under the Canvas and calls Init, which
 * copies the current stage and difficulty from SceneManager. The arrow buttons change only local
 * fields and labels. Btn_Ok passes these values to SetLevel, destroys the panel and unpauses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class LevelTestTool : MonoBehaviour
{
    public static string _class_name = "LevelTestTool";
    public Text textRoleName;
    public Text textLevelIndex;
    public Text textDiffcultyLevel;

    private int levelIndex;
    private int difficultyLevel;

    #region Init...
    void Start()
    {
    }

    void Update()
    {
    }

    public void Btn_RoleLeft()
    {
        SceneManager.singleTon.Test_NextCharacter(false);
        textRoleName.text = MainData.Instance.player.curCharacter.seed.name;
    }

    public void Btn_RoleRight()
    {
        SceneManager.singleTon.Test_NextCharacter(true);
        textRoleName.text = MainData.Instance.player.curCharacter.seed.name;
    }

    public void Btn_LevelLeft()
    {
        // Stops at 0 instead of wrapping. The label shows the zero-based index over the stage
        // count, so the last stage reads Count - 1 / Count.
        if (--levelIndex < 0)
        {
            levelIndex = 0;
        }

        textLevelIndex.text = levelIndex + "/" + (MainData.Instance.dataManager_StageSeed.sd_Stage.Count);
    }

    public void Btn_LevelRight()
    {
        // Stops at the last index, Count - 1.
        if (++levelIndex >= MainData.Instance.dataManager_StageSeed.sd_Stage.Count)
        {
            levelIndex = MainData.Instance.dataManager_StageSeed.sd_Stage.Count - 1;
        }

        textLevelIndex.text = levelIndex + "/" + (MainData.Instance.dataManager_StageSeed.sd_Stage.Count);
    }

    public void Btn_Ok()
    {
        //测试
        SceneManager.singleTon.SetLevel(levelIndex, difficultyLevel);
        GameObject.Destroy(this.gameObject);
        SceneManager.singleTon.isPaused = false;
    }

    public void Btn_dLeft()
    {
        // Needs at least one skin entry, since Min and Max throw on an empty sequence.
        int low = DataManager_SkinSeed.instance.sd_Skins.Min(f => f.level);
        int high = DataManager_SkinSeed.instance.sd_Skins.Max(f => f.level);

        // Steps down, wrapping from below the lowest level to the highest, and skips levels that
        // no skin uses. For example, with levels 1, 2 and 5, stepping down from 5 passes 4 and 3
        // and stops at 2.
        while (true)
        {
            if (--difficultyLevel < low)
            {
                difficultyLevel = high;
            }

            if (DataManager_SkinSeed.instance.sd_Skins.FirstOrDefault(f => f.level == difficultyLevel) != null)
            {
                break;
            }
        }

        textDiffcultyLevel.text = difficultyLevel + "/" + high;
    }

    public void Btn_dRight()
    {
        int low = DataManager_SkinSeed.instance.sd_Skins.Min(f => f.level);
        int high = DataManager_SkinSeed.instance.sd_Skins.Max(f => f.level);

        // Mirror of Btn_dLeft: steps up, wrapping from above the highest level back to the lowest,
        // until it finds a level that some skin uses.
        while (true)
        {
            if (++difficultyLevel > high)
            {
                difficultyLevel = low;
            }

            if (DataManager_SkinSeed.instance.sd_Skins.FirstOrDefault(f => f.level == difficultyLevel) != null)
            {
                break;
            }
        }

        textDiffcultyLevel.text = difficultyLevel + "/" + high;
    }

    public void Init()
    {
        levelIndex = SceneManager.singleTon.stageIndex;
        textRoleName.text = MainData.Instance.player.curCharacter.seed.name;
        textLevelIndex.text = levelIndex + "/" + MainData.Instance.dataManager_StageSeed.sd_Stage.Count;

        difficultyLevel = SceneManager.singleTon.difficultyLevel;
        int high = DataManager_SkinSeed.instance.sd_Skins.Max(f => f.level);
        textDiffcultyLevel.text = difficultyLevel + "/" + high;
    }
    #endregion

    public static void Show()
    {
        SceneManager.singleTon.isPaused = true;
        GameObject objPrefab = Resources.Load<GameObject>("UI/" + _class_name);
        GameObject obj = GameObject.Instantiate(objPrefab);
        obj.transform.SetParent(GameObject.Find("Canvas").transform);
        obj.name = _class_name;
        obj.SetActive(true);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        rt.sizeDelta = Vector2.zero;
        obj.GetComponent<LevelTestTool>().Init();
    }
}
