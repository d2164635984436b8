// The store (Soomla stand-in, OnionStoreAssets) behind the menu's balance, packs, ad removal and unit
// purchases, and the ads cached after a mission (InterstitialManagerChartBoost).
using ChartboostSDK;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Swordsman is not in the list, because the shop shows it as purchased from the start; item
	/// ids are "unit_" plus the lowercased name, so "IceMage" becomes "unit_icemage".
	/// </summary>
	static readonly string[] BuyableUnits = { "Defender", "Rogue", "Pyromancer", "Necromancer", "IceMage", "Priest", "Lancer",
		"Skeleton", "Ninja", "MadBomber", "Demon", "Pikeman", "EliteArcher", "Axeman", "Assassin" };

	// A component on a named object of the current scene, active or not (a button's handler works on either).
	static T On<T>(string objectName) where T : Component
	{
		// The first object with that name that carries T wins, and the result is null when no
		// object matches.
		foreach (GameObject go in Scenes.SceneObjects())
		{
			if (go.name == objectName && go.GetComponent<T>() != null)
			{
				return go.GetComponent<T>();
			}
		}
		return null;
	}

	static int Onions()
	{
		return StoreInventory.GetItemBalance("currency_onion");
	}

	static string OnionText()
	{
		// This reads the label, which lags the store balance, so the tests wait 31 frames before
		// they compare it.
		return On<OnionAmountText>("OnionAmount").onionAmount.text;
	}

	// The player picks a unit in the shop, then confirms with onions.
	static PurchaseUnitSlot Buy(string unitName)
	{
		PurchaseUnitSlot slot = On<PurchaseUnitSlot>("Shop" + unitName);
		slot.SelectUnit();
		// BuyUnitWithOnions acts on the slot that SelectUnit stored in
		// UnitSlotsMainMenu.instance.unitToBuy, so the select call must come first.
		On<BuyOnionsButtons>("BuyOnionsButtons").BuyUnitWithOnions();
		return slot;
	}

	[Fact]
	public void ShownBalanceFollowsTheStoreAndTheGiftGivesTen()
	{
		World.Menu();
		Assert.Equal(0, CurrencyManager.instance.currencyAmount);

		StoreInventory.GiveItem("currency_onion", 40);
		// After 31 frames both currencyAmount and the label have caught up with the store balance
		// of 40.
		World.Frames(31);
		Assert.Equal(40, CurrencyManager.instance.currencyAmount);
		Assert.Equal("40", OnionText());

		// The gift adds 10 at once to the store and to currencyAmount (40 becomes 50); only the
		// label waits for its next refresh.
		World.Get<MainMenuButtonEventsGeneral>().GoToGift();
		Assert.True(World.Active("CanvasGift"));
		Assert.Equal(50, Onions());
		Assert.Equal(50, CurrencyManager.instance.currencyAmount);
		World.Frames(31);
		Assert.Equal("50", OnionText());
	}

	[Fact]
	public void MarketPurchasesStayUnpaidUntilMarkedPaid()
	{
		World.Menu();
		StoreInventory.GiveItem("currency_onion", 5);
		World.Get<MainMenuButtonEventsGeneral>().GoToStore();
		BuyOnionsButtons buttons = World.Get<BuyOnionsButtons>();

		// Market buys pay nothing on their own: after 31 frames the balance, the display and
		// no_ads are still 5, 5, "5" and 0.
		buttons.Buy100Onions();
		buttons.Buy250Onions();
		buttons.Buy500Onions();
		buttons.Buy1000Onions();
		buttons.BuyRemoveAds();
		World.Frames(31);
		Assert.Equal(5, Onions());
		Assert.Equal(5, CurrencyManager.instance.currencyAmount);
		Assert.Equal("5", OnionText());
		Assert.Equal(0, StoreInventory.GetItemBalance("no_ads"));
		Assert.False(CurrencyManager.instance.CheckIfRemoveAds());

		// Completing the 250 pack returns true and adds to the balance, so 5 plus 250 gives 255.
		Assert.True(SoomlaStore.CompleteMarketPurchase(OnionStoreAssets.COIN250_PACK.ItemId));
		Assert.Equal(255, Onions());
		World.Frames(31);
		Assert.Equal(255, CurrencyManager.instance.currencyAmount);

		// Completing NO_ADS switches on ad removal and leaves the onions at 255.
		Assert.True(SoomlaStore.CompleteMarketPurchase(OnionStoreAssets.NO_ADS.ItemId));
		Assert.True(CurrencyManager.instance.CheckIfRemoveAds());
		Assert.Equal(255, Onions());
	}

	[Fact]
	public void BuyingAUnitWithOnionsGivesItTakesItsCostAndCountsIt()
	{
		World.Menu();
		StoreInventory.GiveItem("currency_onion", 100);
		World.Get<MainMenuButtonEventsGeneral>().GoToManageUnits();
		World.Frames(31);
		PurchaseUnitSlot defender = On<PurchaseUnitSlot>("ShopDefender");
		Assert.False(defender.purchased);
		Assert.True(On<PurchaseUnitSlot>("ShopSwordsman").purchased);

		// Selecting the slot stores it as unitToBuy and opens the confirm window; which button
		// shows there is settled one frame later.
		defender.SelectUnit();
		Assert.Same(defender, UnitSlotsMainMenu.instance.unitToBuy);
		Assert.True(World.Active("ConfirmWindow"));
		World.Frames(1);
		Assert.True(World.Active("OkButton"));
		Assert.False(World.Active("GetMoreCoinsButton"));

		// The purchase gives one unit_defender, takes onionCost out of the 100 and sets unitQty to
		// 4; the slot's purchased flag only updates after the frames that follow.
		On<BuyOnionsButtons>("BuyOnionsButtons").BuyUnitWithOnions();
		Assert.Equal(1, StoreInventory.GetItemBalance("unit_defender"));
		Assert.Equal(100 - defender.onionCost, Onions());
		Assert.Equal(4, PlayerPrefs.GetInt("unitQty"));
		World.Frames(31);
		Assert.True(defender.purchased);
		Assert.Equal(100 - defender.onionCost, CurrencyManager.instance.currencyAmount);
	}

	[Fact]
	public void UnitPurchasesUnlockAchievementsAtTenAndEighteenUnits()
	{
		World.Menu();
		// Sign-in comes first, and the unlocked achievements are then read from
		// PlayGamesPlatform.Instance.
		On<MultiplayerButtonFunctions>("MultiplayerButtons").SignIn();
		StoreInventory.GiveItem("currency_onion", 1000);
		// Counting starts at 8: Rogue makes 9 and unlocks nothing, and Priest makes 10 and unlocks
		// the first achievement at 100.0; raising the count to 17 makes Demon the 18th and unlocks
		// the second.
		PlayerPrefs.SetInt("unitQty", 8);

		Buy("Rogue");
		Assert.Equal(9, PlayerPrefs.GetInt("unitQty"));
		Assert.Empty(PlayGamesPlatform.Instance.Achievements);

		Buy("Priest");
		Assert.Equal(10, PlayerPrefs.GetInt("unitQty"));
		Assert.Equal(100.0, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_PLACEHOLDER_1"]);
		Assert.Single(PlayGamesPlatform.Instance.Achievements);

		PlayerPrefs.SetInt("unitQty", 17);
		Buy("Demon");
		Assert.Equal(18, PlayerPrefs.GetInt("unitQty"));
		Assert.Equal(100.0, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_PLACEHOLDER_2"]);
	}

	[Fact]
	public void ResetTakesEveryUnitAndTheOnionsAndBuyAllUnitsGivesEachUnitFree()
	{
		World.Menu();
		StoreInventory.GiveItem("currency_onion", 100);
		PlayerPrefs.SetString("Unit0", "Swordsman");
		Buy("Defender");
		BuyOnionsButtons buttons = On<BuyOnionsButtons>("BuyOnionsButtons");

		// The reset zeroes every unit item and the onions and deletes the unitQty and Unit0 keys;
		// the shop slots show this only after the units screen has had its frames.
		buttons.ResetAllUnitPurchases();
		foreach (string unitName in BuyableUnits)
		{
			Assert.Equal(0, StoreInventory.GetItemBalance("unit_" + unitName.ToLower()));
		}
		Assert.Equal(0, Onions());
		Assert.False(PlayerPrefs.HasKey("unitQty"));
		Assert.False(PlayerPrefs.HasKey("Unit0"));
		World.Get<MainMenuButtonEventsGeneral>().GoToManageUnits();
		World.Frames(31);
		Assert.Equal(0, CurrencyManager.instance.currencyAmount);
		Assert.False(On<PurchaseUnitSlot>("ShopDefender").purchased);

		// Units never bought before the reset can still be bought after it.
		StoreInventory.GiveItem("currency_onion", 100);
		// One purchase after the reset puts unitQty back at 4.
		Buy("Ninja");
		Assert.Equal(1, StoreInventory.GetItemBalance("unit_ninja"));
		Assert.Equal(4, PlayerPrefs.GetInt("unitQty"));
		int onionsLeft = Onions();

		// BuyAllUnits gives one of each unit without charging: Ninja goes from 1 to 2, the onions
		// stay the same and unitQty stays at 4.
		buttons.BuyAllUnits();
		Assert.Equal(2, StoreInventory.GetItemBalance("unit_ninja"));
		foreach (string unitName in BuyableUnits)
		{
			Assert.True(StoreInventory.GetItemBalance("unit_" + unitName.ToLower()) >= 1, unitName);
		}
		Assert.Equal(onionsLeft, Onions());
		Assert.Equal(4, PlayerPrefs.GetInt("unitQty"));
		World.Frames(1);
		Assert.True(On<PurchaseUnitSlot>("ShopDemon").purchased);
	}

	// Plays a mission from the menu and loses it at once; returns whether an interstitial was cached.
	static bool InterstitialCachedAfterMission(int mission, bool adsRemoved)
	{
		// Every call starts from a fresh menu, so one mission run leaves nothing behind for the
		// next.
		World.Menu();
		PlayerPrefs.SetString("Unit0", "Swordsman");
		if (adsRemoved)
		{
			// Giving no_ads directly marks ads as removed without any market purchase.
			StoreInventory.GiveItem("no_ads", 1);
		}
		MainMenuButtonEventsGeneral menu = World.Get<MainMenuButtonEventsGeneral>();
		menu.LoadMissionDetails(mission);
		menu.PlayMission();
		// The step lets the mission scene start before its base is hit; the 100 frames then give
		// the level's end time to run.
		Engine.Step();
		GameBehaviour.instance.BaseTakeDamage(true, 9999);
		World.Frames(100);
		Assert.True(GameSceneLoader.Instance.LevelEnded);
		return Chartboost.hasInterstitial(CBLocation.Default);
	}

	[Fact]
	public void AnInterstitialIsCachedAfterAMissionAboveOneUnlessAdsWereRemoved()
	{
		// Mission 2 caches an interstitial, mission 2 with no_ads caches none, and mission 1
		// caches none.
		Assert.True(InterstitialCachedAfterMission(2, false));
		Assert.False(InterstitialCachedAfterMission(2, true));
		Assert.False(InterstitialCachedAfterMission(1, false));
	}
}
