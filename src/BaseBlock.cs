/*
 * Base component for one grid block: it stores the block's group, grid index, type and hardness,
 * and its virtual Inti, Reflesh, SetColor and SetSkin hooks do nothing here. The collision region
 * turns the transform position and SceneManager.blockSize into axis-aligned Rects and overlaps
 * them with the player's rects. TouchPlayer acts on the player at once when a dropping block lands
 * on it. The static BaseLogic instead subscribes player callbacks to the group's
 * callback_WhenHitPlayer, or slides the player one column aside when it brushes the block's left
 * or right edge strip. Both write straight into PlayerLogic.singleTon's queued moves, position,
 * myPos and nextState.
 */
using UnityEngine;

public class BaseBlock : MonoBehaviour {

    /// <summary>所属的方块组<br/> 
    /// 若无方块组，则设为null
    /// </summary>
    public BlockGroup myGroup;
    /// <summary>当前的二维坐标<br/> 
    /// 若无方块组，则设为null
    /// </summary>
    public BlockIndex myIndex;
    /// <summary>该方块的类型<br/>
    /// 若无方块组，则设为null
    /// </summary>
    public int myType;/// <param name="type"> 有0,1,2,3,4种颜色 还有5,6,7,怪物4-7 还有 8 空白</param>
    /// <summary>
    /// 硬度
    /// </summary>
    public Hardness hardness;

    public bool shaking = false;

    public virtual void  Inti(BlockTextureSet textures, int x, int y, int type) { }
    public virtual void  Inti(BlockTextureSet textures, bool[] neighbors, int x, int y, int type) { }
    public virtual void Reflesh(bool[] neighbors){}
    public virtual void  SetColor(Color color){}
    public virtual void  SetSkin(){}

    #region 碰撞判断

    public static bool RectTouchRect(Rect ra, Rect rb)
    {
        return ra.Overlaps(rb);
    }
    /// <summary>
    /// A small square blockSize/4 wide, centred on the position in x; when isFood is set it is
    /// paired with the player's centre rect, so a pickup needs near-centre contact rather than any
    /// overlap.
    /// </summary>
    public Rect GetCenterRect()
    {
        Vector3 pos = transform.position;
        return new Rect(pos.x - SceneManager.blockSize / 8, pos.y + SceneManager.blockSize / 8,
                  SceneManager.blockSize / 4, SceneManager.blockSize / 4);
    }
    public Rect GetMainRect()
    {
        Vector3 pos = transform.position;
        return new Rect(pos.x - SceneManager.blockSize / 2, pos.y + SceneManager.blockSize / 2,
            SceneManager.blockSize, SceneManager.blockSize);
    }
    /// <summary>
    /// Strip over the left quarter of the block at full height; GetRightRect is the mirror strip
    /// over the right quarter, starting blockSize/4 right of the position. BaseLogic uses them to
    /// push the player one column aside.
    /// </summary>
    public Rect GetLeftRect() {
        return new Rect(transform.position.x - SceneManager.blockSize / 2, transform.position.y + SceneManager.blockSize / 2,
           SceneManager.blockSize / 4, SceneManager.blockSize);
    }
    public Rect GetRightRect() {
        return new Rect(transform.position.x + SceneManager.blockSize / 4, transform.position.y + SceneManager.blockSize / 2,
          SceneManager.blockSize / 4, SceneManager.blockSize);
    }


    /// <summary>
    /// Needs a non-null myGroup. A block whose group is destroying never counts as touching.
    /// </summary>
    public bool isTouchPlayer(bool isFood = false)
    {
        if (myGroup.myStat == GroupStat.destroying) return false;

        Rect ra = isFood ? GetCenterRect() : GetMainRect();
        Rect rb = isFood ? PlayerLogic.singleTon.GetCenterRect() : PlayerLogic.singleTon.GetMainRect();

        return RectTouchRect(ra, rb);
    }
    /// <summary>
    /// Needs a non-null myGroup. Only a dropping group while lastLineIsKilled is false can hit. It
    /// returns true on any such contact, including one absorbed by super defense, and false
    /// otherwise. The player callbacks run immediately rather than through the group delegate.
    /// </summary>
    public virtual bool TouchPlayer() {
        if (myGroup.myStat == GroupStat.droping)
        {
            if (!SceneManager.singleTon.lastLineIsKilled)
            {
                if (isTouchPlayer())
                {
                    if (PlayerLogic.singleTon.IsSuperDefense())
                    {
                        PlayerLogic.singleTon.Callback_SuperDefense();
                    }
                    else {
                        /////因为由于hitTimer=20 在移动中被砸到  
                        /////由移动后就会变回idle动作，无法显示扁的动作，因此提前改变动作模式
                        PlayerLogic.singleTon.Callback_Invoke_FlatToIdle();
                        // Queued moves are dropped so they cannot carry the player out from under
                        // the block after the hit.
                        PlayerLogic.singleTon.moveArray.Clear();

                        // 不改变Y坐标，以便使玩家能够有掉落动作 /// <br/> 玩家不可以进行移动
                        Vector3 roleTouchHead = PlayerLogic.singleTon.transform.position;
                        roleTouchHead.x = transform.position.x;
                        PlayerLogic.singleTon.transform.position = roleTouchHead;
                        // myPos is recomputed from the snapped world position so the grid index
                        // matches the block's column.
                        PlayerLogic.singleTon.myPos =  SceneManager.singleTon.WorldPosToIndex(roleTouchHead);

                        // 模式机里提前 设定下待机模式
                        PlayerLogic.singleTon.nextState = PlayerState.HitTimer;

                    }
                    return true;
                }
            }
        }

        return false ;
    }
    /// <summary>
    /// Always returns false; everything it does is a side effect. A dropping group that already has
    /// a handler in callback_WhenHitPlayer is skipped, so each group subscribes the player at most
    /// once while that delegate stays set. A direct hit is deferred through that delegate. A miss
    /// of the main rect falls through to the side-strip push, where the left strip is tested first
    /// and wins.
    /// </summary>
    public static bool BaseLogic(BaseBlock block)
    {
        if (block.myGroup != null && block.myGroup.myStat == GroupStat.droping)
        {

            if (block.myGroup.callback_WhenHitPlayer != null) {
                return false;
            }
            Rect rb  = block.GetMainRect();
            Rect ra = PlayerLogic.singleTon.GetMainRect();

            if (RectTouchRect(rb, ra))
            {
                // Super defense is checked before lastLineIsKilled, so it is subscribed even when
                // the last line is killed, while a plain hit in that case does nothing.
                if (PlayerLogic.singleTon.IsSuperDefense())
                {
                    block.myGroup.callback_WhenHitPlayer += PlayerLogic.singleTon.Callback_SuperDefense;
                    return false;
                }
                else if (!SceneManager.singleTon.lastLineIsKilled)
                {
                    /////因为由于hitTimer=20 在移动中被砸到  
                    /////由移动后就会变回idle动作，无法显示扁的动作，因此提前改变动作模式
                    block.myGroup.callback_WhenHitPlayer += PlayerLogic.singleTon.Callback_Invoke_FlatToIdle;
                    PlayerLogic.singleTon.moveArray.Clear();

                    // 不改变Y坐标，以便使玩家能够有掉落动作 /// <br/> 玩家不可以进行移动
                    Vector3 roleTouchHead = PlayerLogic.singleTon.transform.position;
                    roleTouchHead.x = block.transform.position.x;
                    PlayerLogic.singleTon.transform.position = roleTouchHead;
                    PlayerLogic.singleTon.myPos =  SceneManager.singleTon.WorldPosToIndex(roleTouchHead);

                    // 模式机里提前 设定下待机模式
                    PlayerLogic.singleTon.nextState = PlayerState.HitTimer;

                    return false;
                }
            }
            else {
                
                
                
                //左边块
                Rect rLeft = block.GetLeftRect();
                if (RectTouchRect(ra, rLeft))
                {
                    
                        // The target is the cell one column left of the block on the player's
                        // current row; nothing moves if BlockCanMove refuses it.
                        if (SceneManager.singleTon.BlockCanMove(block.myIndex.x - 1, PlayerLogic.singleTon.myPos.y))
                        {
                            PlayerLogic.singleTon.moveArray.Clear();
                            // Grid to world: anchor plus (column * blockSize, -row * blockSize),
                            // with rows growing downward and the player's initial z. For target
                            // column 2 and row 3 that gives anchor + (2 * blockSize, -3 *
                            // blockSize).
                            Vector3 pos = SceneManager.singleTon.blockAnchor.transform.position +
                                       new Vector3((block.myIndex.x - 1) * SceneManager.blockSize,
                                               -PlayerLogic.singleTon.myPos.y * SceneManager.blockSize, PlayerLogic.playerInitPos.z);

                            iTween.MoveTo(PlayerLogic.singleTon.gameObject, pos, 0.2F);
                            // myPos is set to the destination at once, while the 0.2 s tween is
                            // still running.
                            PlayerLogic.singleTon.myPos =  SceneManager.singleTon.WorldPosToIndex( pos);
                        }
                    
                    return false;
                }
                //右边块
                Rect rRight = block.GetRightRect();
                if (RectTouchRect(ra, rRight))
                {
                    if (SceneManager.singleTon.BlockCanMove(block.myIndex.x + 1, PlayerLogic.singleTon.myPos.y))
                    {
                        PlayerLogic.singleTon.moveArray.Clear();
                        Vector3 pos = SceneManager.singleTon.blockAnchor.transform.position +
                                    new Vector3((block.myIndex.x + 1) * SceneManager.blockSize,
                                            -PlayerLogic.singleTon.myPos.y * SceneManager.blockSize , PlayerLogic.playerInitPos.z);

                        iTween.MoveTo(PlayerLogic.singleTon.gameObject, pos, 0.2F);
                        PlayerLogic.singleTon.myPos =  SceneManager.singleTon.WorldPosToIndex(pos);
                    }
                    return false;
                }

             
            }

        }
        return false ;
    }

    #endregion
}
