/*
 * Holds the player's settings and progress and saves them to Unity PlayerPrefs, one key per field,
 * each key named after its field. LoadSaveFromFile builds an instance and runs Load, which puts in
 * a default for each key that has never been written. AddTimesSinceZeroTime and Get广告赚金币次数 share a
 * counter and a reset timestamp. Together they count claims against an allowance that grows by one
 * for each rules interval that passes after the reset.
 */
using UnityEngine;

using HANUtility;
using System.Xml.Serialization;
using System;

[Serializable]
public class GameSaveII
{
    /// <summary>
    /// Sound and music start on, and Load restores that default when their keys are absent.
    /// </summary>
    public bool IsSound = true;
    public bool IsMusic = true;
    public int curLanguageType;

    public string newPets;

    public int gold;
    public int diamond;
    public float mana;
    public long lastManaTime;
    public int TimesSave;
    public long lastSaveTime;
    public int highestScore;

    /// <summary>
    /// Reset timestamp and claim counter, read and updated by AddTimesSinceZeroTime and Get广告赚金币次数.
    /// </summary>
    public long time上一次赚金清零时间;
    public int times自清零以来已赚金次数;
    
    public bool guided1;
    public bool guided2;


    public static string fileName = PathKit.GetOSDataPath("FunnyDrillers");

    public GameSaveII()
    {

    }

    /// <summary>
    /// Writes every field to PlayerPrefs; the long values are stored as strings because
    /// PlayerPrefs has no 64-bit integer setter.
    /// </summary>
    public void Save()
    {

        PlayerPrefs.SetInt("IsSound", this.IsSound ? 1 : 0);
        PlayerPrefs.SetInt("IsMusic", this.IsMusic ? 1 : 0);
        PlayerPrefs.SetInt("curLanguageType", this.curLanguageType);
        PlayerPrefs.SetString("newPets", newPets);
        PlayerPrefs.SetInt("gold", this.gold);
        PlayerPrefs.SetInt("diamond", this.diamond);
        PlayerPrefs.SetFloat("mana", this.mana);
        PlayerPrefs.SetString("lastManaTime", lastManaTime.ToString());
        PlayerPrefs.SetInt("TimesSave", TimesSave);
        PlayerPrefs.SetString("lastSaveTime", lastSaveTime.ToString());
        PlayerPrefs.SetInt("highestScore", this.highestScore);
        PlayerPrefs.SetString("time上一次赚金清零时间", time上一次赚金清零时间.ToString());
        PlayerPrefs.SetInt("times自清零以来已赚金次数", times自清零以来已赚金次数);

        PlayerPrefs.SetInt("guided1", this.guided1 ? 1 : 0);
        PlayerPrefs.SetInt("guided2", this.guided2 ? 1 : 0);
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey("IsSound"))
        {
            IsSound = PlayerPrefs.GetInt("IsSound") == 1;
        }
        else
        {
            IsSound = true;
        }

        if (PlayerPrefs.HasKey("IsMusic"))
        {
            IsMusic = PlayerPrefs.GetInt("IsMusic") == 1;
        }
        else
        {
            IsMusic = true;
        }


        // A key that was never saved reads as 0 or as an empty string. The first-run state is
        // therefore language 0, no newPets, score 0 and both guides unfinished.
        this.curLanguageType = PlayerPrefs.GetInt("curLanguageType");
        this.newPets = PlayerPrefs.GetString("newPets");
        this.gold = PlayerPrefs.HasKey("gold") ? PlayerPrefs.GetInt("gold") : 0;
        // On first run, diamond and mana start at 5 rather than 0.
        this.diamond = PlayerPrefs.HasKey("diamond") ? PlayerPrefs.GetInt("diamond") : 5;
        this.mana = PlayerPrefs.HasKey("mana")?PlayerPrefs.GetFloat("mana"):5;
        // Long fields are stored as text and parsed with Int64.Parse, which throws if the text is
        // not a number. An absent key leaves the field unchanged, which is 0 on a fresh instance.
        if(PlayerPrefs.HasKey("lastManaTime"))
            this.lastManaTime = System.Int64.Parse(PlayerPrefs.GetString("lastManaTime"));
        // Save writes TimesSave, but Load does not read it back, so it is 0 after every load.
        this.TimesSave = 0;
        this.highestScore = PlayerPrefs.GetInt("highestScore");
        if(PlayerPrefs.HasKey("lastSaveTime"))
            this.lastSaveTime = System.Int64.Parse(PlayerPrefs.GetString("lastSaveTime"));
        this.guided1 = PlayerPrefs.GetInt("guided1") == 1;
        this.guided2 = PlayerPrefs.GetInt("guided2") == 1;

        if (PlayerPrefs.HasKey("time上一次赚金清零时间"))
        {
            time上一次赚金清零时间 = System.Int64.Parse(PlayerPrefs.GetString("time上一次赚金清零时间"));
        }
        else
        {
            // With no stored reset time, the window starts now, so the allowance stays 0 until one
            // interval has passed.
            time上一次赚金清零时间 = UtilityClass.GetTimeStampInt(true);
        }
        times自清零以来已赚金次数 = PlayerPrefs.GetInt("times自清零以来已赚金次数");
    }



    /// <summary>
    /// Despite its name, this reads PlayerPrefs through Load and does not use fileName.
    /// </summary>
    public static GameSaveII LoadSaveFromFile()
    {
        GameSaveII save = new GameSaveII();
        save.Load();

        return save;
    }

    /// <summary>
    /// Increments the counter first, then resets when the counter reaches the allowance. Example:
    /// with an interval of 600, 1800 elapsed gives an allowance of 3. On the third call the counter
    /// hits 3, so it drops to 0 and the timestamp moves to now.
    /// </summary>
    public void AddTimesSinceZeroTime()
    {
        times自清零以来已赚金次数++;

        long timeNow = UtilityClass.GetTimeStampInt(true);
        long timeDiff = timeNow - time上一次赚金清零时间;
        int times与上一次清零时间的赚金次数 = (int) (timeDiff / MainData.Instance.dataManager_AllRules.ads获取一次赚金币的时间间隔);
        if (times自清零以来已赚金次数 >= times与上一次清零时间的赚金次数)
        {
            times自清零以来已赚金次数 = 0;
            time上一次赚金清零时间 = timeNow;
        }
    }

    /// <summary>
    /// Returns the allowance minus the claims already counted. Example: with an interval of 600,
    /// 1800 elapsed and a counter of 1, it returns 3 − 1 = 2.
    /// </summary>
    public int Get广告赚金币次数()
    {
        long timeNow = UtilityClass.GetTimeStampInt(true);
        long timeDiff = timeNow - time上一次赚金清零时间;
        int times与上一次清零时间的赚金次数 = (int)(timeDiff / MainData.Instance.dataManager_AllRules.ads获取一次赚金币的时间间隔);

        return times与上一次清零时间的赚金次数 - times自清零以来已赚金次数;
    }
}
