/*
 * Draws a block whose look depends only on its hardness. Init stores the grid index and type and
 * ignores the textures, and Reflesh does nothing. SetSkin shows the one frame for the current
 * hardness.
 */
using UnityEngine;

public class HarkBlock : BaseBlock
{
    public SpriteRenderer[] frame;

    public override void Inti(BlockTextureSet textures,int x, int y,int type)
    {
        myIndex = new BlockIndex(x, y);
        myType = type;
    }
    public override void Inti(BlockTextureSet textures,bool[] neighbors, int x, int y, int type)
    {
        Inti(textures,x, y, type);
        Reflesh(neighbors);
    }

    public override void Reflesh(bool[] neighbors)
    {
    }

    void FixedUpdate()
    {
        PlayerLogic.DrawRect(GetMainRect(),0);
    }

    public override bool TouchPlayer()
    {
        return base.TouchPlayer();
    }

    /// <summary>
    /// Runs once per child object, so the frame array needs at least as many entries as there are
    /// children.
    /// </summary>
    public override void SetColor(Color color)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            frame[i].color = color;
        }
    }

    public override void SetSkin()
    {
        // Chip groups keep the frames they already show.
        if (myGroup.myType == SceneManager.ChipGroupType)
        {
            return;
        }
        // Hardness is counted from 1 and frames from 0, so a hardness value of 2 shows frame[1].
        int showFrame = (int)hardness-1;
        for (int i = transform.childCount-1; i >= 0; i--)
        {
            frame[i].gameObject.SetActive(i==showFrame);
        }
    }
}
