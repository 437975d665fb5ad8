/*
 * Loads the item table and serves rows by PropType. CreateBytesFile parses the '$'-separated
 * source text, skipping its header, and serializes the manager; Init deserializes that copy.
 * GetSeed indexes the dictionary by the enum's integer value; DataManager_Player uses it for the
 * oxygen-lock and shield durations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具种子数据
/// </summary>
[Serializable]
public class DataManager_PropSeed
{
    #region 字段
    static string fileName = "prop_II";
    private Dictionary<int, SD_Prop> _sd_propSeeds;
    #endregion
    #region 属性
    public Dictionary<int, SD_Prop> sd_propSeeds {
        get {
            return _sd_propSeeds;
        }
    }
    #endregion
    /// <summary>
    /// 方法一
    /// </summary>
    public void CreateBytesFile()
    {
        string texts = UtilityClass.GetSourceText(fileName);
        texts = texts.Trim();
        string[] splits = texts.Split('\n');

        _sd_propSeeds = new Dictionary<int, SD_Prop>();
        // Row 0 is a header.
        for (int i = 1; i < splits.Length; i++)
        {
            SD_Prop seed = new SD_Prop(splits[i]);
            // Keyed by cropID, the value GetSeed looks up; a repeated id makes Add throw.
            _sd_propSeeds.Add(seed.cropID, seed);
        }

        UtilityClass.SaveToTempFile<DataManager_PropSeed>(this, fileName);
    }
    public void Init() {
        DataManager_PropSeed obj = UtilityClass.LoadFormStream<DataManager_PropSeed>(fileName);
        // Replaces the in-memory table with the deserialized one.
        _sd_propSeeds = obj.sd_propSeeds;
    }
    /// <summary>
    /// 根据ID，获取道具信息
    /// </summary>
    /// <param name="pid"></param>
    /// <returns></returns>
    public SD_Prop GetSeed(PropType pid) {
        // Throws KeyNotFoundException if the table has no row for this enum value.
        return _sd_propSeeds[(int)pid];
    }
}
/// <summary>
/// 背包道具数据
/// </summary>
[Serializable]
public class SD_Prop
{
    public int cropID;
    public string name;
    public int rarity;
    public string describe;
    public float value;
    public SD_Prop(string text)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim()))
        {
            return;
        }
        text = text.Trim();
        // Five '$' columns: id, name, rarity, description, value.
        string[] ss = text.Split('$');
        this.cropID = int.Parse(ss[0]);
        this.name = ss[1];
        this.rarity = int.Parse(ss[2]);
        this.describe = ss[3];
        // Invariant culture makes decimals parse the same whatever the device locale is.
        this.value = float.Parse(ss[4], System.Globalization.CultureInfo.InvariantCulture);
    }
}
