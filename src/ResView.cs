/*
 * Drives the top bar for energy, gold and diamonds as one instance held in a static field: Show
 * creates it under Canvas on the first call and only reactivates it afterwards. Each frame it
 * compares saved values with backups and animates changes through Effect_NumChange. It also
 * restores energy from the time elapsed since lastManaTime and shows a countdown, and shows the ad
 * button while ad uses remain and Unity Ads is ready. The ad button counts a use, saves, requests
 * a rewarded video and pays gold.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

//顶部体力货币显示界面
public class ResView : MonoBehaviour
{
    public string zoneId;
    public Transform trsManaValue;
    public Transform trsManaTime;
    public Transform trsManaBut;
    public Transform trsGoldValue;
    public Transform trsGoldBut;
    public Transform trsDiamondValue;
    public Transform trsDiamondBut;
    public Transform trsBtnAds;

    public AudioClip clip发财了;
    public AudioClip clip有宝石;

    public static string _objName = "ResView";
    [NonSerialized]
    public static GameObject resView;
    private int debugTime;
    /// <summary>
    /// The backups start at -1, which differs from any real count, so the first Update animates the
    /// values if Init has not run; Init copies the real values to avoid that.
    /// </summary>
    private float backupMana = -1;
    private int backupGold = -1;
    private int backupDiamond = -1;

    // Use this for initialization
    void Start()
    {
        Button btn = trsManaBut.GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            // Passes a null callback, so nothing is notified when the energy window closes.
            EnergyForm.Show(null);
        });
        Button btn2 = trsGoldBut.GetComponent<Button>();
        btn2.onClick.AddListener(() =>
        {
            // The gold and diamond buttons both open the same shop, and either one adds its own
            // fade-in.
            GameObject objShop = Shop.Show(Callback_ShopClosed);
            //函数擦除粉碎
            objShop.transform.GetChild(0).gameObject.AddComponent<Effect_FadeIn>();
        });
        Button btn3 = trsDiamondBut.GetComponent<Button>();
        btn3.onClick.AddListener(() =>
        {
            GameObject objShop = Shop.Show(Callback_ShopClosed);
            //函数擦除粉碎
            objShop.transform.GetChild(0).gameObject.AddComponent<Effect_FadeIn>();
        });

        Debug.Log(transform.GetComponent<RectTransform>().sizeDelta);

    }

    public void Callback_ShopClosed(GameObject obj)
    {
        //函数擦除函数
        obj.AddComponent<Effect_FormOut>();
    }

    // Update is called once per frame
    void Update()
    {
        // While any Effect component sits on this object itself, the whole frame is skipped,
        // energy recovery included.
        if (gameObject.GetComponent<Effect>() != null)
        {
            return;
        }

        //体力
        if (backupMana != MainData.Instance.gameSave.mana)
        {
            // The mana text is found by path at each change, whereas gold and diamonds use their
            // serialized transforms.
            Effect_NumChange.AddEffect(transform.FindChild("Mana/Value"), MainData.Instance.gameSave.mana, factor: 1.2f);
            backupMana = MainData.Instance.gameSave.mana;
        }
        //金币
        int gold = MainData.Instance.gameSave.gold;
        if (backupGold != gold)
        {
            Effect_NumChange.AddEffect(trsGoldValue, gold, factor: 1.2f, ac: clip发财了);
            backupGold = gold;
        }
        //钻石
        int diamond = MainData.Instance.gameSave.diamond;
        if (backupDiamond != diamond)
        {
            Effect_NumChange.AddEffect(trsDiamondValue, diamond, factor: 1.2f, ac: clip有宝石);
            backupDiamond = diamond;
        }

        //时间
        if (MainData.Instance.gameSave.mana < MainData.Instance.dataManager_AllRules.MaxManaNum)
        {
            int now = (int)UtilityClass.GetTimeStampInt();
            // A zero stamp means recovery has not started; stamping now starts the countdown with
            // a full period.
            if (MainData.Instance.gameSave.lastManaTime == 0)
            {
                MainData.Instance.gameSave.lastManaTime = now;
                MainData.Instance.gameSave.Save();
            }
            // For example, with a period of 300 s and 650 s elapsed, autoUp is 2 and the remainder
            // is 50.
            int timeCompleting = now - (int)MainData.Instance.gameSave.lastManaTime;
            if (timeCompleting >= MainData.Instance.dataManager_AllRules.Time_体力恢复周期)
            {//体力恢复时间到了
                int autoUp = timeCompleting / MainData.Instance.dataManager_AllRules.Time_体力恢复周期;
                timeCompleting = timeCompleting % MainData.Instance.dataManager_AllRules.Time_体力恢复周期;
                MainData.Instance.gameSave.mana += autoUp;
                // Recovery never takes mana above MaxManaNum, though the stamp still moves
                // forward.
                MainData.Instance.gameSave.mana = Mathf.Min(MainData.Instance.gameSave.mana, MainData.Instance.dataManager_AllRules.MaxManaNum);
                // The stamp keeps the carried-over remainder; with the example above the display
                // then counts down from 250 s.
                MainData.Instance.gameSave.lastManaTime = now - timeCompleting;

                MainData.Instance.gameSave.Save();
            }
            int timeRemain = MainData.Instance.dataManager_AllRules.Time_体力恢复周期 - timeCompleting;
            // The remaining seconds become DateTime ticks for formatting, so 250 s shows as 04:10.
            long tick_int = timeRemain * 10000000L;
            DateTime outDate = new DateTime(tick_int);
            string strTime = outDate.ToString("mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            trsManaTime.GetComponent<Text>().text = strTime;
        }
        else
        {
            trsManaTime.GetComponent<Text>().text = MultipleLanguage.GetText("UI.最高体力");
        }
        int ads次数 = MainData.Instance.gameSave.Get广告赚金币次数();
        // The ad button shows only while uses remain and Unity Ads reports ready.
        trsBtnAds.gameObject.SetActive(ads次数 > 0 && Advertisement.IsReady());
    }

    public void Btn_GetFreeGoldByAds()
    {
        UtilityClass.SoundButtonClicked();
        // With no network no video is shown, so no ad use is counted; otherwise the count and save
        // happen before the ad request.
        if (!talralixad.isNetworkConnected()) return;
        MainData.Instance.gameSave.AddTimesSinceZeroTime();
        MainData.Instance.gameSave.Save();
        ShowAdPlacement();

    }

    #region 视频广告

    void ShowAdPlacement()
    {
        if (talralixad.isNetworkConnected())
        {
            talralixad.showRewardVideo();
            // The result is passed as Finished right after the request, so the reward path runs
            // whenever the network check passes.
            HandleShowResult(ShowResult.Finished);
        }

    }

    void HandleShowResult(ShowResult result)
    {
        // Show recreates the bar if it was destroyed, or reactivates it, before gold changes, so
        // Update animates the reward.
        Show();
        switch (result)
        {
            case ShowResult.Finished:
                {
                    Debug.Log("Video completed. Offer a reward to the player.");
                    // The reward is adsPrice gold, saved at once.
                    MainData.Instance.gameSave.gold += MainData.Instance.dataManager_AllRules.adsPrice;
                    MainData.Instance.gameSave.Save();
                    break;
                }
            case ShowResult.Skipped:
                {
                    Debug.LogWarning("Video was skipped.");
                    break;
                }
            case ShowResult.Failed:
                {
                    Debug.LogError("Video failed to show.");
                    break;
                }
            default:
                break;
        }
    }

    #endregion

    /// <summary>
    /// Copies the current values into the backups and texts, so the first frame shows them without
    /// animation.
    /// </summary>
    void Init()
    {
        backupGold = MainData.Instance.gameSave.gold;
        backupDiamond = MainData.Instance.gameSave.diamond;
        backupMana = MainData.Instance.gameSave.mana;
        trsManaValue.GetComponent<Text>().text = backupMana.ToString();
        trsGoldValue.GetComponent<Text>().text = backupGold.ToString();
        trsDiamondValue.GetComponent<Text>().text = backupDiamond.ToString();
    }

    public static void Show()
    {
        if (resView == null)
        {
            GameObject res = Resources.Load<GameObject>("UI/ResView");
            resView = Instantiate(res);
            resView.name = ResView._objName;
            resView.transform.SetParent(GameObject.Find("Canvas").transform);
            // Putting the bar last among its siblings draws it above the other Canvas children.
            resView.transform.SetSiblingIndex(resView.transform.parent.childCount - 1);
            RectTransform rect = resView.GetComponent<RectTransform>();
            rect.localScale = Vector3.one;
            rect.anchoredPosition = Vector2.zero;
            // Keeps the parent's width through zero x and sets a fixed height of 269.
            rect.sizeDelta = new Vector2(0, 269);

            resView.GetComponent<ResView>().Init();

            //函数擦除粉碎
            foreach (Transform child in resView.transform)
            {
                child.gameObject.AddComponent<Effect_FadeIn>();
            }
        }
        resView.SetActive(true);
    }
    public static void Hide()
    {
        if (resView != null)
        {
            resView.SetActive(false);
        }
    }

    //一定要挡在所有界面的上面
    public static void Surface()
    {
        if (resView != null)
        {
            // Called again by windows opened later, such as the shop, so the bar stays on top.
            resView.transform.SetSiblingIndex(resView.transform.parent.childCount - 1);
        }
    }
}
