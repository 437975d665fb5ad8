/*
 * Drives the player of a grid-based digging game as one Unity component. Update drains oxygen,
 * walks the queued cells in moveArray through DealMove and CheckDrop, tracks the deepest row
 * reached and then runs UpdateAnimation. LateUpdate checks whether a block now fills the player's
 * cell. Orders come in through MoveOrder or DrillOrder: FindPath and MoveCol build a
 * column-by-column list of grid cells, DealMove consumes it, and iTween shake callbacks finish
 * drilling. Behaviour is a small state machine in curState and nextState, where nextState -1 means
 * no change is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerLogic : MonoBehaviour
{
	public static Vector3 playerInitPos = Vector3.zero;
	public static bool DebugFindPath = false;
	/// <summary>
	/// Animation prefabs indexed by the PlayerAnimatorIndex constants, so it needs at least eight
	/// entries (indices 0 to 7).
	/// </summary>
	public Transform[] trs;
	/// <summary>
	/// States used here are 0 idle, 1 moving, 2 drilling, PlayerState.HitTimer flattened and 5
	/// jumping out; any code sets nextState, and UpdateAnimation commits it.
	/// </summary>
	public int curState;

	public int nextState;

	/// <summary>
	/// Set in Awake, so the most recently awakened instance wins.
	/// </summary>
	public static PlayerLogic singleTon;
	public Transform myTF;

	/// <summary>
	/// Queue of grid cells still to visit; DealMove always heads for element 0 and removes it on
	/// arrival.
	/// </summary>
	public List<BlockIndex> moveArray;

	/// <summary>
	/// Grid cell last fully reached; row numbers grow downward, since NextLevel derives the row
	/// from (playerInitPos.y - y).
	/// </summary>
	public BlockIndex myPos;
	/// <summary>
	/// When true, the last entry of moveArray is the block to drill rather than a cell to enter.
	/// </summary>
	public bool drillLastBlock;

	public Transform trsCamera;
	public Transform trsDefense;
	public const int PlayerAnimatorIndex_Idle = 0, PlayerAnimatorIndex_Run = 1,
		PlayerAnimatorIndex_Action_L = 2, PlayerAnimatorIndex_Action_U = 3, PlayerAnimatorIndex_Action_D = 4, PlayerAnimatorIndex_Jump  = 5
	    ,PlayerAnimatorIndex_Trip = 6,PlayerAnimatorIndex_Flat = 7;
	public const float DrillTime = 0.20f;
	/// <summary>
	/// -1 matches no animation index, so the next SetAnimate call always builds a model.
	/// </summary>
	public int actionIndexBackup = -1;
	/// <summary>
	/// Copies the movement and animation state of another instance while keeping this object's own
	/// transform; moveArray is the same list object, not a copy, and trs and trsDefense are not
	/// copied.
	/// </summary>
	public void Colne(PlayerLogic oldOne){
		curState = oldOne.curState;
		nextState = oldOne.nextState;
		myTF = this.transform;
		moveArray= oldOne.moveArray;
		myPos= oldOne.myPos;
		drillLastBlock=	oldOne.drillLastBlock;
		trsCamera= oldOne.trsCamera;
		actionIndexBackup=oldOne.actionIndexBackup;
	}
	private void Awake()
	{
		Debug.Log ("player awake~~~~");
		actionIndexBackup = -1;
		singleTon = this;
		myTF = this.transform;
	}

	public void Init()
	{
		// Forces every child renderer to sorting order 100 so the player draws above other
		// sprites.
		Renderer[] spriteMeshInstance = this.transform.GetComponentsInChildren<Renderer>();
		if (spriteMeshInstance != null)
		{
			for (int i = 0;i < spriteMeshInstance.Length;i++)
			{

				spriteMeshInstance[i].sortingOrder = 100;
				Debug.Log (spriteMeshInstance[i].sortingLayerID+" : "+
					spriteMeshInstance[i].sortingLayerName+" : "+
					spriteMeshInstance[i].sortingOrder);
			}
		}


		// Start cell is column 4, row -1, and its world position becomes the shared playerInitPos
		// that the oxygen, depth and stage-exit checks measure against.
		myPos = new BlockIndex (4, -1);
		transform.position = SceneManager.singleTon.IndexToWorldPos (myPos);
		transform.name = "Player";
		playerInitPos = transform.position;
		trsCamera = GameObject.Find("Main Camera").transform;
	}

	void Start()
	{
		// Reset runs here only while playerInitPos is still zero, that is when Init has not
		// recorded a start position.
		if(playerInitPos == Vector3.zero)
		{
			Reset();
		}
		trsDefense.gameObject.SetActive(	IsSuperDefense());

		SetAnimate (PlayerLogic.PlayerAnimatorIndex_Idle);
	}

	public void Reset()
	{
		transform.position = playerInitPos;;
		myPos = new BlockIndex (4, -1);
		moveArray.Clear ();
		nextState = 0;
		Debug.Log ("player reset~~~~~~"+transform.position);
	}
	/// <summary>
	/// With a PlayerInTheCar component the drill machine advances the stage; otherwise the player
	/// is lifted linesStageToStage blocks above the start height and given the jump animation
	/// (state 1, jumpState -1).
	/// </summary>
	public void NextLevel()
	{
		Debug.Log (transform.position + "/" + playerInitPos);
		PlayerInTheCar inTheCar = transform.GetComponent<PlayerInTheCar>();
		if (inTheCar != null)
		{
			inTheCar.objDrill.GetComponent<DrillMachine>().NextStage();
		}
		else
		{
			transform.position = new Vector3(transform.position.x, 
				playerInitPos.y + SceneManager.blockSize * MainData.Instance.dataManager_AllRules.linesStageToStage,
				playerInitPos.z);
			nextState = 1;
			jumpState = -1;
		}
		trsCamera.GetComponent<CameraFollowPlayer>().followPlayer();
		float ax = SceneManager.singleTon.blockAnchor.position.x;
		// Column from world x: with blockSize 2, anchor 0 and x 4, (4 + 1.9 - 0) / 2 = 2.95 floors
		// to column 2.
		int myPlayX = Mathf.FloorToInt((transform.position.x + (SceneManager.blockSize - 0.1f) - ax) / SceneManager.blockSize);
		// After the lift, y = initY + blockSize * linesStageToStage, so with 3 lines this gives
		// row -3, above the grid.
		int yy = Mathf.FloorToInt((playerInitPos.y - transform.position.y) / SceneManager.blockSize);
		Debug.Log ("Mathf.FloorToInt ((" + transform.position.x + " + (" + SceneManager.blockSize + "-0.1f) -" + ax + ")/" + SceneManager.blockSize);
		myPos = new BlockIndex (myPlayX, yy);
		moveArray.Clear();
	}
	public static void DrawRect(Rect rect,int colorCode = 0)
	{
	}

	void LateUpdate()
	{
		DrawRect(GetCenterRect(),3);

		if (SceneManager.singleTon.isPaused) {
			return;
		}

		// Buried check: skipped while already flattened or after the last line is cleared; a group
		// marked destroying does not count, so a block being drilled away cannot flatten the
		// player.
		if(curState != PlayerState.HitTimer && !SceneManager.singleTon.lastLineIsKilled)
		{
			BlockIndex index = SceneManager.singleTon.WorldPosToIndex(transform.position);
			BaseBlock ba = SceneManager.singleTon.GetBlock(index);
			if (ba != null && ba.myGroup.myStat != GroupStat.destroying)
			{
				Debug.Log("["+index.x + ","+index.y+"]/["+this.myPos.x + ","+this.myPos.y+"]");

					if (!ba.myGroup.isFood)
					{
						 
						// With super defence active, the player's own column above them is cleared
						// instead of flattening them.
						if (singleTon.IsSuperDefense())
						{
							Debug.Log("戴着头盔，但是没有碎大石~~");
							Callback_SuperDefense();
						}
						else
						{
							Debug.Log("被埋到砖块里了？");
							// Flattening snaps the player to the cell centre, drops the path and
							// enters HitTimer; the one-second Invoke later clears the blocks above
							// and jumps the player out.
							Callback_Invoke_FlatToIdle();
							singleTon.moveArray.Clear();
							transform.position = SceneManager.singleTon.IndexToWorldPos(index);
							myPos = index;
							nextState = PlayerState.HitTimer;
						}
					}
					else
					{
						Debug.Log("吃到道具了~");
					}
			}
		}
		// Falling below the start height by the map height plus the gap between stages moves the
		// scene to the next level.
		if (transform.position.y < playerInitPos.y - SceneManager.singleTon.GetMapHeight() - MainData.Instance.dataManager_AllRules.linesStageToStage)
		{
			Debug.Log (transform.position + "/" + playerInitPos);
			SceneManager.singleTon.NextLevel();
		}
	}


	public void Callback_Invoke_FlatToIdle()
	{
		// Bullet time stays on until state 5 is left or Callback_JumpEnd runs.
		SceneManager.singleTon.isBulletTime = true;
		Invoke ("Invoke_FlatToIdle", 1.0f);
	}
	public void Invoke_FlatToIdle()
	{
		float l_f_posX = singleTon.myPos.x;
		// Clamping columns 0 and 7 to 1 and 6 keeps the 3-wide rectangle inside columns 0 to 7: at
		// myPos (0,5) the rect covers x 0 to 2 and rows 0 to 5.
		l_f_posX = l_f_posX == 0 ? 1:(l_f_posX == 7 ? 6: l_f_posX);

		Rect rect= new Rect();
		rect.x = l_f_posX - 1;
		rect.y = 0;
		rect.width = 3;
		rect.height = singleTon.myPos.y + 1;
		
		SceneManager.singleTon.KillPlayerColumnGroup(rect);
		
		Debug.Log("is not BulletTime~~~~~~");
		// State 5 plays the hop out of the cleared space, and its iTween completion calls
		// Callback_JumpEnd.
		nextState = 5;
	}
	public void Callback_SuperDefense()
	{
		Rect rect = new Rect();
		// Only the player's own column, rows 0 to myPos.y, is cleared, unlike the 3-wide rect of
		// Invoke_FlatToIdle.
		rect.x = singleTon.myPos.x;
		rect.y = 0;
		rect.width = 1;
		rect.height = singleTon.myPos.y + 1;
		
		Debug.Log("god~~~rect = " + rect);
		SceneManager.singleTon.KillPlayerColumnGroup(rect);
	}


	public void Callback_JumpEnd()
	{
		// Snaps back to the exact cell centre so the arrival test in DealMove, which compares
		// positions exactly, keeps working.
		transform.position = SceneManager.singleTon.IndexToWorldPos(myPos);
		SceneManager.singleTon.isBulletTime = false;
		nextState = 0;
	}
	void UpdateAnimation()
	{
		// Repeats until nothing is pending, so chained changes settle in one frame: entering state
		// 1 with an empty path sets nextState 0 and a second pass switches to idle.
		do {
			// Any pending value runs the entry actions, even one equal to curState; DealMove sets
			// 1 every frame, and SetAnimate then skips the rebuild because the index is unchanged.
			if (nextState != -1)
			{
				switch (curState)
				{
				// Leaving state 2 stops the repeating drill effect, and leaving state 5 ends
				// bullet time.
				case 2:
					CancelInvoke("Callback_MakeDrillTexiao");
					break;
				case 5:
					SceneManager.singleTon.isBulletTime = false;
					break;
				}
				curState = nextState;
				nextState = -1;
				int animateIndex = 0;
				switch (curState)
				{
				case 0:
					animateIndex = PlayerLogic.PlayerAnimatorIndex_Idle;
					break;
				case 1:
					// jumpState 0 and 1 both show Run, and -1 (moving down) shows Jump; any other
					// value leaves animateIndex at Idle.
					switch(jumpState){
					case 0:
						animateIndex = PlayerLogic.PlayerAnimatorIndex_Run;
						break;
					case 1:
						animateIndex = PlayerLogic.PlayerAnimatorIndex_Run;
						break;
					case -1:
						animateIndex = PlayerLogic.PlayerAnimatorIndex_Jump;
						break;
					}
					break;
				case 2:
					// Left and right drilling share Action_L; the facing comes from the localScale
					// flip that dirState drives.
					switch(dirDrillState)
					{
					case 0:
						animateIndex = PlayerLogic.PlayerAnimatorIndex_Action_L;
						break;
					case 1:
						animateIndex = PlayerLogic.PlayerAnimatorIndex_Action_L;
						break;
					case 2:
						animateIndex = PlayerLogic.PlayerAnimatorIndex_Action_D;
						break;
					case 3:
						animateIndex = PlayerLogic.PlayerAnimatorIndex_Action_U;
						break;
					}
					// The drill effect spawns at once and then every second, until leaving state 2
					// cancels it; Callback_DrillOver returns to idle after DrillTime.
					InvokeRepeating("Callback_MakeDrillTexiao",0.01f,1.0f);

					Invoke("Callback_DrillOver",DrillTime);
					break;
				case PlayerState.HitTimer:

					UtilityClass.PlaySound(SceneManager.singleTon.clip被砸);
					MainData.Instance.player.LostOxygen(MainData.Instance.dataManager_AllRules.oxy_BeHurt, true);
					animateIndex = PlayerLogic.PlayerAnimatorIndex_Flat;
					break;
				case 5:
					UtilityClass.PlaySound(SceneManager.singleTon.clip解压);
					animateIndex = PlayerLogic.PlayerAnimatorIndex_Jump;

					// Up 4 units and back to the start point, along a linear path over 0.8
					// seconds.
					Vector3[] l_v_pathTab = new Vector3[3];
					l_v_pathTab[0] = transform.position;
					l_v_pathTab[1] = transform.position+Vector3.up*4;
					l_v_pathTab[2] = transform.position;
					Hashtable ht = new Hashtable ();  
					ht.Add("path",l_v_pathTab);  
					ht.Add("speed",35f);  
					ht.Add("time",0.8f);
					ht.Add("easeType",iTween.EaseType.linear);
					ht.Add("oncompletetarget",this.gameObject);  
					ht.Add("oncomplete","Callback_JumpEnd");  
					iTween.MoveTo(this.gameObject,ht);
					break;
				}
				SetAnimate(animateIndex);
			}

			// dirState flips the model horizontally; DealMove sets it to -1 when moving toward
			// larger x and to 1 toward smaller x.
			transform.localScale = new Vector3 (dirState, 1, 1);
			switch(curState)
			{
			case 0:
				// While idle, queued clicks are processed on every pass of the loop.
				SceneManager.singleTon.ProcessClicked();
				break;
			case 1:
				if (moveArray == null || moveArray.Count == 0)
				{
					nextState = 0;
				}
				break;
			case PlayerState.HitTimer:
				break;
					
			}
		}while(nextState != -1);
	}

	public void SetAnimate(int actionIndex)
	{
		// Rebuilds the model only when the index changes; every child except the defence marker is
		// destroyed first.
		if (actionIndexBackup != actionIndex)
		{
			actionIndexBackup=actionIndex;
			for (int i=transform.childCount-1; i>=0; i--)
			{
				Transform go = transform.GetChild(i);
				if (go != trsDefense)
				{
					GameObject.Destroy(go.gameObject);
				}
			}
			Vector3 l_v = transform.position;
			// Parenting at the origin with world position kept makes the prefab's own position its
			// local offset, and the local scale is reset to undo the effect of the parent's
			// flipped scale.
			transform.position = Vector3.zero;
			GameObject go_play =  GameObject.Instantiate(trs[actionIndex].gameObject);
			go_play.transform.SetParent(transform);
			transform.position = l_v;
			go_play.transform.localScale = Vector3.one;
		}
	}
	
	public void Callback_MakeDrillTexiao()
	{
		Vector3 pos = transform.position;
		pos.z = -100;
		// Places the effect one block away in the drill direction (0 left, 1 right, 2 lower, 3
		// higher in world y), with z -100.
		switch (dirDrillState)
		{
		case 0:
			pos.x -= (SceneManager.blockSize / 1f);
			break;
		case 1:
			pos.x += (SceneManager.blockSize / 1f);
			break;
		case 2:
			pos.y -= (SceneManager.blockSize / 1f);
			break;
		case 3:
			pos.y += (SceneManager.blockSize / 1f);
			break;
		}
		GameObject go =GameObject.Instantiate(SceneManager.singleTon.SeedTeXiao_Drill);
		go.SetActive(true);
		go.transform.position = pos;
		go.transform.localScale = Vector3.one*10f;
	}

	public int jumpState;
	public int dirState = 1;
	public int dirDrillState;
	public bool IsSuperDefense()
	{
		// By the end time itself, as Update resets it only while no oxygen buff runs.
		return MainData.Instance.player.superDefenceEndTime > Time.time;
	}
	AudioSource _ads;
	/// <summary>
	/// Created on first access as a looping warning player that does not play on awake.
	/// </summary>
	AudioSource ads{get{
			if (_ads == null)
			{
				_ads = gameObject.AddComponent<AudioSource>();
				_ads.clip = SceneManager.singleTon.clip警告;
				_ads.loop = true;
				_ads.playOnAwake = false;
				
			}
			return _ads;
		}}
	/// <summary>
	/// After 0.5 seconds it shows the hurry-up prompt, then runs five rounds; each round waits 0.2
	/// to 0.3 seconds and spawns three bursts at random offsets from the player's current position,
	/// 15 in all.
	/// </summary>
	IEnumerator MakeTexiao_礼花(Vector3 pos)
	{
		yield return new WaitForSeconds(0.5f);
		Hurryup.Show();
		for(int i=0; i<5; i++){
			float wai = UnityEngine.Random.Range(DrillTime, 0.3f);
			yield return new WaitForSeconds(wai);
			{
				Vector3 pos1 = transform.position;
				pos1.x += UnityEngine.Random.Range(-8f, 8f);
				pos1.y += UnityEngine.Random.Range(0f, 4f);			
				SceneManager.MakeTexiao_礼花 (pos1);
			}	
			{
				Vector3 pos1 = transform.position;
				pos1.x += UnityEngine.Random.Range(-8f, 8f);
				pos1.y += UnityEngine.Random.Range(-4f, 4f);			
				SceneManager.MakeTexiao_礼花 (pos1);
			}
			{
				Vector3 pos1 = transform.position;
				pos1.x += UnityEngine.Random.Range(-8f, 8f);
				pos1.y += UnityEngine.Random.Range(-4f, 4f);			
				SceneManager.MakeTexiao_礼花 (pos1);
			}
		}
	}
	void GoDie()
	{
		// Pausing makes Update and LateUpdate return early, so oxygen stops draining and GoDie is
		// not called again while the form is open.
		SceneManager.singleTon.isPaused = true;

		if (ads.isPlaying)
		{
			ads.Stop();
		}
		// The first death shows a one-time dialog, records guided2 and saves before opening
		// SaveMeForm; later deaths open it directly.
		if (!MainData.Instance.gameSave.guided2)
		{
			string tipS=MultipleLanguage.GetText("Guide_第一次死");
			DialogBox.Show(tipS,
			               delegate {
				MainData.Instance.gameSave.guided2 = true;
				MainData.Instance.gameSave.Save();
				SaveMeForm.Show ();
			});
		}
		else
		{
			Debug.Log ("saveMe~~~~~~"+Time.time);
			SaveMeForm.Show ();
		}
	}
	void Update()
	{
		if (SceneManager.singleTon.isPaused) {
			return;
		}
		// While the oxygen buff runs, nothing drains; its end time is only reset to 0 once it has
		// passed.
		if (MainData.Instance.player.superOxyEndTime > 0)
		{
			if(Time.time > MainData.Instance.player.superOxyEndTime)
			{
				MainData.Instance.player.superOxyEndTime = 0;
			}
		}
		else if (IsSuperDefense())
		{
			if (Time.time > MainData.Instance.player.superDefenceEndTime)
			{
				MainData.Instance.player.superDefenceEndTime = 0;
			}
		}
		else
		{
			if(MainData.Instance.player.oxygen > 0 && !SceneManager.singleTon.lastLineIsKilled)
			{
				// Oxygen drains only at or below the start height, at idleOxy/10 per second: with
				// an idleOxy of 5, that is 0.5 per second.
				if (transform.position.y <= playerInitPos.y)
				{
					MainData.Instance.player.LostOxygen(Time.deltaTime*((MainData.Instance.player.curCharacter.seed.idleOxy)/10f), 
					                                    false);
					
					// Below 10 oxygen, the warning loop starts once and the bar gets a flash
					// component whose condition stops it when oxygen reaches 10 again.
					if (MainData.Instance.player.oxygen < 10f)
					{
						if (!ads.isPlaying)
						{
							ads.clip = SceneManager.singleTon.clip警告;
							ads.Play();
							
							GameObject objBar = GameObject.Find("TopView/Oxygen/Bar/Bar_white");
							if (objBar != null)
							{
								GuideFlashObj objFlash = objBar.GetComponent<GuideFlashObj>();
								if (objFlash == null)
								{
									objFlash = objBar.AddComponent<GuideFlashObj>();
									objFlash.Setting(delegate {
										return MainData.Instance.player.oxygen >= 10f;
									});
								}	
							}
						}	
					}
					else if (ads.isPlaying)
					{
						ads.Stop();
					}
				}
			}
		}
		if (MainData.Instance.player.oxygen <= 0)
		{
			GoDie();
		}
		
		trsDefense.gameObject.SetActive(	IsSuperDefense());
		
		// While a PlayerInTheCar component is attached, the walking and falling logic is skipped.
		if (gameObject.GetComponent<PlayerInTheCar>() == null)
		{
			DealMove();
			
			CheckDrop();
		}
		if (transform.position.y <= playerInitPos.y)
		{
			// With blockSize 1 the term is initY - y, so y = initY - 4.5 gives 4 rows, plus the
			// rows of earlier stages from Num行数总和.
			int playerDepth = Mathf.FloorToInt(Mathf.Abs(playerInitPos.y + (SceneManager.blockSize - 1) - transform.position.y) / SceneManager.blockSize);
			
			playerDepth += MainData.Instance.dataManager_StageSeed.Num行数总和(SceneManager.singleTon.stageIndex);
			SceneManager.singleTon.depth = playerDepth > SceneManager.singleTon.depth ? playerDepth : SceneManager.singleTon.depth;
		}
		else
		{
			// Between stages the rows above the start height are taken from linesStageToStage:
			// with blockSize 1, y = initY + 2 and 3 lines, that gives 3 - 2 = 1, plus the stage
			// sum, minus 3 after the first stage.
			int playerDepth = Mathf.FloorToInt(Mathf.Abs(transform.position.y + (SceneManager.blockSize - 1) - playerInitPos.y) / SceneManager.blockSize);
			
			playerDepth = MainData.Instance.dataManager_AllRules.linesStageToStage - playerDepth;
			
			playerDepth += MainData.Instance.dataManager_StageSeed.Num行数总和(SceneManager.singleTon.stageIndex);
			
			playerDepth -= SceneManager.singleTon.stageIndex > 0 ? MainData.Instance.dataManager_AllRules.linesStageToStage: 0;
			
			// depth only ever increases, keeping the deepest value reached.
			SceneManager.singleTon.depth = playerDepth > SceneManager.singleTon.depth ? playerDepth : SceneManager.singleTon.depth;
			
		}
		
		UpdateAnimation();
	}

	/// <summary>
	/// Reached from the DrillTime Invoke and from both shake callbacks, whichever comes first.
	/// </summary>
	public void Callback_DrillOver()
	{
		if (curState != 0)
		{
			nextState = 0;
		}
	}

	/// <summary>
	/// Handles a block of HardBlockGroupType, whose hardness belongs to the block: with hardness 3
	/// and power 2 the first hit leaves 1, and the second brings it to -1, which breaks it.
	/// </summary>
	public void Callback_DrillBlock(BaseBlock lastBlock)
	{

		lastBlock.shaking = false;

		MainData.Instance.player.LostOxygen(MainData.Instance.player.curCharacter.氧气工作消耗,false);
		lastBlock.hardness -= MainData.Instance.player.curCharacter.seed.power;
		lastBlock.SetSkin();
		if (lastBlock.hardness <= 0)
		{
			PlaySound_破裂(lastBlock.myGroup.myType);

			SceneManager.MakeTexiao_Dabaozha(lastBlock);
			SceneManager.singleTon.KillBlockInf(lastBlock);
			Destroy(lastBlock.gameObject);
			// Groups are rebuilt after the block is gone, so neighbours that lost their link can
			// form new groups.
			SceneManager.singleTon.RecombinationAllGroup();
		}
		else
		{
			UtilityClass.PlaySound(SceneManager.singleTon.clip钻);
		}
		this.Callback_DrillOver();

	}

	void PlaySound_破裂(int  myType)
	{
		if (myType == SceneManager.lastGroupType)
		{
			UtilityClass.PlaySoundOnCamera(SceneManager.singleTon.clip冰块);
		}
		else
		{
			UtilityClass.PlaySound(SceneManager.singleTon.clip破碎);
		}
	}

	/// <summary>
	/// Other blocks share hardness across their group; at zero the group is only marked destroying,
	/// and removing it happens elsewhere.
	/// </summary>
	public void Callback_DrillBlockGroup(BaseBlock lastBlock)
	{
		lastBlock.shaking = false;
		
		MainData.Instance.player.LostOxygen(MainData.Instance.player.curCharacter.氧气工作消耗,false);
		BlockGroup  lastGroup = 	lastBlock.myGroup;
		lastGroup.hardness -= MainData.Instance.player.curCharacter.seed.power;
		lastBlock.SetSkin();
		if (lastBlock.myGroup.hardness <= 0)
		{
			PlaySound_破裂(lastBlock.myGroup.myType);

			// Breaking a block of lastGroupType clears the stage.
			if(lastBlock.myType == SceneManager.lastGroupType){
				KilledLasLine();
			}
			lastBlock.myGroup.myStat=GroupStat.destroying;
		}
		else
		{
			UtilityClass.PlaySound(SceneManager.singleTon.clip钻);
		}
		this.Callback_DrillOver();
	}
	
	/// <summary>
	/// lastLineIsKilled stops the oxygen drain and the buried check, and the celebration coroutine
	/// runs from here.
	/// </summary>
	public void KilledLasLine()
	{
		moveArray.Clear();
		SceneManager.singleTon.lastLineIsKilled = true;
		
		TopView.Instance.过关回氧();
		StartCoroutine(MakeTexiao_礼花(transform.position));
	}

	public void BlockSeparatefromGroup(BaseBlock block,BlockGroup group)
	{
		
	}


	public void DealMove()
	{
		if (moveArray == null || moveArray.Count == 0)
		{
			return;
		}
		// Steps in the same row walk at the character's 速度 per second; steps to another row move
		// at a fixed 15 units per second with jumpState 1 going up and -1 going down.
		Vector3 moveTarget = SceneManager.singleTon.IndexToWorldPos (moveArray [0]);
		moveTarget.z = myTF.position.z;
		if (myPos.y == moveArray [0].y) {

			dirState = (moveTarget.x > transform.position.x) ? -1 : 1;
			jumpState =0;
			float moveOff = MainData.Instance.player.curCharacter.速度 * Time.deltaTime;
			myTF.position = Vector3.MoveTowards (myTF.position, moveTarget, moveOff);
		} else {
			//跳
			jumpState = (moveTarget.y >transform.position.y)?1:-1;
			myTF.position = Vector3.MoveTowards (myTF.position, moveTarget, 15 * Time.deltaTime);
		}
		nextState = 1;
		if (DebugFindPath)
		{
			Debug.Log ("this position = " + myTF.position + " / moveTarget = " + moveTarget + " / gx =" + moveArray [0].x + " / gy = " + moveArray [0].y);
		}
		// MoveTowards lands exactly on the target once within one step, so this exact comparison
		// detects arrival.
		if (myTF.position == moveTarget) {
			myPos = moveArray[0];
			moveArray.RemoveAt(0);
			// One entry left in drill mode means the remaining cell is the block to drill, so the
			// player stops beside it instead of entering it.
			if (moveArray != null && moveArray.Count == 1 && drillLastBlock) {
				BaseBlock b = SceneManager.singleTon.GetBlock(moveArray[0]);
				if (b != null)
				{
					// The shaking flag makes the drill sound play once per block until a callback
					// resets it; the int cast means a hardness below 1 plays no sound.
					if (!b.shaking)
					{
						b.shaking = true;
						if (b.myType == SceneManager.HardBlockGroupType)
						{
							if ((int)b.hardness > 0)
							{
								UtilityClass.PlaySound(SceneManager.singleTon.clip电钻);
							}
						}
						else
						{
							if ((int)b.myGroup.hardness > 0)
							{
								UtilityClass.PlaySound(SceneManager.singleTon.clip电钻);
							}
						}
						
					}
					if (b.myType == SceneManager.HardBlockGroupType)
					{
						Hashtable ht = new Hashtable();  
						ht.Add("amount",new Vector3(0.3f, 0.3f, 0));  
						ht.Add("time",DrillTime);
						ht.Add("oncompletetarget",this.gameObject);  
						ht.Add("oncomplete","Callback_DrillBlock");  
						ht.Add("oncompleteparams",b);  
						iTween.ShakePosition(b.gameObject,ht); 
					}
					else{
						Hashtable ht = new Hashtable();  
						ht.Add("amount",new Vector3(0.3f, 0.3f, 0));  
						ht.Add("time",DrillTime);
						ht.Add("oncompletetarget",this.gameObject);  
						ht.Add("oncomplete","Callback_DrillBlockGroup");  
						ht.Add("oncompleteparams",b);  
						iTween.ShakePosition(b.myGroup.gameObject,ht); 
					}
					
					moveArray.Clear();
					nextState = 2;
					// Less than one unit of vertical offset counts as a side drill (0 left, 1
					// right) and sets the facing; otherwise it is 2 for lower or 3 for higher.
					if(Mathf.Abs(b.transform.position.y - transform.position.y) < 1)
					{
						dirDrillState = (b.transform.position.x < transform.position.x) ? 0 : 1;
						dirState = (dirDrillState == 0) ? 1 : -1;
					}
					else
					{
						dirDrillState = (b.transform.position.y < transform.position.y) ? 2 : 3;
					}

				}
			}
			// Before each column change the next cell is rechecked; if it is still open, the path
			// to the final entry is re-planned from the new myPos in the same mode, because blocks
			// may have moved.
			if (moveArray != null && moveArray.Count > 0 && moveArray [0].x != myPos.x) {
				
				if (SceneManager.singleTon.BlockCanMove(moveArray[0].x, moveArray[0].y))
				{
					if (drillLastBlock){
						DrillOrder (moveArray[moveArray.Count-1]);
					}else{ 
						MoveOrder (moveArray[moveArray.Count-1]);
					}
					CheckDrop ();
				} else {
					moveArray.Clear ();
					Debug.Log ("道路被中断");
				}
			}
		
			SceneManager.singleTon.ProcessClicked();
		}
	}


	/// <summary>
	/// Only from idle: builds a straight fall down the column. For example, from (3,2) with rows 3
	/// and 4 open and 5 blocked, the path is (3,3),(3,4); the fall is capped at the blocks array's
	/// first length plus linesStageToStage.
	/// </summary>
	public void CheckDrop()
	{
		if (curState != 0)
		{
			return;
		}
		if (SceneManager.singleTon.BlockCanMove(myPos.x,myPos.y + 1))
		{
			moveArray.Clear();
			drillLastBlock = false;
			moveArray.Add(new BlockIndex(myPos.x,myPos.y+1));
			int l_i_posY = myPos.y+1;
			while(true){
				l_i_posY++;
				if(SceneManager.singleTon.BlockCanMove(myPos.x,l_i_posY)){
					
					if(l_i_posY >= SceneManager.singleTon.blocks.GetLength(0) + MainData.Instance.dataManager_AllRules.linesStageToStage)
						break;
					moveArray.Add(new BlockIndex(myPos.x,l_i_posY));
				}
				else
					break;
			}
		}
	}

	/// <summary>
	/// On failure it returns null and leaves moveArray and drillLastBlock unchanged; DrillOrder
	/// follows the same rule.
	/// </summary>
	public List<BlockIndex>  MoveOrder(BlockIndex target)
	{
		if (PlayerLogic.DebugFindPath)
		{
			Debug.Log ("Move target = " + target.x + "," + target.y);
		}
		List<BlockIndex> l_list = FindPath(target, false);
		if (l_list == null)
		{
			if (PlayerLogic.DebugFindPath)
			{
				Debug.Log ("cant reach");
			}
		}
		else
		{
			this.drillLastBlock = false;
			moveArray = l_list;
			return l_list;
		}
		return null;
	}

	public List<BlockIndex>  DrillOrder(BlockIndex target)
	{
		if (PlayerLogic.DebugFindPath)
		{
			Debug.Log ("Drill target = " + target.x + "," + target.y);
		}
		List<BlockIndex> l_list = FindPath(target, true);
		if (l_list == null)
		{
			if (PlayerLogic.DebugFindPath)
			{
				Debug.Log ("cant reach");
			}
		}
		else
		{
			this.drillLastBlock = true;
			moveArray = l_list;
			return l_list;
		}
		return null;
	}

	//寻路算法
	
	
	public List<BlockIndex> FindPath(BlockIndex target, bool isDrill)
	{
		if (myPos.x == target.x && myPos.y == target.y)
		{
			if (PlayerLogic.DebugFindPath)
			{
				Debug.Log ("null 0");
			}
			return null;
		}
		List<BlockIndex> path = new List<BlockIndex>();
		path.Add(myPos);
		while (true)
		{
			//遍历当前最后的节点，直到找到终点为止
			BlockIndex nextToSearch = path[path.Count - 1];
			if (isDrill && nextToSearch.IsNeigbor(target))
			{
				path.Add(target);
				return FindPathRemoveHead(path, isDrill);
			}
			else if (nextToSearch.x < target.x)
			{
				List<BlockIndex> temp = MoveCol(nextToSearch, true);
				if (temp == null)
				{
					if (PlayerLogic.DebugFindPath)
					{
						Debug.Log ("null 1");
					}
					return null;
				}
				else
				{
					path.AddRange(temp);
					if (!isDrill)
					{
						foreach (BlockIndex index in temp)
						{
							if ((index.x == target.x && index.y == target.y))
							{
								return FindPathRemoveHead(path, isDrill);
							}
						}
					}
				}
			}
			else if (nextToSearch.x > target.x)
			{
				List<BlockIndex> temp = MoveCol(nextToSearch, false);
				if (temp == null)
				{
					if (PlayerLogic.DebugFindPath)
					{
						Debug.Log ("null 2");
					}
					return null;
				}
				else
				{
					path.AddRange(temp);
					if (!isDrill)
					{
						foreach (BlockIndex index in temp)
						{
							if (index.x == target.x && index.y == target.y)
							{
								return FindPathRemoveHead(path, isDrill);
							}
						}
					}
				}
			}
			else
			{
				if (PlayerLogic.DebugFindPath)
				{
					Debug.Log ("null 3");
				}
				return null;
			}
			
		}
	}

	/// <summary>
	/// A drill path of exactly [myPos, target] keeps its head, so DealMove arrives at once and
	/// starts drilling instead of walking into the block; otherwise the head is dropped only if the
	/// player already stands on that cell's centre.
	/// </summary>
	public List<BlockIndex> FindPathRemoveHead(List<BlockIndex> path, bool isDrill)
	{
		if (path == null || path.Count == 0)
		{
			return null;
		}
		if (isDrill && path.Count == 2)
		{
			return path;
		}
		if (myTF.position == SceneManager.singleTon.IndexToWorldPos(path[0]) )
		{
			path.RemoveAt(0);
		}
		return path;
	}

	/// <summary>
	/// True when idle or walking within a row.
	/// </summary>
	public bool CanMove()
	{
		if(curState == 0 || (curState == 1 && jumpState == 0))
			return true;
		return false;
	}

	/// <summary>
	/// Returns the cells for one column step, or null. If the side cell is open, it steps there and
	/// then falls while the cell below is open. Otherwise it climbs up to seed.jumping rows in its
	/// own column: with jumping 2 from (3,5) to the right, blocked at (4,5) and (4,4) but open at
	/// (3,4), (3,3) and (4,3), it returns (3,4),(3,3),(4,3).
	/// </summary>
	public List<BlockIndex> MoveCol(BlockIndex pos, bool right)
	{
		List<BlockIndex> temp = new List<BlockIndex>();
		int dir = right ? 1 : -1;
		if (pos.x + dir > 7 || pos.x + dir < 0)
		{
			return null;
		}
		if (SceneManager.singleTon.BlockCanMove(pos.x + dir, pos.y))
		{
			//左或右有空格时 优先向左或向右出一格
			temp.Add(new BlockIndex(pos.x + dir, pos.y));
			//再向下填补空格
			
			while (SceneManager.singleTon.BlockCanMove(temp[temp.Count - 1].x, temp[temp.Count - 1].y + 1))
			{
				temp.Add(new BlockIndex(temp[temp.Count - 1].x, temp[temp.Count - 1].y + 1));
			}
			return temp;
		}
		else
		{
			//当左侧或右侧都被占用时，向上遍历一直到找到存在空格的一层
			for (int i = 1;i <= MainData.Instance.player.curCharacter.seed.jumping; i++ )
			{
				if (PlayerLogic.DebugFindPath)
				{
					Debug.Log("i = " + i);
				}
				if (SceneManager.singleTon.BlockCanMove(pos.x, pos.y - i))
				{
					if (PlayerLogic.DebugFindPath)
					{
						Debug.Log("iBlockCanMove_" + i);
					}
					temp.Add(new BlockIndex(pos.x, pos.y - i));
				}
				else
				{
					if (PlayerLogic.DebugFindPath)
					{
						Debug.Log("MoveCol null 如果上面不可达，行动失败");
					}
					return null;
				}
				if (SceneManager.singleTon.BlockCanMove(pos.x + dir, pos.y - i))
				{
					temp.Add(new BlockIndex(pos.x + dir, pos.y - i));
					if (PlayerLogic.DebugFindPath)
					{
						Debug.Log("MoveCol ok 到找到一个横向通道才返回路径");
					}
					return temp;
				}
			}
			if (PlayerLogic.DebugFindPath)
			{
				Debug.Log("MoveCol null Last line");
			}
			return null;
		}
	}
	
	/// <summary>
	/// The y offset is exactly half the height (blockSize/12 - 0.05 against blockSize/6 - 0.1), and
	/// x is offset by half the width, blockSize/16 of blockSize/8.
	/// </summary>
	public Rect GetCenterRect()
	{
		Vector3 myPos = transform.position;
		return new Rect(myPos.x - SceneManager.blockSize / 16.0f,
		                         myPos.y + (SceneManager.blockSize / 12.0f - 0.05f),
		                         SceneManager.blockSize / 8.0f,
		                         SceneManager.blockSize / 6.0f - 0.1f);
	}
	
	/// <summary>
	/// Same layout as GetCenterRect but larger: half a block wide, with height blockSize minus 0.2
	/// and a y offset of half that height.
	/// </summary>
	public Rect GetMainRect()
	{
		Vector3 myPos = transform.position;
		return new Rect(myPos.x - SceneManager.blockSize / 4.0f,
		                         myPos.y + (SceneManager.blockSize / 2.0f - 0.1f),
		                         SceneManager.blockSize / 2.0f,
		                         SceneManager.blockSize - DrillTime);
	}	
}
