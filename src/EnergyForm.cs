/*
 * Shows the energy window. Show saves the scene's pause state, forces a pause, loads the prefab
 * under FormCanvas (or Canvas if there is none) and calls Init. Init compares saved mana with the
 * rule maximum and shows either the buy panel or the "full" panel. It binds the close and pay
 * buttons only when mana is below the maximum. A purchase spends diamonds, fills mana to the
 * maximum, restarts the recovery stamp, saves, then destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//体力不足窗口
public class EnergyForm : MonoBehaviour
{
    /// <summary>
    /// Used both as the prefab name under Resources/UI and as the name given to the instance.
    /// </summary>
    public static string _class_name = "EnergyForm";
    /// <summary>
    /// Set by Init and invoked by the close button and Btn_已满点确定; it may be null.
    /// </summary>
    UnityEngine.Events.UnityAction Callback_Closed;
    // Whether the scene was paused before Show paused it; a purchase or the "full" answer gives
    // that state back.
    static bool pausedBefore;
    public Transform trsMax;
    public Transform trsBuy;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init(UnityEngine.Events.UnityAction callback_closed)
    {
        // Full means mana at or above MaxManaNum. For example, with a maximum of 5 and mana of 5,
        // the max panel shows and Init returns before binding any buttons.
        bool isIgnoreClick = MainData.Instance.gameSave.mana >= MainData.Instance.dataManager_AllRules.MaxManaNum;
        trsBuy.gameObject.SetActive(!isIgnoreClick);
        trsMax.gameObject.SetActive(isIgnoreClick);
        this.Callback_Closed = callback_closed;
        if (isIgnoreClick) return;

        //事件绑定
        transform.FindChild("Panel/But_Close").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (this.Callback_Closed != null)
            {
                this.Callback_Closed();
            }
            Destroy(gameObject);
        });

        Transform payObj = transform.FindChild("Panel/pay");
        payObj.FindChild("Text").GetComponent<Text>().text = MainData.Instance.dataManager_AllRules.maxManaPrice.ToString();
        payObj.GetComponent<Button>().onClick.AddListener(() =>
        {
            UtilityClass.SoundButtonClicked();
            // Checked again at click time, since ResView's per-frame recovery can raise mana after
            // Init ran.
            if (MainData.Instance.gameSave.mana < MainData.Instance.dataManager_AllRules.MaxManaNum)
            {
                // When diamonds are short nothing happens: the window stays open and no message is
                // shown.
                if (MainData.Instance.dataManager_AllRules.maxManaPrice <= MainData.Instance.gameSave.diamond)
                {
                    MainData.Instance.gameSave.diamond -= MainData.Instance.dataManager_AllRules.maxManaPrice;
                    MainData.Instance.gameSave.mana = MainData.Instance.dataManager_AllRules.MaxManaNum;
                    // Restarting the stamp restarts the countdown that ResView measures from
                    // lastManaTime.
                    MainData.Instance.gameSave.lastManaTime = (int)UtilityClass.GetTimeStampInt();
                    MainData.Instance.gameSave.Save();
                    // This path destroys the window without invoking Callback_Closed; the close
                    // button and the "full" answer call it.
                    Destroy(gameObject);
                    Debug.Log("buy mana~~~~~" + Time.time);
                    // Show paused the scene, so a successful purchase gives back the pause state
                    // from before Show (a run paused under the pause form stays paused); the close
                    // button does not.
                    if (SceneManager.singleTon != null)
                    {
                        SceneManager.singleTon.isPaused = pausedBefore;
                    }
                }
            }
            else
            {
                // Reached when mana has reached the maximum between Init and the click; a message
                // box replaces the window and Callback_Closed is not called.
                string title = MultipleLanguage.GetText("UI.体力");
                string info = MultipleLanguage.GetText("UI.体力已满");
                MessageBox.ShowOK(title, info, null);
                Destroy(gameObject);
            }

        });
    }

    /// <summary>
    /// Confirm handler of the "full" panel: it runs the callback, destroys the window and puts back
    /// the pause state that Show saved.
    /// </summary>
    public void Btn_已满点确定()
    {
        if (this.Callback_Closed != null)
        {
            this.Callback_Closed();
        }
        Destroy(gameObject);
        if (SceneManager.singleTon != null)
        {
            SceneManager.singleTon.isPaused = pausedBefore;
        }
    }

    /// <summary>
    /// Gives a closed shop object the Effect_FormOut component.
    /// </summary>
    public void Callback_ShopClosed(GameObject objShop)
    {
        //函数擦除函数
        objShop.AddComponent<Effect_FormOut>();
    }

    public static void Show(UnityEngine.Events.UnityAction callback_closed)
    {
        if (SceneManager.singleTon != null)
        {
            // pausedBefore is static, so a second Show before this window closes records true and
            // overwrites the first saved state.
            pausedBefore = SceneManager.singleTon.isPaused;
            SceneManager.singleTon.isPaused = true;
        }

        GameObject res = Resources.Load<GameObject>("UI/" + EnergyForm._class_name);
        GameObject obj = Instantiate(res);
        GameObject FormCanvas = GameObject.Find("FormCanvas");
        if (FormCanvas == null)
        {
            FormCanvas = GameObject.Find("Canvas");
        }
        obj.transform.SetParent(FormCanvas.transform);
        obj.name = EnergyForm._class_name;
        obj.SetActive(true);

        RectTransform rect = obj.GetComponent<RectTransform>();
        rect.localScale = Vector3.one;
        // With zero sizeDelta the rect's size equals the span between its anchors in the parent.
        rect.sizeDelta = Vector2.zero;

        EnergyForm ef = obj.GetComponent<EnergyForm>();
        ef.Init(callback_closed);

        //函数擦除粉碎
        obj.transform.GetChild(0).gameObject.AddComponent<Effect_FadeIn>();
    }
}
