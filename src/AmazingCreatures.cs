/*
 * Builds the creature collection screen as a paged grid of cards, one per creature seed. Start
 * clears the grid's placeholder children, sorts the pet records, pads the list with blank GD_Pet
 * entries, creates a CeaturesItem card for each, and then has GridPageViewII lay them out. It then
 * shows the menu with a return callback and, only for a selected role with lv above zero, a play
 * callback. Return saves and goes back to RoleSelector; Play checks mana and then slides the
 * screen up and loads the Main scene. Show creates the screen under FormCanvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class AmazingCreatures : MonoBehaviour {
	public static string _ObjName = "AmazingCreatures";


	void Start () {
		Transform layout = transform.FindChild("Panel/ListView/Layout");
		// Children go backwards by index so removal never skips one, and DestroyImmediate removes
		// them at once, so the childCount that Reposition reads later in this same call counts
		// only the new cards.
		for (int i = layout.childCount - 1; i >= 0; i--) {
			DestroyImmediate(layout.GetChild(i).gameObject);
		}
		GameObject itemMaster = Resources.Load ("UI/CreaturesItem") as GameObject;
		List<GD_Pet> pets = new List<GD_Pet>();
		pets.AddRange (MainData.Instance.dataManager_PetData.gd_Pets.Values);
		// Two owned pets are ordered by sId (sIds 5 and 3 give 2, so 3 comes first); otherwise the
		// lower count comes first (counts 0 and 2 give -2, so the unowned one leads).
		pets.Sort (delegate(GD_Pet x, GD_Pet y) {
			if(x.count > 0 && y.count > 0){
				return x.sId - y.sId;
			}
			return x.count - y.count;
		});
		// Adds one blank entry per seed beyond the pet records, for example 8 blanks for 4 records
		// and 12 seeds.
		for (int i = pets.Count; i < MainData.Instance.dataManager_CreatureSeed.sd_Creatures.Count; i++) {
			pets.Add(new GD_Pet());
		}
		foreach (GD_Pet pet in pets) {
			GameObject petTemp = GameObject.Instantiate(itemMaster);
			petTemp.SetActive(true);
			petTemp.transform.SetParent(layout);
			petTemp.name = pet.sId.ToString();
			RectTransform trts = petTemp.GetComponent<RectTransform>();
			// SetParent keeps the world transform by default, which can change localScale, so it
			// is set back to one.
			trts.localScale = Vector3.one;
			petTemp.GetComponent<CeaturesItem>().Show(pet);
		}
		layout.GetComponent<GridPageViewII>().Reposition();

		// Without a selected role of level above zero, the menu gets no play callback.
		if(RoleSelector.itemSelected != null && RoleSelector.itemSelected.lv > 0){
			MenuView.ShowBook (Callback_ReturnClicked, Callback_PlayClicked);
		}else{
			MenuView.ShowBook (Callback_ReturnClicked);
		}
	}

	void Callback_ReturnClicked(){
		MyNotification.CleanNotification ();
		MyNotification.添加收钱提醒 ();
		// Clearing newPets before saving means pets flagged as new are no longer flagged when the
		// screen is left.
		MainData.Instance.gameSave.newPets = string.Empty;
		MainData.Instance.gameSave.Save ();
		MenuView.Hide ();
		RoleSelector.Show (false).AddComponent<Effect_MoveFromLeft>();
		Destroy (gameObject);
	}

	void Callback_PlayClicked(){
		MyNotification.CleanNotification ();
		MyNotification.添加收钱提醒 ();
		bool isOK = true;
		// When guided1 is set and mana is zero or less, the energy form opens and the screen stays
		// where it is.
		if (MainData.Instance.gameSave.guided1 && MainData.Instance.gameSave.mana <= 0f) {
			isOK = false;
			EnergyForm.Show(null);
		}
		if (isOK) {
			MenuView.Hide ();
			Effect_MoveToUp evt = gameObject.AddComponent<Effect_MoveToUp> ();
			// Effect_MoveToUp runs this after its tween ends and then destroys this object, so the
			// player data is set just before the Main scene loads.
			evt.Setting (()=>{ 
				MainData.Instance.player.sid = RoleSelector.itemSelected.sId;
				MainData.Instance.player.curCharacter = RoleSelector.itemSelected;
				UnityEngine.SceneManagement.SceneManager.LoadScene("Main"); 
			});
		}
	}


	void Update () {
	
	}

	public static GameObject Show(){
		GameObject resultMaster = Resources.Load ("UI/AmazingCreatures") as GameObject;
		GameObject result = GameObject.Instantiate (resultMaster);
		result.name = _ObjName;
		result.transform.SetParent (GameObject.Find ("FormCanvas").transform);
		result.SetActive (true);
		RectTransform trs_self = result.GetComponent<RectTransform> ();
		trs_self.localScale = Vector3.one;
		// A zero sizeDelta makes the rect exactly match its anchors inside FormCanvas.
		trs_self.sizeDelta = Vector2.zero;
		return result;
	}

}
