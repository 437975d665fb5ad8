/*
 * Marks the bottom line of the grid. It stores its index and type, draws nothing, and never
 * reports touching the player.
 */
using UnityEngine;

public class LastLineBlock : BaseBlock
{
    public override void Inti(BlockTextureSet textures,int x, int y, int type)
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
        return false;
    }

    public override void SetColor(Color color)
    {
    }
    public override void SetSkin()
    {
    }
}
