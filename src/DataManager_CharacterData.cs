/*
 * Keeps each character's saved progress (level, accumulated value and five skill levels) in
 * PlayerPrefs, and reads the skill table that turns skill levels into stat factors.
 * DataManager_CharacterData.Init loads once. Load splits the stored string on '|' into records,
 * and GD_Character.InitWithString parses each one from comma-separated integers; Save and
 * GetString reverse this. If no key exists, Load creates character 0 at level 1 and saves it at
 * once. The stat properties of GD_Character combine its table row from MainData's character seed
 * with SD_Skill.GetValue for one skill slot, so both seed managers must be loaded before those
 * properties are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// 角色等级数据
/// </summary>
[Serializable]
public class DataManager_CharacterData:IDataManager
{
    #region 字段
    /// <summary>
    /// Keyed by character type id (sId); stays null until Load fills it.
    /// </summary>
    private Dictionary<int, GD_Character> _gd_Characters;
    #endregion
    #region 属性
    public Dictionary<int, GD_Character> gd_Characters
    {
        get
        {
            return _gd_Characters;
        }
    }
    #endregion
    #region 方法
    public void Init()
    {
        // Loads only when nothing is in memory, so calling Init again keeps changes that have not
        // been saved.
        if (_gd_Characters==null)
        {
            Load();//首次读取
        }
    }

    public void Load()
    {
        // The key is the static fileName, which Save writes and Remove deletes.
        if (PlayerPrefs.HasKey(fileName))
        {
            string t = PlayerPrefs.GetString(fileName);
            // A stored empty string leaves the dictionary as it was, which is null on a first
            // load.
            if (!string.IsNullOrEmpty(t))
            {
                _gd_Characters = new Dictionary<int, GD_Character>();

                // Example: "0,1,0,0,0,0,0,0|2,3,40,1,0,2,0,0" gives two records, for ids 0 and 2;
                // two records with the same sId make Add throw.
                string[] ss = t.Split('|');
                for (int i = 0; i < ss.Length; i++)
                {
                    GD_Character c = new GD_Character();
                    c.InitWithString(ss[i]);
                    _gd_Characters.Add(c.sId, c);
                }
            }
        }
        else
        {//初始化一个
            // With no saved key, the player starts with character 0 only, at level 1; saving it
            // here means the next Load takes the parsing path instead.
            _gd_Characters = new Dictionary<int, GD_Character>();
            GD_Character gd_c = new GD_Character();
            gd_c.sId = 0;
            gd_c.lv = 1;
            gd_c.value = 0;
            _gd_Characters.Add(gd_c.sId, gd_c);
            Save();
        }
    }
    public void Save()
    {
        // Records are joined in dictionary enumeration order, with a '|' before each record except
        // the first.
        string t = string.Empty;
        foreach (GD_Character c in _gd_Characters.Values)
        {
            if (t.Length>0)
            {
                t += "|";
            }
            t += c.GetString();
        }
        // An empty dictionary writes nothing, so the value already stored in PlayerPrefs stays.
        if (t.Length>0)
        {
            PlayerPrefs.SetString(fileName, t);
        }
    }

    /// <summary>
    /// Deletes the PlayerPrefs key that Load and Save use, so the next Load starts anew.
    /// </summary>
    public void Remove()
    {
        // Failures are only logged and not rethrown, so callers can't tell if the delete worked.
        try
        {
            if (PlayerPrefs.HasKey(fileName))
            {
                PlayerPrefs.DeleteKey(fileName);
            }
            UnityEngine.Debug.Log(fileName + "DataManager_CharacterData delete ok");
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(fileName + "DataManager_CharacterData delete 失败~~~~~~~~~~\n" + e.ToString());
        }
    }
    #endregion
    /// <summary>
    /// Shared PlayerPrefs key for Load, Save and Remove.
    /// </summary>
    public static string fileName = "DataManager_CharacterData";
}
/// <summary>
/// 角色数据
/// </summary>
[Serializable]
public class GD_Character
{
    #region 字段
    public int sId;//角色类型ID
    public int lv;
    public int value;//累计升级的数值
    /// <summary>
    /// Slot i is matched to skill id i in 有技能可以升级, and to a fixed SkillID in each stat property
    /// below.
    /// </summary>
    private int[] _skillLv;//五个技能的等级
    /// <summary>
    /// The cached table row is left out of serialization; the seed getter looks it up again
    /// whenever it is null.
    /// </summary>
    [NonSerialized]
    SD_Character _seed;
    #endregion
    #region 属性
    public int[] SkillLv
    {
        get
        {
            // Created as five zeros on first access, so InitWithString can write into it without
            // allocating first.
            if (_skillLv==null)
            {
                _skillLv = new int[5];
            }
            return _skillLv;
        }
    }
    public SD_Character seed
    {
        get
        {
            if (_seed==null)
            {
                // Stays null if the seed table is not loaded or has no row for sId, and the lookup
                // is tried again on the next read.
                if (MainData.Instance.dataManager_CharacterSeed.sd_Characters != null && MainData.Instance.dataManager_CharacterSeed.sd_Characters.ContainsKey(sId))
                {
                    _seed = MainData.Instance.dataManager_CharacterSeed.sd_Characters[sId];
                }
            }
            return _seed;
        }
    }
    public float 速度
    {
        get
        {
            // GetValue returns 1 at level 0, so a character without this upgrade keeps its table
            // Speed; example: Speed 5 with value string "1.1,1.2" at level 2 gives 5 * 1.2 = 6.
            int lv = this.SkillLv[0];
            float percent = SD_Skill.GetValue(SkillID.SkillID_敏捷之靴, lv);
            return this.seed.Speed * percent;
        }
    }
    public float 氧气工作消耗
    {
        get
        {
            // Slot 1 scales the table's workOxy in the same way.
            int lv = this.SkillLv[1];
            float percent = SD_Skill.GetValue(SkillID.SkillID_强力钻头, lv);
            return this.seed.workOxy * percent;
        }
    }
    public float 氧气上限
    {
        get
        {
            // Slot 2 scales fullOxygen; DataManager_Player uses the result as the oxygen cap.
            int lv = this.SkillLv[2];
            float percent = SD_Skill.GetValue(SkillID.SkillID_活力充沛, lv);
            return this.seed.fullOxygen * percent;
        }
    }
    public int 幸运值
    {
        get
        {
            // At level 0 the table is skipped; above it the skill entry is cut to an int and added
            // rather than multiplied, e.g. lucky 10 with entry "3.7" gives 13.
            int lv = this.SkillLv[3];
            if (lv == 0)
            {
                return this.seed.lucky;
            }
            else
            {
                int 额外幸运值 = (int)SD_Skill.GetValue(SkillID.SkillID_幸运光环, lv);
                return this.seed.lucky + 额外幸运值;
            }
        }
    }
    /// <summary>
    /// 金币额外获得的百分比
    /// </summary>
    public float 金币获得数量加成
    {
        get
        {
            // Gives the raw skill entry, which is 1 at level 0 or at any level outside
            // 1..SkillMaxLv.
            int lv = this.SkillLv[4];
            return SD_Skill.GetValue(SkillID.SkillID_吸金钻头, lv);
        }
    }
    #endregion
    #region 方法
    /// <summary>
    /// 是否有技能可以升级
    /// </summary>
    /// <returns></returns>
    public bool 有技能可以升级() {
        // A character with lv 0 never reports an upgrade.
        if (lv>0)
        {
            for (int i = 0; i < SkillLv.Length; i++)
            {
                int currentLv = SkillLv[i];
                // Skills already at SkillMaxLv are skipped.
                if (currentLv < MainData.Instance.dataManager_AllRules.SkillMaxLv)
                {
                    // The skill row is found by matching its skillID to the slot index i.
                    SD_Skill skillSeed = MainData.Instance.dataManager_SkillSeed.sd_Skills.Values.FirstOrDefault(s => s.skillID == i);
                    // Price entries have the form "currency:amount"; "gold:500" is checked against
                    // gameSave.gold and "gem:20" against gameSave.diamond, and any other currency
                    // matches no case, so that skill is passed over.
                    string price = SD_Skill.GetPrice(skillSeed, currentLv);
                    string[] ss = price.Split(':');
                    int pv = int.Parse(ss[1]);
                    switch (ss[0])
                    {
                        case "gold":
                            if (MainData.Instance.gameSave.gold >= pv)
                            {
                                return true;
                            }
                            break;
                        case "gem":
                            if (MainData.Instance.gameSave.diamond >= pv)
                            {
                                return true;
                            }
                            break;
                    }
                }
            }
        }
        // Reached when no slot is affordable or all are maxed.
        return false;
    }
    /// <summary>
    /// 根据存档初始化
    /// </summary>
    /// <param name="text"></param>
    public void InitWithString(string text)
    {
        // Empty text only logs an error and leaves every field unchanged.
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogError("初始化角色字符串为空");
            return;
        }
        // Expects eight integers in the order GetString writes them: sId, lv, value, then skill
        // levels 0 to 4; fewer fields or non-numeric text make parsing throw.
        string[] ss = text.Split(',');
        this.sId = int.Parse(ss[0]);
        this.lv = int.Parse(ss[1]);
        this.value = int.Parse(ss[2]);
        this.SkillLv[0] = int.Parse(ss[3]);
        this.SkillLv[1] = int.Parse(ss[4]);
        this.SkillLv[2] = int.Parse(ss[5]);
        this.SkillLv[3] = int.Parse(ss[6]);
        this.SkillLv[4] = int.Parse(ss[7]);
    }
    /// <summary>
    /// 根据自己的数据生成存档
    /// </summary>
    /// <returns></returns>
    public string GetString()
    {
        // Produces the form InitWithString reads back; all fields are ints, so no comma or '|' can
        // appear inside a value.
        return new StringBuilder().AppendFormat("{0},{1},{2},{3},{4},{5},{6},{7}", this.sId, this.lv, this.value, this.SkillLv[0], this.SkillLv[1], this.SkillLv[2], this.SkillLv[3], this.SkillLv[4]).ToString();
    }
    /// <summary>
    /// c++写法，可以安全扩展角色
    /// </summary>
    /// <param name="sId"></param>
    /// <returns></returns>
    public static string GetName(int sId)
    {
        // Any id outside 0..5 falls back to the name for id 0.
        switch (sId)
        {
            case 0:
                return "Penguin";
                
            case 1:
                return "Monkey";
                    
            case 2:
                return "Rabbit";

            case 3:
                return "Lion";

            case 4:
                return "Octopus";

            case 5:
                return "Alien";

            default:
                return "Penguin";
        }
    }
    #endregion
}
/// <summary>
/// 表格数据
/// </summary>
[Serializable]
public class SD_Skill
{
    public int skillID;
    public string name;
    public string describe;
    /// <summary>
    /// ';'-separated, one entry per current level from 0 to SkillMaxLv - 1.
    /// </summary>
    public string price;//n个值的价格
    /// <summary>
    /// ','-separated; entry lv - 1 belongs to level lv.
    /// </summary>
    public string value;//n个数值,分率

    public SD_Skill(string text) {
        // A blank or whitespace-only row leaves every field at its default.
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim()))
        {
            return;
        }
        text = text.Trim();
        // Columns come in the order id, name, value, describe, price, so value sits before
        // describe in the row.
        string[] ss = text.Split('$');
        this.skillID = int.Parse(ss[0]);
        this.name = ss[1];
        this.value = ss[2];
        this.describe = ss[3];
        this.price = ss[4];
    }

    /// <summary>
    /// 读指定的强化价格
    /// </summary>
    /// <param name="skill"></param>
    /// <returns></returns>
    public static string GetPrice(SD_Skill skill,int lv) {
        // Returns null outside 0..SkillMaxLv - 1, which includes a skill already at the maximum.
        if (lv >= 0 && lv < MainData.Instance.dataManager_AllRules.SkillMaxLv)
        {
            string[] ss = skill.price.Split(';');
            return ss[lv];
        }
        return null;
    }

    /// <summary>
    /// 获取技能升级数值
    /// </summary>
    /// <param name="skill">技能类</param>
    /// <param name="lv">传0即拿基础值，(没有1级技能)</param>
    /// <returns></returns>
    public static float GetValue(SD_Skill skill, int lv) {
        // Valid levels are 1..SkillMaxLv, one higher than GetPrice's range; any other level,
        // including 0, yields 1.
        if (lv > 0 && lv <= MainData.Instance.dataManager_AllRules.SkillMaxLv) {
            string[] ss = skill.value.Split(',');
            // Invariant culture makes "1.5" parse the same way whatever the device locale is.
            return float.Parse(ss[lv-1], System.Globalization.CultureInfo.InvariantCulture);
        }
        return 1;
    }

    /// <summary>
    /// 提供技能ID直接取
    /// </summary>
    /// <param name="skillID"></param>
    /// <param name="lv">已有等级</param>
    /// <returns></returns>
    public static float GetValue(SkillID skillID, int lv) {
        // Indexes the skill table directly by enum value, so the table must contain that key.
        SD_Skill skill = MainData.Instance.dataManager_SkillSeed.sd_Skills[(int)skillID];
        return GetValue(skill, lv);
    }
}
