/*
 * Destroys a scattered block group once the drill machine has moved below it, with a break sound
 * and an explosion effect. The drill is looked up by name on each physics step until it is found,
 * and nothing happens while it is absent. If the destroyed group holds a LastLineBlock and the
 * last line is not yet cleared, the player is notified and every LastLineBlock group is set to
 * destroying.
 */
using UnityEngine;

public class ChipLogic : MonoBehaviour
{
    public GameObject objDrill;//控制的机械钻

    void Start()
    {

    }

    //物理运动部分
    void FixedUpdate()
    {
        if (null == objDrill)
        {
            //寻找方块的控制者
            objDrill = GameObject.Find(DrillMachine.objName);
        }

        if (null == objDrill)
        {
            return;
        }

        //如果钻头的y轴高度比碎片的y轴高度低
        if (objDrill.transform.position.y < transform.position.y)
        {
            //如果钻头的y比散落掉块的Y轴低，就会销毁
            UtilityClass.PlaySound(SceneManager.singleTon.clip破碎);
            //显示爆炸动画
            SceneManager.MakeTexiao_Dabaozha(transform.GetComponent<BlockGroup>().myBlocks[0]);
            SceneManager.singleTon.DestroyGroup(gameObject.GetComponent<BlockGroup>());
            //销毁之前检测是否是最后一行 是否吃到氧气
            if (!SceneManager.singleTon.lastLineIsKilled && null != transform.GetComponentInChildren<LastLineBlock>())
            {
                PlayerLogic.singleTon.KilledLasLine();
                LastLineBlock[] blocks = SceneManager.singleTon.trsBlocks.GetComponentsInChildren<LastLineBlock>();
                foreach (LastLineBlock m_lastLine in blocks)
                {
                    if (m_lastLine.myGroup.myStat != GroupStat.destroying)
                    {
                        m_lastLine.myGroup.myStat = GroupStat.destroying;
                    }
                }
            }
        }

    }

}
