/*
 * Holds per-run player state: the chosen character id, current oxygen, gold and gems earned this
 * run, and end times for the timed oxygen lock and defence. Init must run after character data is
 * loaded, because it looks up curCharacter by sid and fills oxygen to that character's 氧气上限, the
 * same cap AddOxygen enforces. End times are compared with Unity's Time.time, and 0 means
 * inactive.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 本局玩家数据
/// </summary>
[Serializable]
public class DataManager_Player
{
    #region 全局数据
    #region 当前角色数据
    public int sid;//玩家角色ID
    public float oxygen;//氧气值，注意现在的角色、等级相关，不可以搬给游戏内购
    public int getGold;//本局获得金币
    public int getGem;//本局获得钻石
    /// <summary>
    /// 无限氧气的结束时间
    /// </summary>
    public float superOxyEndTime;
    /// <summary>
    /// 无敌的结束时间
    /// </summary>
    public float superDefenceEndTime;
    #endregion
    [NonSerialized]
    public GD_Character curCharacter;//当前角色数据
    #endregion

    #region 方法
    public void Init()
    {
        Debug.Log("MainData.Instance.dataManager_CharacterData.gd_Characters.len = " + MainData.Instance.dataManager_CharacterData.gd_Characters.Count);
        // sid must be a key in the character dictionary, or the indexer throws.
        curCharacter = MainData.Instance.dataManager_CharacterData.gd_Characters[sid];
        FullOxygen();
        getGold = 0;
        getGem = 0;
        superOxyEndTime = 0;
        superDefenceEndTime = 0;
    }

    #region test
    public void Test_NextCharacter() {
        // Steps through ids 0 to 5 with wrap-around, skipping ids that have no record, until one
        // is found.
        while (true)
        {
            sid++;
            if (sid > 5)
            {
                sid = 0;
            }
            GD_Character gd_Character = MainData.Instance.dataManager_CharacterData.gd_Characters.Values.FirstOrDefault(s => s.sId == sid);
            if (gd_Character != null)
            {
                curCharacter = gd_Character;
                return;
            }
        }
    }
    public void Test_LastCharacter()
    {
        while (true)
        {
            // Same as Test_NextCharacter, but stepping down, with -1 wrapping to 5.
            sid--;
            if (sid < 0)
            {
                sid = 5;
            }
            GD_Character gd_Character = MainData.Instance.dataManager_CharacterData.gd_Characters.Values.FirstOrDefault(s => s.sId == sid);
            if (gd_Character != null)
            {
                curCharacter = gd_Character;
                return;
            }
        }
    }
    #endregion
    /// <summary>
    /// 增加氧气
    /// </summary>
    /// <param name="addValue"></param>
    public void AddOxygen(float addValue) {
        this.oxygen += addValue;
        // The cap is read again on each call, so a skill upgrade takes effect at once.
        if (this.oxygen>this.curCharacter.氧气上限)
        {
            this.oxygen = this.curCharacter.氧气上限;
        }
    }
    /// <summary>
    /// 减少氧气
    /// </summary>
    /// <param name="lostValue"></param>
    public void LostOxygen(float lostValue, bool 强制掉血 = false) {
        // The lock applies only while superOxyEndTime is set and Time.time is still before it;
        // 强制掉血 set to true drains oxygen even then.
        if (!强制掉血 && superOxyEndTime > 0 && Time.time < superOxyEndTime)
        {
            return;
        }
        this.oxygen -= lostValue;
        // Oxygen never goes below 0.
        this.oxygen = Math.Max(0f, this.oxygen);
    }
    /// <summary>
    /// 恢复满氧气
    /// </summary>
    public void FullOxygen() {
        this.oxygen = this.curCharacter.氧气上限;
    }
    /// <summary>
    /// 增加本局获得的金币数量
    /// </summary>
    public void AddGold(int gold) {
        this.getGold += gold;
    }
    /// <summary>
    /// 增加本局获得的钻石数量
    /// </summary>
    public void AddGem(int gem) {
        this.getGem += gem;
    }
    /// <summary>
    /// 开始无限氧气
    /// </summary>
    public void StartSuperOxy() {
        // The prop row's value is added to Time.time, so it acts as a duration in seconds.
        this.superOxyEndTime = Time.time + MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_锁定痒气).value;
    }
    public void StartSuperDefence()
    {
        // The shield duration is read from its prop row in the same way.
        this.superDefenceEndTime = Time.time + MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_防护罩).value;
    }
    public void ClearSuperOxy() {
        // Zero means off, which LostOxygen checks.
        this.superOxyEndTime = 0f;
    }
    public void ClearSuperDefense()
    {
        this.superDefenceEndTime = 0f;
    }
    #endregion
}
