/*
 * Checks the garage shop against the BRZ garage that the Scene base builds. It covers token-priced
 * part upgrades, the black market's common and rare supply drops with their flip cards, and
 * blueprint sales for gold or money. Each purchase is judged by the currency taken, the level, PR
 * or blueprint count saved in ObscuredPrefs, and which purchase or error popup opens.
 * FlipUntilEachReward reseeds Unity's random generator for each box, so every card outcome is
 * reached within a bounded loop.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ShopTests : Scene
{
	/// <summary>
	/// Creates sprite GameObjects used as star and card slots, whose UISprite colour or active
	/// state the tests read.
	/// </summary>
	static GameObject[] Sprites(int n) => Enumerable.Range(0, n).Select(i => Sprite().gameObject).ToArray();
	/// <summary>
	/// Creates an active PopupOkay bound to the given popup, to wire in as a Continue or Done
	/// button.
	/// </summary>
	static GameObject Okay(GameObject popup) => On(Wire(Off<PopupOkay>(), "MainPopUp", popup)).gameObject;

	[Fact]
	public void Upgrades_show_the_levels_sell_a_part_for_tokens_and_max_it_at_level_two()
	{
		var cars = Garage();
		var car = cars.Cars[0].GetComponent<CarCustomizationData>();
		car.DisplayName = "Subaru BRZ";
		// Engine level 2 shows as maxed. Nitro level 1 colours its first star and leaves the
		// second stock, and the car's single star colours only the first of five.
		ObscuredPrefs.SetInt("BRZEngineLvl", 2);
		ObscuredPrefs.SetInt("BRZNitroLvl", 1);
		var locked = Wire(Off<CarLocked>(), "CarPR", 300, "CarStars", 1, "CarTopSpeed", 210, "CarAccel", 60, "CarNitro", 40);
		var popup = Obj("Purchased", active: false);
		var upgrades = On(Wire(Off<UpgradesManager>(), "carManager", cars, "GarageCars", new[] { locked.gameObject }, "Stars", Sprites(5),
			"EngineStars", Sprites(2), "GearBoxStars", Sprites(2), "ECUStars", Sprites(2), "TurboStars", Sprites(2), "WheelsStars", Sprites(2),
			"NitroStars", Sprites(2), "StarColor", new Color(1, 1, 0), "StockColor", new Color(0.3f, 0.3f, 0.3f),
			"PurchasePopUp", popup, "PurchaseContinue", Okay(popup)));
		Assert.Equal(new[] { "Subaru BRZ", "300", "210", "60", "40" },
			new[] { upgrades.NameLabel.text, upgrades.PRLabel.text, upgrades.SpeedLabel.text, upgrades.AccelLabel.text, upgrades.NitroLabel.text });
		Color Star(GameObject[] stars, int i) => stars[i].GetComponent<UISprite>().color;
		Assert.Equal(upgrades.StarColor, Star(upgrades.Stars, 0));
		Assert.Equal(upgrades.StockColor, Star(upgrades.Stars, 1));
		Assert.Equal(upgrades.StarColor, Star(upgrades.EngineStars, 1));
		Assert.Equal(upgrades.StarColor, Star(upgrades.NitroStars, 0));
		Assert.Equal(upgrades.StockColor, Star(upgrades.NitroStars, 1));
		Assert.True(upgrades.EngineMaxed.activeSelf);
		Assert.False(upgrades.TurboMaxed.activeSelf || upgrades.NitroMaxed.activeSelf);

		var tuning = On(Wire(Off<ShowTuning>(), "Maxed", upgrades.EngineMaxed));
		Tap(tuning);
		Step(0.2f);
		Assert.False(tuning.myPopUp.activeSelf);

		ObscuredPrefs.SetInt("BRZCarPR", 300);
		var error = Obj("Error", active: false);
		var turbo = Wire(Off<GetUpgradeData>(), "upgradesManager", upgrades, "isTurbo", true, "ErrorPopUp", error, "ErrorContinue", Okay(error),
			"selectCar", Wire(Off<SelectCar>(), "CarName", new[] { "BRZ" }));
		// With 5 tokens, turbo level one costs 1 and level two costs 3 (5 → 4 → 1). The second
		// purchase maxes the turbo and raises the car to 2 stars.
		ObscuredPrefs.SetInt("Token", 5);
		On(turbo);
		Step(0.02f);
		Assert.Equal("1", turbo.PurcahseToken.text);
		// The gain label has a two-character prefix before the number, which is cut off here. The
		// gain is expected between 20 and 32 and is added to the top speed of 210.
		int gain = int.Parse(turbo.AddLabel.text.Substring(2));
		Assert.InRange(gain, 20, 32);
		Assert.Contains(" 5 ", turbo.TokenLabel.text);
		turbo.BuyUpgrade();
		Assert.Equal(4, ObscuredPrefs.GetInt("Token"));
		Assert.Equal(210 + gain, upgrades.TopSpeed);
		Assert.Equal(1, ObscuredPrefs.GetInt("BRZTurboLvl"));
		// PR rises from 300 to 306–309, and the select-car label shows the new value. The purchase
		// popup opens and the upgrade panel closes.
		Assert.InRange(ObscuredPrefs.GetInt("BRZCarPR"), 306, 309);
		Assert.Equal(ObscuredPrefs.GetInt("BRZCarPR").ToString(), turbo.selectCar.PRLabel.text);
		Assert.True(popup.activeSelf);
		Assert.False(turbo.gameObject.activeSelf);
		Assert.Equal("4", GameObject.Find("CreditManager").GetComponent<CreditManager>().TokenLabel.text);

		turbo.gameObject.SetActive(true);
		Assert.Equal("3", turbo.PurcahseToken.text);
		turbo.BuyUpgrade();
		Assert.Equal(1, ObscuredPrefs.GetInt("Token"));
		Assert.True(upgrades.TurboMaxed.activeSelf);
		Assert.Equal(2, ObscuredPrefs.GetInt("BRZCarStars"));
		Assert.Equal(upgrades.StarColor, Star(upgrades.Stars, 1));

		// With no tokens, the ECU purchase opens the error popup and changes neither tokens nor
		// level.
		ObscuredPrefs.SetInt("Token", 0);
		var ecu = On(Wire(Off<GetUpgradeData>(), "upgradesManager", upgrades, "isECU", true, "ErrorPopUp", error, "ErrorContinue", Okay(error)));
		ecu.BuyUpgrade();
		Assert.True(error.activeSelf);
		Assert.Equal(0, ObscuredPrefs.GetInt("Token"));
		Assert.Equal(0, ObscuredPrefs.GetInt("BRZECULvl"));
	}

	BlackMarketManager Market()
	{
		Garage();
		var popup = Obj("Purchased", active: false);
		var error = Obj("Error", active: false);
		var market = Wire(Off<BlackMarketManager>(), "PurchasePopUp", popup, "PurchaseDone", Okay(popup), "ErrorPopUp", error, "ErrorContinue", Okay(error),
			"CarNames", Enumerable.Range(0, 9).Select(i => "Car" + i).ToArray(), "CarDisplayName", Enumerable.Range(0, 9).Select(i => "Car " + i).ToArray(),
			"backButton", Add<BackButton>());
		// Each set has four boxes, common and rare, with three reward slots per card.
		// FlipUntilEachReward reads the slots as mods, blueprint and tokens, in that order.
		market.CardSetup = Enumerable.Range(0, 4).Select(i => new Cards { myCards = Sprites(3), Title = Label(), Details = Label() }).ToArray();
		market.RareCardSetup = Enumerable.Range(0, 4).Select(i => new RareCards { myCards = Sprites(3), Title = Label(), Details = Label() }).ToArray();
		market.FlipCards = Enumerable.Range(0, 4).Select(i => Wire(Off<FlipCard>(), "blackMarketManager", market, "myIndex", i).gameObject).ToArray();
		market.RareFlipCards = Enumerable.Range(0, 4).Select(i => Wire(Off<FlipCard>(), "blackMarketManager", market, "myIndex", i, "isRare", true).gameObject).ToArray();
		// Every market car gets a total of 5 blueprints, leaving room for the blueprint rewards
		// counted below.
		for (int i = 0; i < 9; i++) ObscuredPrefs.SetInt("Car" + i + "TotalBluePrints", 5);
		return On(market);
	}

	// Flips a card of a new box for each seed until each kind of reward has come out once.
	static void FlipUntilEachReward(BlackMarketManager market, bool rare, int mods)
	{
		var seen = new bool[3];
		// At most 60 seeds are tried. The loop stops early once all three kinds have been seen,
		// and the final assert fails if any kind is still missing.
		for (int seed = 0; seed < 60 && !seen.All(s => s); seed++)
		{
			UnityEngine.Random.InitState(seed);
			var cards = rare ? market.RareFlipCards : market.FlipCards;
			// All cards are switched back on so each seed flips a new box. Card 1 is tapped, and
			// card 0 must then refuse further flips.
			foreach (var c in cards) c.SetActive(true);
			var setup = rare ? (object)market.RareCardSetup[1] : market.CardSetup[1];
			var shown = (GameObject[])setup.GetType().GetField("myCards").GetValue(setup);
			int points = ObscuredPrefs.GetInt("ModPoints"), tokens = ObscuredPrefs.GetInt("Token");
			int prints = Enumerable.Range(0, 9).Sum(i => ObscuredPrefs.GetInt("Car" + i + "BluePrints"));
			Tap(cards[1].GetComponent<FlipCard>());
			Step(0.2f);
			// The active slot on the shown card gives the kind. Kind 0 adds the mod bonus, kind 1
			// adds one blueprint (up to two on a rare box) and kind 2 adds 3 tokens, and only that
			// kind's balance may change.
			int kind = Array.FindIndex(shown, s => s.activeSelf);
			seen[kind] = true;
			Assert.Equal(kind == 0 ? points + mods : points, ObscuredPrefs.GetInt("ModPoints"));
			Assert.Equal(kind == 2 ? tokens + 3 : tokens, ObscuredPrefs.GetInt("Token"));
			int added = Enumerable.Range(0, 9).Sum(i => ObscuredPrefs.GetInt("Car" + i + "BluePrints")) - prints;
			Assert.InRange(added, kind == 1 ? 1 : 0, kind == 1 ? (rare ? 2 : 1) : 0);
			if (rare && kind == 1) Assert.Equal("x " + added, market.BPAmount_Label[1].text);
			Assert.False(cards[1].activeSelf);
			Assert.False(cards[0].GetComponent<FlipCard>().isFlipable);
			// Slots are hidden again so that FindIndex on the next seed sees only that flip's
			// slot.
			foreach (var s in shown) s.SetActive(false);
		}
		Assert.All(seen, Assert.True);
	}

	[Fact]
	public void A_common_supply_drop_costs_money_and_its_cards_give_mods_blueprints_or_tokens()
	{
		var market = Market();
		ObscuredPrefs.SetInt("Money", 10000);
		// 10000 falls short and is left untouched, while 12000 pays and leaves 1500, so a common
		// drop costs 10500.
		market.PurchaseCommon();
		Assert.True(market.ErrorPopUp.activeSelf);
		Assert.Equal(10000, ObscuredPrefs.GetInt("Money"));

		ObscuredPrefs.SetInt("Money", 12000);
		market.PurchaseCommon();
		Assert.Equal(1500, ObscuredPrefs.GetInt("Money"));
		Assert.True(market.PurchasePopUp.activeSelf);
		Assert.False(market.SupplyDrops[0].activeSelf);
		Assert.True(market.FlipCards.All(c => c.activeSelf));
		Assert.Equal(myState.atFlip, market.backButton.state);
		FlipUntilEachReward(market, false, 1000);
	}

	[Fact]
	public void A_rare_supply_drop_costs_gold_and_gives_more()
	{
		var market = Market();
		ObscuredPrefs.SetInt("Gold", 25);
		// 25 gold pays one rare drop and leaves 5, a cost of 20. A second purchase with 5 gold is
		// refused with the error popup.
		market.PurchaseRare();
		Assert.Equal(5, ObscuredPrefs.GetInt("Gold"));
		Assert.True(market.RareFlipCards.All(c => c.activeSelf));
		market.PurchaseRare();
		Assert.True(market.ErrorPopUp.activeSelf);
		Assert.Equal(5, ObscuredPrefs.GetInt("Gold"));
		FlipUntilEachReward(market, true, 8000);
		// One blueprint left on each rare car: its card shows x 1, not the earlier bonus.
		for (int i = 1; i < 5; i++) ObscuredPrefs.SetInt("Car" + i + "BluePrints", 4);
		FlipUntilEachReward(market, true, 8000);
	}

	[Fact]
	public void Blueprints_are_sold_for_gold_or_money_and_refused_when_it_is_short()
	{
		Garage();
		ObscuredPrefs.SetString("GTR", "Locked");
		ObscuredPrefs.SetInt("GTRBluePrints", 1);
		var popup = Obj("Purchased", active: false);
		var error = Obj("Error", active: false);
		var buy = On(Wire(Off<PurchaseBluePrint>()));
		// GTR holds 1 of 4 blueprints and sells for 15 gold while isPro is set. 10 gold is refused
		// and hides the shop, while 40 pays and leaves 25.
		var shop = On(Wire(Off<BuyBluePrints>(), "CarName", "GTR", "TotalBluePrints", 4, "Price", 15, "isPro", true, "BuyButton", buy.gameObject,
			"PurchasePopUp", popup, "PurchaseDone", Okay(popup), "ErrorPopUp", error, "ErrorContinue", Okay(error), "MyMain", Obj("Shop")));
		Assert.Equal("1/4", shop.BluePrintsLabel.text);
		Tap(shop);
		Assert.True(shop.GoldIcon.activeSelf && !shop.CashIcon.activeSelf);
		Assert.Equal("15", shop.PriceLabel.text);

		ObscuredPrefs.SetInt("Gold", 10);
		Tap(buy);
		Assert.True(error.activeSelf && !shop.MyMain.activeSelf);
		Assert.Equal(1, ObscuredPrefs.GetInt("GTRBluePrints"));
		Assert.Equal(10, ObscuredPrefs.GetInt("Gold"));
		ObscuredPrefs.SetInt("Gold", 40);
		Tap(buy);
		Assert.Equal(2, ObscuredPrefs.GetInt("GTRBluePrints"));
		Assert.Equal(25, ObscuredPrefs.GetInt("Gold"));
		Assert.True(popup.activeSelf);

		// With isPro off, the blueprint is priced in money: 10000 − 9000 leaves 1000, and the
		// count reaches 3.
		shop.isPro = false;
		shop.Price = 9000;
		ObscuredPrefs.SetInt("Money", 10000);
		shop.gameObject.SetActive(true);
		Tap(shop);
		Assert.True(shop.CashIcon.activeSelf);
		Tap(buy);
		Assert.Equal(1000, ObscuredPrefs.GetInt("Money"));
		Assert.Equal(3, ObscuredPrefs.GetInt("GTRBluePrints"));

		// At 4 of 4 the car is owned. Re-enabling relabels the shop, and tapping it hides the buy
		// button.
		ObscuredPrefs.SetInt("GTRBluePrints", 4);
		shop.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
		Assert.Equal("Car Owned", shop.BluePrintsLabel.text);
		Tap(shop);
		Assert.False(buy.gameObject.activeSelf);
	}
}
