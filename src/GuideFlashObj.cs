/*
 * Flashes this object's colour with a looping iTween ping-pong to opaque white, 0.25 s per leg,
 * under the tween name "ppColor". Callback_RemoveItween fades it to transparent white and then
 * removes this component only. An optional handler set through Setting is polled every Update to
 * trigger that removal.
 */
using UnityEngine;
using System.Collections;

public class GuideFlashObj : MonoBehaviour
{
    public delegate bool FlashOverEventHandler();

    FlashOverEventHandler handler;
	// Use this for initialization
	void Start () {
        Hashtable param = new Hashtable();
        param.Add("color", new Color(1, 1, 1, 1));
        param.Add("loopType", "pingPong");
        param.Add("time", 0.25f);
        param.Add("name", "ppColor");
        iTween.ColorTo(gameObject , param );
	}
	
	// Update is called once per frame
	void Update () {
        if (handler != null && handler())
        {
            Callback_RemoveItween();
        }
	}

    public void Callback_RemoveItween() {
        Hashtable param = new Hashtable();
        param.Add("color", new Color(1, 1, 1, 0));
        param.Add("time", 0.25f);
        param.Add("name", "ppColor");
        // iTween calls RemoveThis by name on this object when the fade ends.
        param.Add("oncomplete" , "RemoveThis");
        iTween.ColorTo(gameObject, param);
    }
    private void RemoveThis() {
        Destroy(this);
    }

    public void Setting(FlashOverEventHandler handler) {
        this.handler = handler;
    }
}
