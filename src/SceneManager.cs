/*
 * Builds and runs the block grid that the player moves through and drills. CreatPrefab fills the
 * integer type grid blockIndex from props, pets, hard blocks, fragment data and random colours,
 * then creates one block object per cell in the parallel array blocks and joins same-typed
 * orthogonal neighbours into BlockGroup objects listed in myGroups. Clicks go through
 * ReceiveClick, which stores the position and shows a red or green cursor, and then
 * ProcessClicked, which turns the stored click into a move or drill order. When a group falls,
 * GroupDroped shifts its cells one row and raises dropingDirty and stableDirty; FixedUpdate then
 * merges dropped groups with their neighbours, marks merged groups of four or more for
 * destruction, and restarts stability checks from lastGroup. Other components reach this state
 * through the static singleTon.
 */
using System.Collections.Generic;

using UnityEngine;
using anysdk;
using UnityEngine.UI;
using System.Linq;

public class SceneManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so static helpers such as MakeTexiao_Dabaozha need a
	/// live instance.
	/// </summary>
	public static SceneManager singleTon;

	/// <summary>
	/// World units per grid cell, used by every grid and world conversion. Cell (2, 3) lies 3.6
	/// units right of and 5.4 units below blockAnchor.
	/// </summary>
	public static float blockSize = 1.8f;
	public StyleSet[] styles;

	/// <summary>
	/// Type code per cell, indexed [row, column], with row 0 at the top. -1 means empty, 0 to 3 are
	/// colours, 30 to 49 props, 50 to 79 pets, 90 chips, 99 hard blocks and 100 the bottom rows.
	/// TypeIsSame compares these codes, so they decide which cells group together.
	/// </summary>
	public int[,] blockIndex;
	/// <summary>
	/// Block objects matching blockIndex cell for cell. A null entry means the cell is empty, and
	/// GetBlock, TypeIsSame and BlockCanMove rely on this.
	/// </summary>
	public BaseBlock[,] blocks;

	public NormalBlock blockPrefab;
	/// <summary>
	/// Type code for the motherLines rows that CreatPrefab adds below the level. Any group holding
	/// such a block becomes lastGroup.
	/// </summary>
	public static int lastGroupType = 100;

	public HarkBlock hardBlockPrefab;
	public static int HardBlockGroupType = 99; //这里的 99 是组类型不是 blockindex

	public PropBlock propPrefab;
	public static int PropGroupType = 30;  //道具类型的 blockIndex 取值范围是 30 -- 49
	public PetBlock petPrefab;
	public static int PetGroupType = 50;  //电池类型的 blockIndex 取值范围 50 -- 79

	public Transform CloundPrefab;
	public BlockGroup groupPrefab;
	public LastLineBlock lastLineBlockPrefab;
	public Effect_PropFly prefab_effect_PropFly;   //能量球特效
	public Effect_PetFly prefab_effect_PetFly;   //宠物特效

	/// <summary>
	/// The group that holds the type-100 blocks. AddBlockToGroup sets it, and MergeGroup moves it
	/// to the surviving group. Every rebuild and every StableDirtyCheck calls StableGroup on it.
	/// </summary>
	public BlockGroup lastGroup;

	public Transform blockAnchor;
	public Transform trsBlocks;
	public Transform trsBgSky;

	/// <summary>
	/// Raised by GroupDroped, DestroyGroup and the rebuild methods. The next FixedUpdate clears it
	/// and runs StableDirtyCheck.
	/// </summary>
	public bool stableDirty;
	/// <summary>
	/// Raised when groups have moved down. The next FixedUpdate clears it and runs
	/// DropingDirtyCheck.
	/// </summary>
	public bool dropingDirty;

	public bool isBulletTime;

	public static int ChipGroupType = 90; //碎片 type
	/// <summary>
	/// Cycled from 1 to 4 by ChangeColorCount and passed to CreatPrefab.
	/// </summary>
	private int colorCount = 3;

	public List<BlockGroup> myGroups = new List<BlockGroup>();

	public UnityEngine.UI.Text colorCountText;

	public bool isPaused;

	//当前地图深度，用于绘制深度
	public int depth;

	/// <summary>
	/// Sentinel value meaning no pending click. Awake and ProcessClicked store it in
	/// lastClickPosition, and ProcessClicked returns early while it is still there.
	/// </summary>
	private Vector3 v999 = new Vector3(-99, -99, -99);
	private Vector3 lastClickPosition;

	public bool lastLineIsKilled;

	public int stageIndex;

	/// <summary>
	/// At 0 or below, CreatPrefab uses raw fragment data and shuffles the four colours. Above 0, it
	/// uses each fragment's Get变种 data.
	/// </summary>
	[HideInInspector]
	public int difficultyLevel;

    // ==== 各种特效 START ====

    private GameObject _SeedTeXiao_BlockDestory;

	/// <summary>
	/// Loaded on first access and cached. Resources.Load returns null when the asset is missing,
	/// and in that case each access tries to load it again.
	/// </summary>
	public GameObject SeedTeXiao_BlockDestory
	{
		get
		{
			if (_SeedTeXiao_BlockDestory == null)
			{
				_SeedTeXiao_BlockDestory = Resources.Load<GameObject>("Prefab/TeXiao/CFXM4 Drill Ground Hit (COLLIDE) 1");
			}
			return _SeedTeXiao_BlockDestory;
		}
	}

	public GameObject SeedTeXiao_Firework_Orange;

	private GameObject _SeedTeXiao_Drill;

	public GameObject SeedTeXiao_Drill
	{
		get
		{
			if (_SeedTeXiao_Drill == null)
			{
				_SeedTeXiao_Drill = Resources.Load<GameObject>("Prefab/TeXiao/texiao_daji");
			}
			return _SeedTeXiao_Drill;
		}
	}
	
	// ==== 各种特效 END ====


	// ==== 所有声音 START ====
	public bool[,] skin = new bool[,] {
	{ false, true, false, true, false },
	{ true, true, true, true, true },
	{ true, true, true, true, true },
	{ false, true, true, true, false },
	{ false, false, true, false, false },
	};

	public AudioClip clip钻;
	public AudioClip clip破碎;
	public AudioClip clip复活;
	public AudioClip clip警告;
	public AudioClip clip被砸;
	public AudioClip clip解压;
	public AudioClip clip拾道具;
	public AudioClip clip不可达;
	public AudioClip clip冰块;
	public AudioClip clip电钻;
	// ==== 所有声音 END ====

	//体力消耗，false表示还没消耗。
	public bool usedFree = false;

    public UIEffectManager uiEffectManager;
    public DepthView depthView;

    /// <summary>
    /// Runs before Start, so singleTon and the player data are ready when Start calls ResetBlocks.
    /// </summary>
    void Awake()
    {
        this.difficultyLevel = 1;

        lastClickPosition = v999;

        singleTon = this;

        MainData.Instance.player.Init();
    }

    void OnDestroy()
    {
        singleTon = null;
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("~~~~~~MainData.Instance.player.curCharacter.sId = " + MainData.Instance.player.curCharacter.sId);
        string name = GD_Character.GetName(MainData.Instance.player.curCharacter.sId);
        // The role prefab is looked up under Prefab/Role/ by the name that GD_Character returns
        // for the current character's sId.
        GameObject playerPrefab = Resources.Load<GameObject>("Prefab/Role/" + name);
        GameObject player = GameObject.Instantiate(playerPrefab);
        player.GetComponent<PlayerLogic>().Init();

        // While a story is playing, the player object is created but hidden.
        if(Story.NowPlaying)
        {
            player.SetActive(false);
        }

        // Passes false for askEnergy on the first build.
        ResetBlocks(false);
    }

    //--- 作弊代码 ---

    public void Callback_BtnSetLevel()
    {
        LevelTestTool.Show();
    }
    //选择下一个角色
    public void Test_NextCharacter(bool next)
    {
        // The old transform is captured before switching characters so its position can be copied
        // and the old object destroyed at the end.
        Transform oldTF = PlayerLogic.singleTon.transform;
        if (next)
        {
            MainData.Instance.player.Test_NextCharacter();
        }
        else
        {
            MainData.Instance.player.Test_LastCharacter();
        }

        string name = GD_Character.GetName(MainData.Instance.player.curCharacter.sId);
        GameObject playerPrefab = Resources.Load<GameObject>("Prefab/Role/" + name);
        GameObject player = GameObject.Instantiate(playerPrefab);
        player.transform.position = oldTF.transform.position;
        player.name = "Player";

        GameObject.Find("Main Camera").GetComponent<CameraFollowPlayer>().playerTF = player.transform;

        PlayerLogic old = oldTF.GetComponent<PlayerLogic>();
        PlayerLogic tmpPlayer = player.GetComponent<PlayerLogic>();
        PlayerLogic.singleTon = tmpPlayer;

        // Colne receives the old PlayerLogic while it is still alive. Destroy only takes effect
        // later in the frame, so the old object can still be read at this point.
        tmpPlayer.Colne(old);
        tmpPlayer.actionIndexBackup = -1;
        Debug.Log(tmpPlayer.myPos.x + "/" + tmpPlayer.myPos.y + "~~~~~");
        Destroy(oldTF.gameObject);

    }

    //--- 作弊代码 ---

    // Update is called once per frame
    void Update()
	{
		// The GetComponent check keeps this to a single GameGuide on the stage-0 object.
		if (stageIndex == 0 && !Story.NowPlaying && gameObject.GetComponent<GameGuide>() == null)
		{
            gameObject.AddComponent<GameGuide>();
            Debug.Log("添加教学脚本~~~~~~");
        }

        // Fires once each time depthView is inactive outside a story and while not paused.
        // Activating it makes later frames skip this block.
        if(!depthView.gameObject.activeSelf && !Story.NowPlaying && !isPaused)
        {
            depthView.gameObject.SetActive(true);
            depthView.gameObject.AddComponent<Effect_FadeIn>();
        }
    }

	private void FixedUpdate()
	{
		if (dropingDirty)
		{
			DropingDirtyCheck();
		}
		if (stableDirty)
		{
			StableDirtyCheck();
		}
	}

    // ==== 地图管理 START ====

    public void ResetBlocks(bool askEnergy = true)
	{
	    isBulletTime = false;
        lastLineIsKilled = false;
        // Resets always restart at stage 1, or at stage 0 while guided1 is false.
        stageIndex = MainData.Instance.gameSave.guided1 ? 1 : 0;
		// stageIndex was just set to 0 or 1, so this runs on every reset.
		if (stageIndex <= 1)
		{
		    MainData.Instance.gameSave.TimesSave = 0;
		    MainData.Instance.gameSave.Save();
            usedFree = false;
		}
		if (stageIndex == 0)
		{
			GameGuide gameGuide = this.gameObject.GetComponent<GameGuide>();
			if (gameGuide != null)
			{
				gameGuide.教学重新开始();
			}
		}
		isPaused = false;
        depth = 0;
        MainData.Instance.player.FullOxygen();
        ClearBlocks();
        // difficultyLevel must be read before CreatPrefab, which chooses raw or Get变种 fragment
        // data from it.
        difficultyLevel = MainData.Instance.dataManager_StageSeed.GetStageSeed(stageIndex).difficultyLevel;
        // Groups were cleared just before this call. styles cycles through four entries, so stage
        // 5 uses styles[1].
        CreatPrefab(8, 10, styles[stageIndex % 4], colorCount);

        //角色
        PlayerLogic.singleTon.Reset();

        if (stageIndex > 0)
		{
            // When mana is at MaxManaNum, lastManaTime is stamped with the current time before one
            // mana is spent.
            if (MainData.Instance.gameSave.mana >= MainData.Instance.dataManager_AllRules.MaxManaNum)
            {
                MainData.Instance.gameSave.lastManaTime = (int)UtilityClass.GetTimeStampInt(true);
            }

            MainData.Instance.gameSave.mana -= 1;
			MainData.Instance.gameSave.Save();
		}

        PlayerLogic.singleTon.trsCamera.GetComponent<CameraFollowPlayer>().followPlayer();

        BackgroundManager.singleTon.NextLevel();
	}

	public void NextLevel()
	{
		if (!MainData.Instance.gameSave.guided1)
		{
            MainData.Instance.gameSave.guided1 = true;
            MainData.Instance.gameSave.Save();
        }

        // Stage 0 goes straight to stage 2. Stage n goes to n + 1.
        int newID = stageIndex == 0 ? 2 : stageIndex + 1;

        // Stages past End_关卡循环 wrap back to Start_关卡循环, and Times_关卡循环 counts how many times that
        // happened.
        if (newID > DataManager_StageSeed.End_关卡循环)
        {
            newID = DataManager_StageSeed.Start_关卡循环;
            DataManager_StageSeed.Times_关卡循环++;
        }

        SetLevel(newID, MainData.Instance.dataManager_StageSeed.GetStageSeed(newID).difficultyLevel);
    }

    //这里的关卡序列从 1 开始
    public void SetLevel(int newLevel, int difficultyID)
    {
        // Asking for the current stage and difficulty again does nothing, so no rebuild happens.
        if (stageIndex != newLevel || difficultyLevel != difficultyID)
        {
            lastLineIsKilled = false;
            stageIndex = newLevel;
            difficultyLevel = difficultyID;
            trsBgSky.gameObject.SetActive(false);
            ClearBlocks();
            PlayerLogic.singleTon.NextLevel();
            CreatPrefab(8, 10, styles[stageIndex % 4], colorCount);
            BackgroundManager.singleTon.NextLevel();
        }
	}

    public void Revive()
    {
        // Clears pause and bullet time and refills oxygen. The grid is left as it is.
        singleTon.isPaused = false;
        singleTon.isBulletTime = false;
        MainData.Instance.player.FullOxygen();
    }

    /// <summary>
    /// rect is in grid units, with x and width as columns and y and height as rows. For rect (2, 5,
    /// 3, 2), cells in columns 2 to 4 and rows 0 to 4 are destroyed, and rows 5 and 6 of those
    /// columns become chip type 90. Afterwards every group is rebuilt from the grids.
    /// </summary>
    public void RecombinationGroup(Rect rect)
	{
		//1. 不在 Rect 中的 Block 重新创建组，并计算组之间的相互引用关系
		for (int j = blocks.GetLength(0) - 1; j >= 0; j--)
		{
			for (int i = blocks.GetLength(1) - 1; i >= 0; i--)
			{
				if (blocks[j, i] != null)
				{
					// Blocks are unparented first, because the group objects destroyed below would
					// otherwise take their child blocks with them.
					blocks[j, i].transform.SetParent(null);
					blocks[j, i].myGroup = null;
					if (i >= rect.x
					    && i < rect.x + rect.width
					    && j >= 0
					    && j < rect.y)
					{
						Destroy(blocks[j, i].gameObject);
						blocks[j, i] = null;
						blockIndex[j, i] = -1;
					}
					if (i >= rect.x
					    && i < rect.x + rect.width
					    && j >= rect.y
					    && j < rect.y + rect.height)
					{
						//设置 block 的类型为芯片
						blocks[j, i].myType = ChipGroupType;
						blockIndex[j, i] = ChipGroupType; //ChipGroupType = 90 这是个类型号，不是 blockIndex
					}
				}
			}
		}
		// Only group objects sit under trsBlocks at this point, since all blocks were detached
		// above.
		for (int i = trsBlocks.childCount - 1; i >= 0; i--)
		{
			Destroy(trsBlocks.GetChild(i).gameObject);
		}
		myGroups.Clear();
        // Grouping, borders, up-links and then stability run in the same order as at the end of
        // CreatPrefab. CheckUpGroup needs the groups complete and myGroups filled.
        GroupAllBlocks();
        foreach (var item in myGroups)
		{
			SetBoardNeighbor(item);
			item.CheckUpGroup();
		}
        lastGroup.StableGroup();
	}

	/// <summary>
	/// Clears rows 0 up to rect.height in the columns x up to x + width, plays an effect for each
	/// removed block, and then regroups the remaining blocks. For rect (3, 0, 2, 6), columns 3 and
	/// 4 of rows 0 to 5 are cleared.
	/// </summary>
	public void KillPlayerColumnGroup(Rect rect)
	{
		//1. 不在 Rect 中的 Block 重新创建组，并计算组之间的相互引用关系
		for (int j = blocks.GetLength(0) - 1; j >= 0; j--)
		{
			for (int i = blocks.GetLength(1) - 1; i >= 0; i--)
			{
				if (blocks[j, i] != null)
				{
					blocks[j, i].transform.SetParent(null);
					// This uses rect.height as the row limit, while RecombinationGroup uses
					// rect.y.
					if (i >= rect.x
					    && i < rect.x + rect.width
					    && j >= 0
					    && j < rect.height)
					{
						// The explosion takes its colour from the block's group, so the group is
						// kept until then.
						MakeTexiao_Dabaozha(blocks[j, i]);
						Destroy(blocks[j, i].gameObject);
						blocks[j, i] = null;
						blockIndex[j, i] = -1;
					}
					else
					{
						blocks[j, i].myGroup = null;
					}
				}
			}
		}
		for (int i = trsBlocks.childCount - 1; i >= 0; i--)
		{
			Destroy(trsBlocks.GetChild(i).gameObject);
		}
		myGroups.Clear();
		GroupAllBlocks();
		foreach (var item in myGroups)
		{
			SetBoardNeighbor(item);
			item.CheckUpGroup();
		}
		lastGroup.StableGroup();

        //碎片有可能把下边的 block 覆盖，所以需要重新检查一下是否有 block 掉落
        stableDirty = true;
		dropingDirty = true;
	}


	/// <summary>
	/// Logs blockIndex one row per line, with each value preceded by a comma.
	/// </summary>
	public void Tools_PrintMap()
	{
		string txt = string.Empty;
		for (int i = 0; i < blockIndex.GetLength(0); i++)
		{
			for (int j = 0; j < blockIndex.GetLength(1); j++)
			{
				txt += "," + blockIndex[i, j];
			}
			txt += "\n";
		}
		Debug.Log(txt);
	}

	/// <summary>
	/// Rebuilds every group from blockIndex without removing any block. It then raises both dirty
	/// flags so the next FixedUpdate re-checks drops and stability.
	/// </summary>
	public void RecombinationAllGroup()
	{
	    for (int j = blocks.GetLength(0) - 1; j >= 0; j--)
	    {
	        for (int i = blocks.GetLength(1) - 1; i >= 0; i--)
	        {
	            if (blocks[j, i] != null)
	            {
	                blocks[j, i].transform.SetParent(null);
	                blocks[j, i].myGroup = null;
	            }
	        }
	    }
	    for (int i = trsBlocks.childCount - 1; i >= 0; i--)
	    {
	        Destroy(trsBlocks.GetChild(i).gameObject);
	    }
	    myGroups.Clear();
	    GroupAllBlocks();
	    foreach (var item in myGroups)
	    {
	        SetBoardNeighbor(item);
	        item.CheckUpGroup();
	    }
	    lastGroup.StableGroup();
	    stableDirty = true;
	    dropingDirty = true;
	}

    public void ChangeColorCount()
	{

        colorCount++;
        
		// Cycles 3, 4, 1, 2, 3 and so on.
		if (colorCount > 4)
		{
			colorCount = 1;
		}

		colorCountText.text = "颜色数量" + colorCount;

    }

    /// <summary>
    /// The xCount and yCount arguments are overwritten below: columns are fixed at 8 and rows come
    /// from the stage seed's lines. The grid gets motherLines extra rows at the bottom.
    /// </summary>
    private void CreatPrefab(int xCount, int yCount, StyleSet style, int ColorCount)
    {
        MyPlatform.preloadAds(AdsType.AD_TYPE_FULLSCREEN, 1);

        int motherLines = 8;

        // The head fragment for the stage is matched by stage + 1, and its row count becomes
        // motherLine. Bands for props and hard blocks are spread only over the rows below it.
        FragmentData fd = DataManager_SkinSeed.instance.sd_Skins.FirstOrDefault(f => f.stage == stageIndex + 1 && f.pos == (int)StagePos.Stage_Head);
        int motherLine = fd == null ? 0 : fd.data.GetLength(0);

		xCount = 8;

        SD_Stage ss = MainData.Instance.dataManager_StageSeed.GetStageSeed(stageIndex);

        if (ss == null)
        {
            Debug.LogError("Not found this Stage Seed~~~");
            return;
        }

        yCount = ss.lines;

        // Rows 0 to yCount - 1 hold the level and rows yCount to yCount + 7 hold the type-100
        // bottom.
        blockIndex = new int[yCount + motherLines, xCount];
        blocks = new BaseBlock[yCount + motherLines, xCount];

        List<int> blockType = new List<int>();

        // Every cell starts at -1. Each placement step below only writes to -1 cells, so the step
        // that runs earlier wins.
        for (int j = 0; j < blockIndex.GetLength(0); j++)
        {
            for (int i = 0; i < blockIndex.GetLength(1); i++)
            {
                blockIndex[j, i] = -1;
            }
        }

        for (int i = 0; i < style.colors.Length; i++)
        {
            blockType.Add(i);
        }

        //加入道具
        List<int> props = ss.sd_PropScheme.GetAllPropIds();
        // A prop id of 0 is not placed as an item. Each 0 counts one band for a ringed prop, and
        // the zeros are removed from props.
        int emptyCount = 0;
        string txt = string.Empty;
        for (int j = props.Count - 1; j >= 0; j--)
        {
            txt = txt + props[j] + "_";
            if (props[j] == 0)
            {
                emptyCount++;
                props.RemoveAt(j);
            }
        }
        Debug.Log("txt = " + txt);

        // Each zero in the prop scheme reserves one band of rows for a central prop ringed by hard
        // blocks. Example: 60 lines, a 10-line mother fragment and 5 zeros give bands of 10 rows.
        // A scheme with no zeros has no such bands.
        int hLine = emptyCount > 0 ? (yCount - motherLine) / emptyCount : 0;
		for (int i = 0; i < emptyCount; ++i)
		{
			// Random.Range excludes its upper bound. With yCount 60 and hLine 10, the first band
			// picks rows 51 to 58 and columns 1 to 6, so all eight neighbours stay inside the grid
			// and inside rows 50 to 59.
			int currentLine = yCount - (i + 1) * hLine + 1;
			int TargetLine = currentLine + hLine - 2;
			int randomH = 0;
			int randomV = 0;
			while (true)
			{
				randomH = Random.Range(1, xCount - 1);
				randomV = Random.Range(currentLine, TargetLine);
				if (blockIndex[randomV, randomH] == -1)
				{
					// The ringed prop is stored as plain PropGroupType, that is, prop index 0.
					blockIndex[randomV, randomH] = PropGroupType;
					break;
				}
			}
			//随机生成硬方块
			if (ss.blockNumAroundProp > 0)
			{
				List<Vector2> needDeleted = new List<Vector2>();
				needDeleted.Add(new Vector2(randomH - 1, randomV - 1));
				needDeleted.Add(new Vector2(randomH, randomV - 1));
				needDeleted.Add(new Vector2(randomH + 1, randomV - 1));
				needDeleted.Add(new Vector2(randomH - 1, randomV));
				needDeleted.Add(new Vector2(randomH + 1, randomV));
				needDeleted.Add(new Vector2(randomH - 1, randomV + 1));
				needDeleted.Add(new Vector2(randomH, randomV + 1));
				needDeleted.Add(new Vector2(randomH + 1, randomV + 1));
				// Removes 8 - blockNumAroundProp random neighbours and turns the rest into hard
				// blocks. A value of 3 removes five and keeps three. These writes ignore the -1
				// check.
				for (int j = 0; j < 8 - ss.blockNumAroundProp; j++)
				{
					int randomRemoveIndex = Random.Range(0, needDeleted.Count);
					needDeleted.RemoveAt(randomRemoveIndex);
				}

				for (int j = 0; j < needDeleted.Count; j++)
				{
					blockIndex[(int)needDeleted[j].y, (int)needDeleted[j].x] = HardBlockGroupType;
				}
			}

		}


		int emptyCount2 = 0;
        if (props.Count > 0)
        {

            // The remaining props get equal bands counted up from the bottom of the level. With 50
            // rows below the head and 5 props, hLine is 10, so the first prop lands in rows 50 to
            // 59, the next in rows 40 to 49, and so on.
            hLine = (yCount - motherLine) / props.Count;
            while (props.Count > 0)
            {
                int currentLine = yCount - (emptyCount2 + 1) * hLine;
                int TargetLine = currentLine + hLine;

                while (true)
                {
                    int randomH = Random.Range(0, xCount);
                    int randomV = Random.Range(currentLine, TargetLine);

                    if (blockIndex[randomV, randomH] == -1)
                    {
                        int propr = Random.Range(0, props.Count);
                        // A prop id of 4 becomes code 34. Each chosen id is removed, so every
                        // listed id is placed once.
                        blockIndex[randomV, randomH] = PropGroupType + props[propr];
                        props.RemoveAt(propr);
                        emptyCount2++;
                        break;
                    }
                }
            }

        }

        if (ss.pets != null)
        {
            int petID = ss.GetPetId();
            while (true)
            {
                int randomH = Random.Range(0, xCount);
                // At most one pet is placed, anywhere between the head fragment and the bottom of
                // the level, with code PetGroupType + petID.
                int randomV = Random.Range(motherLine, yCount);

                if (blockIndex[randomV, randomH] == -1)
                {
                    blockIndex[randomV, randomH] = PetGroupType + petID;
                    break;
                }
            }
        }

        //加入硬地块
        if (ss.blockNumMust > 0)
        {
            // blockNumMust hard blocks are spread over equal bottom-up bands, in the same way as
            // the props.
            hLine = (yCount - motherLine) / ss.blockNumMust;
            for (int i = 0; i < ss.blockNumMust; i++)
            {
                int currentLine = yCount - (i + 1) * hLine;
                int TargetLine = currentLine + hLine;

                while (true)
                {
                    int randomH = Random.Range(0, xCount);
                    int randomV = Random.Range(currentLine, TargetLine);

                    if (blockIndex[randomV, randomH] == -1)
                    {
                        blockIndex[randomV, randomH] = HardBlockGroupType;
                        break;
                    }
                }
            }
        }

        //--- 导入碎片 ---
        int motherLineIndex = 0;
        // childLineIndex is the tail fragment's height. It keeps the middle fragments out of the
        // rows reserved for the tail.
        int childLineIndex = 0;

        //母皮
        if (fd != null)
        {
            byte[,] data = difficultyLevel <= 0 ? fd.data : fd.Get变种();
            // The head fragment starts at row 0, and the returned index is where the middle
            // fragments begin.
            motherLineIndex = PutFragmentInMap(data, motherLineIndex, yCount);
        }

        //母内部皮
        FragmentData fd2 = DataManager_SkinSeed.instance.sd_Skins.FirstOrDefault(f => f.stage == stageIndex+1 && f.pos == (int)StagePos.Stage_Tail);
        if (fd2 != null)
        {
            childLineIndex = fd2.data.GetLength(0);
            byte[,] data = difficultyLevel <= 0 ? fd2.data : fd2.Get变种();
            // The tail fragment is aligned so that its last row is row yCount - 1.
            PutFragmentInMap(data, yCount - childLineIndex, yCount);
        }

        //70~ 130塞入中间碎片
        int max = yCount - childLineIndex;
        // Random middle fragments of the current difficulty are stacked below the head until they
        // reach the tail. The loop stops at once if no fragment matches.
        while (true)
        {
            int curLevel = difficultyLevel;
            List<FragmentData> fds = DataManager_SkinSeed.instance.sd_Skins.Where(f => f.level == curLevel && f.pos == (int)StagePos.Stage_Recruit).ToList();
            if (fds != null && fds.Count > 0)
            {
                FragmentData fd_1 = fds[UnityEngine.Random.Range(0, fds.Count)];
                byte[,] data = difficultyLevel <= 0 ? fd_1.data : fd_1.Get变种();
                motherLineIndex = this.PutFragmentInMap(data, motherLineIndex, max);
                if (motherLineIndex >= max)
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        //---



        //每次开局改变四格颜色
        if (difficultyLevel <= 0)
        {
            List<byte> canRandomType = new List<byte>();
            canRandomType.Add(0);
            canRandomType.Add(1);
            canRandomType.Add(2);
            canRandomType.Add(3);

            List<byte> randomTypes = new List<byte>();

            // Builds a random permutation of 0 to 3, for example [2, 0, 3, 1], so colour 0 becomes
            // 2, colour 1 becomes 0, and so on.
            for (int i = 0; i < 4; i++)
            {
                int rT = UnityEngine.Random.Range(0, canRandomType.Count);
                randomTypes.Add(canRandomType[rT]);
                canRandomType.RemoveAt(rT);
            }

            for (int j = 0; j < blockIndex.GetLength(0); j++)
            {
                for (int i = 0; i < blockIndex.GetLength(1); i++)
                {
                    if (blockIndex[j, i] >= 0 && blockIndex[j, i] < 4)
                    {
                        blockIndex[j, i] = randomTypes[blockIndex[j, i]];
                    }
                }
            }
        }


        //剩余随机方块
        for (int j = 0; j < yCount; j++)
        {
            // Cells still empty in the level rows get a random colour from 0 to
            // style.colors.Length - 1.
            for (int i = 0; i < xCount; i++)
            {
                if (blockIndex[j, i] == -1)
                {
                    blockIndex[j, i] = blockType[Random.Range(0, blockType.Count)];
                }
            }
        }


        //生成母巢
        for (int j = yCount; j < yCount + motherLines; j++)
        {
            // The bottom motherLines rows are all type 100 and form lastGroup.
            for (int i = 0; i < xCount; i++)
            {
                blockIndex[j, i] = lastGroupType;
            }
        }

        // Creates one block per cell, chosen by the code ranges of blockIndex. Each block is then
        // placed at its world position.
        for (int j = 0; j < blockIndex.GetLength(0); j++)
        {
            for (int i = 0; i < blockIndex.GetLength(1); i++)
            {
                int type = blockIndex[j, i];
                if (type == lastGroupType)
                {
                    LastLineBlock block = Instantiate(lastLineBlockPrefab);
                    block.gameObject.SetActive(true);
                    block.hardness = Hardness.Normal;
                    blocks[j, i] = block;
                    blocks[j, i].Inti(style.colors[0], i, j, lastGroupType);
                }
                else if (type == HardBlockGroupType)
                {
                    HarkBlock block = Instantiate(hardBlockPrefab);
                    block.hardness = Hardness.Hard;
                    block.gameObject.SetActive(true);
                    block.Inti(null, i, j, HardBlockGroupType);
                    blocks[j, i] = block;
                }
                else if (type >= PropGroupType && type < PetGroupType)
				{
					// Prop blocks receive their offset from PropGroupType, so code 34 gives 4.
					int pIndex = type - PropGroupType;
					PropBlock block = Instantiate(propPrefab);
					block.hardness = Hardness.Normal;
					block.gameObject.SetActive(true);
					block.Inti(null, i, j, pIndex);
					blocks[j, i] = block;
				}
				else if (type >= PetGroupType && type < PetGroupType+30)
				{
					// Pet blocks receive their offset plus one, so code 50 gives 1.
					int pIndex = type - PetGroupType+1;
					PetBlock block = Instantiate(petPrefab);
					block.hardness = Hardness.Normal;
					block.gameObject.SetActive(true);
					blocks[j, i] = block;
					blocks[j, i].Inti(null, i, j, pIndex);
				}
				else if (type < 10)
				{
					NormalBlock block = Instantiate(blockPrefab);
					block.hardness = Hardness.Normal;
					block.gameObject.SetActive(true);
					blocks[j, i] = block;
					// The colour code is used directly as an index into style.colors.
					blocks[j, i].Inti(style.colors[blockIndex[j, i]], i, j, blockIndex[j, i]);
				}
				SetObjOnGrid(blocks[j, i].gameObject, i, j);
			}
		}

		GroupAllBlocks();
		foreach (var item in myGroups)
		{
			SetBoardNeighbor(item);
			item.CheckUpGroup();
		}
		lastGroup.StableGroup();
    }
	

    /// <summary>
    /// Copies fragment rows into blockIndex starting at row lineIndex, and fills only cells that
    /// are still -1. It stops after the row before maxLineIndex and returns the next free row. For
    /// example, 12 rows placed at row 40 with a maximum of 48 return 48.
    /// </summary>
    private int PutFragmentInMap(byte[,] newData, int lineIndex, int maxLineIndex)
    {
        int x, y;
        int maxH = newData.GetLength(0);

        for (int j = 0; j < maxH; j++)
        {
            for (int i = 0; i < newData.GetLength(1); i++)
            {

                byte index = newData[j, i];
                x = lineIndex;
                y = i;

                //这个位置没有被占用才行
                if (blockIndex[x, y] == -1)
                {
                    // Fragment byte 5 maps to a hard block, 6 to 11 to props 30 to 35, 12 to 41 to
                    // pets 50 to 79, and 1 to 4 to colours 0 to 3. Byte 0 and other values leave
                    // the cell -1, so it is filled later.
                    if (index == 5)
                    {
                        blockIndex[x, y] = HardBlockGroupType;
                    }
                    else if (index >= 6 && index <= 11)
                    {
                        blockIndex[x, y] = PropGroupType + (index - 6);
                    }
                    else if ( index >= 12 && index < 42 )
                    {
                        blockIndex[x, y] = PetGroupType + (index - 12);
                    }
                    else if (index > 0 && index <= 4)
                    {
                        blockIndex[x, y] = index - 1;
                    }
                }
            }

            lineIndex++;
            
            if (lineIndex >= maxLineIndex)
            {
                break;
            }
        }

        return lineIndex;
    }

    /// <summary>
    /// blockAnchor marks the centre of cell (0, 0). x grows to the right and rows grow downward,
    /// which is why gy is negated.
    /// </summary>
    public void SetObjOnGrid(GameObject obj, int gx, int gy)
	{
		obj.transform.position = blockAnchor.transform.position + new Vector3(gx * blockSize, -gy * blockSize, 0);
	}

	//获取关卡一开始时地图上方的障碍物的分布
	public int[,] GetMapHead()
	{
		// Returns a new 7-row, 8-column array on every call.
		return new int[,]
		{
			{ 99, 99, 99, 99, 2, 99, 99, 99, },
			{ 99, 99, 99, 99, 1, 99, 99, 99, },
			{ 99, 99, 99, 0, 3, 99, 99, 99, },
			{ 99, 99, 99, 3, 99, 99, 99, 99, },
			{ 99, 99, 99, 3, 99, 99, 99, 99, },
			{ 99, 99, 0, 0, 0, 0, 99, 99, },
			{ 99, 1, 1, 1, 1, 1, 1, 99, },
		};
    }

    private void GroupAllBlocks()
	{
		// Scans rows top to bottom and columns left to right. Each cell joins the group of its
		// left or upper neighbour when the codes match, and the two groups merge if both match and
		// differ. For example, in an L of colour 2 at (0,0), (0,1) and (1,1), cell (1,1) joins
		// (1,0)'s group through its upper neighbour.
		for (int j = 0; j < blocks.GetLength(0); j++)
		{
			for (int i = 0; i < blocks.GetLength(1); i++)
			{
				if (blocks[j, i] == null)
				{
					continue;
				}
				//道具类的 块
				if (blocks[j, i].myType == PropGroupType)
				{
					// Blocks of these types always get a group of their own.
					AddBlockToGroup(blocks[j, i], null);
					blocks[j, i].myGroup.hardness = Hardness.Normal;
					blocks[j, i].myGroup.SetSkin();
					blocks[j, i].myGroup.isFood = true;
					blocks[j, i].myGroup.isSingleBlock = true;
				}
				else if (blocks[j, i].myType == PetGroupType)
				{
					AddBlockToGroup(blocks[j, i], null);
					blocks[j, i].myGroup.hardness = Hardness.Normal;
					blocks[j, i].myGroup.isFood = true;
					blocks[j, i].myGroup.isSingleBlock = true;
				}
				//碎片类的 块（可能后续不会有碎片类的 block ）
				else if (blocks[j, i].myType == ChipGroupType)
				{
					BlockGroup group = AddBlockToGroup(blocks[j, i], null);
					blocks[j, i].myGroup.hardness = Hardness.Normal;
					blocks[j, i].myGroup.SetSkin();
					blocks[j, i].myGroup.isFood = false;
					blocks[j, i].myGroup.isSingleBlock = true;
					group.gameObject.AddComponent<ChipLogic>();
				}
                else
                {
                    //相隔第二个涂色块
                    if (TypeIsSame(i, j, -1, 0)) //blocks[j, i - 1]
                    {
                        if (blocks[j, i].myGroup == null)
                        {
                            AddBlockToGroup(blocks[j, i], blocks[j, i - 1].myGroup);
                        }
                        else if (blocks[j, i - 1].myGroup != blocks[j, i].myGroup)
                        {
                            // creatPhase is true here, so the up-group links are not moved.
                            // CheckUpGroup builds them after grouping.
                            MergeGroup(blocks[j, i - 1].myGroup, blocks[j, i].myGroup, true);
                        }
                    }

                    //相邻的涂色块
                    if (TypeIsSame(i, j, 0, -1)) //blocks[j-1, i]
                    {
                        if (blocks[j, i].myGroup == null)
                        {
                            AddBlockToGroup(blocks[j, i], blocks[j - 1, i].myGroup);
                        }
                        else if (blocks[j - 1, i].myGroup != blocks[j, i].myGroup)
                        {
                            MergeGroup(blocks[j - 1, i].myGroup, blocks[j, i].myGroup, true);
                        }
                    }

                    //如果没有与其他组相连，则单独一个组
                    if (blocks[j, i].myGroup == null)
                    {
                        AddBlockToGroup(blocks[j, i], null);
                    }

                    // Only groups of type HardBlockGroupType are hard.
                    blocks[j, i].myGroup.hardness = blocks[j, i].myGroup.myType == HardBlockGroupType ? Hardness.Hard : Hardness.Normal;
                    blocks[j, i].myGroup.SetSkin();
                    blocks[j, i].myGroup.isFood = false;
                    blocks[j, i].myGroup.isSingleBlock = false;
                }
			}
		}
	}

	//设置 block 的身份组信息设置好
	private void SetBoardNeighbor(BlockGroup group)
	{
		// Flag order: left, right, above, below, above-left, above-right, below-left, below-right.
		// A negative y offset is the row above.
		bool[] isSames = new bool[8];
		// Every block of the group is set to BlockGroup.normalColor after Reflesh.
		Color color = BlockGroup.normalColor;
		foreach (var item in group.myBlocks)
		{
			isSames[0] = TypeIsSame(item.myIndex.x, item.myIndex.y, -1, 0);
			isSames[1] = TypeIsSame(item.myIndex.x, item.myIndex.y, 1, 0);
			isSames[2] = TypeIsSame(item.myIndex.x, item.myIndex.y, 0, -1);
			isSames[3] = TypeIsSame(item.myIndex.x, item.myIndex.y, 0, 1);
			isSames[4] = TypeIsSame(item.myIndex.x, item.myIndex.y, -1, -1);
			isSames[5] = TypeIsSame(item.myIndex.x, item.myIndex.y, 1, -1);
			isSames[6] = TypeIsSame(item.myIndex.x, item.myIndex.y, -1, 1);
			isSames[7] = TypeIsSame(item.myIndex.x, item.myIndex.y, 1, 1);
			item.Reflesh(isSames);
			item.SetColor(color);
		}
	}

	//往组里添加 block ，如果未指定组，则创建一个新的组，并将 block 添加进去
	BlockGroup AddBlockToGroup(BaseBlock block, BlockGroup group)
	{
		// A null block returns null and creates no group.
		if (block == null)
		{
			return null;
		}
		if (group == null)
		{
			// A new group takes the block's position and type, is parented under trsBlocks, and is
			// added to myGroups so that later rebuilds and dirty checks see it.
			group = Instantiate(groupPrefab);
			group.gameObject.SetActive(true);
			group.transform.position = block.transform.position;
			group.myType = block.myType;
			group.transform.SetParent(trsBlocks);
			myGroups.Add(group);
		}
		group.myBlocks.Add(block);
		block.transform.SetParent(group.transform);
		block.myGroup = group;
		// A group that receives a type-100 block becomes lastGroup.
		if (block.myType == lastGroupType)
		{
			lastGroup = group;
		}
		return group;
	}

	//两个组发生了合并，需要将 groupB 合并到 groupA 中来
	private void MergeGroup(BlockGroup groupA, BlockGroup groupB, bool creatPhase)
	{
		// After setup, groupB's up-links are passed to groupA, and every group that pointed at
		// groupB is repointed at groupA.
		if (!creatPhase)
		{
			foreach (var item in groupB.upGroups)
			{
				groupA.SetupUpGroup(item);
			}
			foreach (var item in myGroups)
			{
				if (item.upGroups.Contains(groupB))
				{
					item.upGroups.Remove(groupB);
					item.SetupUpGroup(groupA);
				}
			}
		}
		// Blocks are moved into groupA and reparented before groupB is destroyed, because
		// destroying groupB would otherwise destroy them too.
		for (int i = groupB.myBlocks.Count - 1; i >= 0; i--)
		{
			BaseBlock item = groupB.myBlocks[i];
			groupA.myBlocks.Add(item);
			item.transform.SetParent(groupA.transform);
			item.myGroup = groupA;
		}
		// Keeps lastGroup valid when the bottom group is the one absorbed.
		if (lastGroup == groupB)
		{
			lastGroup = groupA;
		}
        // Destroy only takes effect at the end of the frame. Removing groupB from myGroups
        // immediately keeps the loops in this frame away from it.
        myGroups.Remove(groupB);
        Destroy(groupB.gameObject);
	}

	private void ClearBlocks()
	{
		// Destroying each group also removes its child blocks. blockIndex and blocks are not reset
		// here, so callers rebuild them through CreatPrefab.
		for (int i = 0; i < myGroups.Count; i++)
		{
			if (myGroups[i] != null)
			{
				Destroy(myGroups[i].gameObject);
			}
		}
		myGroups.Clear();
	}

	public BaseBlock GetBlock(BlockIndex index)
	{
		return GetBlock(index.x, index.y);
	}

	/// <summary>
	/// posX is the column and posY is the row. Any position outside the grid returns null instead
	/// of throwing.
	/// </summary>
	public BaseBlock GetBlock(int posX, int posY)
	{
		if (posX < 0
		    || posX >= blockIndex.GetLength(1)
		    || posY < 0
		    || posY >= blockIndex.GetLength(0))
		{
			return null;
		}
		return blocks[posY, posX];
	}

    /// <summary>
    /// h is the column and v is the row.
    /// </summary>
    public bool IsOutofMapRect(int h, int v)
    {
        if (h < 0
             || h >= blocks.GetLength(1)
             || v < 0
             || v >= blocks.GetLength(0))
        {
            return true;
        }

        return false;
    }

	//指定 x,y 对应的 block 是否可以被角色踩到
	public bool BlockCanMove(int posX, int posY)
	{
		// Empty cells, including cells outside the grid, count as passable.
		BaseBlock b = GetBlock(posX, posY);
		if (b == null)
		{
			return true;
		}
		// This reads b.myGroup.myType directly, so a block in the grid is expected to have a
		// group.
		if (b.myGroup.myType == PropGroupType
            || b.myGroup.myType == PetGroupType)
		{
			return true;
		}
		return false;
	}

	public BlockGroup GetGroup(int posX, int posY)
	{
		// Returns null for empty cells and for cells outside the grid.
		BaseBlock b = GetBlock(posX, posY);
		if (b != null)
		{
			return b.myGroup;
		}
		return null;
	}

	//检查当前位置是否存在 block，且 block 的类型与目标位置的 block 类型是否一致，以确定是否属于同一个组
	private bool TypeIsSame(int posX, int posY, int offsetX, int offsetY)
	{
		// Both cells must lie inside the grid and hold a block. Blocks match only on an exact
		// code, so props 31 and 32 do not join.
		if (   posX < 0 || posX >= blockIndex.GetLength(1)
			|| posY < 0 || posY >= blockIndex.GetLength(0)
			|| blocks[posY, posX] == null)
		{
			return false;
		}
		int posXTarget = posX + offsetX;
		int posYTarget = posY + offsetY;
		if (   posXTarget < 0 || posXTarget >= blockIndex.GetLength(1)
			|| posYTarget < 0 || posYTarget >= blockIndex.GetLength(0)
			|| blocks[posYTarget, posXTarget] == null) {
			return false;
		}
		return blockIndex[posY, posX] == blockIndex[posYTarget, posXTarget];
	}

	public void ReceiveClick(Vector3 pos)
	{
		// Stored for ProcessClicked, which acts on this position later.
		lastClickPosition = pos;
		Vector3 p = pos - blockAnchor.position;
		// Rounding works because blockAnchor is a cell centre. An offset of (3.7, -5.3) gives
		// column 2 and row 3.
		int inputIndexX = Mathf.RoundToInt(p.x / blockSize);
		int inputIndexY = -Mathf.RoundToInt(p.y / blockSize);

		// While a guide block is set, clicks on any other cell are ignored.
		if(GuideMask.GuidBlock != null)
		{
			if(GuideMask.GuidBlock.x != inputIndexX
				|| GuideMask.GuidBlock.y != inputIndexY)
			{
				return;
			}
		}

		BlockIndex inputIndex = new BlockIndex(inputIndexX, inputIndexY);

		BaseBlock inputBlock = GetBlock(inputIndex);

		//是否已经在此位置上了
		bool isHerePosition = PlayerLogic.singleTon.myPos.x == inputIndex.x && PlayerLogic.singleTon.myPos.y == inputIndex.y;
		// Passes false so that this preview does not move the pet. Clicking the player's own empty
		// cell shows no cursor.
		if (inputBlock == null) {
			//鼠标确认行为时不移动宠物
			List<BlockIndex> path = PlayerLogic.singleTon.FindPath(inputIndex, false);
			if (!isHerePosition)
			{
				if (path == null)
				{
					Cursor.instance.ShowRed(inputIndex.x, inputIndex.y);
				}
				else
				{
					Cursor.instance.ShowGreen(inputIndex.x, inputIndex.y);
				}
			}
		} else if (inputBlock.myGroup.isFood) {
			//鼠标确认行为时不移动宠物
			List<BlockIndex> path = PlayerLogic.singleTon.FindPath(inputIndex, false);
			if (path == null)
			{
				Cursor.instance.ShowRed(inputIndex.x, inputIndex.y);
			}
			else
			{
				Cursor.instance.ShowGreen(inputIndex.x, inputIndex.y);
			}
		} else {

			//鼠标确认行为时不移动宠物
			List<BlockIndex> path = PlayerLogic.singleTon.FindPath(inputIndex, true);

            bool drilled = false;
			// A solid, non-hard block with no path still shows green if one of the player's four
			// neighbours belongs to the same group, because the drill is then aimed at that
			// neighbour.
			if (inputBlock.myGroup.myType != HardBlockGroupType && path == null) {
				BlockIndex cacheIndex = IsNearClickBlock(inputIndex);
                if (cacheIndex != null) {
					inputIndex = cacheIndex;
					drilled = true;
				}
			}

			if (path == null && !drilled) {
				Cursor.instance.ShowRed(inputIndex.x, inputIndex.y);
			} else {
                Cursor.instance.ShowGreen(inputIndex.x, inputIndex.y);
            }
		}
	}

	//点击雷达所在的信息屏幕的区域，也会触发此过程，只不过这个时候 lastClickPosition 的坐标是 v999，也就是坐标为负，导致接下来的 pos.x / blockSize 导致 x < 0 ,从而不会触发任何动作
	public void ProcessClicked()
	{
		if (lastClickPosition == v999)
		{
			return;
		}
		Vector3 pos = lastClickPosition;
		// Resetting to v999 makes sure each stored click is processed only once.
		lastClickPosition = v999;
		// When the player cannot move, the click is still used up.
		if (!PlayerLogic.singleTon.CanMove())
		{
			return;
		}
		// Any queued moves are dropped before a new order is given.
		PlayerLogic.singleTon.moveArray.Clear();
		Vector3 p = pos - blockAnchor.position;

		int inputIndexX = Mathf.RoundToInt(p.x / blockSize);
		int inputIndexY = -Mathf.RoundToInt(p.y / blockSize);

        //输入的 X Y 坐标指向的格子不可用
        if (GuideMask.GuidBlock != null)
		{
			if(GuideMask.GuidBlock.x != inputIndexX
				|| GuideMask.GuidBlock.y != inputIndexY)
			{
				return;
			}
        }

        BlockIndex inputIndex = new BlockIndex(inputIndexX, inputIndexY);
		BaseBlock inputBlock = GetBlock(inputIndex);
		if (inputBlock == null) {
			PlayerLogic.singleTon.MoveOrder(inputIndex);
		} else if (inputBlock.myGroup.isFood) {
			PlayerLogic.singleTon.MoveOrder(inputIndex);
		} else {
            //存在 block 且该 block 不是道具
            if (inputBlock.myGroup.myType != HardBlockGroupType && PlayerLogic.singleTon.FindPath(inputIndex, true) == null) {
				// The drill is redirected to a neighbouring cell of the same group. If none
				// exists, the order targets the clicked cell.
				BlockIndex cacheIndex = IsNearClickBlock(inputIndex);
				if (cacheIndex != null) {
					inputIndex = cacheIndex;
				}
			}
			// Hard blocks and reachable blocks are drilled at the clicked cell.
			PlayerLogic.singleTon.DrillOrder(inputIndex);
		}
	}

	public BlockIndex IsNearClickBlock(BlockIndex clickedIndex)
	{
		BlockIndex playerIndex = PlayerLogic.singleTon.myPos;

        List<BlockIndex> neighbors = new List<BlockIndex>();
		// Checked in the order below, right, left and above. The first neighbour in the clicked
		// block's group is returned.
		neighbors.Add(new BlockIndex(playerIndex.x, playerIndex.y + 1));
		neighbors.Add(new BlockIndex(playerIndex.x + 1, playerIndex.y));
		neighbors.Add(new BlockIndex(playerIndex.x - 1, playerIndex.y));
		neighbors.Add(new BlockIndex(playerIndex.x, playerIndex.y - 1));

		foreach (var other in neighbors) {
            if (AreWeBrothers(other, clickedIndex)) {
				return other;
			}
		}
		return null;
	}

	public bool AreWeBrothers(BlockIndex ia, BlockIndex ib)
	{
		// Returns true only when both cells hold blocks from the same group.
		BaseBlock ba = GetBlock(ia);
		if (ba == null) {
			return false;
		}
		BaseBlock bb = GetBlock(ib);
		if (bb == null) {
			return false;
		}
		if (ba.myGroup == bb.myGroup) {
			return true;
		}
		return false;
	}

	public Vector3 IndexToWorldPos(BlockIndex index)
	{
		// The z value comes from the player, so positions line up with the player's depth.
		return blockAnchor.position + new Vector3(blockSize * index.x, -blockSize * index.y, PlayerLogic.singleTon.transform.position.z);
	}

	public BlockIndex WorldPosToIndex(Vector3 WorldPos)
	{
		// The half-cell shift makes floor act like rounding. With the anchor at the origin, (2.6,
		// -4.6) gives floor(1.94) = 1 and floor(3.06) = 3.
		return new BlockIndex(
			Mathf.FloorToInt((WorldPos.x - (blockAnchor.position.x - blockSize * 0.5f)) / blockSize),
			Mathf.FloorToInt(((blockAnchor.position.y + blockSize * 0.5f) - WorldPos.y) / blockSize));
	}

	public void GroupDroped(BlockGroup group)
	{
		// All old cells are cleared before any new one is written, so blocks stacked in one column
		// do not erase each other. For a group at rows 3 and 4, both cells are cleared first and
		// then rows 4 and 5 are written.
		foreach (var item in group.myBlocks)
		{
			// Only cells that this block still owns are cleared.
			if (blocks[item.myIndex.y, item.myIndex.x] == item)
			{
				blockIndex[item.myIndex.y, item.myIndex.x] = -1;
				blocks[item.myIndex.y, item.myIndex.x] = null;
			}
		}
		bool gameOver = false;
		foreach (var item in group.myBlocks)
		{
			int tmp = item.myIndex.y + 1;
			// A block that would move below the last row ends the game. The remaining blocks are
			// not moved.
			if (tmp >= blockIndex.GetLength(0))
			{
				gameOver = true;
                break;
			}
			item.myIndex.y++;
			blockIndex[item.myIndex.y, item.myIndex.x] = item.myType;
			blocks[item.myIndex.y, item.myIndex.x] = item;
		}
		// Stops at the first block whose TouchPlayer returns true.
		foreach(var b in this.blocks)
        {
            if(b!= null && b.TouchPlayer())
            {
                break;
            }
        }

		// On game over, each block plays an effect and the group is destroyed immediately. The
		// grid is left as written above.
		if (gameOver)
		{
			foreach (var item in group.myBlocks)
			{
				MakeTexiao_Dabaozha(item);
			}
			DestroyImmediate(group.gameObject);
		}
		else
		{
			// Marks the group for DropingDirtyCheck, which merges it with its neighbours on the
			// next FixedUpdate.
			group.myStat = GroupStat.dropconfirming;
		}
		dropingDirty = true;
		stableDirty = true;
	}

	//销毁刚刚掉落导致爆炸的 block
	public void KillBlockInf(BaseBlock block)
	{
		// Only the grid entries are cleared. The block object and its group are left untouched.
		blockIndex[block.myIndex.y, block.myIndex.x] = -1;
		blocks[block.myIndex.y, block.myIndex.x] = null;
	}

	//销毁整个组，包括块
	public void DestroyGroup(BlockGroup group)
	{
        if (group != null)
        {
            // Cells already taken by another block are kept.
            foreach (var item in group.myBlocks)
            {
                if (blocks[item.myIndex.y, item.myIndex.x] == item)
                {
                    KillBlockInf(item);
                }
            }

            // Up-links to the destroyed group are removed so that stability checks do not follow
            // it.
            foreach (var item in myGroups)
            {
                //检查该 block 是否存在于其他 block 的 upGroups 连接列表中，如果有，则将其移除
                if (item.upGroups.Contains(group))
                {
                    item.upGroups.Remove(group);
                }
            }
            // stableDirty makes the next FixedUpdate re-check which groups are still supported.
            Destroy(group.gameObject);
            stableDirty = true;
        }
	}

	private void StableDirtyCheck()
	{
		// The flag is cleared first, so any flags raised during this check are handled on the next
		// FixedUpdate.
		stableDirty = false;
		// Only stable groups are reset, together with their checkedTag. Groups that are dropping
		// or being destroyed keep their state.
		foreach (var item in myGroups)
		{
			if (item.myStat == GroupStat.stable)
			{
				item.myStat = GroupStat.notStable;
				item.checkedTag = false;
			}
		}
		// The stability check restarts from the bottom group.
		lastGroup.StableGroup();
	}

	private void DropingDirtyCheck()
	{
		// Cleared first, so drops raised during the merge are handled on the next FixedUpdate.
		dropingDirty = false;
		List<BlockGroup> droping = new List<BlockGroup>();
		foreach (var item in myGroups)
		{
			if (item.myStat == GroupStat.dropconfirming)
			{
				droping.Add(item);
				// CheckDownGroup runs for every dropped group before any merge happens.
				item.CheckDownGroup();
			}
		}

		//合并状态为 dropconforming 的同种块
		for (int i = 0; i < droping.Count; i++)
		{
			// Entries that compare equal to null are skipped.
			if (droping[i] == null)
			{
				continue;
			}
			//获取 droping[i] 周围的相邻组
			List<BlockGroup> tempGroup = droping[i].CheckNeiborGroup();
			if (tempGroup.Count > 0)
			{
				for (int j = 0; j < tempGroup.Count; j++)
				{
					// Passes false, so up-links are moved along with the blocks.
					MergeGroup(droping[i], tempGroup[j], false);
				}

				//合并结束以后还需要重新设置 block 的身份组信息
				SetBoardNeighbor(droping[i]);

				//如果组不小于 4 个块，则消灭块
				if (   !droping[i].isSingleBlock
					&& droping[i].myBlocks.Count >= 4)
				{
					UtilityClass.PlaySound(singleTon.clip破碎);
					droping[i].myStat = GroupStat.destroying;
				}
			}
		}
	}

	/// <summary>
	/// Index of the last row. Sixty level rows plus eight bottom rows give 67.
	/// </summary>
	public int LineNum()
	{
		return blocks.GetLength(0) - 1;
	}

	/// <summary>
	/// Sixty-seven rows give 1.8 × 67 = 120.6 units.
	/// </summary>
	public float GetMapHeight()
    {
		return blockSize * LineNum();
    }



    public static void MakeTexiao_礼花(Vector3 pos)
    {
        GameObject obj = GameObject.Instantiate(singleTon.SeedTeXiao_Firework_Orange);
        obj.SetActive(true);
        obj.transform.localScale = Vector3.one * 1f;

        // The effect is placed at z -100.
        pos.z = -100;

        obj.transform.position = pos;
    }

    public static void MakeTexiao_Dabaozha(BaseBlock block)
    {
        // The position and group type are captured now, because the coroutine runs later and the
        // block may already be destroyed by then.
        Vector3 pos = block.transform.position;
        int myType = -1;

        if(block.myGroup!=null)
        {
            myType = block.myGroup.myType;
        }
        // Runs on singleTon, so the effect is dropped if the manager is destroyed during the
        // delay.
        singleTon.StartCoroutine(MakeTexiao_DabaozhaEx(pos, myType));
    }

    static System.Collections.IEnumerator MakeTexiao_DabaozhaEx(Vector3 pos,int myType)
    {
        // A random delay of 0 to 0.2 seconds spreads out effects started together, for example one
        // per block on game over.
        float t = UnityEngine.Random.Range(0f, 0.2f);
        yield return new WaitForSeconds(t);

        GameObject objUI = GameObject.Instantiate(singleTon.SeedTeXiao_BlockDestory);
        objUI.SetActive(true);
        objUI.transform.localScale = Vector3.one * 1f;

        pos.z = -100;

        objUI.transform.position = pos;

        var color = new Color32(51, 153, 255, 255);

        // Colour types 0 to 3 and the bottom type 100 each get their own colour. All other types,
        // including -1 for a block without a group, use the default.
        switch (myType)
        {
            case 0:
                color = new Color32(51, 153, 255, 255);
                break;
            case 1:
                color = Color.green;
                break;
            case 2:
                color = Color.red;
                break;
            case 3:
                color = Color.yellow;
                break;
            case 100:
                color = new Color32(51, 204, 255, 200);
                break;
            default:
                color = new Color32(255, 118, 35, 255);
                break;
        }

        // The prefab is expected to carry a ParticleSystem on its root object.
        ParticleSystem ps = objUI.transform.GetComponent<ParticleSystem>();
        ps.startColor = color;
    }
}
