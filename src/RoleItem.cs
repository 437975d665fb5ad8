/*
 * Shows one playable role in a paged selector: name, description, an activate or upgrade button,
 * and a 3D model loaded once its page is current. Update compares data.lv with backupLv and calls
 * Refresh on a change, so activation or upgrades made elsewhere repaint the item. Show must run
 * before the first Update, because it sets the data and trsIcon that Start and Update read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoleItem : MonoBehaviour
{
	public GD_Character data;
	/// <summary>
	/// The level last drawn; it differs from data.lv only until the next Update.
	/// </summary>
	[HideInInspector]
	public int backupLv;

	public Transform but_Upgrade;
	public Transform but_Activity;

	public Transform trsNew;

	private Dictionary<int,float> _startTime;
	/// <summary>
	/// Animator start time in seconds per role sId. Only sIds 0 to 5 are keys, and a lookup with
	/// any other sId throws.
	/// </summary>
	private Dictionary<int,float> startTime
	{
		get
		{
			if (_startTime == null) {
				_startTime = new Dictionary<int, float> ();
				_startTime.Add (0, 0f);
				_startTime.Add (1, 1.5f);
				_startTime.Add (2, 4f);
				_startTime.Add (3, 1.5f);
				_startTime.Add (4, 4.5f);
				_startTime.Add (5, 2f);
			}
			return _startTime;
		}
	}

	private GameObject objRole;
	private Transform trsIcon;

	// Use this for initialization
	void Start ()
	{
		backupLv = data.lv;
	}

	// Update is called once per frame
	void Update ()
	{

		// The model is built once, on the first frame this item's sibling index equals the grid
		// page, so pages that are never shown load nothing.
		if (objRole == null && transform.GetSiblingIndex() == GetComponentInParent<GridPageViewII>().page)
		{
			string name = GD_Character.GetName(data.seed.cId);
			GameObject res = Resources.Load<GameObject>("Prefab/Role/"+name+"/midle");
			objRole = Instantiate (res);
			objRole.SetActive (true);
			objRole.name = data.sId.ToString ();
			objRole.transform.SetParent (trsIcon);
			objRole.transform.localPosition = Vector3.zero;
			objRole.transform.localScale = new Vector3 (300, 300, 1);
			Animator anim = objRole.GetComponentInChildren<Animator> ();
			anim.SetTime(startTime[data.sId]);
			Transform[] trsList = objRole.GetComponentsInChildren<Transform> ();
			foreach (Transform trs in trsList) {
				trs.gameObject.layer = 5;
			}
		}

		if (backupLv != data.lv) {
			Refresh ();
			backupLv = data.lv;
		}
			
	}

	void LateUpdate()
	{
		PetFollowUI ();
		if (data.lv > 0) {
			// The new-skill marker is updated only for owned roles; at level 0 it keeps its last
			// state.
			trsNew.gameObject.SetActive (data.有技能可以升级());
		}
	}

	public void Refresh ()
	{
		if (but_Upgrade == null) {
			but_Upgrade = transform.FindChild("But_Upgrade");
		}
		if (but_Activity == null) {
			but_Activity = transform.FindChild("But_Activity");
		}

		// Exactly one button shows: upgrade when lv > 0, activate when lv is 0.
		but_Upgrade.gameObject.SetActive (data.lv > 0);
		but_Activity.gameObject.SetActive (data.lv == 0);

		if (objRole != null) {
			Renderer[] rs = objRole.transform.GetComponentsInChildren<Renderer> ();
			if (rs != null) {
				foreach (Renderer r in rs) {
					if (data.lv > 0) {
						// Reading material gives each renderer its own copy, so the tint stays on
						// this model. Owned roles get a lighter half-transparent tint and locked
						// roles a darker opaque one.
						r.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, 0.5f));
					} else {
						r.material.SetColor ("_TintColor", new Color (0.25f, 0.25f, 0.25f, 1f));
					}
				}
			}
		}

		if (data.lv == 0) {
			transform.FindChild ("But_Activity/Icon_Gold").gameObject.SetActive (data.seed.gold > 0);
			transform.FindChild ("But_Activity/Icon_Gem").gameObject.SetActive (data.seed.diamond > 0);
			// When both costs are set, the label shows the diamond cost: gold 200 with diamond 5
			// displays 5.
			transform.FindChild ("But_Activity/Text").GetComponent<Text> ().text = "" + (data.seed.diamond > 0 ? data.seed.diamond : data.seed.gold);
		}
	}

	public void Btn_角色激活()
	{
		// A role with any gold price never falls through to diamonds, even when gold is short.
		if (data.seed.gold > 0) {
			if (data.seed.gold <= MainData.Instance.gameSave.gold) {
				++data.lv;
				MainData.Instance.gameSave.gold -= data.seed.gold;
				MainData.Instance.gameSave.Save ();

				// Dictionary.Add throws if sId is already a key; the activate button appears only
				// while lv is 0.
				MainData.Instance.dataManager_CharacterData.gd_Characters.Add (data.sId, data);
				MainData.Instance.dataManager_CharacterData.Save ();
			} else {
			}
		} else if(data.seed.diamond > 0 && data.seed.diamond <= MainData.Instance.gameSave.diamond){
			++data.lv;
			MainData.Instance.gameSave.diamond -= data.seed.diamond;
			MainData.Instance.gameSave.Save ();

			MainData.Instance.dataManager_CharacterData.gd_Characters.Add (data.sId, data);
			MainData.Instance.dataManager_CharacterData.Save ();
		}else{
		}

	}

	public void Btn_升级()
	{
		Debug.Log ("i clicked one times~~~");
		// The panel is built for RoleSelector.itemSelected, not for this item's data.
		Upgrade.Show (RoleSelector.itemSelected,Callback_UpgrateClosed).AddComponent<Effect_FadeIn> ();
	}

	public void Callback_ShopClosed(GameObject obj)
	{
		obj.AddComponent<Effect_FormOut> ();
	}

	public void Callback_UpgrateClosed(GameObject obj)
	{
		Effect_FormOut effout = obj.AddComponent<Effect_FormOut> ();
		effout.Setting (null);
	}

	private Dictionary<int, float> _offsetY;
	private Dictionary<int, float> offsetY { 
		get {
			if (_offsetY == null) {
				_offsetY = new Dictionary<int, float>();
				_offsetY.Add (0, 814);
				_offsetY.Add (1, 688);
				_offsetY.Add (2, 670);
				_offsetY.Add (3, 670);
				_offsetY.Add (4, 845);
				_offsetY.Add (5, 751);
			}
			return _offsetY;
		} 
	}

	public void Show(GD_Character data)
	{
		this.data = data;
		transform.FindChild ("Txt_RoleName").GetComponent<Text> ().text = MultipleLanguage.Get角色名字 (data.seed.cId);
		transform.FindChild ("Txt_Detail").GetComponent<Text> ().text = MultipleLanguage.Get角色描述 (data.seed.cId);
		trsIcon = transform.FindChild ("Icon");
		Refresh ();
		PetFollowUI ();

		// Icon height comes from offsetY keyed by cId, which has entries only for cIds 0 to 5.
		trsIcon.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, offsetY[data.seed.cId]);
	}

	private void PetFollowUI()
	{
		
	}

	void OnBecameVisible() {
	}
	void OnBecameInvisible() {
	}

}
