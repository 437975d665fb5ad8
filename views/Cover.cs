using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The title scene and the screens it loads: the title, the menu strip, the role selector,
/// the currency bar, the energy form and the upgrade form.
/// </summary>
public static partial class Views
{
	static partial void RegisterCover()
	{
		Engine.Scenes["Cover"] = SetupCover;
		Engine.Prefabs["UI/Cover"] = BuildCover;
		Engine.Prefabs["UI/MenuView"] = BuildMenuView;
		Engine.Prefabs["UI/RoleSelector"] = BuildRoleSelector;
		Engine.Prefabs["UI/RoleItem"] = BuildRoleItem;
		Engine.Prefabs["UI/ResView"] = BuildResView;
		Engine.Prefabs["UI/EnergyForm"] = BuildEnergyForm;
		Engine.Prefabs["UI/Upgrade"] = BuildUpgrade;
		Engine.Prefabs["UI/UpgradeItem"] = BuildUpgradeItem;
		Engine.Prefabs["UI/BigClound"] = () => Node("BigClound", null, typeof(RectTransform), typeof(Image), typeof(UpBigClound));
		Engine.Prefabs["UI/UpStarUI"] = () => Node("UpStarUI", null, typeof(RectTransform), typeof(Image), typeof(UpStarUI));
		Engine.Assets["Font/BRLNSDB_3"] = Engine.Assets["Font/华康海报体W12"] = typeof(Font);
		for (int i = 0; i < 6; i++)
		{
			string name = GD_Character.GetName(i);
			Engine.Prefabs["Prefab/Role/" + name + "/midle"] = () => Node(name, null, typeof(Animator));
		}
	}

	/// <summary>CoverScript opens the title; the canvases carry the slide targets and the effect root.</summary>
	static void SetupCover()
	{
		Node("CoverScript", null, typeof(CoverScript));
		Vector2 size = new Vector2(Screen.width, Screen.height);
		Transform canvas = Node("Canvas", null, typeof(RectTransform), typeof(Canvas), typeof(UIFont)).transform;
		((RectTransform)canvas).sizeDelta = size;
		Node("RectUp", canvas).transform.localPosition = new Vector3(0, size.y, 0);
		Node("RectBottom", canvas).transform.localPosition = new Vector3(0, -size.y, 0);
		Node("RectLeft", canvas).transform.localPosition = new Vector3(-size.x, 0, 0);
		Node("RectRight", canvas).transform.localPosition = new Vector3(size.x, 0, 0);
		GameObject forms = Node("FormCanvas", null, typeof(RectTransform), typeof(Canvas), typeof(UIFont), typeof(UIEffectManager));
		forms.GetComponent<RectTransform>().sizeDelta = size;
		forms.GetComponent<UIEffectManager>().root = forms.transform;
		Node("CaptureScreen", null, typeof(CaptureScreen));
		MusicPlayer music = Node("MusicPlayer", null).AddComponent<MusicPlayer>();
		music.isMenu = true;
		music.clipMusic = new[] { Blank<AudioClip>() };
		Node("MyPlatform", null, typeof(MyPlatform));
		Node("ShareSDK", null, typeof(cn.sharesdk.unity3d.ShareSDK));
	}

	/// <summary>A screen's root, stretched over its canvas (Show sets its sizeDelta to zero); LangUI translates its "UI." labels.</summary>
	static GameObject Form(string name)
	{
		return Stretch(Node(name, null, typeof(RectTransform), typeof(LangUI))).gameObject;
	}

	static T Root<T>(string name) where T : Component
	{
		return Form(name).AddComponent<T>();
	}

	static RectTransform Stretch(GameObject go)
	{
		RectTransform rt = go.GetComponent<RectTransform>();
		rt.anchorMin = Vector2.zero;
		rt.anchorMax = Vector2.one;
		return rt;
	}

	/// <summary>
	/// Background, logo star, title, Start (wired by Cover.Start), bottom text and the editor button; the share
	/// template takes the 350-wide capture drawn 10 px in.
	/// </summary>
	static GameObject BuildCover()
	{
		Cover cover = Root<Cover>("Cover");
		Transform t = cover.transform;
		cover._aniClip_果冻出 = Blank<AnimationClip>();
		cover.shareTemplate = new Texture2D(370, 700, TextureFormat.RGB24, false);
		cover.trsBackground_real = Node("Background", t, typeof(Image)).transform;
		cover.trsStar = Node("Star", t, typeof(Image)).transform;
		cover.trsTitle = Node("Title", t, typeof(Image)).transform;
		cover.trsButStart = Btn(t, "But_Start", null).transform;
		Label(cover.trsButStart, "Text", "UI.开始游戏");
		cover.trsBottomText = Label(t, "BottomText").transform;
		Btn(t, "But_Edit", cover.Callback_Btn_EditFragment);
		return cover.gameObject;
	}

	/// <summary>One child per MenuViewState, in its order: Book, Option, Cover, RoleSelector.</summary>
	static GameObject BuildMenuView()
	{
		MenuView menu = Root<MenuView>("MenuView");
		Transform book = Node("Book", menu.transform).transform;
		Btn(book, "But_Return", null);
		menu.btnPlay_图鉴 = Btn(book, "But_Play", null);
		menu.btnShare_图鉴 = Btn(book, "But_Share", menu.Btn_图鉴分享);
		Btn(Node("Option", menu.transform).transform, "But_Close", null);
		Btn(Node("Cover", menu.transform).transform, "But_Option", null);
		Transform role = Node("RoleSelector", menu.transform).transform;
		Btn(role, "But_Option", null);
		menu.btnPlay_选角色 = Btn(role, "But_Play", null);
		Label(menu.btnPlay_选角色.transform, "Text", "UI.出发");
		Node("New", Btn(role, "But_Book", null).transform, typeof(Image));
		return menu.gameObject;
	}

	/// <summary>One page per character; the arrows and dots are the page view's own.</summary>
	static GameObject BuildRoleSelector()
	{
		RoleSelector selector = Root<RoleSelector>("RoleSelector");
		Transform t = selector.transform;
		Transform list = Stretch(Node("RoleListView", t, typeof(RectTransform)));
		GridPageViewII grid = Node("Layout", list, typeof(RectTransform)).AddComponent<GridPageViewII>();
		grid.ColumnCount = grid.RowCount = 1;
		grid.BtnLeft = Btn(t, "But_Left", null);
		grid.BtnRight = Btn(t, "But_Right", null);
		grid.togglePoints = Node("Points", t).AddComponent<TogglePoints>();
		Node("Mark", Node("Point", grid.togglePoints.transform, typeof(Image)).transform, typeof(Image));
		grid.clip翻页 = Blank<AudioClip>();
		return selector.gameObject;
	}

	/// <summary>A character page: name, detail, the model's anchor, and Activate (with its price) or Upgrade.</summary>
	static GameObject BuildRoleItem()
	{
		RoleItem item = Node("RoleItem", null, typeof(RectTransform)).AddComponent<RoleItem>();
		Transform t = item.transform;
		Label(t, "Txt_RoleName");
		Label(t, "Txt_Detail");
		Node("Icon", t, typeof(RectTransform));
		item.but_Activity = Btn(t, "But_Activity", item.Btn_角色激活).transform;
		Node("Icon_Gold", item.but_Activity, typeof(Image));
		Node("Icon_Gem", item.but_Activity, typeof(Image));
		Label(item.but_Activity, "Text");
		item.but_Upgrade = Btn(t, "But_Upgrade", item.Btn_升级).transform;
		item.trsNew = Node("New", item.but_Upgrade, typeof(Image)).transform;
		return item.gameObject;
	}

	/// <summary>Mana with its refill time, gold and gems, each with an add button, and the free-gold video.</summary>
	static GameObject BuildResView()
	{
		ResView res = Root<ResView>("ResView");
		res.trsManaValue = Counter(res.transform, "Mana", out res.trsManaBut);
		res.trsManaTime = Label(res.trsManaValue.parent, "Time").transform;
		res.trsGoldValue = Counter(res.transform, "Gold", out res.trsGoldBut);
		res.trsDiamondValue = Counter(res.transform, "Gem", out res.trsDiamondBut);
		res.trsBtnAds = Btn(res.transform, "But_Ads", res.Btn_GetFreeGoldByAds).transform;
		Label(res.trsBtnAds, "Text", "UI.免费金币");
		res.clip发财了 = res.clip有宝石 = Blank<AudioClip>();
		return res.gameObject;
	}

	static Transform Counter(Transform parent, string name, out Transform but)
	{
		Transform t = Node(name, parent).transform;
		Node("Icon", t, typeof(Image));
		but = Btn(t, "But_Add", null).transform;
		return Label(t, "Value").transform;
	}

	/// <summary>Panel: close and pay (price text); Max replaces it when mana is full, its Ok closes the form.</summary>
	static GameObject BuildEnergyForm()
	{
		EnergyForm form = Root<EnergyForm>("EnergyForm");
		form.trsBuy = Node("Panel", form.transform).transform;
		Label(form.trsBuy, "Title", "UI.补充最大体力");
		Btn(form.trsBuy, "But_Close", null);
		Label(Btn(form.trsBuy, "pay", null).transform, "Text");
		form.trsMax = Node("Max", form.transform).transform;
		Label(form.trsMax, "Title", "UI.体力已满");
		Label(Btn(form.trsMax, "But_Ok", form.Btn_已满点确定).transform, "Text", "UI.确定");
		return form.gameObject;
	}

	/// <summary>Close and the list the five skill rows go in; UpgradeRes holds the skill icons.</summary>
	static GameObject BuildUpgrade()
	{
		Upgrade upgrade = Root<Upgrade>("Upgrade");
		upgrade.clip升级 = Blank<AudioClip>();
		Sprite icon = Blank<Sprite>();
		upgrade.gameObject.AddComponent<UpgradeRes>().res = new[] { icon, icon, icon, icon, icon };
		Transform panel = Node("Panel", upgrade.transform).transform;
		Label(panel, "Title", "UI.升级");
		Btn(panel, "But_Close", null);
		Node("Layout", Node("ListView", panel).transform);
		return upgrade.gameObject;
	}

	/// <summary>A skill row: icon, name, text, level pips (child 1 lit), the price button or MaxLevel.</summary>
	static GameObject BuildUpgradeItem()
	{
		UpgrageItem item = Node("UpgradeItem", null, typeof(RectTransform)).AddComponent<UpgrageItem>();
		Transform t = item.transform;
		Node("Icon", t, typeof(Image));
		Label(t, "Name");
		Label(t, "Describe");
		Transform lv = Node("Lv", t).transform;
		for (int i = 0; i < 5; i++)
		{
			Transform pip = Node("Pip", lv, typeof(Image)).transform;
			Node("Back", pip, typeof(Image));
			Node("On", pip, typeof(Image));
		}
		Transform but = Btn(t, "But_Upgrade", null).transform;
		Node("Icon_Gold", but, typeof(Image));
		Node("Icon_Gem", but, typeof(Image));
		Label(but, "Text");
		Label(Node("MaxLevel", t, typeof(Image)).transform, "Text", "UI.最高等级");
		return item.gameObject;
	}
}
