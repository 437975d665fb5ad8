/*
 * Holds the character and skill tables. SD_Character parses one '$'-separated row and reads blank
 * numeric columns as 0. DataManager_CharacterSeed and DataManager_SkillSeed each have two paths.
 * CreateBytesFile reads the source text through UtilityClass, skips the header row, builds the
 * dictionary and serializes the manager with SaveToTempFile. Init deserializes that saved object
 * with LoadFormStream and takes over its dictionary. GD_Character reads both tables through
 * MainData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 表格数据
/// </summary>
[Serializable]
public class SD_Character
{
    public int cId;//角色类型ID
    public string name;//角色名称
    public int gold;//购买价格（百分比）
    public int diamond;//（百分比）
    public int fullOxygen;//（百分比）
    public int jumping;//（百分比）
    public int speed;//速度（绝对值，这个速度是绝对计算不是百分比）
    public int power;//力量
    public int idleOxy;//（绝对值）
    public int workOxy;//（百分比）
    public int lucky;//幸运（概率稀有物品）
    public int CheckGold;//（百分比）
    public string describe;//描述

    public SD_Character(string text)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim()))
        {
            return;
        }
        text = text.Trim();
        string[] ss = text.Split('$');
        // Empty columns become 0 instead of throwing, but the row still needs 13 columns (indices
        // 0 to 12) or indexing throws.
        this.cId = string.IsNullOrEmpty(ss[0])?0:int.Parse(ss[0]);
        this.name = ss[1];
        this.gold = string.IsNullOrEmpty(ss[2])?0:int.Parse(ss[2]);
        this.diamond = string.IsNullOrEmpty(ss[3])?0:int.Parse(ss[3]);
        this.fullOxygen = string.IsNullOrEmpty(ss[4])?0:int.Parse(ss[4]);
        this.jumping = string.IsNullOrEmpty(ss[5])?0:int.Parse(ss[5]);
        this.speed = string.IsNullOrEmpty(ss[6])?0:int.Parse(ss[6]);
        this.power = string.IsNullOrEmpty(ss[7])?0:int.Parse(ss[7]);
        this.idleOxy = string.IsNullOrEmpty(ss[8])?0:int.Parse(ss[8]);
        this.workOxy = string.IsNullOrEmpty(ss[9])?0:int.Parse(ss[9]);
        this.lucky = string.IsNullOrEmpty(ss[10]) ? 0 : int.Parse(ss[10]);
        this.CheckGold = string.IsNullOrEmpty(ss[11])?0:int.Parse(ss[11]);
        this.describe = ss[12];
    }
    /// <summary>
    /// This is the value GD_Character.速度 multiplies by the skill factor.
    /// </summary>
    public int Speed {
        get {
            return this.speed;
        }
        set {
            this.speed = value;
        }
    }
}
/// <summary>
/// 角色种子数据
/// </summary>
[Serializable]
public class DataManager_CharacterSeed
{
    #region 字段
    private Dictionary<int, SD_Character> _sd_Characters;
    /// <summary>
    /// One name serves both the source text and the serialized file.
    /// </summary>
    static string fileName = "characterSeed_II";
    #endregion
    #region 属性
    public Dictionary<int, SD_Character> sd_Characters
    {
        get
        {
            return _sd_Characters;
        }
    }
    #endregion
    #region 方法
    /// <summary>
    /// 方法一
    /// </summary>
    public void CreateBytesFile()
    {
        string texts = UtilityClass.GetSourceText(fileName);
        texts = texts.Trim();
        // Splits on '\n' only; SD_Character's Trim removes any trailing '\r'.
        string[] splits = texts.Split('\n');

        _sd_Characters = new Dictionary<int, SD_Character>();
        // Row 0 is a header, so parsing starts at 1.
        for (int i = 1; i < splits.Length; i++)
        {
            SD_Character seed = new SD_Character(splits[i]);
            // Keyed by cId; a repeated id makes Add throw.
            _sd_Characters.Add(seed.cId, seed);
        }

        // Init can only load what this call has saved.
        UtilityClass.SaveToTempFile<DataManager_CharacterSeed>(this, fileName);
    }
    #endregion
    #region 方法二
    public void Init() {
        DataManager_CharacterSeed obj = UtilityClass.LoadFormStream<DataManager_CharacterSeed>(fileName);
        // Replaces any table already held with the deserialized one.
        _sd_Characters = obj.sd_Characters;
    }
    #endregion
}

/// <summary>
/// 技能种子数据
/// </summary>
[Serializable]
public class DataManager_SkillSeed {
    #region 字段
    static string fileName = "skill_II";
    private Dictionary<int, SD_Skill> _sd_Skills;
    #endregion
    #region 属性
    public Dictionary<int, SD_Skill> sd_Skills {
        get
        {
            return _sd_Skills;
        }
    }
    #endregion
    #region 方法一
    public void CreateBytesFile()
    {
        string texts = UtilityClass.GetSourceText(fileName);
        texts = texts.Trim();
        string[] splits = texts.Split('\n');

        _sd_Skills = new Dictionary<int, SD_Skill>();
        // Skips the header row, as in the character table.
        for (int i = 1; i < splits.Length; i++)
        {
            SD_Skill seed = new SD_Skill(splits[i]);
            // Keyed by skillID, which GD_Character matches to its slot index.
            _sd_Skills.Add(seed.skillID, seed);
        }

        UtilityClass.SaveToTempFile<DataManager_SkillSeed>(this, fileName);
    }
    #endregion
    #region 方法二
    public void Init() {
        DataManager_SkillSeed obj = UtilityClass.LoadFormStream<DataManager_SkillSeed>(fileName);
        // Reads the loaded instance's private field directly, which is allowed inside the same
        // class.
        _sd_Skills = obj._sd_Skills;
    }
    #endregion
}
