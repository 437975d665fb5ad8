/*
 * Drives the drill vehicle through a tween-based state machine. Show spawns it linesStageToStage
 * rows from the player's row, clamps its column, attaches PlayerInTheCar to the player and
 * regroups the blocks in a three-column band. FixedUpdate applies a pending nextState once and
 * runs that state's entry action: Down tweens the drill downward and shakes the camera, Back waits
 * and then tweens it up, and Remove destroys it. The tween callbacks set nextState, so the order
 * is Down, Back, Remove. NextStage replaces the Down tween with its own descent, which ends in the
 * same callback.
 */
using UnityEngine;
using System.Collections;

public class DrillMachine : MonoBehaviour
{
    public static string objName = "DrillMachine";
       
    //正在下落
    public const int DrillMachine_State_Down = 0;
    //正在退出
    public const int DrillMachine_State_Back = 2;
    //离开并销毁
    public const int DrillMachine_state_Remove = 3;
    //过关
    public const int DrillMachine_State_AcrossStage = 4;

    public GameObject objCamera;//本地唯一的camera

    public int curState;//当前阶段
    public int nextState;//下一个阶段

    public AudioSource audioSource;
    public AudioClip clip入场音效;
    public AudioClip clip退场音效;
    
    public Effect_DrillMachineSound effect;

    void Start()
    {
        objCamera = GameObject.Find("Main Camera");
        effect.enabled = MainData.Instance.gameSave.IsSound;
    }

    void FixedUpdate()
    {
        // A value of -1 means no change is pending, so each state's entry action runs only on the
        // step the state is switched, not on every step.
        if (nextState != -1)
        {
            curState = nextState;
            nextState = -1;

            if (curState == DrillMachine_State_Down)
            {
                if (effect.enabled)
                {
                    //播放入场动画
                    effect.Play入场();
                }

                //向下落
                float lineIndex = MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_钻头).value;
                // Drops by the drill seed value plus half a block plus the stage-to-stage lines.
                // For example, value 3, linesStageToStage 2 and blockSize 1 give a target 5.5
                // units lower, reached in 2 s.
                Vector3 targetPos = new Vector3(transform.position.x, transform.position.y - (lineIndex + 0.5f + MainData.Instance.dataManager_AllRules.linesStageToStage) * SceneManager.blockSize, transform.position.z);
                Hashtable args = new Hashtable();
                // The name lets NextStage stop this tween with iTween.StopByName.
                args.Add("name", "DrillMachine_State_Down");
                args.Add("position", targetPos);
                args.Add("time", 2.0f);
                args.Add("easeType", iTween.EaseType.linear);
                args.Add("oncomplete", "Callback_DownComplete");
                iTween.MoveTo(gameObject, args);

                //camera抖动
                iTween.ShakePosition(objCamera, new Vector3(0.5f, 0.5f, 0), 100);
            }
            else if (curState == DrillMachine_State_Back)
            {
                audioSource.Stop();
                //向上回
                
                float lineIndex = MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_钻头).value;
                float amount = MainData.Instance.dataManager_AllRules.linesStageToStage;
                float time = 2.0f / lineIndex * amount;
                Vector3 targetPos = new Vector3(transform.position.x, transform.position.y + amount * SceneManager.blockSize, transform.position.z);
                Hashtable args = new Hashtable();
                args.Add("position", targetPos);
                args.Add("time", 1.0f);
                // The delay is 2 / seed value * linesStageToStage, so value 4 and 2 lines give 1
                // second. It matches the delayed Invoke of InvokeBackStart, so the exit sound
                // starts when the drill begins to rise.
                args.Add("delay",time);
                args.Add("easeType", iTween.EaseType.linear);
                args.Add("oncomplete", "Callback_BackComplete");
                iTween.MoveTo(gameObject, args);
                //延迟播放音效
                Invoke("InvokeBackStart", time);
            }
            else if (curState == DrillMachine_state_Remove)
            {
                GameObject.Destroy(gameObject);
            }
            else if (curState == DrillMachine_State_AcrossStage)
            {
            }
        }

        //状态业务
        if(curState== DrillMachine_State_Down)
        {
            
        }
        else if (curState == DrillMachine_State_Back)
        {
            
        }
    }

    private void InvokeBackStart()
    {
        if (effect.enabled)
        {
            audioSource.clip = clip退场音效;
            effect.Play退场();
        }
    }

    //下落到下一关
    public void NextStage()
    {
        this.nextState = DrillMachine_State_AcrossStage;
        //先将钻车的位置设置为最上面一行的位置 再加两格
        Transform anchor = transform.FindChild("PlayerAnchor");
        float distanceAnchorTOBody = anchor.position.y - transform.position.y;
        // Places the body so that its PlayerAnchor sits linesStageToStage blocks above the
        // player's start height, keeping the anchor-to-body offset measured on the line above.
        transform.position = new Vector3(transform.position.x, PlayerLogic.playerInitPos.y + SceneManager.blockSize * MainData.Instance.dataManager_AllRules.linesStageToStage - distanceAnchorTOBody, PlayerLogic.playerInitPos.z);

        //人物Anchor
        PlayerLogic.singleTon.gameObject.GetComponent<PlayerInTheCar>().PlayerFollowDrill();
        // Stopping the named Down tween keeps it from also calling Callback_DownComplete; the new
        // tween below ends in that callback instead.
        iTween.StopByName(gameObject, "DrillMachine_State_Down");
        float lineIndex = MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_钻头).value;
        float amount = MainData.Instance.dataManager_AllRules.linesStageToStage;
        Vector3 targetPos = new Vector3(transform.position.x, PlayerLogic.playerInitPos.y - SceneManager.blockSize / 2, transform.position.z);
        Hashtable args = new Hashtable();
        args.Add("position", targetPos);
        args.Add("time", 2.0f / lineIndex * amount);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("oncomplete", "Callback_DownComplete");
        iTween.MoveTo(gameObject, args);
    }

    //向下达到目标
    private void Callback_DownComplete()
    {
        this.nextState = DrillMachine_State_Back;

        //camera抖动结束且回归原始位置
        GameObject objCamera = GameObject.Find("Main Camera");
        // Stops the 100-second camera shake begun in the Down state, then resets x to 0 to undo
        // its horizontal offset.
        iTween.Stop(objCamera);
        Vector3 v = objCamera.transform.position;
        v.x = 0;
        objCamera.transform.position = v;
    }

    //向上达到目标
    private void Callback_BackComplete()
    {
        this.nextState = DrillMachine_state_Remove;
    }

    public bool IsBack()
    {
        // PlayerInTheCar polls this to know when the player should leave the drill.
        return curState == DrillMachine_State_Back ? true : false;
    }

    public static void Show()
    {
        MainData.Instance.player.ClearSuperDefense();
        MainData.Instance.player.ClearSuperOxy();
        //防止之前多次刷新
        if (null == GameObject.Find(DrillMachine.objName))
        {
            GameObject drillMachinePrefab = Resources.Load<GameObject>("Prefab/DrillMachine");
            GameObject drillMachine = GameObject.Instantiate(drillMachinePrefab);
            drillMachine.name = objName;
            drillMachine.SetActive(true);
            PlayerLogic.singleTon.gameObject.AddComponent<PlayerInTheCar>();

            int xIndex = PlayerLogic.singleTon.myPos.x;//人物在第几格
            // Clamps column 0 to 1 and column 7 to 6, so the three-column band starting at xIndex
            // - 1 stays within columns 0 to 7.
            xIndex = xIndex == 0 ? 1 : xIndex == 7 ? 6 : xIndex;
            Debug.Log("x = " + xIndex);
            Vector3 blockPos = SceneManager.singleTon.IndexToWorldPos(new BlockIndex(xIndex, PlayerLogic.singleTon.myPos.y - MainData.Instance.dataManager_AllRules.linesStageToStage));
            blockPos.z = -1;
            drillMachine.transform.position = blockPos;
            float lineIndex = MainData.Instance.dataManager_PropSeed.GetSeed(PropType.PropType_钻头).value;
            // The rect is three columns wide from xIndex - 1. It starts one row index after the
            // drill's row and spans the seed value plus linesStageToStage rows.
            SceneManager.singleTon.RecombinationGroup(new Rect(xIndex-1, PlayerLogic.singleTon.myPos.y + 1 - MainData.Instance.dataManager_AllRules.linesStageToStage, 3, lineIndex + MainData.Instance.dataManager_AllRules.linesStageToStage));
        }
    }
}
