/*
 * Shows a Hurryup banner under the Canvas with a fade-in. Init schedules Closed after 1.8 seconds,
 * and Closed adds a fade-out effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hurryup : MonoBehaviour
{
    private float startTime;

    void Start()
    {
        startTime = Time.time;
    }

    void Closed()
    {
        gameObject.AddComponent<Effect_FormOut>();
    }

    public void Init()
    {
        // Closed runs 1.8 s after Init, independent of the fade-in added by Show.
        Invoke("Closed", 1.8f);
    }

    public static void Show()
    {
        GameObject objPrefab = Resources.Load<GameObject>("UI/Hurryup");
        GameObject obj = GameObject.Instantiate(objPrefab);
        // Parents the banner under the object named Canvas, which must exist in the scene.
        obj.transform.SetParent(GameObject.Find("Canvas").transform);
        obj.name = "Hurryup";
        obj.SetActive(true);
        obj.transform.position = Vector3.zero;
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        obj.GetComponent<Hurryup>().Init();
        obj.AddComponent<Effect_FadeIn>();
    }
}
