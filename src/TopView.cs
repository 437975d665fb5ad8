/*
 * Oxygen bar at the top of the screen, kept as a single Instance. Show builds it under the Canvas
 * if none is present, resets the bar colours in Init and fades every child in; Hide destroys it.
 * Update shows the lock while super oxygen is active and redraws the bar, anchor and number when
 * oxygen changes, animating jumps larger than 8. 过关回氧 adds the stage-clear oxygen and flashes the
 * white background for 0.3 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TopView : MonoBehaviour
{
    public static string _objName = "TopView";
    public Image trsBar_back;
    public Image trsBar_blue;
    public Image trsBar_white;
    public Transform trsLock;
    public Text textNum;
    public RectTransform trsAnchor;
    public static TopView Instance;
    private float backupOxygen;
    void Start()
    {
        backupOxygen = MainData.Instance.player.oxygen;
        
        //暂停结束游戏
        Transform buttonPause = transform.FindChild("ButPuase");
        buttonPause.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The pause button only sets the pause flag and MainRoot.NeedShowPauseForm; it opens
            // no form itself.
            SceneManager.singleTon.isPaused = true;
            MainRoot.NeedShowPauseForm = true;
        });
    }
    
    void Update()
    {
        //加锁
        if(MainData.Instance.player.superOxyEndTime > 0)
        {
            // While an end time is set, the lock is shown before that time. After it passes, the
            // lock keeps its current state until the end time drops to 0 or less.
            if(Time.time< MainData.Instance.player.superOxyEndTime)
            {
                trsLock.gameObject.SetActive(true);
            }
                
        }
        else
        {
            trsLock.gameObject.SetActive(false);
        }
        
        // Redraws only when oxygen changes; backupOxygen holds the last value shown.
        if (backupOxygen != MainData.Instance.player.oxygen)
        {
            // For example, oxygen 50 with a cap of 100 gives 0.5, so the back bar fills halfway
            // and the anchor moves to half of its parent's width.
            float rate = MainData.Instance.player.oxygen / MainData.Instance.player.curCharacter.氧气上限;
            //氧气血条白色背景变化
            trsBar_back.fillAmount = rate;
            //anchor
            trsAnchor.anchoredPosition = new Vector2((trsAnchor.parent as RectTransform).sizeDelta.x * rate, 0);
            //动效
            if (Math.Abs(MainData.Instance.player.oxygen - backupOxygen) > 8)
            {
                // Changes larger than 8 animate the number and both bars; smaller changes are set
                // at once below.
                Effect_NumChange.AddEffect(textNum.transform, (int)MainData.Instance.player.oxygen, 1.2f, null, null, "$0/" + MainData.Instance.player.curCharacter.氧气上限);
                Effect_WidthChange.AddEffect(trsBar_blue, rate, null);
                Effect_WidthChange.AddEffect(trsBar_white, rate, null);
            }
            else
            {
                // Rounds up, so 49.2 oxygen reads 50.
                textNum.text = Mathf.CeilToInt(MainData.Instance.player.oxygen).ToString() + "/" + MainData.Instance.player.curCharacter.氧气上限.ToString();
                trsBar_blue.fillAmount = rate;
                trsBar_white.fillAmount = rate;
            }

            backupOxygen = MainData.Instance.player.oxygen;
        }
    }

    void HideWhiteBack()
    {
        trsBar_back.color = new Color(1, 1, 1, 0);
    }

    //过关回氧所有UI部分
    public void 过关回氧()
    {
        // backupOxygen is set first, so the Update after AddOxygen sees the change and animates it.
        backupOxygen = MainData.Instance.player.oxygen;
        MainData.Instance.player.AddOxygen(MainData.Instance.dataManager_AllRules.过关回氧点数);
        //白色闪烁
        trsBar_back.color = new Color(1, 1, 1, 1);
        this.Invoke("HideWhiteBack", 0.3f);
    }

    private void Init()
    {
        trsBar_back.color = new Color(1, 1, 1, 0);
        trsBar_blue.color = new Color(1, 1, 1, 1);
        trsBar_white.color = new Color(1, 1, 1, 0);
    }

    public static void Show()
    {
        //单例方法切换关卡
        if (null == GameObject.Find("Canvas/TopView"))
        {
            // Clears a stale Instance whose object is no longer at Canvas/TopView, so a new one is
            // built.
            Instance = null;
        }

        if (null == Instance)
        {
            GameObject objPrefab = Resources.Load<GameObject>("UI/TopView");
            GameObject obj = GameObject.Instantiate(objPrefab);
            obj.name = _objName;
            obj.transform.SetParent(GameObject.Find("Canvas").transform);
            // Made the last sibling, so it draws above the other Canvas children.
            obj.transform.SetSiblingIndex(obj.transform.parent.childCount - 1);
            RectTransform rt = obj.GetComponent<RectTransform>();
            rt.localScale = Vector3.one;
            rt.anchoredPosition = Vector2.zero;
            // Sets the height to 269 with no extra width.
            rt.sizeDelta = new Vector2(0, 269);
            Instance = obj.GetComponent<TopView>();
        }
        Instance.Init();
        //面板进场动画
        foreach(Transform child in Instance.transform)
        {
            child.gameObject.AddComponent<Effect_FadeIn>();
        }
        Instance.gameObject.SetActive(true);
    }
    
    public static void Hide()
    {
        if(null!= Instance)
        {
            GameObject.Destroy(Instance.gameObject);
            Instance = null;
        }
    }
}
