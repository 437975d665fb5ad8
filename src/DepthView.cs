/*
 * Displays the current depth on the UI and animates each change. Show reactivates the existing
 * counter, or loads the UI/Depth prefab under the Canvas at anchored position (0,188) if none
 * exists. Update compares the depth in SceneManager with the last value it showed and starts an
 * Effect_NumChange when they differ.
 */
using UnityEngine;
using UnityEngine.UI;
//吧SceneManger中暴露出来的UI资源整合
public class DepthView : MonoBehaviour
{
    public static DepthView instance;
    public Transform trsText;
    public AudioClip clip点数;


    /// <summary>
    /// Instance is set in Awake, when the scene's counter is first turned on, so Show in the same
    /// frame finds it.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    void OnDestroy()
    {
        // Clearing the instance makes a later Show load a new counter instead of using a destroyed
        // one.
        instance = null;
    }

    public static void Hide()
    {
        if (instance != null)
        {
            instance.gameObject.SetActive(false);
        }
    }
    public static void Show()
    {
        if (instance != null)
        {
            instance.gameObject.SetActive(true);

        }
        else
        {

            GameObject loadObj = Resources.Load<GameObject>("UI/Depth");
            GameObject loadObjInstan = Instantiate(loadObj);
            loadObjInstan.name = "Depth";
            loadObjInstan.transform.SetParent(GameObject.Find("Canvas").transform);
            RectTransform loadTran = loadObjInstan.GetComponent<RectTransform>();
            loadTran.localScale = Vector3.one;
            loadTran.anchoredPosition = new Vector2(0, 188);
            loadObjInstan.SetActive(true);
        }
    }

    /// <summary>
    /// Starts at -1 so the first Update always shows the depth.
    /// </summary>
    int backupDepth = -1;
    void Update()
    {
        if (backupDepth != SceneManager.singleTon.depth)
        {
            backupDepth = SceneManager.singleTon.depth;
            Effect_NumChange.AddEffect(trsText.transform, SceneManager.singleTon.depth, 1.6f, null,clip点数,"$0m");
        }
    }
}
