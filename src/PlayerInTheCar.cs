/*
 * Carries the player through a ride on the drill machine. DrillMachine.Show adds this component,
 * and it removes itself when the ride is done. Each LateUpdate finds the drill, rereads its anchor
 * children, applies any pending state once and runs the current state. In Wait the player switches
 * to catching after 0.4 s. CatchTheDrill spins the player toward the anchor, and OnTheDrill
 * follows the anchor until the drill reports IsBack. TakeOFF lands the player on the grid cell
 * above the drill. Sorting order is 300 while the player flies and 150 while riding.
 */
using UnityEngine;

public class PlayerInTheCar : MonoBehaviour
{
    private const int State_Wait = 0;
    private const int State_CatchTheDrill = 1;
    private const int State_OnTheDrill = 2;
    private const int Stage_TakeOFF = 3;

    public GameObject objDrill;
    private Transform trsAnchor;
    private Transform trsAnchor2;

    private int curState;
    /// <summary>
    /// Both start at 0, so the first LateUpdate with a drill present enters State_Wait and runs its
    /// entry actions.
    /// </summary>
    private int nextState;

    private Vector3 takeOffPlace;

    private float renderIndexBackup;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    public void PlayerFollowDrill()
    {
        // Uses trsAnchor as last read in LateUpdate, so it needs at least one LateUpdate with the
        // drill present first.
        transform.position = trsAnchor.position;
    }

    public void GotoCatchTheCar()
    {
        nextState = State_CatchTheDrill;
    }

    void LateUpdate()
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

        //锚点
        trsAnchor = objDrill.transform.FindChild("PlayerAnchor");
         trsAnchor2 = objDrill.transform.FindChild("PlayerAnchor2");

        if (nextState != -1)
        {
            curState = nextState;
            nextState = -1;

            //进入某一个阶段前的操作
            if (State_Wait == curState)
            {
                //0.4秒过后自动进入下一个阶段
                Invoke("GotoCatchTheCar", 0.4f);

                Renderer[] rs = transform.GetComponentsInChildren<Renderer>();
                if (null != rs)
                {
                    foreach (Renderer r in rs)
                    {
                        r.sortingOrder = 300;
                    }
                }
            }
            else if (State_OnTheDrill == curState)
            {
                Renderer[] rs = transform.GetComponentsInChildren<Renderer>();
                if (null != rs)
                {
                    foreach (Renderer r in rs)
                    {
                        r.sortingOrder = 150;
                    }
                }
            }
            else if (Stage_TakeOFF == curState)
            {
                Renderer[] rs = transform.GetComponentsInChildren<Renderer>();
                if (null != rs)
                {
                    foreach (Renderer r in rs)
                    {
                        r.sortingOrder = 300;
                    }
                }
                //强制对齐z轴
                transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                //要求不穿帮
                BlockIndex indx = SceneManager.singleTon.WorldPosToIndex(objDrill.transform.position + new Vector3(0, 0.5f * SceneManager.blockSize, 0));
                takeOffPlace = SceneManager.singleTon.IndexToWorldPos(indx);
                takeOffPlace.z = 0;
                objDrill.transform.position = new Vector3(objDrill.transform.position.x, objDrill.transform.position.y, 0);

            }
        }

        //各个阶段的操作
        if (State_Wait == curState)
        {
        }
        else if (State_CatchTheDrill == curState)
        {
            transform.Rotate(Time.deltaTime * new Vector3(0, 0, -1000));
            float dh = trsAnchor.position.x - transform.position.x;
            float dv = trsAnchor.position.y - transform.position.y;
            Debug.Log("dh = " + dh + "/ dv = " + dv);
            // Each frame the player moves 10% of the remaining distance. Once both axis gaps are
            // at most 1 unit, rotation is reset and the state switches to riding, where
            // PlayerFollowDrill snaps the player onto the anchor.
            if (Mathf.Abs(dh) > 1 || Mathf.Abs(dv) > 1)
            {
                transform.position = Vector3.Lerp(transform.position, trsAnchor.transform.position, 0.1f);
            }
            else
            {
                //旋转角度归0
                transform.localRotation = Quaternion.Euler(Vector3.zero);
                nextState = State_OnTheDrill;
            }
        }
        else if (State_OnTheDrill == curState)
        {
            PlayerFollowDrill();
            if (objDrill.GetComponent<DrillMachine>().IsBack())
            {
                nextState = Stage_TakeOFF;
            }
        }
        else if (Stage_TakeOFF == curState)
        {
            transform.Rotate(Time.deltaTime * new Vector3(0, 0, -1000));
            float dh = takeOffPlace.x - transform.position.x;
            float dv = takeOffPlace.y - transform.position.y;
            // Moves 8 * deltaTime of the remaining gap per frame, about 13% at 60 fps, until each
            // axis is within 0.1 unit.
            if (Mathf.Abs(dh) > 0.1f || Mathf.Abs(dv) > 0.1f)
            {
                transform.position = Vector3.Lerp(transform.position, takeOffPlace, 8 * Time.deltaTime);
            }
            else
            {
                //增加一个流程：所有方块检查一次，如果可以向上升，就提升。解决之前的bug：有些方块不向上升导致死局
                foreach (BlockGroup bg in SceneManager.singleTon.myGroups)
                {
                    bg.CheckUpGroup();
                }

                //退出后...根据位置更新矩阵坐标
                transform.position = takeOffPlace;
                // The position is snapped to the landing cell first, so the grid index computed
                // here matches it.
                PlayerLogic.singleTon.myPos = SceneManager.singleTon.WorldPosToIndex(transform.position);
                //旋转角度归0
                transform.localRotation = Quaternion.Euler(Vector3.zero);
                //清空人物动画的队列
                PlayerLogic.singleTon.moveArray.Clear();
                //销毁自己
                GameObject.Destroy(this);
            }
        }
    }
}
