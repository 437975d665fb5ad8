/*
 * Builds the skill upgrade panel for a role, with one UpgrageItem per entry of SkillLv, and each
 * item calls back here with its index to buy the next level. A purchase checks the price string,
 * raises the level, spends the currency and saves both the game save and the character data. The
 * items notice the new level on their own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour {

	public static string _ObjName = "Upgrade";
	public AudioClip clip升级;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(GD_Character data,UnityEngine.Events.UnityAction<GameObject> Callback_Closed)
	{
		transform.FindChild ("Panel/But_Close").GetComponent<Button> ().onClick.AddListener (() => {
			UtilityClass.SoundButtonClicked();
			if (Callback_Closed != null)
			{
				Callback_Closed(gameObject);
			}
		});

		//Remove List View's Items.
		Transform layout = transform.FindChild ("Panel/ListView/Layout");
		// Children are removed from the end with DestroyImmediate so that the new items start at
		// sibling index 0 in this frame, which UpgrageItem uses as its skill index.
		for (int i = layout.childCount-1 ; i >=0 ;--i) {
			GameObject.DestroyImmediate(layout.GetChild(i).gameObject);
		}

		//Create List Item.
		GameObject itemPrefab = Resources.Load<GameObject>("UI/UpgradeItem");
		for (int k = 0; k < data.SkillLv.Length; k++) {
			GameObject item = Instantiate(itemPrefab);
			item.SetActive(true);
			item.transform.SetParent(layout);
			item.name = k.ToString();
			RectTransform rt = item.GetComponent<RectTransform> ();
			rt.localScale = Vector3.one;
			// Each item reads RoleSelector.itemSelected rather than the data argument.
			item.GetComponent<UpgrageItem>().Show(RoleSelector.itemSelected, Callback_ItemUpgradeClicked);
		}

	}

	public void Callback_ItemUpgradeClicked(int index)
	{
		SD_Skill skillSeed = MainData.Instance.dataManager_SkillSeed.sd_Skills [index];
		string priceStr = SD_Skill.GetPrice (skillSeed, RoleSelector.itemSelected.SkillLv [index]);
		// The price has the form kind:amount. For example, gold:300 with 500 gold raises the level
		// and leaves 200 gold, and any kind other than gold or gem leaves buyable false.
		string[] priceArr = priceStr.Split (':');
		int val = int.Parse (priceArr [1]);

		bool buyable = false;
		switch (priceArr [0]) {
		case "gold":
			if (MainData.Instance.gameSave.gold >= val) {
				buyable=true;
			} else {
			}
			break;
		case "gem":
			if (MainData.Instance.gameSave.diamond >= val) {
				buyable=true;
			} else {
			}
			break;
		}

		if (buyable) {
			++RoleSelector.itemSelected.SkillLv [index];
			if (priceArr [0].CompareTo ("gold") == 0) {
				MainData.Instance.gameSave.gold -= val;
			} else if (priceArr [0].CompareTo ("gem") == 0) {
				MainData.Instance.gameSave.diamond -= val;
			}

			UtilityClass.PlaySound(clip升级);
			MainData.Instance.gameSave.Save ();
			MainData.Instance.dataManager_CharacterData.Save ();
		}
	}

	public void Callback_ShopClosed(GameObject obj)
	{
		Effect_FormOut effout = obj.AddComponent<Effect_FormOut>();
		effout.Setting (null);
	}


	public static GameObject Show (GD_Character data,UnityEngine.Events.UnityAction<GameObject> Callback_Closed)
	{
		GameObject res = Resources.Load<GameObject> ("UI/Upgrade");
		GameObject obj = Instantiate (res);
		// Named so that UpgradeRes can find it at FormCanvas/Upgrade.
		obj.name = Upgrade._ObjName;
		obj.transform.SetParent(GameObject.Find("FormCanvas").transform);
		obj.SetActive(true);
		RectTransform rt = obj.GetComponent<RectTransform> ();
		rt.localScale = Vector3.one;
		// A zero sizeDelta makes the panel exactly the size its anchors give it.
		rt.sizeDelta = Vector2.zero;
		obj.GetComponent<Upgrade> ().Init (data, Callback_Closed);
		return obj;
	}
}
