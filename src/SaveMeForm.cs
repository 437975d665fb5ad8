/*
 * Revive prompt. Show pauses the game and loads SaveMeFormFree while the free revive is unused,
 * otherwise SaveMeForm. Paying gems, the free path without an ad, or a finished video each revive
 * through SceneManager.Revive and destroy the form. Skipping opens the results form instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class SaveMeForm : MonoBehaviour
{
    public static string _class_name = "SaveMeForm";
    public string zoneId;
    public Text textFBPrice;
    public Text textFree;
    void Start()
    {

    }

    void Update()
    {
    }

    public void Init()
    {
        // The price comes from the rules data and is only displayed here; Btn_Pay reads it again
        // when paying.
        int needGem = MainData.Instance.dataManager_AllRules.GetSaveGem();
        textFBPrice.text = needGem.ToString();

        // textFree may be unassigned, in which case the null check skips the label.
        if (null != textFree)
        {
            textFree.text = MultipleLanguage.GetText("UI.免费复活");
        }
    }

    //钻石复活
    public void Btn_Pay()
    {
        UtilityClass.SoundButtonClicked();
        int needGem = MainData.Instance.dataManager_AllRules.GetSaveGem();
        // With too few gems nothing happens and the form stays open.
        if (MainData.Instance.gameSave.diamond >= needGem)
        {
            //从头开始
            MainData.Instance.gameSave.diamond -= needGem;
            //刷新复活计数和时间戳 - break免费允许次数 - Callback_Save中
            MainData.Instance.gameSave.TimesSave++;
            MainData.Instance.gameSave.lastSaveTime = UtilityClass.GetTimeStampInt(true);
            //钻石复活保存
            MainData.Instance.gameSave.Save();

            SceneManager.singleTon.Revive();
            GameObject.Destroy(gameObject);
        }
    }

    //视频免费复活
    public void Btn_Free()
    {
        UtilityClass.SoundButtonClicked();
        // When no ad is ready, the free revive is granted directly. usedFree is still set, so the
        // next prompt uses the paid prefab.
        if (Advertisement.IsReady())
        {
            ResView.Hide();
            ShowAdPlacement();
        }
        else
        {
            //刷新复活计数和不刷新时间戳 - 不break允许次数 - Callback_Save中

            SceneManager.singleTon.usedFree = true;
            SceneManager.singleTon.Revive();
            GameObject.Destroy(gameObject);
        }
    }

    //放弃复活
    public void Btn_Skip()
    {
        UtilityClass.SoundButtonClicked();
        ResultsForm.Show();
        GameObject.Destroy(gameObject);
    }
    #region 观看视频部分
    // Implement a function for showing a rewarded video ad:
    void ShowAdPlacement()
    {
        // Without a network connection nothing happens and the form stays open.
        if (talralixad.isNetworkConnected())
        {
            talralixad.showRewardVideo();
            // Finished is passed straight after the call rather than from a result callback, so
            // the revive happens at once.
            HandleShowResult(ShowResult.Finished);
        }
    }
    
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed. Offer a reward to the player.");
                //刷新复活计数和不刷新时间戳 - 不break允许次数 - Callback_Save中
                SceneManager.singleTon.usedFree = true;
                SceneManager.singleTon.Revive();
                GameObject.Destroy(gameObject);
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                // Skipped and Failed both fall back to Btn_Skip, which shows results and closes
                // the form.
                Btn_Skip();
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                Btn_Skip();
                break;
        }
    }

    #endregion

    public static void Show()
    {
        SceneManager.singleTon.isPaused = true;

        string name;
        // When usedFree is true, the paid-only prefab is chosen; the object is named SaveMeForm in
        // both cases.
        if (SceneManager.singleTon.usedFree)
        {
            name = "SaveMeForm";
        }
        else
        {
            name = "SaveMeFormFree";
        }

        GameObject objPrefab = Resources.Load<GameObject>("UI/" + name);
        GameObject obj = GameObject.Instantiate(objPrefab);
        obj.transform.SetParent(GameObject.Find("Canvas").transform);
        obj.name = _class_name;
        obj.SetActive(true);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        rt.sizeDelta = Vector2.zero;
        obj.GetComponent<SaveMeForm>().Init();
        // Only the first child gets the fade-in.
        obj.transform.GetChild(0).gameObject.AddComponent<Effect_FadeIn>();
    }

    public void Callback_ShopClosed(GameObject objShop)
    {
        objShop.AddComponent<Effect_FormOut>();
    }
}
