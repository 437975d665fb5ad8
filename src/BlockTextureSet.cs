using UnityEngine;

/// <summary>
/// Sprites for one block type, picked by which sides touch neighbouring blocks.
/// </summary>
[System.Serializable]
/// <summary>
/// 方块纹理结构
/// </summary>
public class BlockTextureSet
{
    //中
    public Sprite center;
    //左
    public Sprite[] left;
    //右
    public Sprite[] right;
    //上
    public Sprite[] up;
    //下
    public Sprite[] down;
    //上左
    public Sprite[] ul;
    //上右
    public Sprite[] ur;
    //下左
    public Sprite[] dl;
    //下右
    public Sprite[] dr;
}
