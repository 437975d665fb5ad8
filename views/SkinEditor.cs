/*
 * Registers the skin editor scene and the two item prefabs its lists clone. SetupSkinEditor makes
 * a Canvas holding the SkinEditor, a Chessboard, a BrowseView and a NewView. It gives the editor a
 * reference to each and binds every named button straight to a callback on a view or on the board.
 * The board and the new view take their item seeds from Resources.Load at the same paths that
 * RegisterEditor maps to BuildSkinGrid and BuildBrushItem. Those grid and brush items bind their
 * own button to their Callback_Click.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Views
{
	static partial void RegisterEditor()
	{
		Engine.Scenes["SkinEditor"] = SetupSkinEditor;
		Engine.Prefabs["Editor/SkinGrid"] = BuildSkinGrid;
		Engine.Prefabs["Editor/BrushItem"] = BuildBrushItem;
	}

	/// <summary>The fragment editor: the browser, the new/edit view and the board.</summary>
	static void SetupSkinEditor()
	{
		Transform canvas = Node("Canvas", null).transform;
		SkinEditor editor = Node("SkinEditor", canvas).AddComponent<SkinEditor>();

		Chessboard board = Node("Chessboard", canvas).AddComponent<Chessboard>();
		Node("Layout", board.transform);
		// The seed is loaded once, at setup, from the path registered above for BuildSkinGrid.
		board.gridItemSeed = Resources.Load<GameObject>("Editor/SkinGrid");
		editor.chessboard = board;

		BrowseView browse = Node("BrowseView", canvas).AddComponent<BrowseView>();
		Transform tb = browse.transform;
		browse.textPage = Label(tb, "Page");
		browse.text难度级别 = Label(tb, "难度级别");
		browse.text难度 = Label(tb, "难度");
		browse.text所属关卡 = Label(tb, "所属关卡");
		browse.text关内位置 = Label(tb, "关内位置");
		Btn(tb, "LevelLeft", browse.Callback_Btn_难度left);
		Btn(tb, "LevelRight", browse.Callback_Btn_难度Right);
		Btn(tb, "Left", browse.Callback_BtnLeft);
		Btn(tb, "Right", browse.Callback_BtnRight);
		Btn(tb, "New", browse.Callback_BtnNew);
		Btn(tb, "Edit", browse.Callback_BtnEdit);
		Btn(tb, "Copy", browse.Callback_BtnCopy);
		Btn(tb, "Remove", browse.Callback_BtnRemove);
		Btn(tb, "MoveLeft", browse.Callback_MoveLeft);
		Btn(tb, "MoveRight", browse.Callback_MoveRight);
		Btn(tb, "GoToPlay", browse.Callback_BtnGoToPlay);
		Btn(tb, "SendEmail", browse.Callback_SendEmail);
		// broseView is the editor field's name as it stands.
		editor.broseView = browse;

		NewView view = Node("NewView", canvas).AddComponent<NewView>();
		editor.newView = view;
		Transform tn = view.transform;
		view.trsBrushLayout = Node("Brushes", tn).transform;
		view.brushItemSeed = Resources.Load<GameObject>("Editor/BrushItem");
		view.textLines = Label(tn, "Lines");
		view.textTitle = Label(tn, "Title");
		view.trsMaskSelecting = Node("MaskSelecting", tn).transform;
		// LinesLess and LinesMore are bound to the view's Callback_BtnLeft and Callback_BtnRight.
		Btn(tn, "LinesLess", view.Callback_BtnLeft);
		Btn(tn, "LinesMore", view.Callback_BtnRight);
		Btn(tn, "Save", view.Callback_BtnSave);
		Btn(tn, "Back", view.Callback_Back);
		Btn(tn, "Others", view.Callback_Others);
		Btn(tn, "Select", view.Callback_Select);
		// The four direction buttons all call the board's Callback_Move, each with its own fixed
		// value: Up 12, Right 3, Down 6, Left 9.
		Btn(tn, "Up", () => board.Callback_Move(12));
		Btn(tn, "Right", () => board.Callback_Move(3));
		Btn(tn, "Down", () => board.Callback_Move(6));
		Btn(tn, "Left", () => board.Callback_Move(9));
		// Delete and Cancel act on the board's selection, not on the view.
		Btn(tn, "Delete", board.DeleteSelectedGrids);
		Btn(tn, "Cancel", board.SelectedCancel);

		// The info bar is a child of NewView, so it sits inside that view.
		OthersInfoBar others = Node("OthersInfoBar", tn).AddComponent<OthersInfoBar>();
		Transform to = others.transform;
		others.textLevel = Label(to, "Level");
		others.textStage = Label(to, "Stage");
		others.textPos = Label(to, "Pos");
		// Each pair of buttons steps its value by -1 or +1 through the same callback.
		Btn(to, "LevelLess", () => others.Callback_Level(-1));
		Btn(to, "LevelMore", () => others.Callback_Level(1));
		Btn(to, "StageLess", () => others.Callback_Stage(-1));
		Btn(to, "StageMore", () => others.Callback_Stage(1));
		Btn(to, "NextPos", others.Callback_Pos);
		Btn(to, "Close", others.Hide);
		// The bar is switched off only after its buttons are wired, so it starts hidden with its
		// listeners in place.
		others.gameObject.SetActive(false);
		view.othersBar = others;
	}

	static GameObject BuildSkinGrid()
	{
		// Btn with a null parent makes the root button, and the grid then adds its own click
		// listener to that button.
		SkinGrid grid = Btn(null, "Grid", null).gameObject.AddComponent<SkinGrid>();
		grid.GetComponent<Button>().onClick.AddListener(grid.Callback_Click);
		grid.textBrush = Label(grid.transform, "Brush");
		return grid.gameObject;
	}

	static GameObject BuildBrushItem()
	{
		BrushItem brush = Btn(null, "Brush", null).gameObject.AddComponent<BrushItem>();
		brush.GetComponent<Button>().onClick.AddListener(brush.Callback_Click);
		brush.textBrush = Label(brush.transform, "Index");
		return brush.gameObject;
	}
}
