/*
 * Draws a nine-part block: a centre sprite plus four edge sprites and four corner sprites. Each
 * part is picked from the BlockTextureSet by whether the neighbouring cell is joined to this one.
 * neighbors holds eight flags: 0 left, 1 right, 2 up, 3 down, 4 up-left, 5 up-right, 6 down-left,
 * 7 down-right.
 */
using UnityEngine;

public class NormalBlock : BaseBlock {

    //（9宫格子）1正中 2左 3右 4 上 5下 6左上 7右上 8左下 9右下
    public SpriteRenderer center;
    public SpriteRenderer left;
    public SpriteRenderer right;
    public SpriteRenderer up;
    public SpriteRenderer down;

    public SpriteRenderer ul;
    public SpriteRenderer ur;
    public SpriteRenderer dl;
    public SpriteRenderer dr;

    /// <summary>
    /// Set by Inti. Reflesh reads it, so Inti has to run first.
    /// </summary>
    public BlockTextureSet myTextures;

    public override void Inti(BlockTextureSet textures, int x, int y, int type) {
        myTextures = textures;
        myIndex = new BlockIndex(x, y);
        myType = type;
    }

    public override void Inti(BlockTextureSet textures, bool[] neighbors, int x, int y, int type) {
        Inti(textures, x, y, type);
        Reflesh(neighbors);
    }

    void FixedUpdate() {
        PlayerLogic.DrawRect(GetMainRect(), 0);
    }

    public override bool TouchPlayer() {
        return base.TouchPlayer();
    }

    public override void Reflesh(bool[] neighbors) {
        // Chip groups keep the sprites they already have.
        if (myGroup.myType == SceneManager.ChipGroupType) {
            return;
        }

        center.sprite = myTextures.center;

        // An edge uses entry 0 when that side is joined and entry 1 when it is an outer border, so
        // each edge array needs two entries.
        if (neighbors[0]) {
            left.sprite = myTextures.left[0];
        } else {
            left.sprite = myTextures.left[1];
        }

        if (neighbors[1]) {
            right.sprite = myTextures.right[0];
        } else {
            right.sprite = myTextures.right[1];
        }

        if (neighbors[2]) {
            up.sprite = myTextures.up[0];
        } else {
            up.sprite = myTextures.up[1];
        }

        if (neighbors[3]) {
            down.sprite = myTextures.down[0];
        } else {
            down.sprite = myTextures.down[1];
        }


        //左上
        if (!neighbors[0] && !neighbors[2]) {
            ul.sprite = myTextures.ul[4];
        } else if (neighbors[0] && !neighbors[2]) {
            ul.sprite = myTextures.ul[2];
        } else if (!neighbors[0] && neighbors[2]) {
            ul.sprite = myTextures.ul[3];
        } else if (neighbors[0] && neighbors[2] && !neighbors[4]) {
            ul.sprite = myTextures.ul[0];
        } else {
            ul.sprite = myTextures.ul[1];
        }
        //右上
        if (!neighbors[1] && !neighbors[2]) {
            ur.sprite = myTextures.ur[4];
        } else if (neighbors[1] && !neighbors[2]) {
            ur.sprite = myTextures.ur[2];
        } else if (!neighbors[1] && neighbors[2]) {
            ur.sprite = myTextures.ur[3];
        } else if (neighbors[1] && neighbors[2] && !neighbors[5]) {
            ur.sprite = myTextures.ur[0];
        } else {
            ur.sprite = myTextures.ur[1];
        }
        //左下
        if (!neighbors[0] && !neighbors[3]) {
            dl.sprite = myTextures.dl[4];
        } else if (neighbors[0] && !neighbors[3]) {
            dl.sprite = myTextures.dl[2];
        } else if (!neighbors[0] && neighbors[3]) {
            dl.sprite = myTextures.dl[3];
        } else if (neighbors[0] && neighbors[3] && !neighbors[6]) {
            dl.sprite = myTextures.dl[0];
        } else {
            dl.sprite = myTextures.dl[1];
        }
        //右下
        if (!neighbors[1] && !neighbors[3]) {
            dr.sprite = myTextures.dr[4];
        } else if (neighbors[1] && !neighbors[3]) {
            dr.sprite = myTextures.dr[2];
        } else if (!neighbors[1] && neighbors[3]) {
            dr.sprite = myTextures.dr[3];
        } else if (neighbors[1] && neighbors[3] && !neighbors[7]) {
            dr.sprite = myTextures.dr[0];
        } else {
            dr.sprite = myTextures.dr[1];
        }
    }


    public override void SetColor(Color color) {
        center.color = color;
        left.color = color;
        right.color = color;
        up.color = color;
        down.color = color;
        ul.color = color;
        ur.color = color;
        dl.color = color;
        dr.color = color;
    }
    /// <summary>
    /// 在Block内部的OnEable中实现
    /// </summary>
    public override void SetSkin() {
        return;
    }
}
