/*
 * Shows the playable characters as a paged list and starts a game with the one chosen. Start
 * builds one RoleItem per character seed and opens on the last selected one. Each frame, Update
 * reads the current page into the static itemSelected and enables the play button from it. It also
 * runs a small state machine that slides the screen away and loads the Main scene. The menu
 * callbacks in ShowMenuView queue those states or swap to other screens.
 */
using UnityEngine;
using UnityEngine.UI;
using BelneVia;

public class RoleSelector : SubScreen {
	public static string _ObjName="RoleSelector";
	public Transform trsBottom;
	[HideInInspector]public RoleSelectorState curState;
	[HideInInspector]public RoleSelectorState nextState;
	[HideInInspector]public float StartTime;
	public const float SpendTime_ViewIn=0.75f;
	
	public Sprite[] resRoles;
	/// <summary>
	/// Static, so the choice survives this screen being destroyed and sets the first page on the
	/// next visit.
	/// </summary>
	public static GD_Character itemSelected;
	private int timer;
	
	private bool btnAnimation;
	
	// Use this for initialization
	void Start () {
		GameObject res = Resources.Load<GameObject> ("UI/RoleItem");
		Transform trs_layout = transform.FindChild ("RoleListView/Layout");
		
		// Indexed by cId, so every seed's cId must lie between 0 and the seed count minus one.
		GD_Character[] characterArray=new GD_Character[MainData.Instance.dataManager_CharacterSeed.sd_Characters.Count];
		int allRoleNum=0;
		foreach(GD_Character gd_character in MainData.Instance.dataManager_CharacterData.gd_Characters.Values)
		{
			characterArray[gd_character.seed.cId]=gd_character;
			allRoleNum++;
		}
		
		// Characters without saved data get a level-0 placeholder so that every seed appears;
		// level 0 keeps play disabled for them.
		foreach(SD_Character sd_character in MainData.Instance.dataManager_CharacterSeed.sd_Characters.Values)
		{
			if(!MainData.Instance.dataManager_CharacterData.gd_Characters.ContainsKey(sd_character.cId))
			{
				GD_Character gd_character=new GD_Character();
				gd_character.lv=0;
				gd_character.sId=sd_character.cId;
				gd_character.value=0;
				characterArray[sd_character.cId]=gd_character;
				allRoleNum++;
			}
		}
		
		
		
		int initPageIndex = 0;

		
		foreach(GD_Character data in characterArray)
		{
			GameObject curObj = Instantiate (res);
			curObj.SetActive(true);
			curObj.transform.SetParent (trs_layout);
			curObj.transform.name = data.sId.ToString();
			RectTransform curRect = curObj.GetComponent<RectTransform>();
			curRect.localScale = Vector3.one;
			curObj.GetComponent<RoleItem>().Show(data);
			
			// Matches by sId against the choice from a previous visit. That item's sibling index
			// becomes the first page, or page 0 if none matches.
			if (itemSelected!=null && data.sId == itemSelected.sId) {
				initPageIndex=curObj.transform.GetSiblingIndex();
			}
		}
		
		GridPageViewII gridPageView = trs_layout.GetComponent<GridPageViewII>();
		gridPageView.Reposition ();
		Debug.Log ("initPageIndex = " + initPageIndex);
		// Set after Reposition so the grid pages over all the items just added.
		gridPageView.page = initPageIndex;
		gridPageView.UpdateView ();
		
		
		ShowSubView ();
	}
	
	void ShowSubView() {
		ResView.Show ();
		ShowMenuView ();
	}
	
	private void Callback_ShowBigCloundIn()
	{
		UpBigClound.ShowIn();
	}
	
	private void Callback_LoadNextSence()
	{
		nextState=RoleSelectorState.LoadSence;
	}
	
	private void Update()
	{
		var gp = transform.GetComponentInChildren<GridPageViewII>();
		int page = gp.page;
		// Page n is taken as the n-th item under the layout, in array order.
		itemSelected = transform.FindChild ("RoleListView/Layout").GetChild (page).GetComponent<RoleItem>().data;

		if (MenuView.menuView != null) {
			GameObject but_Play = MenuView.menuView.btnPlay_选角色.gameObject;
			if (but_Play != null) {
				but_Play.SetActive(itemSelected.lv > 0);
			}
		}
		// While an Effect component is attached, such as the slide-in added by Cover, state
		// changes wait; the selection above still updates.
		if(gameObject.GetComponent<Effect>()!=null)	return;
		
		if(nextState!=RoleSelectorState.Minus)
		{
			curState=nextState;
			nextState=RoleSelectorState.Minus;
			StartTime=Time.time;
			
			switch(curState)
			{
				case RoleSelectorState.ViewIn:
					break;
				case RoleSelectorState.ViewOutToFalling:
					MenuView.Hide ();
					ResView.Hide ();

					Transform trsRectUp=transform.parent.FindChild("RectUp");
					iTween.MoveTo(gameObject,trsRectUp.position,1f);
					Invoke("Callback_ShowBigCloundIn",0.4f);
					// Clouds start at 0.4 s and the scene load is queued at 0.8 s, both during the
					// 1 s move to RectUp.
					Invoke("Callback_LoadNextSence",0.8f);
					break;
				case RoleSelectorState.LoadSence:
					// Notifications are cleared and re-added before Main loads.
					MyNotification.CleanNotification ();
					MyNotification.添加收钱提醒 ();
					Application.LoadLevelAsync("Main");
					break;
			}
			
		}
		
		switch(curState)
		{
			case RoleSelectorState.ViewIn:
				if(Time.time-StartTime>=SpendTime_ViewIn)
				{
				}
				break;
			case RoleSelectorState.ViewOutToFalling:
				MakeClound();
				break;
			case RoleSelectorState.LoadSence:
				MakeClound();
				break;
		}
	}
	
	public void MakeClound()
	{
		timer++;
		// timer%10==1 fires on frames 1, 11, 21 and so on, adding five UpStarUI each time while
		// leaving and loading.
		if(timer%10==1)
		{
			for(int i=0;i<5;i++)
			{
				UpStarUI.Show();
			}
		}
	}
	
	
	public void ClearRoleItem()
	{
		
	}
	
	#region Menu Item Callback
	
	public override void ShowMenuView() {
		Transform curTrs = transform;
		MenuView.ShowRoleSelector(delegate {
			UtilityClass.SoundButtonClicked ();
			MenuView.Hide();
			OptionMenu.Show(curTrs, ShowMenuView);
		}, delegate {
			bool allow=true;
			// Once guided1 is set, playing needs mana above zero; otherwise the energy form opens
			// and the screen stays.
			if (MainData.Instance.gameSave.guided1 && MainData.Instance.gameSave.mana <= 0) {
				allow = false;
				EnergyForm.Show(()=>{
				});
			}
			if (allow == true) {
				MenuView.Hide ();
				// Stores the chosen character on the player before the exit state starts.
				MainData.Instance.player.sid=itemSelected.sId;
				MainData.Instance.player.curCharacter=itemSelected;
				Debug.Log("selected role "+itemSelected.sId);
				nextState=RoleSelectorState.ViewOutToFalling;
			}
		}, delegate {
			MenuView.Hide ();
			ClearRoleItem ();
			// The book button swaps to AmazingCreatures sliding in from the right and destroys
			// this selector.
			AmazingCreatures.Show().AddComponent<Effect_MoveFromRight>();
			Destroy (gameObject);
		}, btnAnimation);
		
		
	}
	
	public void Setting(bool btnAnimation)
	{
		// Show calls this right after instantiation, before Start runs ShowMenuView, so the flag
		// is already set when it is read.
		this.btnAnimation=btnAnimation;
	}
	
	#endregion
	
	public static Sprite GetRoleSprite(int index)
	{
		// Requires the selector to be live under the Canvas with its default name.
		return GameObject.Find("Canvas/"+_ObjName).GetComponent<RoleSelector>().resRoles[index];
	}
	
	public static GameObject Show(bool btnAnimation=true)
	{
		GameObject res=Resources.Load<GameObject>("UI/"+ "RoleSelector");
		GameObject obj=Instantiate(res);
		obj.name=_ObjName;
		obj.transform.SetParent(GameObject.Find ("Canvas").transform);
		obj.SetActive(true);
		RoleSelector r=obj.GetComponent<RoleSelector>();
		// RectBottom is looked up as a sibling under the Canvas.
		r.trsBottom=obj.transform.parent.FindChild("RectBottom");
		r.Setting(btnAnimation);
		RectTransform rectTrans=obj.GetComponent<RectTransform>();
		rectTrans.localScale=Vector3.one;
		rectTrans.sizeDelta=Vector2.zero;
		return obj;
	}
	
	
}
