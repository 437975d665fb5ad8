/*
 * One card in the creature grid. Show sets it up from a GD_Pet: owned pets get the light
 * background, icon, stars, count, output value and a new marker, while unowned ones get the gray
 * background and lose their click, animation and long-press components. For owned pets, Update
 * refreshes the output text and the progress bar every frame. A tap collects the output. It plays
 * a popping effect, adds the amount to value, moves sTime forward so partial progress is kept, and
 * saves. 收钱 credits gold or diamond two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CeaturesItem : MonoBehaviour {
	public Sprite BG_Light;
	public Sprite BG_Gray;
	public Transform trs_Icon;
	public Transform trs_ContentOpen;
	public Transform trs_StarGroup;
	public Text textCount;
	public Text textOutValue;
	public RectTransform rectBar;
	RectTransform rectSubBar;
	float rectFullWidth;
	public RectTransform rectInfoAnchor;
	public Transform trsNew;
	public GD_Pet pet;
	public Image icon;
	public Sprite[] iconImages;
	public AudioClip clip收钱;
	public AudioClip clip摸摸;
	int value;

	/// <summary>
	/// Update uses the first child of rectBar and the bar's starting width cached here to draw
	/// progress as a fraction of that width.
	/// </summary>
	void Start () {
		rectSubBar = rectBar.GetChild (0).GetComponent<RectTransform> ();
		rectFullWidth = rectBar.sizeDelta.x;
	}

	void Update () {
		if (pet.count > 0) {

			//产出
			textOutValue.text = pet.产出.ToString ();

			//进度条
			int curStamp = (int)UtilityClass.GetTimeStampInt (true);
			// Once the time since sTime reaches the cap, the bar stays full. Otherwise it shows
			// the part of the current unit that has passed: with a 60 second unit and 150 seconds
			// elapsed, cost is 30 and the bar is half width.
			if(curStamp - pet.sTime >= MainData.Instance.dataManager_AllRules.宠物涨钱时间上限){
				rectSubBar.sizeDelta = new Vector2 (rectFullWidth, rectSubBar.sizeDelta.y);
			}else{
				int totalTime = pet.Get产出一个单位需要的时间();
				int cost = (curStamp - pet.sTime)%totalTime;
				rectSubBar.sizeDelta = new Vector2 (rectFullWidth * cost / totalTime, rectSubBar.sizeDelta.y);
			}
		}
	}

	public void Btn_ItemClicked(){
		if (pet.count > 0) {
			int 产出 = pet.产出;
			if (产出 > 0) {
				UtilityClass.PlaySound(clip收钱);
				Effect_Bengbeng.MakeBengbeng (pet.seed.outType, icon.gameObject, 产出);
				// The currency is added two seconds later, so it lands after the popping effect;
				// value holds what is collected until then, so a tap in between adds to it.
				value += 产出;
				// Each tap schedules its own call. The first one to run credits the whole total,
				// and any later one then adds zero unless more was collected.
				Invoke("收钱", 2.0f);
				int curStamp = (int)UtilityClass.GetTimeStampInt (true);
				// Only whole units are used up: with 150 seconds elapsed and a 60 second unit,
				// cost is 30 and sTime becomes 30 seconds ago, so progress toward the next unit
				// carries over.
				int cost = (curStamp - pet.sTime)%pet.Get产出一个单位需要的时间();
				pet.sTime = curStamp - cost;
				MainData.Instance.dataManager_PetData.Save();
			}else{
				UtilityClass.PlaySound(clip摸摸);
			}
		}
	}

	public void 收钱(){
		// outType 0 pays gold and any other value pays diamond. value is reset so a later
		// scheduled call does not pay it again.
		if (pet.seed.outType == 0) {
			MainData.Instance.gameSave.gold += value;
		} else {
			MainData.Instance.gameSave.diamond += value;
		}
		value = 0;
		MainData.Instance.gameSave.Save ();
	}

	public void Show(GD_Pet data){
		pet = data;
		if (data.count > 0) {//拥有
			transform.GetComponent<Image>().overrideSprite = BG_Light;
			trs_Icon.GetComponent<Image>().sprite = PetRes.GetSprite(data.sId);
			trs_Icon.GetComponent<Image>().SetNativeSize();
			trs_Icon.localScale = Vector3.one * 1.5f;
			trs_ContentOpen.gameObject.SetActive(true);
			// Star i is shown only when i is below starLevel, so starLevel 2 lights the first two
			// children.
			for (int i = 0; i < trs_StarGroup.childCount; i++) {
				trs_StarGroup.GetChild(i).gameObject.SetActive(i < data.seed.starLevel);
			}

			textCount.text = "x" + pet.count.ToString();
			textOutValue.text = pet.产出.ToString();
			// Icon index 0 goes with outType 0 and index 1 with all others, matching the currency
			// 收钱 pays out.
			icon.sprite = iconImages [pet.seed.outType == 0 ? 0 : 1];
			trsNew.gameObject.SetActive(MainData.Instance.dataManager_PetData.IsNew(data.sId));
		} else {
			transform.GetComponent<Image>().sprite = BG_Gray;
			trs_ContentOpen.gameObject.SetActive(false);
			// Removing these components from the icon's parent makes an unowned card ignore taps
			// and long presses.
			Destroy (trs_Icon.transform.parent.GetComponent<ButtonClickSFX>());
			Destroy (trs_Icon.transform.parent.GetComponent<Animator>());
			Destroy (trs_Icon.transform.parent.GetComponent<Button>());
			Destroy (trs_Icon.transform.parent.GetComponent<PetLongPress>());
		}
	}
}
