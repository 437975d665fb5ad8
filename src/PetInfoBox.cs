/*
 * Shows a bubble with a pet's production interval and per-pet card limit, moved onto an anchor
 * rect every frame. Show removes any earlier bubble under FormCanvas, instantiates the prefab
 * there and calls Setting. Setting fills the texts and stores the anchor and the close mode.
 * Update destroys the bubble when the anchor is gone, on mouse release in mode 起手关闭, or three
 * seconds after Start in mode 限时关闭.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

//显示宠物信息的⽓泡。表现出自动产出间隔和最大持有卡槽数
public class PetInfoBox : MonoBehaviour
{
    public static string _objName = "PetInfoBox";
    public Text textOut;
    public Text textCount;
    public Image imgIcon;
    public Sprite[] icons;

    /// <summary>
    /// Set in Start, which is the clock that 限时关闭 reads.
    /// </summary>
    float startTime;
    RectTransform anchor;
    public enum CloseType
    {
        起手关闭,
        限时关闭
    }
    CloseType closeType;

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed anchor compares equal to null through Unity's overloaded operator, so the
        // bubble disappears with the item it follows.
        if (anchor == null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        transform.position = anchor.position;

        switch (closeType)
        {
            case CloseType.起手关闭:
                // When Show is called from a long press, the release that ends that press closes
                // the bubble.
                if (Input.GetMouseButtonUp(0))
                {
                    DestroyImmediate(gameObject);
                }
                break;
            case CloseType.限时关闭:
                // For example, a bubble whose Start ran at 10.0 s is destroyed on the first frame
                // after 13.0 s.
                if (Time.time - startTime > 3)
                {   
                    DestroyImmediate(gameObject);
                }
                break;
            default:
                break;
        }
    }

    public void Setting(GD_Pet data, RectTransform rect, CloseType closeType)
    {
        this.anchor = rect;
        this.closeType = closeType;
        //产出
        imgIcon.sprite = icons[(data.seed.outType == 0) ? 0 : 1];
        string out_s = MultipleLanguage.GetText("UI.宠物生产周期");
        int out_int = data.Get产出一个单位需要的时间();
        // Converts seconds to DateTime ticks at 10,000,000 per second; the long literal keeps the
        // product from overflowing int. For example, 90 s gives 00:01:30.
        long tick_int = out_int * 10000000L;
        DateTime outDate = new DateTime(tick_int);
        // The value is formatted as a time of day, so hours wrap at 24; periods of an hour or more
        // show HH:mm:ss in the 24-hour form, so 3700 s shows "01:01:40", shorter ones only mm:ss.
        string strOutTime = outDate.ToString(out_int >= 3600 ? "HH:mm:ss" : "mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        // $0 in the localized template is replaced with the formatted period.
        out_s = out_s.Replace("$0", strOutTime);
        textOut.text = out_s;

        //总数
        string count_s = MultipleLanguage.GetText("UI.宠物可拥有数量");
        count_s = count_s.Replace("$0",data.starToProduction.每宠持卡上限.ToString());
        textCount.text = count_s;

        //placement
        transform.position = anchor.position;
    }

    public static void Show(GD_Pet data, RectTransform rect, CloseType closeType)
    {
        // The old bubble is found by its path and removed immediately, so the new one can take the
        // same name.
        GameObject oldObj = GameObject.Find("FormCanvas/PetInfoBox");
        if (oldObj != null)
        {
            DestroyImmediate(oldObj);
        }

        GameObject res = Resources.Load<GameObject>("UI/PetInfoBox");
        GameObject obj = Instantiate(res);
        obj.name = PetInfoBox._objName;
        // Unlike the shop and energy windows, there is no fallback to Canvas here; FormCanvas must
        // exist.
        obj.transform.SetParent(GameObject.Find("FormCanvas").transform);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        rt.anchoredPosition = Vector2.zero;

        obj.SetActive(true);

        PetInfoBox pib = obj.GetComponent<PetInfoBox>();
        pib.Setting(data, rect, closeType);
    }


}
