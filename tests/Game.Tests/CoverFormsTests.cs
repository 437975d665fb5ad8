using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using ws.winx.platform;
using Xunit;

/// <summary>
/// Jobs 7-9: the shop, the options strip, the creature book; then the creature production and the purchase
/// callbacks they rest on.
/// </summary>
public class CoverFormsTests
{
	const string Options = "FormCanvas/OptionList/", Book = "FormCanvas/AmazingCreatures/Panel/ListView/Layout/";

	static long Now { get { return UtilityClass.GetTimeStampInt(); } }

	static GameSaveII ToBook(Action save = null)
	{
		Play.Start("Cover", save);
		Play.Run("wait 4", "click Canvas/Cover/But_Start", "wait 2", "click Canvas/MenuView/RoleSelector/But_Book", "wait 1");
		return MainData.Instance.gameSave;
	}

	/// <summary>The shop as the role selector's currency bar opens it, from its gold or gem button.</summary>
	static Shop OpenShop(string button = "Gold")
	{
		Play.Start("Cover");
		Play.Run("wait 4", "click Canvas/Cover/But_Start", "wait 2", "click Canvas/ResView/" + button + "/But_Add");
		return GameObject.Find("FormCanvas/Shop").GetComponent<Shop>();
	}

	class BubbleProbe : MonoBehaviour
	{
		public bool seen;
		void Update() { seen |= GameObject.Find("FormCanvas/PetInfoBox") != null; }
	}

	[Fact]
	public void OptionsSwitchMusicAndSoundChangeTheLanguageOfLaterTextsShowCreditsAndSignIn()
	{
		Play.Start("Cover");
		AudioSource music = UnityEngine.Object.FindObjectOfType<MusicPlayer>().GetComponent<AudioSource>();
		string strip = Play.Run("wait 4", "click Canvas/MenuView/Cover/But_Option", "wait 1", "screen");
		Assert.Matches(new Regex(@"OptionList\n +Music\n +Image\n +Sound\n +Image\n +Language\n +Image\n +Info\n +Image\n +GameCenter\n +Image\n +StartPos\n"), strip);
		Assert.Contains("MenuView\n    Option\n      But_Close", strip);
		Assert.True(music.isPlaying);

		Play.Run("click " + Options + "Music/Image", "click " + Options + "Sound/Image");
		Assert.False(music.isPlaying);
		Assert.False(MainData.Instance.gameSave.IsSound);
		Assert.Equal(0, PlayerPrefs.GetInt("IsMusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsSound"));
		Play.Run("click " + Options + "Music/Image");
		Assert.True(music.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("IsMusic"));

		string closed = Play.Run("click FormCanvas/OptionList", "wait 1", "screen");
		Assert.DoesNotContain("OptionList", closed);
		Assert.Contains("MenuView\n    Cover\n      But_Option", closed);

		Play.Run("click Canvas/MenuView/Cover/But_Option", "wait 1", "click " + Options + "Language/Image", "wait 1",
			"click FormCanvas/LanguageSelector(Clone)/Panel/ListView/Layout/Portuguese", "click FormCanvas/LanguageSelector(Clone)/Panel/But_Close", "wait 1");
		Assert.Equal((int)LanguageType.Portuguese, PlayerPrefs.GetInt("curLanguageType"));
		Play.Start("Cover", null, true);
		Assert.Equal((int)LanguageType.Portuguese, PlayerPrefs.GetInt("curLanguageType"));
		Play.Run("wait 4");
		string credits = Play.Run("click Canvas/MenuView/Cover/But_Option", "wait 1", "click " + Options + "Info/Image", "wait 1", "screen");
		Assert.Contains("Title \"" + MultipleLanguage.AllText[LangConst.Lng_关于我们].po + "\"", credits);
		Assert.DoesNotContain("MenuView", credits);
		// a second tap on close as the credits slide out builds the menu twice; its Option button still opens one strip, which the sign-in closes
		Assert.Contains("MenuView\n    Cover\n      But_Option", Play.Run("click FormCanvas/Credits(Clone)/Panel/But_Close", "click FormCanvas/Credits(Clone)/Panel/But_Close", "wait 1", "screen"));

		Assert.False(IOSManager.signedIn);
		string signedIn = Play.Run("click Canvas/MenuView/Cover/But_Option", "wait 1", "click " + Options + "GameCenter/Image", "wait 1", "screen");
		Assert.True(IOSManager.signedIn);
		Assert.DoesNotContain("OptionList", signedIn);
		Assert.Contains("MenuView\n    Cover\n      But_Option", signedIn);
		Assert.Empty(Engine.Errors);

		// a first start takes the device's language
		Engine.Language = SystemLanguage.Russian;
		Play.Start("Cover");
		Engine.Language = SystemLanguage.English;
		Assert.Equal((int)LanguageType.Russian, PlayerPrefs.GetInt("curLanguageType"));
	}

	[Fact]
	public void BookWithNoCreatureShowsEveryCreatureGreyWithoutShareAndReturns()
	{
		ToBook();
		string book = Play.Run("screen");
		Assert.Matches(new Regex(" x" + MainData.Instance.dataManager_CreatureSeed.sd_Creatures.Count + "\n +Button\n +Icon\n +InfoAnchor\n"), book);
		Assert.DoesNotContain("ContentOpen", book);
		Assert.DoesNotContain("But_Share", book);
		string roles = Play.Run("click Canvas/MenuView/Book/But_Return", "wait 1", "screen");
		Assert.DoesNotContain("AmazingCreatures", roles);
		Assert.Contains("MenuView\n    RoleSelector", roles);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BookCollectsAfterTheCoinsFlyShowsTheBubbleOnALongPressSharesThePictureAndPlays()
	{
		GameSaveII save = ToBook(() => PlayerPrefs.SetString("DataManager_PetData", "0,1," + (Now - 3600 * 3) + "|2,1," + Now));
		GD_Pet pet = MainData.Instance.dataManager_PetData.gd_Pets[0];
		int made = pet.产出, gold = save.gold;
		Assert.True(made > 0);
		Assert.Contains("Value \"" + made + "\"", Play.Run("screen"));

		Assert.Contains("Bengbeng(Clone)", Play.Run("click " + Book + "0/Button", "wait 1", "screen"));
		Assert.Equal(gold, save.gold);
		// a tap while the coins fly finds nothing more to collect and keeps the payout coming
		Play.Run("click " + Book + "0/Button", "wait 1.5");
		Assert.Equal(gold + made, save.gold);
		Assert.Equal(gold + made, PlayerPrefs.GetInt("gold"));
		Assert.Equal(0, pet.产出);

		BubbleProbe probe = new GameObject("Probe").AddComponent<BubbleProbe>();
		Play.Run("hold " + Book + "2/Button 0.5");
		Assert.True(probe.seen);
		Assert.Null(GameObject.Find("FormCanvas/PetInfoBox"));
		string bubble = Play.Run("click " + Book + "2/ContentOpen/But_Info", "screen");
		Assert.Contains("Out \"One every 05:00:00\"", bubble);
		Assert.Contains(pet.starToProduction.每宠持卡上限 + "", bubble);

		string png = Path.Combine(Play.SaveFolder, "screencapture.png");
		Play.Run("click Canvas/MenuView/Book/But_Share", "wait 0.5");
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4).ToArray());
		Assert.Contains("\"imagePath\":\"" + png + "\"", File.ReadAllText(Path.Combine(Play.SaveFolder, "Player.log")));

		Play.Run("click Canvas/MenuView/Book/But_Play", "wait 2");
		Assert.Equal("Main", Engine.ActiveScene);
		Assert.Equal(0, MainData.Instance.player.sid);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShopListsTheTableAndAnUnpaidPurchaseEndsInTheFailureFormThatClosesTheShop()
	{
		OpenShop();
		string shop = Play.Run("click Canvas/ResView/Gold/But_Add", "wait 0.5", "screen");
		Assert.Contains("FormCanvas\n  Shop\n    Panel\n", shop);
		// a second press finds the open shop and hands it back
		Assert.Empty(Engine.Errors);
		foreach (SD_Production p in MainData.Instance.dataManager_Shop.sd_Productions.Values)
		{
			Assert.Contains("Name \"" + MultipleLanguage.Get内购名字(p.pId) + "\"", shop);
			Assert.Contains("Text \"$" + p.price + "\"", shop);
		}
		int gold = MainData.Instance.gameSave.gold;
		Assert.Contains("ProcessFailed", Play.Run("click FormCanvas/Shop/Panel/ListView/Layout/0/But_Recharge", "wait 0.5", "screen"));
		Assert.Equal(gold, MainData.Instance.gameSave.gold);
		string after = Play.Run("click FormCanvas/ProcessFailed/Panel/But_Close", "wait 0.5", "screen");
		Assert.DoesNotContain("ProcessFailed", after);
		Assert.DoesNotContain("Shop", after);

		OpenShop("Gem");
		Assert.DoesNotContain("Shop", Play.Run("wait 0.5", "click FormCanvas/Shop/Panel/But_Close", "wait 1", "screen"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PurchaserCreditsAPaidProductAndAnswersNotInitializedOrAFailedSetUpWithAForm()
	{
		// a buy before the store's set-up has run
		Play.Start("Cover");
		new GameObject("Purchaser").AddComponent<Purchaser>().BuyProductID("gold1000");
		Assert.Contains("MessageBox\n    Panel\n      Title \"Shop\"", Play.Run("screen"));
		// a second tap on OK as the box slides out starts no second slide: the box goes with the first
		Assert.DoesNotContain("MessageBox", Play.Run("click FormCanvas/MessageBox/Panel/But_Yes", "click FormCanvas/MessageBox/Panel/But_Yes", "wait 0.2", "screen"));

		Shop shop = OpenShop();
		Play.Run("wait 0.5");
		GameSaveII save = MainData.Instance.gameSave;
		int gold = save.gold, gems = save.diamond;
		SD_Production bundle = MainData.Instance.dataManager_Shop.sd_Productions.Values.First(p => p.content.Contains("|"));
		UnityPurchasing.PayNextPurchaseForTest();
		shop.purchaser.BuyProductID(bundle.key);
		string paid = Play.Run("wait 0.5", "screen");
		Assert.DoesNotContain("ProcessFailed", paid);
		foreach (string part in bundle.content.Split('|'))
			if (part.StartsWith("gold:"))
				Assert.Equal(gold + int.Parse(part.Substring(5)), PlayerPrefs.GetInt("gold"));
			else
				Assert.Equal(gems + int.Parse(part.Substring(4)), PlayerPrefs.GetInt("diamond"));

		shop.purchaser.OnInitializeFailed(InitializationFailureReason.AppNotKnown);
		Assert.Contains("ProcessFailed", Play.Run("screen"));
		Assert.False(Purchaser.waitting);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACreatureMakesOneUnitAPeriodUpToTheCapFasterWithMoreCardsAndSlowerForGems()
	{
		Play.Start("Cover");
		DataManager_AllRules rules = MainData.Instance.dataManager_AllRules;
		GD_Pet gold = new GD_Pet { sId = 0, count = 1 }, gem = new GD_Pet { sId = 2, count = 1 };
		int period = (int)(gold.starToProduction.每产一个货物花费分钟数 * 60);
		Assert.Equal(period, gold.Get产出一个单位需要的时间());
		Assert.Equal((int)(gem.starToProduction.每产一个货物花费分钟数 * 60 * rules.goldToGem兑换比), gem.Get产出一个单位需要的时间());

		gold.sTime = (int)Now - period * 2 - period / 2;
		Assert.Equal(2, gold.产出);
		gold.sTime = (int)Now - rules.宠物涨钱时间上限 * 10;
		Assert.Equal(Math.Max(rules.宠物涨钱时间上限, period) / period, gold.产出);

		gold.count = 3;
		Assert.Equal((int)(period - period * 2 * gold.starToProduction.每多一张卡节省时间比例), gold.Get产出一个单位需要的时间());
	}
}
