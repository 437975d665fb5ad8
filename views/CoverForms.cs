/*
 * Builds the cover forms in code instead of loading them from assets, and registers each builder
 * in Engine.Prefabs under the path the game loads it by. Each builder makes a root with Form or
 * Node, adds the behaviour component, then hangs children whose names and order that component
 * relies on. Fields that need sprites or clips are filled from Blank, so no art has to exist.
 * Lists such as the creature grid and the shop layout start empty. The same Node, Btn and Label
 * helpers are used throughout.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The forms over the title and role screens: options, language, credits, creature book, shop and its messages.</summary>
public static partial class Views
{
	/// <summary>
	/// Each entry maps a path to a builder delegate, so a path only resolves after this has run.
	/// MsgOk and MsgNoYes share one builder.
	/// </summary>
	static partial void RegisterCoverForms()
	{
		Engine.Prefabs["UI/OptionList"] = BuildOptionList;
		Engine.Prefabs["UI/LanguageSelector"] = BuildLanguageSelector;
		Engine.Prefabs["UI/Credits"] = BuildCredits;
		Engine.Prefabs["UI/AmazingCreatures"] = BuildAmazingCreatures;
		Engine.Prefabs["UI/CreaturesItem"] = BuildCreaturesItem;
		Engine.Prefabs["UI/PetInfoBox"] = BuildPetInfoBox;
		Engine.Prefabs["UI/Bengbeng/Bengbeng"] = BuildBengbeng;
		Engine.Prefabs["UI/Shop"] = BuildShop;
		Engine.Prefabs["UI/ShopItem"] = BuildShopItem;
		Engine.Prefabs["UI/WaittingUI"] = BuildWaittingUI;
		Engine.Prefabs["UI/ProcessFailed"] = BuildProcessFailed;
		// The lambdas bind the name and the No flag, so both dialogs come from BuildMessageBox.
		// MsgOk gets a single Yes button labelled Lng_确定.
		Engine.Prefabs["UI/MsgOk"] = () => BuildMessageBox("MsgOk", false);
		Engine.Prefabs["UI/MsgNoYes"] = () => BuildMessageBox("MsgNoYes", true);
	}


	/// <summary>
	/// Calls Blank once per slot, so every entry is filled. A count of 0 gives an empty array, and
	/// a negative count throws when the array is allocated.
	/// </summary>
	static Sprite[] Blanks(int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites[i] = Blank<Sprite>();
		return sprites;
	}

	/// <summary>Five items, each with a child "Image" button, then StartPos last; the root button closes the strip.</summary>
	static GameObject BuildOptionList()
	{
		// Image, Button and CanvasGroup sit on the same object as OptionMenu.
		GameObject root = Node("OptionList", null, typeof(RectTransform), typeof(Image), typeof(Button), typeof(CanvasGroup), typeof(OptionMenu));
		OptionItem_Music music = Node("Music", root.transform).AddComponent<OptionItem_Music>();
		// The chained assignment gives the open and the closed state the same sprite, and the same
		// holds for Sound below.
		music.imgMusicOpen = music.imgMusicClose = Blank<Sprite>();
		Btn(music.transform, "Image", null);
		OptionItem_Sound sound = Node("Sound", root.transform).AddComponent<OptionItem_Sound>();
		sound.imgSoundOpen = sound.imgSoundClose = Blank<Sprite>();
		Btn(sound.transform, "Image", null);
		// Language and Info get their components through Node's type list. Music, Sound and
		// GameCenter use AddComponent instead, because their fields are set afterwards.
		Btn(Node("Language", root.transform, typeof(OptionItem_Lang)).transform, "Image", null);
		Btn(Node("Info", root.transform, typeof(OptionItem_Info)).transform, "Image", null);
		OptionItem_GameCenter gameCenter = Node("GameCenter", root.transform).AddComponent<OptionItem_GameCenter>();
		// Only GameCenter's Image button is bound, to Btn_GameCenter. The other items pass null.
		Btn(gameCenter.transform, "Image", gameCenter.Btn_GameCenter);
		Node("StartPos", root.transform, typeof(RectTransform));
		return root;
	}

	/// <summary>Rows in language order (their sibling index is the language), each with its flag.</summary>
	static GameObject BuildLanguageSelector()
	{
		GameObject root = Form("LanguageSelector");
		root.AddComponent<LanguageSelector>();
		Transform panel = Node("Panel", root.transform).transform;
		Btn(panel, "But_Close", null);
		Transform layout = Node("Layout", Node("ListView", panel).transform).transform;
		// The array order fixes each row's sibling index: Chinese_S 0, English 1, Portuguese 2,
		// Russian 3. Reordering the array changes which language a row stands for.
		foreach (string language in new[] { "Chinese_S", "English", "Portuguese", "Russian" })
			Node("flag", Btn(layout, language, null).transform, typeof(Image));
		return root;
	}

	static GameObject BuildCredits()
	{
		GameObject root = Form("Credits");
		root.AddComponent<Credits>();
		Transform panel = Node("Panel", root.transform).transform;
		// The title text is taken from LangConst rather than written here.
		Label(panel, "Title", LangConst.Lng_关于我们);
		Btn(panel, "But_Close", null);
		return root;
	}

	/// <summary>The book: a paged grid (page buttons and a page count) and the creature pictures (PetRes).</summary>
	static GameObject BuildAmazingCreatures()
	{
		GameObject root = Form("AmazingCreatures");
		root.AddComponent<AmazingCreatures>();
		// PetRes gets an array of 30 blank sprites.
		root.AddComponent<PetRes>().res = Blanks(30);
		Transform panel = Node("Panel", root.transform).transform;
		Label(panel, "Title", LangConst.Lng_神秘生物);
		GameObject listView = Node("ListView", panel, typeof(RectTransform));
		// With 180 by 220 cells, three columns take 540 of the 600 width and three rows take 660
		// of the 720 height.
		listView.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 720);
		GridPageViewII grid = Node("Layout", listView.transform, typeof(RectTransform)).AddComponent<GridPageViewII>();
		grid.CellWidth = 180;
		grid.CellHeight = 220;
		// The page buttons and the page label hang under Panel beside ListView, and the grid holds
		// references to them.
		grid.BtnLeft = Btn(panel, "But_Left", null);
		grid.BtnRight = Btn(panel, "But_Right", null);
		grid.ShowPageText = Label(panel, "Page");
		grid.clip翻页 = Blank<AudioClip>();
		return root;
	}

	/// <summary>One creature: its button (click collects, a long press shows the bubble) and the owned-only content.</summary>
	static GameObject BuildCreaturesItem()
	{
		// CeaturesItem is the component's name as it stands. The root also carries an Image.
		CeaturesItem item = Node("CreaturesItem", null, typeof(RectTransform), typeof(Image)).AddComponent<CeaturesItem>();
		// The light and gray backgrounds share one sprite, and the two clips below also share one
		// clip.
		item.BG_Light = item.BG_Gray = Blank<Sprite>();
		item.iconImages = Blanks(2);
		item.clip收钱 = item.clip摸摸 = Blank<AudioClip>();

		// The Animator is on the clickable child, not on the item root.
		GameObject button = Node("Button", item.transform, typeof(RectTransform), typeof(Image), typeof(Animator));
		Button btn = button.AddComponent<Button>();
		PetLongPress press = button.AddComponent<PetLongPress>();
		// press.item is set before the click is routed, so Btn_Clicked can reach the item. The
		// click goes through PetLongPress and not to the item directly.
		press.item = item;
		btn.onClick.AddListener(press.Btn_Clicked);
		// The sound component is given the same Button that carries the click listener.
		ButtonClickSFX sfx = button.AddComponent<ButtonClickSFX>();
		sfx.button = btn;
		sfx.audioClip = Blank<AudioClip>();
		item.trs_Icon = Node("Icon", button.transform, typeof(RectTransform), typeof(Image)).transform;

		Transform content = Node("ContentOpen", item.transform).transform;
		item.trs_ContentOpen = content;
		item.trs_StarGroup = Node("Stars", content).transform;
		// Makes five images named Star0 to Star4.
		for (int i = 0; i < 5; i++)
			Node("Star" + i, item.trs_StarGroup, typeof(Image));
		item.textCount = Label(content, "Count");
		Transform output = Node("Out", content).transform;
		// This Icon under Out is the item's icon Image. It is separate from trs_Icon, the Icon
		// under the button.
		item.icon = Node("Icon", output, typeof(Image)).GetComponent<Image>();
		item.textOutValue = Label(output, "Value");
		GameObject bar = Node("Bar", content, typeof(RectTransform));
		item.rectBar = bar.GetComponent<RectTransform>();
		// The bar is 150 by 16, and Fill is its only child.
		item.rectBar.sizeDelta = new Vector2(150, 16);
		Node("Fill", bar.transform, typeof(RectTransform), typeof(Image));
		item.trsNew = Node("New", content, typeof(Image)).transform;
		// The info button is inside ContentOpen and is bound to the long-press component's
		// Btn_ShowInfo.
		Btn(content, "But_Info", press.Btn_ShowInfo);
		// InfoAnchor is a child of the item root, not of ContentOpen.
		item.rectInfoAnchor = Node("InfoAnchor", item.transform, typeof(RectTransform)).GetComponent<RectTransform>();
		return item.gameObject;
	}

	static GameObject BuildPetInfoBox()
	{
		PetInfoBox box = Node("PetInfoBox", null, typeof(RectTransform), typeof(Image)).AddComponent<PetInfoBox>();
		// Two sprites go to icons, and imgIcon is the Image that shows one of them.
		box.icons = Blanks(2);
		box.imgIcon = Node("Icon", box.transform, typeof(Image)).GetComponent<Image>();
		box.textOut = Label(box.transform, "Out");
		box.textCount = Label(box.transform, "Count");
		return box.gameObject;
	}

	/// <summary>A coin or gem that bursts out and flies to the bar; the animator's first child (the sparkle) is kept.</summary>
	static GameObject BuildBengbeng()
	{
		Effect_Bengbeng effect = Node("Bengbeng", null, typeof(RectTransform)).AddComponent<Effect_Bengbeng>();
		// The effect gets eight sprites for iconGroup and a single Image to show them on.
		effect.iconGroup = Blanks(8);
		effect.imgGroup = Node("Icon", effect.transform, typeof(Image)).GetComponent<Image>();
		effect.ani = Node("Ani", effect.transform).AddComponent<Animator>();
		// Particle is the Animator node's first and only child.
		Node("Particle", effect.ani.transform);
		return effect.gameObject;
	}

	/// <summary>The shop: its Purchaser (billing) and item pictures (ShopRes) on the root, the list in Panel.</summary>
	static GameObject BuildShop()
	{
		GameObject root = Form("Shop");
		Shop shop = root.AddComponent<Shop>();
		root.AddComponent<ShopRes>().res = Blanks(10);
		// Purchaser lives on the same root as Shop, and the shop holds a reference to it.
		shop.purchaser = root.AddComponent<Purchaser>();
		Transform panel = Node("Panel", root.transform).transform;
		Label(panel, "Title", LangConst.Lng_商店);
		Btn(panel, "But_Close", null);
		// Layout sits inside ListView and starts with no items.
		Node("Layout", Node("ListView", panel).transform);
		return root;
	}

	static GameObject BuildShopItem()
	{
		// The ShopItem component comes from the type list, and none of its children are assigned
		// to fields here.
		GameObject root = Node("ShopItem", null, typeof(RectTransform), typeof(ShopItem));
		Node("Icon", root.transform, typeof(Image));
		Label(root.transform, "Name");
		Label(root.transform, "Describe");
		// The recharge button's Text child is created with no fixed text.
		Label(Btn(root.transform, "But_Recharge", null).transform, "Text");
		return root;
	}

	static GameObject BuildWaittingUI()
	{
		GameObject root = Form("WaittingUI");
		WaittingUI waitting = root.AddComponent<WaittingUI>();
		Transform panel = Node("Panel", root.transform).transform;
		// The star image is handed to WaittingUI as trsStar. The status text comes from LangConst.
		waitting.trsStar = Node("Star", panel, typeof(Image)).transform;
		Label(panel, "Text", LangConst.Lng_正在处理中);
		return root;
	}

	static GameObject BuildProcessFailed()
	{
		GameObject root = Form("ProcessFailed");
		ProcessFailed failed = root.AddComponent<ProcessFailed>();
		Transform panel = Node("Panel", root.transform).transform;
		Label(panel, "Text", LangConst.Lng_连接失败);
		// The close button calls Btn_Closed on ProcessFailed, and its label is Lng_确定.
		Label(Btn(panel, "But_Close", failed.Btn_Closed).transform, "Text", LangConst.Lng_确定);
		return root;
	}

	/// <summary>Title, text and Yes (and No); the out tween fades the CanvasGroup.</summary>
	static GameObject BuildMessageBox(string name, bool withNo)
	{
		GameObject root = Form(name);
		// The CanvasGroup is on the root itself.
		root.AddComponent<CanvasGroup>();
		root.AddComponent<MessageBox>();
		Transform panel = Node("Panel", root.transform).transform;
		Label(panel, "Title");
		Label(panel, "Text");
		// The Yes label depends on withNo: MsgNoYes shows Lng_是的 and MsgOk shows Lng_确定.
		Label(Btn(panel, "But_Yes", null).transform, "Text", withNo ? LangConst.Lng_是的 : LangConst.Lng_确定);
		// The No button exists only when withNo is set, labelled Lng_不要.
		if (withNo)
			Label(Btn(panel, "But_No", null).transform, "Text", LangConst.Lng_不要);
		return root;
	}
}
