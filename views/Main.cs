using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run scene and its prefabs: the board's block templates, the intro drill, the characters and their
/// poses, the drill machine, the creatures, the effects and the run's views (oxygen bar, depth, dialog,
/// tutorial mask, "hurry up").
/// </summary>
public static partial class Views
{
	/// <summary>Pose prefabs in PlayerLogic.PlayerAnimatorIndex order.</summary>
	static readonly string[] Poses = { "idle", "run", "action_l", "action_u", "action_d", "jump", "trip", "flat" };

	static partial void RegisterMain()
	{
		Engine.Scenes["Main"] = SetupMain;
		for (int i = 0; i < 6; i++)
		{
			string name = GD_Character.GetName(i);
			Engine.Prefabs["Prefab/Role/" + name] = () => BuildRole(name);
			Engine.Prefabs["Prefab/Role/" + name + "/idle"] = () => Node("idle", null, typeof(SpriteRenderer));
		}
		Engine.Prefabs["Prefab/DrillMachine"] = BuildDrillMachine;
		// The creatures of petSeed_II (ids 0..2) are Pet_001..Pet_003.
		for (int i = 1; i <= 3; i++)
		{
			string name = "Pet_" + i.ToString("000");
			Engine.Prefabs["Prefab/pet/" + name] = () => Node(name, null, typeof(SpriteRenderer));
		}
		Engine.Prefabs["Prefab/TeXiao/CFXM4 Drill Ground Hit (COLLIDE) 1"] = () => Node("BlockHit", null, typeof(ParticleSystem));
		Engine.Prefabs["Prefab/TeXiao/texiao_daji"] = () => Node("DrillSpark", null, typeof(ParticleSystem));
		Engine.Prefabs["UI/TopView"] = BuildTopView;
		Engine.Prefabs["UI/Depth"] = () => BuildDepth(null).gameObject;
		Engine.Prefabs["UI/DialogBox"] = BuildDialogBox;
		Engine.Prefabs["UI/GuideMask"] = BuildGuideMask;
		Engine.Prefabs["UI/Hurryup"] = () => WithImage(Node("Hurryup", null, typeof(RectTransform), typeof(Hurryup)));
		Engine.Prefabs["UI/UpStar"] = () => Node("UpStar", null, typeof(SpriteRenderer), typeof(UpStar));
		Engine.Prefabs["UI/EffectOxyToBar"] = () => WithImage(Node("EffectOxyToBar", null, typeof(RectTransform), typeof(Effect_OxyFlyToBar)));
	}

	/// <summary>
	/// Start runs in creation order, so the objects whose Start sets what another Start reads come first:
	/// BackgroundManager and Story before SceneManager.
	/// The board's cell (x, y) is at BlockAnchor + (1.8x, -1.8y); the player starts on (4, -1) at y 9.8, where
	/// the intro leaves the camera.
	/// </summary>
	static void SetupMain()
	{
		GameObject camObj = Node("Main Camera", null, typeof(Camera), typeof(AudioSource));
		camObj.transform.position = new Vector3(0, 9.8f, -10);
		Camera cam = camObj.GetComponent<Camera>();
		cam.orthographicSize = 13;
		camObj.AddComponent<CameraFollowPlayer>().myTF = camObj.transform;
		Camera ui = Node("UICamera", null, typeof(Camera)).GetComponent<Camera>();
		ui.orthographicSize = 640;

		BackgroundManager bg = Node("BackgroundManager", null).AddComponent<BackgroundManager>();
		bg.backPrefab = Node("Back", bg.transform, typeof(SpriteRenderer)).transform;
		bg.frontPrefab = Node("Front", bg.transform, typeof(SpriteRenderer)).transform;
		bg.backPrefabOffset = 12;
		bg.frontPrefabOffset = 4;
		bg.cameraTF = camObj.transform;

		Story story = Node("Story", null).AddComponent<Story>();
		story.mainCamera = cam;
		story.curState = FastFallingState.Minus;
		story.nextState = FastFallingState.Wait;
		story.trsDrill = Node("Drill", story.transform, typeof(SpriteRenderer), typeof(AudioSource), typeof(Effect_DrillMachineSound)).transform;
		Node("PlayerAnchor", story.trsDrill).transform.localPosition = new Vector3(0, -1, 0);
		Node("RoleStandPoint", story.transform).transform.position = new Vector3(0.9f, 9.8f, 0);

		// The UI camera shows both canvases: the tutorial's arrow is placed through it over the target cell.
		Transform canvas = Node("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
		canvas.GetComponent<Canvas>().worldCamera = ui;
		Node("Board", canvas, typeof(RectTransform), typeof(Image), typeof(CameraRaycastReceiver)).GetComponent<CameraRaycastReceiver>().thisCamera = cam;
		Node("Effect", canvas, typeof(RectTransform));
		DepthView depth = BuildDepth(canvas);
		depth.gameObject.SetActive(false);
		Node("FormCanvas", null, typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>().worldCamera = ui;

		// MainRoot keeps the paused flag Story.Start sets, before SceneManager.Start (ResetBlocks) clears it.
		Node("MainRoot", null, typeof(MainRoot));
		SceneManager sm = Node("SceneManager", null).AddComponent<SceneManager>();
		Transform t = sm.transform;
		sm.styles = new StyleSet[4];
		for (int i = 0; i < 4; i++)
		{
			sm.styles[i] = new StyleSet { colors = new BlockTextureSet[4] };
			for (int c = 0; c < 4; c++)
				sm.styles[i].colors[c] = new BlockTextureSet {
					center = Blank<Sprite>(), left = Sprites(2), right = Sprites(2), up = Sprites(2), down = Sprites(2),
					ul = Sprites(5), ur = Sprites(5), dl = Sprites(5), dr = Sprites(5) };
		}
		sm.blockAnchor = Node("BlockAnchor", t).transform;
		sm.blockAnchor.position = new Vector3(-6.3f, 8, 0);
		sm.trsBlocks = Node("Blocks", t).transform;
		sm.trsBgSky = Node("BgSky", t, typeof(SpriteRenderer)).transform;
		sm.depthView = depth;
		// The prefabs are inactive templates in the scene; the code activates each clone.
		// A colour block's nine slices are drawn by nine renderers; here they sit on the block itself.
		GameObject b = Template("Block", t);
		NormalBlock block = b.AddComponent<NormalBlock>();
		block.center = b.AddComponent<SpriteRenderer>();
		block.left = b.AddComponent<SpriteRenderer>();
		block.right = b.AddComponent<SpriteRenderer>();
		block.up = b.AddComponent<SpriteRenderer>();
		block.down = b.AddComponent<SpriteRenderer>();
		block.ul = b.AddComponent<SpriteRenderer>();
		block.ur = b.AddComponent<SpriteRenderer>();
		block.dl = b.AddComponent<SpriteRenderer>();
		block.dr = b.AddComponent<SpriteRenderer>();
		sm.blockPrefab = block;
		HarkBlock hard = Template("HardBlock", t).AddComponent<HarkBlock>();
		hard.frame = Frames(hard.transform, "hardness", 4, false);
		sm.hardBlockPrefab = hard;
		PropBlock prop = Template("PropBlock", t).AddComponent<PropBlock>();
		prop.frame = Frames(prop.transform, "prop", 6, false);
		sm.propPrefab = prop;
		sm.petPrefab = Template("PetBlock", t).AddComponent<PetBlock>();
		sm.lastLineBlockPrefab = Template("NestBlock", t, typeof(SpriteRenderer)).AddComponent<LastLineBlock>();
		sm.groupPrefab = Template("Group", t).AddComponent<BlockGroup>();
		Effect_PropFly propFly = Template("PropFly", t).AddComponent<Effect_PropFly>();
		propFly.frame = Frames(propFly.transform, "prop", 6, true);
		sm.prefab_effect_PropFly = propFly;
		Effect_PetFly petFly = Template("PetFly", t, typeof(Animator)).AddComponent<Effect_PetFly>();
		petFly.animator = petFly.GetComponent<Animator>();
		Node("Model", petFly.transform);
		sm.prefab_effect_PetFly = petFly;
		sm.SeedTeXiao_Firework_Orange = Template("Firework", t, typeof(ParticleSystem));
		sm.clip钻 = sm.clip破碎 = sm.clip复活 = sm.clip警告 = sm.clip被砸 = Blank<AudioClip>();
		sm.clip解压 = sm.clip拾道具 = sm.clip不可达 = sm.clip冰块 = sm.clip电钻 = Blank<AudioClip>();
		Btn(canvas, "But_SetLevel", sm.Callback_BtnSetLevel);

		Transform cursor = Node("Cursor", null, typeof(Cursor)).transform;
		Node("Green", cursor, typeof(SpriteRenderer));
		Node("Red", cursor, typeof(SpriteRenderer));
		Node("CaptureScreen", null, typeof(CaptureScreen));
		Node("MyPlatform", null, typeof(MyPlatform));
		MusicPlayer music = Node("MusicPlayer", null, typeof(AudioSource)).AddComponent<MusicPlayer>();
		music.clipMusic = new[] { Blank<AudioClip>(), Blank<AudioClip>(), Blank<AudioClip>() };
		Node("ShareSDK", null, typeof(cn.sharesdk.unity3d.ShareSDK));
	}

	static GameObject WithImage(GameObject go)
	{
		Node("Image", go.transform, typeof(Image));
		return go;
	}

	static Sprite[] Sprites(int n)
	{
		Sprite[] s = new Sprite[n];
		for (int i = 0; i < n; i++)
			s[i] = Blank<Sprite>();
		return s;
	}

	static GameObject Template(string name, Transform parent, params System.Type[] components)
	{
		GameObject go = Node(name, parent, components);
		go.SetActive(false);
		return go;
	}

	static SpriteRenderer SpriteChild(Transform parent, string name)
	{
		SpriteRenderer sr = Node(name, parent).AddComponent<SpriteRenderer>();
		sr.sprite = Blank<Sprite>();
		return sr;
	}

	/// <summary>One sprite child a frame; a pickup effect's frames also play an animation.</summary>
	static SpriteRenderer[] Frames(Transform parent, string name, int n, bool animated)
	{
		SpriteRenderer[] frames = new SpriteRenderer[n];
		for (int i = 0; i < n; i++)
		{
			frames[i] = SpriteChild(parent, name + i);
			if (animated)
				frames[i].gameObject.AddComponent<Animator>();
		}
		return frames;
	}

	/// <summary>The player: PlayerLogic with its eight pose prefabs (assets, cloned by SetAnimate) and the shield child.</summary>
	static GameObject BuildRole(string name)
	{
		PlayerLogic player = Node(name, null).AddComponent<PlayerLogic>();
		player.trs = new Transform[Poses.Length];
		for (int i = 0; i < Poses.Length; i++)
			player.trs[i] = Node(Poses[i], null, typeof(SpriteRenderer)).transform;
		player.trsDefense = Node("Shield", player.transform, typeof(SpriteRenderer)).transform;
		player.moveArray = new List<BlockIndex>();
		return player.gameObject;
	}

	/// <summary>The drill machine the drill prop brings: the player rides on PlayerAnchor and lands from PlayerAnchor2.</summary>
	static GameObject BuildDrillMachine()
	{
		DrillMachine drill = Node("DrillMachine", null, typeof(SpriteRenderer), typeof(AudioSource)).AddComponent<DrillMachine>();
		drill.audioSource = drill.GetComponent<AudioSource>();
		drill.effect = drill.gameObject.AddComponent<Effect_DrillMachineSound>();
		drill.effect.audioSource = drill.audioSource;
		drill.clip入场音效 = drill.clip退场音效 = Blank<AudioClip>();
		Node("PlayerAnchor", drill.transform).transform.localPosition = new Vector3(0, 1, 0);
		Node("PlayerAnchor2", drill.transform).transform.localPosition = new Vector3(0, 2, 0);
		return drill.gameObject;
	}

	/// <summary>Pause button, oxygen bar (back, blue and white fills, the anchor that moves with the level), lock and number.</summary>
	static GameObject BuildTopView()
	{
		TopView top = Node("TopView", null, typeof(RectTransform)).AddComponent<TopView>();
		Btn(top.transform, "ButPuase", null);
		Transform oxygen = Node("Oxygen", top.transform, typeof(RectTransform)).transform;
		RectTransform bar = Node("Bar", oxygen, typeof(RectTransform)).GetComponent<RectTransform>();
		bar.sizeDelta = new Vector2(400, 40);
		top.trsBar_back = Node("Bar_back", bar, typeof(Image)).GetComponent<Image>();
		top.trsBar_blue = Node("Bar_blue", bar, typeof(Image)).GetComponent<Image>();
		top.trsBar_white = Node("Bar_white", bar, typeof(Image)).GetComponent<Image>();
		top.trsAnchor = Node("anchor", bar, typeof(RectTransform)).GetComponent<RectTransform>();
		top.trsLock = Node("Lock", oxygen, typeof(Image)).transform;
		top.textNum = Label(oxygen, "Num");
		return top.gameObject;
	}

	static DepthView BuildDepth(Transform parent)
	{
		DepthView depth = Node("Depth", parent, typeof(RectTransform)).AddComponent<DepthView>();
		depth.trsText = Label(depth.transform, "Text").transform;
		depth.clip点数 = Blank<AudioClip>();
		return depth;
	}

	/// <summary>A full-screen panel with the current line; a tap anywhere goes on to the next line.</summary>
	static GameObject BuildDialogBox()
	{
		DialogBox box = Node("DialogBox", null, typeof(RectTransform), typeof(Image)).AddComponent<DialogBox>();
		box.textContext = Label(box.transform, "Text");
		return box.gameObject;
	}

	/// <summary>The mask's background answers a tap off the target (Btn_Space); the arrow over the target cell passes the tap on (Btn_Arrow).</summary>
	static GameObject BuildGuideMask()
	{
		GuideMask mask = Node("GuideMask", null, typeof(RectTransform), typeof(Image)).AddComponent<GuideMask>();
		mask.gameObject.AddComponent<Button>().onClick.AddListener(mask.Btn_Space);
		mask.trsArrow = Btn(mask.transform, "Arrow", mask.Btn_Arrow).transform;
		return mask.gameObject;
	}

	/// <summary>
	/// The board as text for <c>screen</c>: the rows the camera shows, each cell's content, the player,
	/// oxygen and depth, and the screen point of each row and column for <c>tap X Y</c>.
	/// </summary>
	static partial void DescribeBoard(ref string text)
	{
		SceneManager sm = SceneManager.singleTon;
		if (sm == null || sm.blocks == null || PlayerLogic.singleTon == null)
			return;
		Camera cam = Camera.main;
		DataManager_Player p = MainData.Instance.player;
		PlayerLogic player = PlayerLogic.singleTon;
		BlockIndex me = sm.WorldPosToIndex(player.transform.position);
		StringBuilder sb = new StringBuilder("Board: stage " + sm.stageIndex);
		sb.Append(", oxygen " + Mathf.CeilToInt(p.oxygen) + "/" + p.curCharacter.氧气上限 + (p.superOxyEndTime > Time.time ? " (locked)" : ""));
		sb.Append(", depth " + sm.depth + "m, gold " + p.getGold + ", gems " + p.getGem + ", player at cell (" + me.x + "," + me.y + ")");
		if (player.IsSuperDefense())
			sb.Append(", shielded");
		if (player.GetComponent<PlayerInTheCar>() != null)
			sb.Append(", riding the drill machine");
		if (player.curState == PlayerState.HitTimer)
			sb.Append(", flattened");
		if (Story.NowPlaying)
			sb.Append(", intro playing");
		if (sm.isPaused)
			sb.Append(", paused");
		if (GuideMask.GuidBlock != null)
			sb.Append(", tutorial target (" + GuideMask.GuidBlock.x + "," + GuideMask.GuidBlock.y + ")");
		sb.Append('\n');
		sb.Append("Cells: B G R Y colours, #n stone of hardness n, o oxygen, L locked oxygen, S shield, D drill machine, $ gold,\n");
		sb.Append("  * gem, Cn creature n, = nest, x chip, . empty, @ player; after a cell: ~ shaking, v falling, ! breaking.\n");
		sb.Append("tap X Y: X from the column head, Y from the row's start; a tap picks the nearest cell.\n");
		sb.Append("      x:");
		for (int x = 0; x < 8; x++)
			sb.Append(Mathf.RoundToInt(cam.WorldToScreenPoint(sm.blockAnchor.position + new Vector3(x * SceneManager.blockSize, 0, 0)).x).ToString().PadLeft(5));
		sb.Append('\n');
		for (int y = -3; y < sm.blocks.GetLength(0); y++)
		{
			float sy = cam.WorldToScreenPoint(sm.blockAnchor.position + new Vector3(0, -y * SceneManager.blockSize, 0)).y;
			if (sy < 0 || sy > Screen.height)
				continue;
			sb.Append(y.ToString().PadLeft(3)).Append(Mathf.RoundToInt(sy).ToString().PadLeft(5)).Append(':');
			for (int x = 0; x < 8; x++)
				sb.Append((x == me.x && y == me.y ? "@" : Cell(sm.GetBlock(x, y))).PadLeft(5));
			sb.Append('\n');
		}
		text = sb.ToString();
	}

	static string Cell(BaseBlock b)
	{
		if (b == null)
			return ".";
		string s;
		if (b.myType == SceneManager.ChipGroupType)
			s = "x";
		else if (b is PropBlock)
			s = "oLD$*S".Substring((int)((PropBlock)b).propType, 1);
		else if (b is PetBlock)
			s = "C" + (((PetBlock)b).petType - 1);
		else if (b is LastLineBlock)
			s = "=";
		else if (b is HarkBlock)
			s = "#" + (int)b.hardness;
		else
			s = "BGRY".Substring(b.myType, 1);
		if (b.myGroup == null)
			return s;
		switch (b.myGroup.myStat)
		{
			case GroupStat.notStable:
			case GroupStat.shaking: return s + "~";
			case GroupStat.droping:
			case GroupStat.dropconfirming: return s + "v";
			case GroupStat.destroying: return s + "!";
		}
		return s;
	}
}
