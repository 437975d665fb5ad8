/*
 * Runs the tutorial as a state machine over six fixed grid cells chosen in Start. Each Update
 * first applies a pending nextSate and runs that state's entry action exactly once: either a
 * dialog, or a GuideMask over the current target cell whose click is forwarded to
 * SceneManager.ReceiveClick. It then polls whether the target cell in SceneManager.blocks has
 * become null; if so, it removes the mask and queues the next state. Dialog and mask callbacks
 * only set nextSate, so every transition takes effect on the following Update.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 游戏教学 类
/// </summary>
public class GameGuide : MonoBehaviour
{
    public GuideSate curState;
    public GuideSate nextSate;

    //弹出遮罩
    GuideMask mask;

    Camera thisCamera;
    /// <summary>
    /// Target cells as (x, y) in tutorial order; the states index it 0 to 5, so its order and count
    /// must match them.
    /// </summary>
    public List<BlockIndex> blockIndex;
    int timer;
	// Use this for initialization
	void Start () {
            nextSate = GuideSate.开场白;
            // The main camera is looked up by name once and reused by every click callback to turn
            // the mouse position into world space.
            thisCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

            blockIndex = new List<BlockIndex>();
            blockIndex.Add(new BlockIndex(3, 0));
            blockIndex.Add(new BlockIndex(3, 1));
            blockIndex.Add(new BlockIndex(4, 2));
            blockIndex.Add(new BlockIndex(4, 5));
            blockIndex.Add(new BlockIndex(4, 6));
            blockIndex.Add(new BlockIndex(3, 6));

            Debug.Log("教学开始~~~~~~nextstate = " + nextSate);
	}

    string GetColorText(BlockIndex index)
    {
        // The grid is indexed [row, column], that is [y, x]. Types 0 to 3 get a localised colour
        // word; any other type returns string.Empty, which then replaces "$0".
        int type = SceneManager.singleTon.blockIndex[index.y, index.x];
        switch (type)
        {
            case 0: return MultipleLanguage.GetText("蓝");
            case 1: return MultipleLanguage.GetText("绿");
            case 2: return MultipleLanguage.GetText("红");
            case 3: return MultipleLanguage.GetText("黄");
        }
        return string.Empty;
    }

	// Update is called once per frame
	void Update () {
        // 没有 marks that no transition is pending, so the entry switch below runs once per state
        // change rather than every frame.
        if (nextSate != GuideSate.没有)
        {
            curState = nextSate;
            nextSate = GuideSate.没有;

            switch (curState)
            {
                case GuideSate.开场白:
                    string str = MultipleLanguage.GetText("Guide_开场白");
                    str = str.Replace("$0", GetColorText(blockIndex[0]));
                    DialogBox.Show(str, () => { nextSate = GuideSate.点击00块; });
                    break;
                case GuideSate.点击00块:
                    // The first callback converts the mouse screen position through the main
                    // camera and forwards the click to the scene; the second shows the miss hint.
                    // Show returns null when the cell holds no block, and the state then skips
                    // straight to 点击01块.
                    mask = GuideMask.Show(blockIndex[0] , () =>
                    {
                        SceneManager.singleTon.ReceiveClick(thisCamera.ScreenToWorldPoint(Input.mousePosition));
                    }, () =>
                    {
                        string str2 = MultipleLanguage.GetText("Guide_第0块点击不中");
                        str2 = str2.Replace("$0", GetColorText(blockIndex[0]));
                        DialogBox.Show(str2, null);
                    });
                    if (mask == null)
                    {
                        nextSate = GuideSate.点击01块;
                    }
                    break;
                case GuideSate.点击01块:
                    // From here on a null mask gets no special case: the polling below sees the
                    // empty cell and advances, null-checking the mask before destroying it.
                    mask = GuideMask.Show(blockIndex[1], () =>
                    {
                        SceneManager.singleTon.ReceiveClick(thisCamera.ScreenToWorldPoint(Input.mousePosition));
                    }, () =>
                    {
                        string str2 = MultipleLanguage.GetText("Guide_第1块点击不中");
                        DialogBox.Show(str2, null);
                    });
                    break;
                case GuideSate.点击02块:
                    mask = GuideMask.Show(blockIndex[2], () =>
                    {
                        SceneManager.singleTon.ReceiveClick(thisCamera.ScreenToWorldPoint(Input.mousePosition));
                    }, () =>
                    {
                        string str2 = MultipleLanguage.GetText("Guide_第2块点击不中");
                        DialogBox.Show(str2, null);
                    });
                    break;
                case GuideSate.点击03石块:
                    mask = GuideMask.Show(blockIndex[3], () =>
                    {
                        SceneManager.singleTon.ReceiveClick(thisCamera.ScreenToWorldPoint(Input.mousePosition));
                        // Read after ReceiveClick, so it sees the hardness that click left. Values
                        // other than 4 and 2 show no hint, nor does a stone already broken.
                        BaseBlock stone = SceneManager.singleTon.blocks[blockIndex[3].y,blockIndex[3].x];
                        switch(stone == null ? 0 : (int) stone.hardness){
                            case (int)Hardness.Hard:
                                string str3 = MultipleLanguage.GetText("Guide_第3块点击不碎");
                                DialogBox.Show(str3, null);
                                break;
                            case 2:
                                string str4 = MultipleLanguage.GetText("Guide_第3块点击快碎了");
                                // Closing this dialog chains a second one: the oxygen bar, found
                                // by scene path, starts flashing, and the flash fades out when
                                // that second dialog closes.
                                DialogBox.Show(str4, () =>
                                {
                                    GuideFlashObj flash =GameObject.Find("TopView/Oxygen/Bar/Bar_white").AddComponent<GuideFlashObj>();
                                    string str5 = MultipleLanguage.GetText("Guide_第3块点击说氧气");
                                    DialogBox.Show(str5, () =>
                                    {
                                        flash.Callback_RemoveItween();
                                    });
                                });
                                break;
                        }

                    }, () =>
                    {
                        string str2 = MultipleLanguage.GetText("Guide_第3块点击不中");
                        DialogBox.Show(str2, null);
                    });
                    break;
                case GuideSate.点击04石块:
                        mask = GuideMask.Show(blockIndex[4], () =>
                    {
                        SceneManager.singleTon.ReceiveClick(thisCamera.ScreenToWorldPoint(Input.mousePosition));
                    }, () =>
                    {
                        string str2 = MultipleLanguage.GetText("Guide_第4块点击不中");
                        DialogBox.Show(str2, null);
                    });
                    break;
                case GuideSate.点击氧气:
                        mask = GuideMask.Show(blockIndex[5], () =>
                    {
                        SceneManager.singleTon.ReceiveClick(thisCamera.ScreenToWorldPoint(Input.mousePosition));
                    }, () =>
                    {
                        string str2 = MultipleLanguage.GetText("Guide_氧气点击不中");
                        DialogBox.Show(str2, null);
                    });
                    break;
                case GuideSate.教学结束语:
                    string str6 = MultipleLanguage.GetText("Guide_教学总结");
                    // Closing the summary moves to 教学已结束, which has no entry or polling case, so
                    // the tutorial idles until 教学重新开始 queues 开场白 again.
                    DialogBox.Show(str6, () =>
                    {
                        GuideOver();
                    });
                    break;
            }
        }

        // Polling runs every frame for the current state, including the frame its entry ran.
        switch (curState)
        {
            case GuideSate.点击00块:
                // When Show returned null the entry has already queued 点击01块, so this guard keeps
                // Destroy away from the null mask.
                if (nextSate == GuideSate.没有)
                {
                    if (Is目标块已摧毁(blockIndex[0]))
                    {
                        Destroy(mask.gameObject);
                        nextSate = GuideSate.点击01块;
                    }
                }
                break;
            case GuideSate.点击01块:
                if (Is目标块已摧毁(blockIndex[1]))
                {
                    if (mask != null) Destroy(mask.gameObject);
                    nextSate = GuideSate.点击02块;
                }
                break;
            case GuideSate.点击02块:
                if (Is目标块已摧毁(blockIndex[2]))
                {
                    if (mask != null) Destroy(mask.gameObject);
                    nextSate = GuideSate.点击03石块;
                }
                break;
            case GuideSate.点击03石块:
                if (Is目标块已摧毁(blockIndex[3]))
                {
                    if (mask != null) Destroy(mask.gameObject);
                    nextSate = GuideSate.点击04石块 ;
                }
                break;
            case GuideSate.点击04石块:
                if (Is目标块已摧毁(blockIndex[4]))
                {
                    if (mask != null) Destroy(mask.gameObject);
                    nextSate = GuideSate.点击氧气;
                }
                break;
            case GuideSate.点击氧气:
                if (Is目标块已摧毁(blockIndex[5]))
                {
                    if (mask != null) Destroy(mask.gameObject);
                    nextSate = GuideSate.教学结束语;
                }
                break;
        }
	}

    /// <summary>
    /// A cell counts as destroyed whenever its blocks entry is null, which also holds for a cell
    /// that never had a block.
    /// </summary>
    bool Is目标块已摧毁(BlockIndex index)
    {
        return SceneManager.singleTon.blocks[index.y, index.x] == null;
    }

    void GuideOver()
    {
        nextSate = GuideSate.教学已结束;
    }

    /// <summary>
    /// 重开 教学
    /// </summary>
    public void 教学重新开始()
    {
        // Only queues 开场白; it leaves any mask still shown in place, and that state runs its entry
        // again on the next Update.
        nextSate = GuideSate.开场白;
    }
    /// <summary>
    /// 没有 is -1, so the remaining members number from 0 in declaration order.
    /// </summary>
    public enum GuideSate {
        /// <summary>
        /// 没有 教学
        /// </summary>
        没有 = -1,
        /// <summary>
        /// 睡起来了
        /// </summary>
        开场白,
        点击00块,
        点击01块,
        点击02块,
        点击03石块,
        点击04石块,
        点击氧气,
        教学结束语,
        教学已结束,
    }
}
