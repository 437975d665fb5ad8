/*
 * Slides a UI form 100 units up over 0.25 s while lowering its CanvasGroup alpha. It then runs the
 * optional callback and destroys the whole game object, so the form is gone once the effect ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class Effect_FormOut : Effect
{
    private UnityAction Callback;

    // Use this for initialization
    void Start ()
    {
        if(this.gameObject.GetComponent<CanvasGroup>() == null)
        {
            gameObject.AddComponent<CanvasGroup>();
        }
        Vector3 vec3 = new Vector3(0, 100, 0);
        Hashtable ht = new Hashtable();
        ht.Add("time", 0.25f);
        ht.Add("position", transform.position + vec3);
        ht.Add("oncomplete", "Callback_Out_Complete");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("onupdate", "Callback_Out_Update");
        ht.Add("onupdatetarget", gameObject);
        iTween.MoveTo(gameObject, ht);
    }

    public void Callback_Out_Update()
    {
        // Alpha drops by 1/8 per tween update, so a fully opaque form reaches 0 after eight
        // updates.
        transform.GetComponent<CanvasGroup>().alpha -= 1 / 8f;
    }

    public void Callback_Out_Complete()
    {
        if( Callback != null )
        {
            Callback();
        }
        // The callback runs before the object is destroyed.
        Destroy(this.gameObject);
    }

    public void Setting( UnityAction callback)
    {
        Callback = callback;
    }
}
