/*
 * Builds modal dialogs from prefabs on FormCanvas, falling back to Canvas. The dialog fades in,
 * and each button runs its callback and then slides the box up while its CanvasGroup alpha drops.
 * The box is destroyed when iTween completes the move.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessageBox : MonoBehaviour
{
    private UnityAction Callback_Ok;
    private UnityAction Callback_No;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Sets the title and message, starts the fade-in, and wires whichever of the two buttons the
    /// prefab has. A missing button is skipped.
    /// </summary>
    public void InitYesNo(string title, string msg, UnityAction Callback_Yes, UnityAction Callback_No)
    {
        transform.Find("Panel/Title").GetComponent<Text>().text = title;
        transform.Find("Panel/Text").GetComponent<Text>().text = msg;
        this.AddInEffect();
        Transform noButTrans = transform.FindChild("Panel/But_No");
        if (noButTrans != null)
        {
            // Order on click: click sound, then the optional callback, then the slide-out.
            noButTrans.GetComponent<Button>().onClick.AddListener(() => { UtilityClass.SoundButtonClicked(); if (Callback_No != null) Callback_No(); this.AddOutEffect(); });
        }

        Transform yesButTrans = transform.FindChild("Panel/But_Yes");
        if (yesButTrans != null)
            yesButTrans.GetComponent<Button>().onClick.AddListener(() => { UtilityClass.SoundButtonClicked(); if (Callback_Yes != null) Callback_Yes(); this.AddOutEffect(); });
    }

    // Static
    static public GameObject ShowYesNo(string title, string msg, UnityAction Callback_Yes, UnityAction Callback_No)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/MsgNoYes");
        GameObject obj = GameObject.Instantiate(prefab);
        obj.name = "MessageBox";
        // FormCanvas is preferred. Canvas is used only when FormCanvas is absent.
        GameObject cvsObj = GameObject.Find("FormCanvas");
        if (cvsObj == null)
        {
            cvsObj = GameObject.Find("Canvas");
        }
        obj.transform.SetParent(cvsObj.transform);
        obj.SetActive(true);
        RectTransform rt = obj.GetComponent<RectTransform>();
        // Unit scale and a zero sizeDelta make the box's rect match its anchors' area within the
        // canvas.
        rt.localScale = Vector3.one;
        rt.sizeDelta = Vector2.zero;
        obj.GetComponent<MessageBox>().InitYesNo(title, msg, Callback_Yes, Callback_No);

        return obj;
    }

    /// <summary>
    /// Uses the MsgOk prefab and passes no second callback, so only a But_Yes button gets wired.
    /// </summary>
    static public GameObject ShowOK(string title, string msg, UnityAction Callback_Yes)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/MsgOk");
        GameObject obj = GameObject.Instantiate(prefab);
        obj.name = "MessageBox";
        GameObject cvsObj = GameObject.Find("FormCanvas");
        if (cvsObj == null)
        {
            cvsObj = GameObject.Find("Canvas");
        }
        obj.transform.SetParent(cvsObj.transform);
        obj.SetActive(true);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        rt.sizeDelta = Vector2.zero;
        obj.GetComponent<MessageBox>().InitYesNo(title, msg, Callback_Yes, null);

        return obj;
    }

    public void AddInEffect()
    {
        // The fade is applied to the first child, so the prefab's panel must be child 0.
        GameObject o = this.transform.GetChild(0).gameObject;
        o.AddComponent<Effect_FadeIn>();
    }

    public void AddOutEffect()
    {
        // The buttons let go of their listeners, so a tap during the slide-out runs no callback
        // and starts no second slide.
        foreach (Button but in GetComponentsInChildren<Button>())
            but.onClick.RemoveAllListeners();
        // The box moves up 100 world units over 0.25 seconds.
        var offset = new Vector3(0, 100, 0);

        Hashtable ht = new Hashtable();
        ht.Add("time", 0.25f);
        ht.Add("position", this.transform.position + offset);
        ht.Add("oncomplete", "Callback_Out_Complete");
        // The completion and update callbacks are methods of this component, so iTween is pointed
        // at this object for them.
        ht.Add("oncompletetarget", this.gameObject);

        // Each iTween update subtracts 0.125 from alpha. Alpha reaches zero after 8 updates, and
        // any further updates drive it negative until completion.
        ht.Add("onupdate", "Callback_Out_Update");
        ht.Add("onupdatetarget", this.gameObject);

        iTween.MoveTo(this.gameObject, ht);
    }

    public void Callback_In_Update()
    {
        // Raises alpha by 0.125 per call, capped at 1, so a box at 0 is fully visible after 8
        // calls.
        float alpha = this.transform.GetComponent<CanvasGroup>().alpha + 0.125f;
        {
            this.transform.GetComponent<CanvasGroup>().alpha = Mathf.Min(1, alpha);
        }
    }

    public void Callback_In_Complete()
    {
        this.transform.GetComponent<CanvasGroup>().alpha = 1.0f;
    }

    public void Callback_Out_Update()
    {
        this.transform.GetComponent<CanvasGroup>().alpha -= 0.125f;
    }

    public void Callback_Out_Complete()
    {
        // Destroying the root also removes both buttons and their listeners.
        GameObject.Destroy(this.gameObject);
    }
}
