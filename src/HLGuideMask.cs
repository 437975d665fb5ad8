/*
 * Covers the canvas except for one rectangular hole over a target, by sizing the four panels 上, 下,
 * 左 and 右 around the hole's rectangle. It shows either a circle marker centred on the hole or an
 * arrow that travels repeatedly between two points. Show creates the mask with full cover; SetHole
 * then cuts the hole, Clear removes all cover, and FullScreen covers everything again. LateUpdate
 * moves the arrow between positions captured when the hole was set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public delegate void DraggingCallBack(float x, float y, float r);

public class HLGuideMask : MonoBehaviour
{
    /// <summary>
    /// 独立的正方形（圆）引导
    /// </summary>
    public RectTransform hole;
    public RectTransform 上, 下, 左, 右;
    public RectTransform TaskEffectCircle;
    public RectTransform TaskEffectArrow;

    /// <summary>
    /// The arrow's path endpoints, captured once in SetAnim. Later movement of the target objects
    /// is not followed.
    /// </summary>
    Vector2 arrowStartV2, arrowEndV2;
    bool isArrow;
    RectTransform arrowStart;
    RectTransform arrowEnd;
    /// <summary>
    /// arrowTimer is the fraction of the path covered so far, and arrowSpeed is in units per second
    /// along the path.
    /// </summary>
    float arrowTimer = 0;
    float arrowSpeed = 250;


    /// <summary>
    /// Cuts the hole around arrowHole and runs the arrow between the bottom-edge centres of
    /// arrowStartTrs and arrowEndTrs. A null hole gives full cover instead.
    /// </summary>
    public void SetHole(RectTransform arrowHole, RectTransform arrowStartTrs, RectTransform arrowEndTrs)
    {
        hole = arrowHole;
        arrowStart = arrowStartTrs;
        arrowEnd = arrowEndTrs;
        if (hole != null)
        {
            SetDragAllow(false);
            SetHole(GetRect(hole));
            SetAnim(null, arrowHole, arrowStartTrs, arrowEndTrs);
        }
        else
        {
            FullScreen();
        }
    }

    public void SetHole(RectTransform holeRectTransform)
    {
        hole = holeRectTransform;
        if (hole != null)
        {
            SetDragAllow(false);
            SetHole(GetRect(hole));
            SetAnim(holeRectTransform, null, null, null);
        }
        else
        {
            FullScreen();
        }
    }

    /// <summary>
    /// For example, with a 1080-high mask and rect.yMax of 100, 上 becomes 540 - 100 + 1 = 441 units
    /// tall. 左 gets width/2 + xMin and 右 gets width/2 - xMax.
    /// </summary>
    public void SetHole(Rect rect)
    {
        RectTransform rectTransform = transform as RectTransform;
        上.sizeDelta = new Vector2(上.sizeDelta.x, rectTransform.rect.height / 2 - rect.yMax +1);
        下.sizeDelta = new Vector2(下.sizeDelta.x, rectTransform.rect.height / 2 + rect.yMin+1);
        左.sizeDelta = new Vector2(rectTransform.rect.width / 2 + rect.xMin, 左.sizeDelta.y);
        右.sizeDelta = new Vector2(rectTransform.rect.width / 2 - rect.xMax, 右.sizeDelta.y);
    }

    /// <param name="circle">是否开启圈圈的动画</param>
    /// <param name="arrowHole">箭头的落脚点</param>
    /// <param name="arrowStart">箭头的起始位置的父对象</param>

    private void SetAnim(RectTransform circle, RectTransform arrowHole, RectTransform arrowStart, RectTransform arrowEnd)
    {
        // The field is cleared first, so any new hole stops a running arrow even when this method
        // returns early. On that early return, the circle and arrow objects keep whatever active
        // state they had.
        this.isArrow = false;
        bool isCircle = false;
        bool isArrow = false;

        if (circle == null && arrowStart == null)
        {
            return;
        }

        if (circle != null)
        {
            // GetRect gives the bottom-left corner, so half the width and height are added to
            // centre the circle on the hole.
            Rect rect = GetRect(circle);
            Vector3 position = rect.position;
            position.x = position.x + 0.5f * rect.width;
            position.y = position.y + 0.5f * rect.height;
            TaskEffectCircle.position = position;
            isCircle = true;
        }
        else if (arrowHole != null && arrowStart != null && arrowEnd!= null)
        {
            this.isArrow = true;
            Rect rect1 = GetRect(arrowStart);
            Rect rect2 = GetRect(arrowEnd);

            TaskEffectArrow.localRotation = Quaternion.Euler(0, 0, 180);

            // Each endpoint is the midpoint of its rectangle's bottom edge: x moves by half the
            // width, and y stays at the bottom.
            arrowStartV2 = new Vector2(rect1.position.x + 0.5f * rect1.width, rect1.position.y);
            arrowEndV2 = new Vector2(rect2.position.x + 0.5f * rect2.width, rect2.position.y);
            isArrow = true;
        }

        TaskEffectCircle.gameObject.SetActive(isCircle);
        TaskEffectArrow.gameObject.SetActive(isArrow);
    }

    public void Clear()
    {
        上.sizeDelta = new Vector2(上.sizeDelta.x, 0);
        下.sizeDelta = new Vector2(下.sizeDelta.x, 0);
        左.sizeDelta = new Vector2(0, 左.sizeDelta.y);
        右.sizeDelta = new Vector2(0, 右.sizeDelta.y);
        TaskEffectCircle.gameObject.SetActive(false);
        TaskEffectArrow.gameObject.SetActive(false);
        hole = null;
        SetDragAllow(true);
    }

    public void FullScreen()
    {
        RectTransform rectTransform = transform as RectTransform;
        上.sizeDelta = new Vector2(上.sizeDelta.x, rectTransform.rect.height+1);
        TaskEffectCircle.gameObject.SetActive(false);
        TaskEffectArrow.gameObject.SetActive(false);
        hole = null;
    }

    /// <summary>
    /// Builds a rectangle from the pivot, with the bottom-left at position minus pivot times scaled
    /// size. For example, a 100-wide rect with pivot 0.5 and scale 2 at x = 300 starts at 200 and
    /// is 200 wide.
    /// </summary>
    private Rect GetRect(RectTransform rectTrs)
    {
        return new Rect(rectTrs.position.x - rectTrs.rect.width * rectTrs.pivot.x * rectTrs.lossyScale.x,
            rectTrs.position.y - rectTrs.rect.height * rectTrs.pivot.y * rectTrs.lossyScale.y, rectTrs.rect.width * rectTrs.lossyScale.x, rectTrs.rect.height * rectTrs.lossyScale.y);
    }


    float length
    {
        get
        {
            return Vector2.Distance(arrowStartV2, arrowEndV2);
        }
    }

    void LateUpdate()
    {
        if (isArrow)
        {
            // Progress grows by speed divided by length each second, so a pass takes length/250
            // seconds; a 500-unit path takes 2 s. If both points coincide, the quotient is
            // infinite and t clamps straight to 1.
            arrowTimer += Time.deltaTime / length * arrowSpeed;
            float t = Mathf.Clamp(arrowTimer, 0, 1);
            TaskEffectArrow.position = Vector2.Lerp(arrowStartV2, arrowEndV2, t);

            // When the arrow reaches the end, the timer resets, so the arrow jumps back to the
            // start and loops.
            if (t == 1)
            {
                arrowTimer = 0;
            }
        }
    }


    void SetDragAllow(bool active)
    {
        
    }

    public void OnDestroy()
    {
        SetDragAllow(true);
    }

    /// <summary>
    /// The new mask starts with full cover and no indicators until SetHole is called.
    /// </summary>
    public static HLGuideMask Show()
    {
        GameObject prefab = Resources.Load("UI/GuideMask") as GameObject;
        GameObject mask = Instantiate(prefab);
        mask.transform.SetParent(GameObject.Find("Canvas").transform);
        RectTransform rt = mask.transform as RectTransform;
        rt.anchoredPosition = Vector2.zero;
        rt.sizeDelta = Vector2.zero;
        rt.localScale = Vector2.one;
        HLGuideMask guideMask = mask.GetComponent<HLGuideMask>();
        guideMask.FullScreen();

        return guideMask;
    }

}
