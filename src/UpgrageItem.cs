/*
 * Shows one skill row of the Upgrade panel, with level pips and either a price or a max-level
 * mark, and forwards button clicks with its index. Update compares the skill's level with
 * backupLevel and redraws on a change, so a purchase made through the callback appears on the next
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgrageItem : MonoBehaviour
{
	private UnityEngine.Events.UnityAction<int> callback_Upgrade;
	private GD_Character data;
	private int index;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (data.SkillLv[index] != backupLevel) {
			Refresh ();
			backupLevel = data.SkillLv[index];
		}
	}

	/// <summary>
	/// The value -1 forces a refresh on the first Update for any level of zero or more.
	/// </summary>
	private int backupLevel = -1;
	void Refresh()
	{
		Transform lv = transform.FindChild ("Lv");
		for (int i = 0; i < lv.childCount; i++) {
			Transform t = lv.GetChild(i);
			// Child 1 of each pip is its filled mark, so with level 2 and five pips the first two
			// are filled.
			t.GetChild (1).gameObject.SetActive(i < data.SkillLv[index]);
		}

		string price = SD_Skill.GetPrice (MainData.Instance.dataManager_SkillSeed.sd_Skills [index], data.SkillLv [index]);
		// A null price means there is no further level, so the button is replaced by the max-level
		// mark.
		transform.FindChild ("But_Upgrade").gameObject.SetActive(price != null);
		transform.FindChild ("MaxLevel").gameObject.SetActive(price == null);

		if (price != null) {
			string[] priceArr = price.Split (':');
			transform.FindChild ("But_Upgrade/Icon_Gold").gameObject.SetActive (priceArr [0].CompareTo ("gold") == 0);
			transform.FindChild ("But_Upgrade/Icon_Gem").gameObject.SetActive (priceArr [0].CompareTo ("gem") == 0);
			transform.FindChild ("But_Upgrade/Text").GetComponent<Text> ().text = priceArr [1];
		}
	}

	public void Show(GD_Character data , UnityEngine.Events.UnityAction<int> callback_Upgrade)
	{
		this.data = data;
		this.callback_Upgrade = callback_Upgrade;
		//Add Event.
		transform.FindChild ("But_Upgrade").GetComponent<Button> ().onClick.AddListener(()=>{if(this.callback_Upgrade != null){this.callback_Upgrade(transform.GetSiblingIndex());} });
		// The sibling index is the skill index, because Upgrade.Init adds items in skill order to
		// an emptied layout.
		index = transform.GetSiblingIndex ();
		//Set Icon.
		Image icon = transform.FindChild ("Icon").GetComponent<Image>();
		icon.overrideSprite = UpgradeRes.GetSprite(index);

		//Set Name
		transform.FindChild ("Name").GetComponent<Text>().text = MultipleLanguage.Get技能名字(MainData.Instance.dataManager_SkillSeed.sd_Skills[index].skillID);
		transform.FindChild ("Describe").GetComponent<Text>().text = MultipleLanguage.Get技能描述(MainData.Instance.dataManager_SkillSeed.sd_Skills[index].skillID);

		//Refresh. Cost and level display.
		Refresh ();
	}
}
