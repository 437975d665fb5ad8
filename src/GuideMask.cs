/*
 * Tutorial overlay. Show instantiates the Resources prefab "UI/GuideMask" under the scene's
 * Canvas, and SetHole aims its arrow at a grid cell and stores the two button callbacks. Every
 * LateUpdate re-projects that cell's world position into UI space so the arrow keeps tracking it.
 * When the cell holds no block, Show destroys the instance and returns null; otherwise the block
 * starts pulsing through Effect_BlockColorToWhite.
 */
using UnityEngine;

public class GuideMask : MonoBehaviour
{
    public static string ClassName = "GuideMask";

    /// <summary>
    /// Set by every Show call, including one that returns null.
    /// </summary>
    public static BlockIndex GuidBlock;

    public UnityEngine.Transform trsArrow;
    public UnityEngine.Events.UnityAction callback_ClickedOk;
    public UnityEngine.Events.UnityAction callback_ClickedSpace;
    Vector3 posInWorld;
    public void Btn_Arrow()
    {
        if (callback_ClickedOk != null)
        {
            callback_ClickedOk();
        }
    }
    public void Btn_Space() {
        if (callback_ClickedSpace != null)
        {
            callback_ClickedSpace();
        }
    }

    Camera mainCamera;
    Camera uiCamera;

    private void LateUpdate()
    {
        SetArrowPos();
    }
    private void SetArrowPos()
    {
        if (mainCamera == null) {
            mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        }
        if (uiCamera == null) {
            uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        }
        // World to screen through the main camera, then screen to world through the UI camera;
        // both cameras are found by name on first use and then kept.
        Vector3 sPos = mainCamera.WorldToScreenPoint(posInWorld);
        Vector3 uiWordPos = uiCamera.ScreenToWorldPoint(sPos);
        trsArrow.position = uiWordPos;
    }
    public Vector3 PosGrid2World(BlockIndex index)
    {
        // Rows grow downward: cell (3, 1) maps to anchor + (3 * blockSize, -blockSize, 0).
        return SceneManager.singleTon.blockAnchor.transform.position + new Vector3(index.x * SceneManager.blockSize, -index.y * SceneManager.blockSize, 0);
    }

    public bool SetHole(BlockIndex index, UnityEngine.Events.UnityAction callback_Ok, UnityEngine.Events.UnityAction callback_Space)
    {
        gameObject.SetActive(true);
        posInWorld = PosGrid2World(index);

        callback_ClickedOk = callback_Ok;
        callback_ClickedSpace = callback_Space;
        // Places the arrow at once rather than waiting for the first LateUpdate.
        SetArrowPos();


        BaseBlock block = SceneManager.singleTon.GetBlock(index);

        if (block == null) { 
            return false;
        }
        block.gameObject.AddComponent<Effect_BlockColorToWhite>();
        return true;
            
      
    }
    public static GuideMask Show(BlockIndex index, UnityEngine.Events.UnityAction callback_Ok, UnityEngine.Events.UnityAction callback_Space)
    {
        GuidBlock = index;

        GameObject src = Resources.Load("UI/GuideMask") as GameObject;

        GameObject go = Instantiate(src);
        go.SetActive(true);

        go.name = ClassName;
        go.transform.SetParent(GameObject.Find("Canvas").transform);

        RectTransform rect = go.transform as RectTransform;
        rect.anchoredPosition = Vector2.zero;
        rect.sizeDelta = Vector2.zero;
        rect.localScale = Vector2.one;

        GuideMask mask = go.GetComponent<GuideMask>();
        if(mask.SetHole(index , callback_Ok , callback_Space)){
            return mask;
        }else{
            // DestroyImmediate removes the instance before null reaches the caller.
            DestroyImmediate(go);
            return null;
        }
    }
}
