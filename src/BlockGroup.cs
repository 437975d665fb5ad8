/*
 * Moves a group of blocks as one unit through a state machine run in FixedUpdate. A notStable
 * group shakes through iTween, which then calls StartDrop. A dropping group falls until it reaches
 * nextDropY, one block lower, and reports to SceneManager.GroupDroped. A destroying group fades
 * its blocks to white before SceneManager removes it. Groups also record which groups rest on them
 * (upGroups), so StableGroup can pass stability upward through the stack. No state advances while
 * the scene is paused or in bullet time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Serializable so an array of texture sets can be edited in the inspector.
/// </summary>
[System.Serializable]
public class StyleSet
{
    public BlockTextureSet[] colors;
}

public class BlockGroup : MonoBehaviour
{

    public UnityAction callback_WhenHitPlayer;
    /// <summary>
    /// Set once StableGroup has handled this group. It stops the upward walk from visiting a group
    /// twice.
    /// </summary>
    public bool checkedTag = false;
    public GroupStat myStatBackup;

    /// <summary>
    /// World y where the current drop stops, set by StartDrop to one blockSize below the start
    /// height.
    /// </summary>
    public float nextDropY;

    /// <summary>
    /// Progress of the white fade while destroying. Once it passes 1 the group is removed.
    /// </summary>
    public float curAmount;
    public int myType;
    public Hardness hardness;
    public GroupStat myStat = GroupStat.notStable;
    public List<BaseBlock> myBlocks = new List<BaseBlock>();

    public static float shakeDuration = 0.7F;
    public static float dropSpeed = 18;
    public static float tweenColorSpeed = 10;
    public static Color normalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Groups found resting on this one, filled through SetupUpGroup and cleared when this group
    /// starts dropping.
    /// </summary>
    public List<BlockGroup> upGroups = new List<BlockGroup>();

    public bool isSingleBlock; //吃道具的时候来这里
    public bool isFood;

    void FixedUpdate()
    {
        if (SceneManager.singleTon.isPaused || SceneManager.singleTon.isBulletTime)
        {
            return;
        }

        // The state changes in the same step, so the shake is started only once. iTween calls
        // StartDrop by its name string, so renaming that method stops the drop from starting.
        if (myStat == GroupStat.notStable)
        {
            Hashtable args = new Hashtable();
            args.Add("amount", Vector3.one * 0.2F);
            args.Add("time", shakeDuration);
            args.Add("oncomplete", "StartDrop");
            iTween.ShakePosition(gameObject, args);
            myStat = GroupStat.shaking;
        }
        else if (myStat == GroupStat.droping)
        {
            // At dropSpeed 18 the group falls 18 units per second. Time.deltaTime in FixedUpdate
            // gives the fixed step.
            transform.position += Vector3.down * Time.deltaTime * dropSpeed;

            if (transform.position.y <= nextDropY)
            {
                // Snaps to the target so a step that overshoots still ends exactly one block
                // lower.
                transform.position = new Vector3(transform.position.x, nextDropY, transform.position.z);
                if (myStat != GroupStat.destroying)
                {
                    SceneManager.singleTon.GroupDroped(this);
                }
            }

        }
        else if (myStat == GroupStat.dropconfirming)
        {
            // A dropconfirming group starts another one-block drop from its current height.
            StartDrop();
        }
        else if (myStat == GroupStat.destroying)
        {
            // With tweenColorSpeed 10 the fade passes 1 after about 0.1 s. Lerp clamps the amount,
            // so the colour stays white at the end.
            curAmount += Time.deltaTime * tweenColorSpeed;
            foreach (var e in myBlocks)
            {
                e.SetColor(Color.Lerp(normalColor, Color.white, curAmount));
            }

            if (curAmount > 1F)
            {
                // Food groups are removed without the explosion effect.
                if (!isFood)
                {
                    foreach (var child in myBlocks)
                    {
                        SceneManager.MakeTexiao_Dabaozha(child);
                    }
                }
                SceneManager.singleTon.DestroyGroup(this);

                GuideMask.GuidBlock = null;
            }
        }
    }
    //是在当前这个群体坠落下去以后，调用那些依靠它的群体的检查
    public void StartDrop()
    {
        // upGroups is cleared because the groups recorded above are no longer resting on a falling
        // group.
        upGroups.Clear();
        myStat = GroupStat.droping;
        nextDropY = transform.position.y - SceneManager.blockSize;
    }

    /// <summary>
    /// Rebuilds upGroups from the cell above each block (index y-1). SetupUpGroup discards null,
    /// self and duplicates, and adds nothing while this group is dropping.
    /// </summary>
    public void CheckUpGroup()
    {
        upGroups = new List<BlockGroup>();
        foreach (var block in myBlocks)
        {
            var blockGroup = SceneManager.singleTon.GetGroup(block.myIndex.x, block.myIndex.y - 1);
            SetupUpGroup(blockGroup);
        }
    }

    /// <summary>
    /// 获取相邻的群体，消除的箱子需要它们来学习死亡
    /// </summary>
    /// <returns></returns>
    public List<BlockGroup> CheckNeiborGroup()
    {
        List<BlockGroup> neiborList = new List<BlockGroup>();
        if (isSingleBlock)
        {
            return neiborList;
        }

        BlockGroup tempGroup;
        foreach (var block in myBlocks)
        {
            tempGroup = null;
            tempGroup = SceneManager.singleTon.GetGroup(block.myIndex.x, block.myIndex.y + 1);
            if (tempGroup != null && tempGroup != this && tempGroup.myType == myType && tempGroup.myStat != GroupStat.destroying)
            {
                if (!neiborList.Contains(tempGroup))
                {
                    neiborList.Add(tempGroup);
                }
            }

            tempGroup = null;
            tempGroup = SceneManager.singleTon.GetGroup(block.myIndex.x, block.myIndex.y - 1);
            if (tempGroup != null && tempGroup != this && tempGroup.myType == myType && tempGroup.myStat != GroupStat.destroying)
            {
                if (!neiborList.Contains(tempGroup))
                {
                    neiborList.Add(tempGroup);
                }
            }

            tempGroup = null;
            tempGroup = SceneManager.singleTon.GetGroup(block.myIndex.x + 1, block.myIndex.y);
            if (tempGroup != null && tempGroup != this && tempGroup.myType == myType && tempGroup.myStat != GroupStat.destroying)
            {
                if (!neiborList.Contains(tempGroup))
                {
                    neiborList.Add(tempGroup);
                }
            }

            tempGroup = null;
            tempGroup = SceneManager.singleTon.GetGroup(block.myIndex.x - 1, block.myIndex.y);
            if (tempGroup != null && tempGroup != this && tempGroup.myType == myType && tempGroup.myStat != GroupStat.destroying)
            {
                if (!neiborList.Contains(tempGroup))
                {
                    neiborList.Add(tempGroup);
                }
            }
        }
        return neiborList;
    }

    /// <summary>
    /// For each group directly below (index y+1), registers this group as resting on it. If this
    /// group is waiting to confirm a drop and the group below is neither dropping nor confirming,
    /// this group is stabilised instead of falling.
    /// </summary>
    public void CheckDownGroup()
    {
        BlockGroup blockGroup;
        foreach (var block in myBlocks)
        {
            blockGroup = null;
            blockGroup = SceneManager.singleTon.GetGroup(block.myIndex.x, block.myIndex.y + 1);
            if (blockGroup != null && blockGroup != this)
            {
                blockGroup.SetupUpGroup(this);

                if (blockGroup.myStat != GroupStat.droping && blockGroup.myStat != GroupStat.dropconfirming && myStat == GroupStat.dropconfirming)
                {
                    StableGroup();
                }
            }
        }
    }
    //把自己添加到别人的队列中
    public void SetupUpGroup(BlockGroup group)
    {
        if (myStat == GroupStat.droping)
        {
            return;
        }
        if (group != null && group != this)
        {
            if (!upGroups.Contains(group))
            {
                upGroups.Add(group);
            }
        }
    }

    /// <summary>
    /// Only notStable, dropconfirming and destroying groups go on; the others return. Every group
    /// that is not blocked by checkedTag passes the call to all of its upGroups, so one call can
    /// stabilise a whole stack.
    /// </summary>
    public void StableGroup()
    {
        if (checkedTag)
        {
            return;
        }

        if (myStat != GroupStat.notStable && myStat != GroupStat.dropconfirming && myStat != GroupStat.destroying)
        {
            return;
        }
        //如果状态是消失中则不能返回为普通的稳定状态

        if (myStat == GroupStat.notStable || myStat == GroupStat.dropconfirming)
        {
            myStat = GroupStat.stable;
            // Called only on the change to stable, so a destroying group keeps its blocks where
            // they are.
            规范每格世界座标();
        }

        checkedTag = true;
        foreach (var bg in upGroups)
        {
            bg.StableGroup();
        }
    }

    /// <summary>
    /// 规范每格的世界座标，意义是有可能震动位移结束方块没有对准整格的问题
    /// </summary>
    public void 规范每格世界座标()
    {
        foreach (var itemBlock in myBlocks)
        {
            itemBlock.transform.position = SceneManager.singleTon.IndexToWorldPos(itemBlock.myIndex);
        }
    }

    /// <summary>
    /// 因为不同的关卡换了不同的皮肤，每次取出时都要刷新MiniMap皮肤
    /// </summary>
    public void SetSkin()
    {
        for (int i = myBlocks.Count - 1; i >= 0; i--)
        {
            myBlocks[i].SetSkin();
        }
    }

}
