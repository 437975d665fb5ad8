/*
 * Places a pickup inside the grid. Inti turns the type number into a PropType and gives the block
 * the prop group type. While the group is not being destroyed, FixedUpdate checks the centre area
 * for a touch, applies the prop's effect, marks the group destroying and plays the fly animation.
 * SetSkin and SetColor act on the one frame that matches the prop type.
 */
using UnityEngine;

public class PropBlock : BaseBlock
{
    public SpriteRenderer[] frame;
    public PropType propType;

    public override void Inti(BlockTextureSet textures,int x, int y,int type )
    {
        myIndex = new BlockIndex(x, y);
        propType = (PropType)type;
        myType = SceneManager.PropGroupType;
    }
    public override void Inti(BlockTextureSet textures,bool[] neighbors,int x, int y, int type )
    {
        Inti(textures, x, y, type);
    }

    public override bool TouchPlayer()
    {
        return false;
    }

    void FixedUpdate()
    {
        // Once the group is marked destroying this returns, so each pickup takes effect only once.
        if (myGroup.myStat == GroupStat.destroying)
        {
            return;
        }
        PlayerLogic.DrawRect(GetCenterRect(), 1);
        if (isTouchPlayer(true))
        {
            switch (propType)
            {
                case PropType.PropType_少量痒气:
                    UtilityClass.PlaySound(SceneManager.singleTon.clip拾道具);
                    MainData.Instance.player.AddOxygen(MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_少量痒气).value);
                    break;
                case PropType.PropType_锁定痒气:
                    UtilityClass.PlaySound(SceneManager.singleTon.clip拾道具);
                    MainData.Instance.player.StartSuperOxy();
                    break;
                case PropType.PropType_钻头:
                    // The drill resets the player's movement and places the player on this cell
                    // before the drill starts. This case plays no pickup sound.
                    PlayerLogic.singleTon.nextState = 0;
                    PlayerLogic.singleTon.moveArray.Clear();
                    PlayerLogic.singleTon.myPos = myIndex;
                    DrillMachine.Show();
                    break;
                case PropType.PropType_Gold:
                    UtilityClass.PlaySound(SceneManager.singleTon.clip拾道具);
                    // The integer cast drops any fraction of the seed value.
                    MainData.Instance.player.AddGold((int)MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_Gold).value);
                    break;
                case PropType.PropType_Gem:
                    UtilityClass.PlaySound(SceneManager.singleTon.clip拾道具);
                    MainData.Instance.player.AddGem((int)MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_Gem).value);
                    break;
                case PropType.PropType_防护罩:
                    UtilityClass.PlaySound(SceneManager.singleTon.clip拾道具);
                    MainData.Instance.player.StartSuperDefence();
                    break;
                // Any other type still destroys the group and shows the fly effect.
                default:
                    break;
            }
            myGroup.myStat = GroupStat.destroying;
            Effect_PropFly.Show(SceneManager.singleTon.prefab_effect_PropFly, propType, transform.position);
        }
    }

    public override void Reflesh(bool[] neighbors)
    {
    }

    public override void SetColor(Color color)
    {
        // Only the frame for the current prop type changes colour.
        frame[(int)propType].color = color;
    }

    public override void SetSkin()
    {
        if (myGroup.myType == SceneManager.ChipGroupType)
        {
            return;
        }
        int showFrame = (int)propType;
        for (int i = frame.Length - 1; i >= 0; i--)
        {
            frame[i].gameObject.SetActive(i == showFrame);
        }
    }
}
