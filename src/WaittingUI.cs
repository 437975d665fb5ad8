/*
 * Shows a spinner overlay on FormCanvas whose star turns clockwise at 90 degrees per second. Show
 * returns the object so the caller can remove it when waiting ends.
 */
using UnityEngine;
using UnityEngine.Events;


public class WaittingUI : MonoBehaviour
{
    public Transform trsStar;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // A negative z angle turns the star clockwise, one full turn every 4 seconds of scaled
        // time.
        trsStar.Rotate(new Vector3(0, 0, -90 * Time.deltaTime));
    }

    public void Setting()
    {

    }

    static private string _class_name = "WaittingUI";

    public static GameObject Show()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/WaittingUI");
        GameObject obj = GameObject.Instantiate(prefab);
        obj.transform.SetParent(GameObject.Find("FormCanvas").transform);
        obj.name = _class_name;
        obj.SetActive(true);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        // Unit scale and a zero sizeDelta fit the overlay to its anchors within FormCanvas.
        rt.sizeDelta = Vector2.zero;
        obj.GetComponent<WaittingUI>().Setting();
        // The fade is applied to the first child, so the prefab's visible panel must be child 0.
        obj.transform.GetChild(0).gameObject.AddComponent<Effect_FadeIn>();

        return obj;
    }
}
