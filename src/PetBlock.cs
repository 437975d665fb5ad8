/*
 * Places a pet inside the grid that the player collects by touch. Inti loads the pet model for the
 * given type and attaches it at the block's centre, and always gives the block the pet group type.
 * In FixedUpdate a touch plays a sound, sends the model off with a fly effect, unlocks the pet in
 * saved data and marks the group for destruction.
 */
using UnityEngine;

public class PetBlock : BaseBlock
{
    public int petType;

    public override void Inti(BlockTextureSet textures,int x, int y, int type)
    {
        myIndex = new BlockIndex(x, y);
        petType = type;
        myType = SceneManager.PetGroupType;

        // The type is padded to three digits, so type 7 loads Pet_007.
        string petRes = "Pet_" + petType.ToString().PadLeft(3, '0');
        GameObject loadObj = Resources.Load<GameObject>("Prefab/pet/" + petRes);
        GameObject loadObjInstan = Instantiate(loadObj);
        loadObjInstan.transform.SetParent(transform);
        loadObjInstan.transform.localPosition = Vector3.zero;
    }

    public override void Inti(BlockTextureSet textures, bool[] neighbors, int x, int y, int type)
    {
        Inti(textures, x, y, type);
    }
    void FixedUpdate()
    {
        // Pickup is detected here through isTouchPlayer, while TouchPlayer always reports false.
        PlayerLogic.DrawRect(GetMainRect(),2);
        if (isTouchPlayer(true))
        {
            UtilityClass.PlaySound(SceneManager.singleTon.clip拾道具);
            Transform flyObj =  Effect_PetFly.Show(SceneManager.singleTon.prefab_effect_PetFly,transform.position);
            // Moving the model under the effect makes it fly with the effect instead of staying on
            // this block.
            transform.GetChild(0).SetParent(flyObj.GetChild(0));
            // Pet types start at 1 and the stored pets are indexed from 0.
            MainData.Instance.dataManager_PetData.ActivedPet(petType - 1);
            MainData.Instance.dataManager_PetData.Save();
            myGroup.myStat = GroupStat.destroying;
        }
    }

    public override bool TouchPlayer()
    {
        return false;
    }

    public override void Reflesh(bool[] neighbors)
    {
    }

    public override void SetColor(Color color)
    {
    }
    public override void SetSkin()
    {

    }
}
