/*
 * Fills one shop row from the production table, using the object's name as the production index
 * for the icon, the texts and the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
	private UnityEngine.Events.UnityAction<int> callback_Upgrade;
	private int index;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	private void Refresh()
	{

	}

	public void Show(UnityEngine.Events.UnityAction<int> callback_Upgrade)
	{
		this.callback_Upgrade = callback_Upgrade;
		//Add Event.
		transform.FindChild ("But_Recharge").GetComponent<Button> ().onClick.AddListener(()=>{if(this.callback_Upgrade != null){this.callback_Upgrade(transform.GetSiblingIndex());} });
		index = int.Parse (transform.name);
		Image icon = transform.FindChild ("Icon").GetComponent<Image>();
		icon.overrideSprite = ShopRes.GetSprite(index);
		icon.SetNativeSize ();

		SD_Production data = MainData.Instance.dataManager_Shop.sd_Productions [index];
		transform.FindChild ("Name").GetComponent<Text>().text = MultipleLanguage.Get内购名字 (data.pId);
		transform.FindChild ("Describe").GetComponent<Text>().text =MultipleLanguage.Get内购描述 (data.pId);
		
		//Refresh. Cost display.
		transform.FindChild ("But_Recharge/Text").GetComponent<Text>().text = "$"+data.price;
		Refresh ();
	}
}
