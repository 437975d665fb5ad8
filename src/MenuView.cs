/*
 * Manages one shared menu bar under the Canvas whose child panels are indexed by MenuViewState.
 * Each public Show method calls the private Show, which creates the bar on first use and activates
 * only the matching child. The public method then rewires that panel's buttons to the caller's
 * callbacks. Hide destroys the bar and clears the static reference, so the next Show builds a new
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuView : MonoBehaviour {
	/// <summary>
	/// Null whenever no bar exists; Show and Hide keep it in step with the live object.
	/// </summary>
	public static MenuView menuView;
	public Button btnPlay_选角色;
	public Button btnPlay_图鉴;
	public Button btnShare_图鉴;
	public static string _objName = "MenuView";
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update ()
	{
		// Moved to the last sibling each frame, so it draws over anything added to the Canvas
		// later.
		transform.SetSiblingIndex(transform.parent.childCount-1);

		if(gameObject.GetComponent<Effect>()!=null)	return;
	}

	// Show PetBook
	public static void ShowBook(UnityEngine.Events.UnityAction callback_Close, UnityEngine.Events.UnityAction callback_Play)
	{
		Show (MenuViewState.Book, false);			// Show
		Button but_Return = menuView.transform.FindChild ("Book/But_Return").GetComponent<Button> ();
		// The panel is kept until Hide, so each Show takes off the listeners an earlier Show added
		// before adding its own.
		but_Return.onClick.RemoveAllListeners ();
		but_Return.onClick.AddListener (callback_Close);
		Button curBut = menuView.GetComponent<MenuView> ().btnPlay_图鉴;
		// A null play callback hides the play button rather than leaving an old listener on it.
		if (callback_Play != null) {
			curBut.gameObject.SetActive(true);
			curBut.onClick.RemoveAllListeners ();
			curBut.onClick.AddListener (callback_Play);
		} else {
			curBut.gameObject.SetActive(false);
		}

		var btnShare = menuView.GetComponent<MenuView> ().btnShare_图鉴;
		// Share shows only when the platform allows it and at least one pet exists.
		btnShare.gameObject.SetActive (MyPlatform.ShareOpen && MainData.Instance.dataManager_PetData.gd_Pets.Count > 0 );
	}

	// Show PetBook
	public static void ShowBook(UnityEngine.Events.UnityAction callback_Close)
	{
		Show (MenuViewState.Book, false);			// Show
		Button but_Return = menuView.transform.FindChild ("Book/But_Return").GetComponent<Button> ();
		but_Return.onClick.RemoveAllListeners ();
		but_Return.onClick.AddListener (callback_Close);
		menuView.btnPlay_图鉴.gameObject.SetActive (false);
		var btnShare = menuView.GetComponent<MenuView> ().btnShare_图鉴;
		btnShare.gameObject.SetActive (MyPlatform.ShareOpen && MainData.Instance.dataManager_PetData.gd_Pets.Count > 0 );
	}

	public void Btn_图鉴分享() {
		// The callback is set before each capture because CaptureScreen clears it after running it
		// once.
		CaptureScreen.instance.Setting (delegate {
			MyPlatform.Do截图分享(0);
		});
		CaptureScreen.instance.captureToImg ();
	}

	// Show OptionMenu
	public static void ShowOption(UnityEngine.Events.UnityAction callback_Close)
	{
		Show (MenuViewState.Option, true);		// Show
		Button but_Close = menuView.transform.FindChild ("Option/But_Close").GetComponent<Button> ();
		but_Close.onClick.RemoveAllListeners ();
		but_Close.onClick.AddListener (callback_Close);
	}

	// Show Cover menu
	public static void ShowCover(UnityEngine.Events.UnityAction callback_Option)
	{
		Show (MenuViewState.Cover);		// Show
		Button but_option = menuView.transform.FindChild ("Cover/But_Option").GetComponent<Button>();
		but_option.onClick.RemoveAllListeners ();
		but_option.onClick .AddListener (callback_Option);
	}
	
	public static void ShowRoleSelector(UnityEngine.Events.UnityAction callback_Option, UnityEngine.Events.UnityAction callback_Play, UnityEngine.Events.UnityAction callback_Book, bool btnAnimation)
	{
		Show (MenuViewState.RoleSelector, btnAnimation);		// Show
		Button but_option = menuView.transform.FindChild ("RoleSelector/But_Option").GetComponent<Button>();
		but_option.onClick.RemoveAllListeners ();
		but_option.onClick .AddListener (callback_Option);
		var btn_Play = menuView.btnPlay_选角色;
		// Hidden here; RoleSelector.Update shows it each frame only when the selected role's level
		// is above zero.
		btn_Play.gameObject.SetActive(false);
		btn_Play.onClick.RemoveAllListeners ();
		btn_Play.onClick.AddListener (callback_Play);
		
		var btn_Book = menuView.transform.FindChild ("RoleSelector/But_Book").GetComponent<Button>();
		btn_Book.onClick.RemoveAllListeners ();
		btn_Book.onClick.AddListener (callback_Book);

		// The book button's first child is a marker, shown when pet data reports something new.
		btn_Book.transform.GetChild(0).gameObject.SetActive(MainData.Instance.dataManager_PetData.HasNew());
	}
	
	private static void Show(MenuViewState index, bool butAnimation = true) {
		if (menuView == null) {
			GameObject res = Resources.Load<GameObject> ("UI/MenuView");
			menuView = Instantiate (res).GetComponent<MenuView> ();
			menuView.transform.name = _objName;
			menuView.transform.SetParent(GameObject.Find ("Canvas").transform);
			// Made the last sibling so the new bar sits above the existing Canvas children.
			menuView.transform.SetSiblingIndex (menuView.transform.parent.childCount - 1);
			RectTransform menuViewRT = menuView.transform.GetComponent<RectTransform> ();
			menuViewRT.localScale = Vector3.one;
			menuViewRT.anchoredPosition=new Vector2(0f,120f);
			menuViewRT.sizeDelta=new Vector2(0f,240f);
		}
		// A bar kept from an earlier Show is reused, and only the active panel changes.
		menuView.gameObject.SetActive(true);	// Active an MenuView whatever index is
		
		for (int i = 0; i < menuView.transform.childCount; i++) {
			// Child order must match MenuViewState's values: a state with value 2 activates the
			// third child.
			bool isActive = (i==(int)index);		// Easy to active it
			Transform curTrans = menuView.transform.GetChild(i);
			curTrans.gameObject.SetActive(isActive);
			if (isActive && butAnimation) {
				foreach (Transform child in curTrans) {
					// The fade-in goes on each child of the chosen panel, not on the panel itself.
					child.gameObject.AddComponent<Effect_FadeIn>();
				}
			}
		}
	}
	
	public static void Hide() {
		if (menuView != null) {
			Destroy (menuView.gameObject);
			menuView=null;
		}
	}
	
	public static void Clear() {
		// Finds the bar by path, so it also removes a bar that the static reference does not point
		// to.
		Destroy (GameObject.Find ("Canvas/MenuView"));		// Sometimes not save successFul
	}
}
