/*
 * Tracks owned pets in PlayerPrefs and works out their timed output. DataManager_PetData stores
 * GD_Pet records as '|'-joined "sId,count,sTime" strings. If no key exists it starts with an empty
 * dictionary and does not save it. ActivedPet first tags a pet as new if it has no record yet,
 * then adds or increments its record; the tagged ids live in gameSave.newPets as a comma list that
 * IsNew and HasNew read. GD_Pet gets its output time from its creature row, the production row for
 * that creature's star level, and how many cards it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine;

/// <summary>
/// 宠物数据
/// </summary>
[Serializable]
public class DataManager_PetData:IDataManager
{
    #region 字段
    private Dictionary<int, GD_Pet> _gd_Pets;
    #endregion
    #region 属性
    public Dictionary<int, GD_Pet> gd_Pets
    {
        get
        {
            return _gd_Pets;
        }
    }
    #endregion
    #region 方法
    public void Init()
    {
        // Loads only when no dictionary exists yet.
        if (_gd_Pets==null)
        {
            Load();//首次读取
        }
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey(fileName))
        {
            string t = PlayerPrefs.GetString(fileName);
            // A stored empty string leaves the dictionary as it was.
            if (!string.IsNullOrEmpty(t))
            {
                _gd_Pets = new Dictionary<int, GD_Pet>();

                string[] ss = t.Split('|');
                for (int i = 0; i < ss.Length; i++)
                {
                    GD_Pet c = new GD_Pet();
                    c.InitWithString(ss[i]);
                    _gd_Pets.Add(c.sId, c);
                }
            }
        }
        else
        {//初始化一个
            // No key: start empty; nothing is saved until Save is called.
            _gd_Pets = new Dictionary<int, GD_Pet>();
        }
    }
    public void Save()
    {
        string t = string.Empty;
        foreach (GD_Pet c in _gd_Pets.Values)
        {
            if (t.Length > 0)
            {
                t += "|";
            }
            t += c.GetString();
        }
        // An empty dictionary writes nothing, so the old stored value stays.
        if (t.Length > 0)
        {
            PlayerPrefs.SetString(fileName, t);
        }
    }

    public void Remove()
    {
        try
        {
            if (PlayerPrefs.HasKey(fileName))
            {
                PlayerPrefs.DeleteKey(fileName);
            }
            UnityEngine.Debug.Log(fileName + "DataManager_PetData delete ok");
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(fileName + "DataManager_PetData delete 失败~~~~~~~~~~\n" + e.ToString());
        }
    }
    /// <summary>
    /// 收到一次生产的时候调用
    /// </summary>
    /// <param name="cid"></param>
    public void ActivedPet(int cid) {
        // Must come before the record is added, since the tag is only set while the id is not yet
        // a key.
        Try为新怪打个标签(cid);
        //已有此记录
        GD_Pet g = gd_Pets.Values.FirstOrDefault(p=>p.sId == cid);
        // A new record's timer starts now; count starts at 0 and is raised to 1 just below.
        if (g==null)
        {
            g = new GD_Pet();
            g.sId = cid;
            g.count = 0;
            g.sTime = (int)UtilityClass.GetTimeStampInt(true);
            _gd_Pets.Add(g.sId, g);
        }
        // Each call adds one card, so the first activation leaves count at 1.
        g.count++;
    }
    public bool isActived(SD_Creature data) {
        // True once the creature has any record.
        return gd_Pets.Values.Any(p=>p.sId == data.cId);
    }
    /// <summary>
    /// 尝试为新怪作标记
    /// </summary>
    /// <param name="pid"></param>
    public void Try为新怪打个标签(int pid) {
        // Only pets that have no record yet are tagged, and only then is gameSave saved.
        if (!MainData.Instance.dataManager_PetData.gd_Pets.ContainsKey(pid))
        {
            if (string.IsNullOrEmpty(MainData.Instance.gameSave.newPets))
            {
                MainData.Instance.gameSave.newPets = pid.ToString();
            }
            else
            {
                // Example: with newPets "3,7", pid 7 changes nothing and pid 9 makes it "3,7,9".
                string[] ss = MainData.Instance.gameSave.newPets.Split(',');
                bool yes = ss.Any(s=>int.Parse(s) == pid);
                if (!yes)
                {
                    MainData.Instance.gameSave.newPets += ","+pid;
                }
                else
                {//已有此记录
                }
            }
            MainData.Instance.gameSave.Save();
        }
    }
    /// <summary>
    /// 检查是否刚刚解锁的新怪
    /// </summary>
    /// <param name="pid"></param>
    /// <returns></returns>
    public bool IsNew(int pid)
    {
        // With no list, nothing counts as new.
        if (string.IsNullOrEmpty(MainData.Instance.gameSave.newPets))
        {
            return false;
        }
        string[] ss = MainData.Instance.gameSave.newPets.Split(',');
        // Every entry in the list must parse as an int, or this throws.
        bool yes = ss.Any(s => int.Parse(s)==pid);
        if (yes)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否存在新怪或宠物满级，取决于宠物更新时的通知,还有IsNew
    /// </summary>
    /// <returns></returns>
    public bool HasNew() {
        // Any tagged new pet is enough.
        if (!string.IsNullOrEmpty(MainData.Instance.gameSave.newPets))
        {
            return true;
        }

        int ctime = (int)UtilityClass.GetTimeStampInt(true);
        foreach (GD_Pet p in this._gd_Pets.Values)
        {
            // Otherwise true if any pet's time since sTime is longer than 宠物涨钱时间上限.
            if (ctime-p.sTime>MainData.Instance.dataManager_AllRules.宠物涨钱时间上限)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    public static string fileName = "DataManager_PetData";
}
/// <summary>
/// 宠物数据
/// </summary>
[Serializable]
public class GD_Pet
{
    #region 字段
    /// <summary>
    /// Creature id, matched against SD_Creature.cId.
    /// </summary>
    public int sId;//宠物类型ID
    public int count;//持有数量
    /// <summary>
    /// Compared with GetTimeStampInt(true) in 产出 and HasNew.
    /// </summary>
    public int sTime;//开始计时时间
    /// <summary>
    /// Both table rows are caches left out of serialization and looked up again on demand.
    /// </summary>
    [NonSerialized]
    SD_Creature _seed;
    [NonSerialized]
    SD_StarToProduction _starToProduction;
    #endregion
    #region 属性
    public SD_Creature seed
    {
        get
        {
            if (_seed == null)
            {
                // If no row matches, _seed stays null and the search runs again on the next read.
                if (MainData.Instance.dataManager_CreatureSeed != null)
                {
                    _seed = MainData.Instance.dataManager_CreatureSeed.sd_Creatures.Values.FirstOrDefault(s => s.cId == sId);
                }
            }
            return _seed;
        }
    }

    public SD_StarToProduction starToProduction {
        get {
            if (_starToProduction == null)
            {
                // Matched by the creature's starLevel, so seed must resolve first.
                _starToProduction = MainData.Instance.dataManager_StarToProduction.sd_StarToProductions.Values.FirstOrDefault(s=>s.starLevel == seed.starLevel);
            }
            return _starToProduction;
        }
    }

    /// <summary>
    /// 产出多少金币
    /// </summary>
    public int 产出{
        get {
            // Example: tp 600 and limit 3600 give time 3600; 1500 elapsed gives 1500 / 600 = 2
            // units, and 5000 elapsed is capped at 3600 for 6 units; integer division drops any
            // part unit.
            int tp = this.Get产出一个单位需要的时间();
            int time = Mathf.Max(MainData.Instance.dataManager_AllRules.宠物涨钱时间上限, tp);
            int ctime = (int)UtilityClass.GetTimeStampInt(true);
            int curTime = Mathf.Min(ctime - this.sTime, time);
            return curTime / tp;
        }
    }
    #endregion
    #region 方法
    /// <summary>
    /// 根据存档初始化
    /// </summary>
    /// <param name="text"></param>
    public void InitWithString(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogError("初始化宠物字符串为空");
            return;
        }
        // Three integers in the order GetString writes them.
        string[] ss = text.Split(',');
        this.sId = int.Parse(ss[0]);
        this.count = int.Parse(ss[1]);
        this.sTime = int.Parse(ss[2]);
    }
    /// <summary>
    /// 根据自己的数据生成存档
    /// </summary>
    /// <returns></returns>
    public string GetString()
    {
        // The form InitWithString reads back.
        return new StringBuilder().AppendFormat("{0},{1},{2}", this.sId, this.count, this.sTime).ToString();
    }

    /// <summary>
    /// 获取产出一个单位需要的时间
    /// </summary>
    /// <returns></returns>
    public int Get产出一个单位需要的时间() {
        // outType 0 uses factor 1; any other type multiplies the time by goldToGem兑换比.
        float prize = (seed.outType==0?1:MainData.Instance.dataManager_AllRules.goldToGem兑换比);
        int t1 = (int)(this.starToProduction.每产一个货物花费分钟数 * 60 * prize);
        // Each card past the first cuts the base by 每多一张卡节省时间比例; example: 2 minutes and factor 1
        // give t1 120, and count 3 with ratio 0.1 gives 120 - 120*2*0.1 = 96, cut to an int.
        return (int)(t1 - t1 * (this.count-1) * this.starToProduction.每多一张卡节省时间比例);
    }
    #endregion
}
/// <summary>
/// 表格数据
/// </summary>
[Serializable]
public class SD_StarToProduction
{
    public int starLevel;
    /// <summary>
    /// 单位为分钟
    /// </summary>
    public float 每产一个货物花费分钟数;
    public float 每多一张卡节省时间比例;
    public int 每宠持卡上限;
    /// <summary>
    /// A blank row leaves every field at its default.
    /// </summary>
    public SD_StarToProduction(string text)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim()))
        {
            return;
        }
        text = text.Trim();
        // Four '$' columns: star level, minutes per unit, saving ratio per extra card, card limit.
        string[] ss = text.Split('$');
        this.starLevel = int.Parse(ss[0]);
        // Invariant culture makes decimals parse the same on any locale.
        this.每产一个货物花费分钟数 = float.Parse(ss[1], System.Globalization.CultureInfo.InvariantCulture);
        this.每多一张卡节省时间比例 = float.Parse(ss[2], System.Globalization.CultureInfo.InvariantCulture);
        this.每宠持卡上限 = int.Parse(ss[3]);
    }
}
/// <summary>
/// 星级产出种子数据
/// </summary>
[Serializable]
public class DataManager_StarToProduction
{
    #region 字段
    static string fileName = "starToProduction_II";
    private Dictionary<int, SD_StarToProduction> _sd_StarToProductions;
    #endregion
    #region 属性
    public Dictionary<int, SD_StarToProduction> sd_StarToProductions
    {
        get
        {
            return _sd_StarToProductions;
        }
    }
    #endregion
    #region 方法
    /// <summary>
    /// 读取表格数据生成数据类实体
    /// </summary>
    public void CreateBytesFile()
    {
        string texts = UtilityClass.GetSourceText(fileName);
        texts = texts.Trim();
        string[] splits = texts.Split('\n');

        _sd_StarToProductions = new Dictionary<int, SD_StarToProduction>();
        // Row 0 is a header.
        for (int i = 1; i < splits.Length; i++)
        {
            SD_StarToProduction seed = new SD_StarToProduction(splits[i]);
            // Keyed by starLevel; a repeated level makes Add throw.
            _sd_StarToProductions.Add(seed.starLevel, seed);
        }

        UtilityClass.SaveToTempFile<DataManager_StarToProduction>(this, fileName);
    }
    public void Init() {
        DataManager_StarToProduction obj = UtilityClass.LoadFormStream<DataManager_StarToProduction>(fileName);
        // Replaces the in-memory table with the deserialized one.
        _sd_StarToProductions = obj.sd_StarToProductions;
    }
    #endregion
}
