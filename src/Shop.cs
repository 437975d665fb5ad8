/*
 * Runs the shop window. Show reuses any object named Shop; otherwise it instantiates the prefab
 * under FormCanvas, or Canvas if that is missing, and runs Init. Init hands the close button to
 * the caller's callback, which gets the shop object, then empties the list and adds one ShopItem
 * per production in dataManager_Shop. A clicked item reports its index, and the key of the
 * matching production goes to purchaser.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public static string _ObjName = "Shop";
    UnityEngine.Events.UnityAction<GameObject> Callback_Closed;

    public Purchaser purchaser;

    // Use this for initialization
    void Start()
    {
        // Start runs after the shop is created, so the resource bar is raised above it.
        ResView.Surface();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(UnityEngine.Events.UnityAction<GameObject> Callback_Closed)
    {

        //事件绑定
        this.Callback_Closed = Callback_Closed;
        // The button itself does not destroy the shop; removing it is left to the callback, and a
        // null callback leaves the shop open.
        transform.FindChild("Panel/But_Close").GetComponent<Button>().onClick.AddListener(() =>
        {
            UtilityClass.SoundButtonClicked();
            if (this.Callback_Closed != null)
            {
                this.Callback_Closed(gameObject);
            }
        });

        //清空list控件
        Transform trsLayout = transform.FindChild("Panel/ListView/Layout");
        // Goes backwards with DestroyImmediate because each destroy shrinks childCount at once;
        // counting forward would skip children.
        for (int i = trsLayout.childCount - 1; i >= 0; i--)
            DestroyImmediate(trsLayout.GetChild(i).gameObject);

        //加载脚本节点控件
        GameObject res = Resources.Load<GameObject>("UI/ShopItem");
        Debug.Log("len = " + MainData.Instance.dataManager_Shop.sd_Productions.Count);
        for (int i = 0; i < MainData.Instance.dataManager_Shop.sd_Productions.Count; i++)
        {
            GameObject cloneItem = Instantiate(res);
            cloneItem.SetActive(true);
            cloneItem.transform.SetParent(trsLayout);
            // Items are named by their index, in the same order as sd_Productions.
            cloneItem.name = i.ToString();
            RectTransform rect = cloneItem.GetComponent<RectTransform>();
            rect.localScale = Vector3.one;
            cloneItem.GetComponent<ShopItem>().Show(Callback_ItemRechageClicked);
        }
    }

    public void Callback_ItemRechageClicked(int index)
    {
        // index must be within sd_Productions, or the list indexer throws.
        SD_Production production = MainData.Instance.dataManager_Shop.sd_Productions[index];
        purchaser.BuyProductID(production.key);
    }

    public static GameObject Show(UnityEngine.Events.UnityAction<GameObject> Callback_Closed)
    {
        // An open shop is found by name, under FormCanvas or, without one, under Canvas, where
        // new shops are put.
        GameObject oldObj = GameObject.Find(Shop._ObjName);
        if (oldObj == null)
        {
            GameObject res = Resources.Load<GameObject>("UI/Shop");
            oldObj = Instantiate(res);
            oldObj.name = Shop._ObjName;
            GameObject FormCanvas = GameObject.Find("FormCanvas");
            if (FormCanvas == null)
            {
                FormCanvas = GameObject.Find("Canvas");
            }
            oldObj.transform.SetParent(FormCanvas.transform);
            oldObj.SetActive(true);

            RectTransform rect = oldObj.GetComponent<RectTransform>();
            rect.localScale = Vector3.one;
            rect.sizeDelta = Vector2.zero;

            Shop shop = oldObj.GetComponent<Shop>();
            shop.Init(Callback_Closed);
        }
        // An existing shop is returned as is, so it keeps the callback from its first Init.
        return oldObj;
    }
}
