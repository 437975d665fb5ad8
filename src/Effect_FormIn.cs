/*
 * Fades and slides a UI form in. When added, it makes the object's CanvasGroup fully transparent
 * and uses iTween to move the form up from 100 units below over 0.25 s. Alpha rises on each tween
 * update and is forced to full at the end, when the optional callback runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;


public class Effect_FormIn : Effect
{
    private UnityAction Callback;

    // Use this for initialization
    void Start ()
    {
        if (this.gameObject.GetComponent<CanvasGroup>() == null)
        {
            gameObject.AddComponent<CanvasGroup>();
        }
        gameObject.GetComponent<CanvasGroup>().alpha = 0;
        Vector3 vec3 = new Vector3(0, -100, 0);
        Hashtable ht = new Hashtable();
        ht.Add("time", 0.25f);
        ht.Add("position", transform.position + vec3);
        ht.Add("oncomplete", "Callback_In_Complete");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("onupdate", "Callback_In_Update");
        ht.Add("onupdatetarget", gameObject);
        iTween.MoveFrom(gameObject, ht);
    }

    public void Callback_In_Update()
    {
        // Each update adds 1/8, so alpha reaches 1 after eight tween updates and is capped there.
        // The completion step sets it to 1 in any case.
        float f = transform.GetComponent<CanvasGroup>().alpha + 1 / 8f;
        transform.GetComponent<CanvasGroup>().alpha = Mathf.Min(1f, f);
    }

    public void Callback_In_Complete()
    {
        transform.GetComponent<CanvasGroup>().alpha = 1;
        if (Callback != null)
        {
            Callback();
        }        
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public void Setting(UnityAction callback )
    {
        Callback = callback;
    }
}
