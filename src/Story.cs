/*
 * Plays the opening cutscene as a state machine and hands control to the game at its end. Start
 * pauses SceneManager and sets the static NowPlaying flag. Each Update applies a pending
 * nextState, runs its entry action once, and then does per-frame work for the current state.
 * Transitions come from Invoke timers and iTween oncomplete messages that name private Callback_
 * methods as strings, so those methods must keep their names. The chain runs Wait, AirshipIn,
 * AirshipFly, AirshipUp, MakeRole, HaveARest and GotoPlay, which hides this object, activates the
 * player and unpauses the scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 剧情类---目前就是开场动画
/// </summary>
public class Story : MonoBehaviour {
    /// <summary>
    /// 用来控制片头动画 是否播放中！！
    /// </summary>
    public static bool NowPlaying = true ;
    public Camera mainCamera;
    public FastFallingState curState;
    public FastFallingState nextState;
    public Transform trsDrill;
    public Transform trsRoleStandPoint;/// <br/> 角色站立的点
    public Transform trsRole;

	// Use this for initialization
	void Start () {
        NowPlaying = true;
        SceneManager.singleTon.isPaused = true;
	}
    /// <summary>
    /// 等待 钻机进入地面
    /// </summary>
    private void Invoke_WaitToShipIn()
    {
        nextState = FastFallingState.AirshipIn;
    }
    private void Callback_ShipInToFly() {
        nextState = FastFallingState.AirshipFly;
    }
    private void Callback_ShipInToUp() {
        nextState = FastFallingState.AirshipUp;
    }
    private void Callback_GotoMakeRole() {
        iTween.ShakePosition(mainCamera.gameObject,new Vector3(0.3f,0.8f ,0),0.2f);
        nextState = FastFallingState.MakeRole;
    }
    private void Callback_GotoPlay() {
        nextState = FastFallingState.GotoPlay;
    }
    private void Callback_GotoHaveARest() {
        nextState = FastFallingState.HaveARest;
    }
    private void Callback_CameraGo() {
        // Stopping every tween on the camera first ends the long shake started in Wait; the camera
        // then slides to y 9.8 over 0.35 s, keeping its x and z.
        iTween.Stop(mainCamera.gameObject);
        Hashtable hash = new Hashtable();
        hash.Add("position",new Vector3( mainCamera.transform.position.x ,9.8f ,mainCamera.transform.position.z));
        hash.Add("time", 0.35f);
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(mainCamera.gameObject, hash);
    }
    public int timer;//<br/> 计时用的
    public float makeCloud = 1;
	// Update is called once per frame
	void Update () {
        #region 状态切换
        if (nextState != FastFallingState.Minus)
        {
            curState = nextState;
            nextState = FastFallingState.Minus;
            switch (curState)
            {
                case FastFallingState.Wait:
                    Debug.Log("ShowOut~~~~~~~~~");
                    UpBigClound.ShowOut();
                    trsDrill.gameObject.SetActive(false);
                    trsDrill.transform.position = new Vector3(0, 40, 0);
                    mainCamera.transform.position = new Vector3(0,46.6f ,-10 );
                    // This 1000 s shake keeps running until Callback_CameraGo stops the camera's
                    // tweens.
                    iTween.ShakePosition(mainCamera.gameObject, new Vector3(0.1f, 0.1f, 0), 1000);
                    Invoke("Invoke_WaitToShipIn" , 0.5f);

                    break;
                case FastFallingState.AirshipIn:
                    trsDrill.gameObject.SetActive(true); ;
                    // The drill's sound component is enabled only when the save's IsSound is true.
                    trsDrill.GetComponent<Effect_DrillMachineSound>().enabled = MainData.Instance.gameSave.IsSound;
                    Hashtable hash = new Hashtable();
                    hash.Add("position" , new Vector3(trsDrill.position.x , trsDrill.position.y + 50 , trsDrill.position.z));
                    hash.Add("time", 0.5f);
                    hash.Add("easetype", iTween.EaseType.easeOutQuart);
                    hash.Add("oncompletetarget", gameObject);
                    hash.Add("oncomplete", "Callback_ShipInToFly");
                    // MoveFrom starts the drill 50 units higher and eases it back to its current
                    // spot in 0.5 s. oncompletetarget sends the callback to this object rather
                    // than to the drill.
                    iTween.MoveFrom(trsDrill.gameObject, hash);

                    break;
                case FastFallingState.AirshipFly:

                    // Counted from entering AirshipFly, the camera starts moving at 1.0 s and the
                    // drill rises at 1.2 s.
                    Invoke("Callback_ShipInToUp" ,1.2f);
                    Invoke("Callback_CameraGo" , 1.0f);
                    break;
                case FastFallingState.AirshipUp:
                    hash = new Hashtable();
                    hash.Add("position", new Vector3(trsDrill.position.x, 12f, trsDrill.position.z));
                    hash.Add("time", 0.3f);
                    hash.Add("easetype", iTween.EaseType.linear);
                    hash.Add("oncompletetarget", gameObject);
                    // Reaching y 12 calls Callback_GotoMakeRole, which gives the camera a short
                    // shake before the role is spawned.
                    hash.Add("oncomplete", "Callback_GotoMakeRole");
                    iTween.MoveTo(trsDrill.gameObject, hash);
                    break;
                case FastFallingState.MakeRole:
                    // The role is an empty parent under this object that holds the current
                    // character's idle prefab, loaded from Prefab/Role/<name>/idle and renamed
                    // "skin"; Resources.Load returns null if that path is absent.
                    GameObject role = new GameObject();
                    role.name = "role";
                    role.transform.SetParent(transform);
                    string name = GD_Character.GetName(MainData.Instance.player.curCharacter.sId);
                    GameObject obj = Resources.Load<GameObject>("Prefab/Role/" + name + "/idle");
                    GameObject pref = Instantiate(obj);
                    pref.SetActive(true);
                    pref.name = "skin";
                    pref.transform.SetParent(role.transform);
                    Vector3 tmp = trsDrill.FindChild("PlayerAnchor").position;
                    tmp.z = 0;
                    role.transform.position = tmp;
                    ////// 设定角色的Sortinglayer
                    Renderer[] arrRenderer = role.GetComponentsInChildren<Renderer>();
                    foreach (var item in arrRenderer) {
                        // Every child renderer gets sorting order 500 so the role draws in front
                        // of lower-ordered sprites.
                        item.sortingOrder = 500;
                    }
                    trsRole = role.transform;
                    trsRoleStandPoint = transform.FindChild("RoleStandPoint") ;
                    hash = new Hashtable();
                    hash.Add("position", trsRoleStandPoint.position );
                    hash.Add("time", 0.4f);
                    hash.Add("easetype", iTween.EaseType.linear);
                    hash.Add("oncompletetarget", gameObject);
                    hash.Add("oncomplete", "Callback_GotoHaveARest");
                    iTween.MoveTo(trsRole.gameObject, hash);
                    break;
                case FastFallingState.HaveARest:
                    // Clears the spin applied each frame during MakeRole before the role rests.
                    trsRole.rotation = Quaternion.Euler(Vector3.zero);
                    hash = new Hashtable();
                    hash.Add("position",trsDrill.position + Vector3.up*800);
                    hash.Add("time", 0.8f);
                    hash.Add("easetype", iTween.EaseType.easeInQuart);
                    iTween.MoveTo(trsDrill.gameObject, hash);
                    // GotoPlay fires at 0.4 s, halfway through the drill's 0.8 s launch.
                    Invoke("Callback_GotoPlay", 0.4f);
                    break;
                case FastFallingState.GotoPlay:
                    gameObject.SetActive(false);
                    PlayerLogic.singleTon.gameObject.SetActive(true);
                    // NowPlaying is static so other classes can read it; it turns false only here,
                    // and Start sets it true again.
                    NowPlaying = false;
                    SceneManager.singleTon.isPaused = false;
                    break;
            }


            
        }
        #endregion
        #region 状态内操作
        switch (curState)
        {
            case FastFallingState.Wait:
                MakeClound();
                break;
            case FastFallingState.AirshipIn:
                MakeClound();
                break;
            case FastFallingState.AirshipFly:
                MakeClound();
                break;
            case FastFallingState.AirshipUp:
                
                break;
            case FastFallingState.MakeRole:
                // Spins the role at 1000 degrees per second around z while it flies to its stand
                // point.
                trsRole.Rotate(Time.deltaTime * new Vector3(0, 0, -1000));
                break;
        }
        #endregion
	}
    /// <summary>
    /// timer counts calls, and a burst fires on calls 1, 11, 21 and so on. The loop runs while i is
    /// below makeCloud, which grows by 0.5 per burst, so starting from 1 the bursts spawn 1, 2, 2,
    /// 3, 3 stars.
    /// </summary>
    public void MakeClound() {
        timer++;
        if (timer % 10 == 1)
        {
            for (int i = 0; i < makeCloud; i++)
            {
                UpStar.Show();
            }
            makeCloud += 0.5f;
        } 
    }
}
