/*
 * Loads a row of numeric game rules from a '$'-separated text resource, stores them in a
 * serialized copy, and prices a save in gems. CreateBytesFile parses the text and saves this
 * object under the same name that Init reads back and copies field by field. Adding a rule
 * therefore needs three matching edits: its field, its column in CreateBytesFile and its copy line
 * in Init. The price methods read their rule values from the instance held by MainData rather than
 * from their own object.
 */
using UnityEngine;
using GameLib;

[System.Serializable]
public class DataManager_AllRules
{

    /// <summary>
    /// Each field's column in the source row is fixed by its parse position in CreateBytesFile,
    /// running from column 0 here to column 16 for 过关回氧点数.
    /// </summary>
    public int Time_体力恢复周期;
    public int MaxManaNum;
    public int maxManaPrice;
    public int SkillMaxLv;//技能最大等级
    public int FreeTimesPreDay;
    public int Gem_SaveMe;
    public int Gem_SaveMe_Factor;
    public int oxy_BeHurt;//受到伤害的氧气量
    public int linesStageToStage;// 单局产生多少行出一次门，即多少行为一个推进阶段，动作，音乐，砖块产出都要改变
    public int adsTimesMax;//产出金币 
    public int adsPrice;

    public int ads获取一次赚金币的时间间隔; //ads金币产生时间间隔
    public float goldToGem兑换比;
    public int 吃一个金币得到数量;
    public int 吃一个宝石得到数量;
    public int 宠物涨钱时间上限;
    public int 过关回氧点数;


    static string fileName = "rule_II";
    public void CreateBytesFile()
    {
        string txt = UtilityClass.GetSourceText(fileName);
        txt = txt.Trim();
        string[] strs = txt.Split('\n');


        // The row needs at least 17 '$' fields. A short row throws IndexOutOfRangeException and a
        // non-numeric field throws FormatException, leaving the earlier fields set and nothing
        // saved.
        string[] tempNum1Txt = strs[1].Split('$');


        Time_体力恢复周期 = int.Parse(tempNum1Txt[0]);
        MaxManaNum = int.Parse(tempNum1Txt[1]);
        maxManaPrice = int.Parse(tempNum1Txt[2]);
        SkillMaxLv = int.Parse(tempNum1Txt[3]);
        FreeTimesPreDay = int.Parse(tempNum1Txt[4]);
        Gem_SaveMe = int.Parse(tempNum1Txt[5]);
        Gem_SaveMe_Factor = int.Parse(tempNum1Txt[6]);
        oxy_BeHurt = int.Parse(tempNum1Txt[7]);
        linesStageToStage = int.Parse(tempNum1Txt[8]);
        adsTimesMax = int.Parse(tempNum1Txt[9]);
        adsPrice = int.Parse(tempNum1Txt[10]);

        ads获取一次赚金币的时间间隔 = int.Parse(tempNum1Txt[11]);
        // The table's decimals are dotted whatever the machine's culture.
        goldToGem兑换比 = float.Parse(tempNum1Txt[12], System.Globalization.CultureInfo.InvariantCulture);
        吃一个金币得到数量 = int.Parse(tempNum1Txt[13]);
        吃一个宝石得到数量 = int.Parse(tempNum1Txt[14]);
        宠物涨钱时间上限 = int.Parse(tempNum1Txt[15]);
        // int.Parse accepts trailing white space, so a '\r' left at the end of this last column by
        // CRLF line ends does not stop it.
        过关回氧点数 = int.Parse(tempNum1Txt[16]);

        //把数值保存到电脑里
        UtilityClass.SaveToTempFile(this, fileName);
    }


    public void Init()
    {
        // Reads the object that CreateBytesFile saved under the same name, then copies each rule
        // onto this instance.
        DataManager_AllRules data = UtilityClass.LoadFormStream<DataManager_AllRules>(fileName);
        Time_体力恢复周期 = data.Time_体力恢复周期;
        MaxManaNum = data.MaxManaNum;
        maxManaPrice = data.maxManaPrice;
        SkillMaxLv = data.SkillMaxLv;
        FreeTimesPreDay = data.FreeTimesPreDay;
        Gem_SaveMe = data.Gem_SaveMe;
        Gem_SaveMe_Factor = data.Gem_SaveMe_Factor;
        oxy_BeHurt = data.oxy_BeHurt;
        linesStageToStage = data.linesStageToStage;
        adsTimesMax = data.adsTimesMax;
        adsPrice = data.adsPrice;
        ads获取一次赚金币的时间间隔 = data.ads获取一次赚金币的时间间隔;
        goldToGem兑换比 = data.goldToGem兑换比;
        吃一个金币得到数量 = data.吃一个金币得到数量;
        吃一个宝石得到数量 = data.吃一个宝石得到数量;
        宠物涨钱时间上限 = data.宠物涨钱时间上限;
        过关回氧点数 = data.过关回氧点数;
    }

    public int GetSaveGem()
    {
        // The price is Gem_SaveMe multiplied by Gem_SaveMe_Factor once per TimesSave: base 5,
        // factor 2 and TimesSave 3 give 40, and a TimesSave of 0 or less returns the base.
        int result = MainData.Instance.dataManager_AllRules.Gem_SaveMe;
        for (int i = 0; i < MainData.Instance.gameSave.TimesSave; i++)
        {
            result *= MainData.Instance.dataManager_AllRules.Gem_SaveMe_Factor;
        }
        return result;
    }
    public int Test_GetSaveGemEx(int saveTimes)
    {
        int subValue = saveTimes - MainData.Instance.dataManager_AllRules.FreeTimesPreDay;
        // A count still within FreeTimesPreDay gets the unmultiplied base price.
        if (subValue <= 0)
        {
            return MainData.Instance.dataManager_AllRules.Gem_SaveMe;
        }
        int result = MainData.Instance.dataManager_AllRules.Gem_SaveMe;
        // This multiplies subValue times, as GetSaveGem does per paid save. With 2 free saves and
        // saveTimes 3, base 5 and factor 2 give 10.
        for (int i = 0; i < subValue; i++)
        {
            result *= MainData.Instance.dataManager_AllRules.Gem_SaveMe_Factor;
        }
        return result;
    }

}
