/*
 * Shows a failure dialog on FormCanvas that, when closed, destroys itself and then runs the
 * optional close callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class ProcessFailed : MonoBehaviour
{

    public UnityAction callback_OnClosed;

    public void Btn_Closed()
    {
        // Destroy is deferred to the end of the frame, so the callback below still runs.
        GameObject.Destroy(this.gameObject);
        if (callback_OnClosed != null)
            callback_OnClosed();
    }

    public void Setting(UnityAction callback_OnClosed)
    {
        // A null callback is allowed, and closing then only removes the dialog.
        this.callback_OnClosed = callback_OnClosed;
    }

    private static string _class_name = "ProcessFailed";



    public static GameObject Show(UnityAction callback_OnClosed)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/ProcessFailed");
        GameObject obj = GameObject.Instantiate(prefab);
        // Throws if FormCanvas is absent, because the Find result is used directly.
        obj.transform.SetParent(GameObject.Find("FormCanvas").transform);
        obj.name = _class_name;
        obj.SetActive(true);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        rt.sizeDelta = Vector2.zero;

        // Returns the object so a caller can also remove the dialog directly.
        obj.GetComponent<ProcessFailed>().Setting(callback_OnClosed);

        return obj;
    }
}
