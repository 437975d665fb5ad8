/*
 * Loads the creature table (id, name, rarity, star level, output type) by the same two paths as
 * the other seed managers: CreateBytesFile parses the source text and serializes the manager, and
 * Init loads that serialized copy back. GD_Pet finds its row here by cId; the row's starLevel
 * selects the production row, and outType chooses gold or gem timing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物数据种子
/// </summary>
[Serializable]
public class DataManager_CreatureSeed
{
    #region 字段
    static string fileName = "petSeed_II";
    private Dictionary<int, SD_Creature> _sd_Creatures;
    #endregion
    #region 属性
    public Dictionary<int, SD_Creature> sd_Creatures {
        get
        {
            return _sd_Creatures;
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
        string[] splits = texts.Split('\n');

        _sd_Creatures = new Dictionary<int, SD_Creature>();
        // Row 0 is a header.
        for (int i = 1; i < splits.Length; i++)
        {
            SD_Creature seed = new SD_Creature(splits[i]);
            // Keyed by cId; a repeated id makes Add throw.
            _sd_Creatures.Add(seed.cId, seed);
        }

        UtilityClass.SaveToTempFile<DataManager_CreatureSeed>(this, fileName);
    }
    #endregion
    #region 方法二
    public void Init() {
        DataManager_CreatureSeed obj = UtilityClass.LoadFormStream<DataManager_CreatureSeed>(fileName);
        // Replaces the in-memory table with the loaded one.
        _sd_Creatures = obj.sd_Creatures;
    }
    #endregion
}
/// <summary>
/// 怪物表格数据
/// </summary>
[Serializable]
public class SD_Creature
{
    public int cId;
    public string name;
    public int rarity;
    public int starLevel;
    /// <summary>
    /// GD_Pet uses factor 1 for outType 0 and goldToGem兑换比 for any other value.
    /// </summary>
    public int outType;
    public SD_Creature(string text)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim()))
        {
            return;
        }
        text = text.Trim();
        // Five '$' columns, every one an integer except name.
        string[] ss = text.Split('$');
        this.cId = int.Parse(ss[0]);
        this.name = ss[1];
        this.rarity = int.Parse(ss[2]);
        this.starLevel = int.Parse(ss[3]);
        this.outType = int.Parse(ss[4]);
    }
}
