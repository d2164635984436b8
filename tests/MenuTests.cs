/*
 * Runs the main menu scene and checks its canvases, unit shop, mission pages, win count and music,
 * plus the Game scene's CameraSizer. Most tests start with World.Menu and then call
 * MainMenuButtonEventsGeneral handlers directly. Canvases are checked through World.Active, and
 * World.Frames is used wherever the result only appears after Update runs, such as owned units,
 * the currency poll, the splash fade and music fades. Shop finds a shop entry by "Shop" plus the
 * unit name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu in a live scene and the Game scene's CameraSizer.
public class MenuTests
{
	static MainMenuButtonEventsGeneral Buttons()
	{
		return World.Get<MainMenuButtonEventsGeneral>();
	}

	static PurchaseUnitSlot Shop(string unitName)
	{
		// GameObject.Find only sees active objects, so the shop canvas has to be open (see
		// ManageUnits) or GetComponent is called on null.
		return GameObject.Find("Shop" + unitName).GetComponent<PurchaseUnitSlot>();
	}

	// The menu with the shop and the unit slots open, their Update run once (owned units known).
	static void ManageUnits()
	{
		World.Menu();
		Buttons().GoToManageUnits();
		// One frame lets the shop and slots run Update, so owned units are known before anything
		// is selected.
		World.Frames(1);
	}

	// ---------------------------------------------------------------- Splash and GameConfig

	[Fact]
	public void SplashFadesInAndOutThenHides_AndStaysHiddenOnTheNextMenuLoadOfTheRun()
	{
		World.Menu();
		Image splash = GameObject.Find("Splash").GetComponent<Image>();
		// The red channel each frame while it is shown: black, up to white, held, back to black.
		List<float> shown = new List<float>();
		// The 200-frame bound makes a splash that never hides fail the assert below instead of
		// looping forever.
		for (int frame = 0; frame < 200 && World.Active("Splash"); frame++)
		{
			World.Frames(1);
			shown.Add(splash.color.r);
		}
		Assert.False(World.Active("Splash"));
		Assert.InRange(shown.Count, 60, 120);
		int brightest = 0;
		// This is a linear scan for the brightest sample. Because the comparison is strict, the
		// first of equal peaks is kept.
		for (int i = 1; i < shown.Count; i++)
		{
			if (shown[i] > shown[brightest])
			{
				brightest = i;
			}
		}
		Assert.True(shown[0] < 0.1f);
		Assert.True(shown[brightest] > 0.9f);
		// The peak must be at least 10 samples in and 20 from the end, so both the fade in and the
		// fade out take several frames instead of jumping.
		Assert.InRange(brightest, 10, shown.Count - 20);
		Assert.True(shown[shown.Count - 1] < 0.1f);
		Assert.True(splash.color.a < 0.2f);

		// Loading the menu again in the same run must not replay the splash.
		Engine.LoadScene("MainMenu");
		World.Frames(1);
		Assert.False(World.Active("Splash"));
	}

	[Fact]
	public void GameConfigAwakeSetsThirtyFramesASecondAndLandscapeOnly()
	{
		// Every setting starts at the opposite of what GameConfig sets, so the asserts can only
		// pass if loading the menu changed them.
		Application.targetFrameRate = -1;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.orientation = ScreenOrientation.Portrait;

		World.Menu();

		Assert.Equal(30, Application.targetFrameRate);
		Assert.True(Screen.autorotateToLandscapeLeft);
		Assert.True(Screen.autorotateToLandscapeRight);
		Assert.False(Screen.autorotateToPortrait);
		Assert.False(Screen.autorotateToPortraitUpsideDown);
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
	}

	// ---------------------------------------------------------------- Units, purchase, missions

	[Fact]
	public void MissionsNeedASavedUnit_SelectingAnOwnedUnitShowsItsIconAndAssigningSavesIt()
	{
		World.Menu();
		Buttons().GoToMissions();
		// With no saved unit, the missions button opens the assign-units-first canvas over the
		// main options instead of the missions.
		Assert.True(World.Active("CanvasAssignUnitsFirst"));
		Assert.False(World.Active("CanvasMissions"));
		Assert.True(World.Active("CanvasMainMenuOptions"));

		Buttons().GoToManageUnits();
		World.Frames(1);
		Image assignImage = GameObject.Find("AssignUnitImage").GetComponent<Image>();
		// Before any selection the assign image shows the GoldMiner icon.
		Assert.Equal("UnitIcons/GoldMiner", assignImage.sprite.name);
		Shop("Swordsman").SelectUnit();
		World.Frames(1);
		Assert.Equal("UnitIcons/Swordsman", assignImage.sprite.name);
		Assert.False(World.Active("CanvasConfirm"));

		UnitSlotsMainMenu.instance.AssignUnitToSlot(2);
		Assert.Equal("Swordsman", PlayerPrefs.GetString("Unit2"));
		Assert.Equal("UnitIcons/Swordsman", UnitSlotsMainMenu.instance.unitSlotImages[2].sprite.name);
		// Assigning fills only the chosen slot, slot 2, and slot 0 keeps the empty icon.
		Assert.Equal("UnitIcons/emptyUnit", UnitSlotsMainMenu.instance.unitSlotImages[0].sprite.name);

		Buttons().GoToMissions();
		Assert.True(World.Active("CanvasMissions"));
		Assert.False(World.Active("CanvasMainMenuOptions"));

		// Back to the main menu from a mission's details closes them.
		Buttons().LoadMissionDetails(1);
		Buttons().GoToMainMenuOptions();
		Assert.False(World.Active("CanvasMissionDetails"));
		Assert.True(World.Active("CanvasMainMenuOptions"));
	}

	[Fact]
	public void UnownedUnitOpensConfirmWindow_ButtonsFollowTheBalance_CancelCloses()
	{
		ManageUnits();
		PurchaseUnitSlot defender = Shop("Defender");
		defender.SelectUnit();
		World.Frames(1);
		Assert.True(World.Active("CanvasConfirm"));
		// Picking an unowned unit opens the confirm window but leaves the shop selection as it
		// was, GoldMiner.
		Assert.Equal("GoldMiner", UnitSlotsMainMenu.instance.unitSelectedFromShop.unitName);
		Assert.Equal("Defender", GameObject.Find("UnitNameText").GetComponent<Text>().text);
		Assert.Equal(defender.onionCost.ToString(), GameObject.Find("OnionCostText").GetComponent<Text>().text);
		Assert.False(World.Active("OkButton"));
		Assert.True(World.Active("GetMoreCoinsButton"));

		Buttons().CancelUnitPurchase();
		Assert.False(World.Active("CanvasConfirm"));
		// Cancelling also clears the unit waiting to be bought.
		Assert.Null(UnitSlotsMainMenu.instance.unitToBuy);

		// Enough gifts of 10 onions to cover the cost, then CurrencyManager's poll.
		for (int given = 0; given < defender.onionCost; given += 10)
		{
			Buttons().GoToGift();
		}
		// The balance only shows after CurrencyManager polls, so frames run before the Defender is
		// selected again.
		World.Frames(32);
		defender.SelectUnit();
		World.Frames(1);
		Assert.True(World.Active("OkButton"));
		Assert.False(World.Active("GetMoreCoinsButton"));
	}

	[Fact]
	public void ConfirmPurchaseCanvasClosesAsSoonAsTheUnitIsPurchased()
	{
		ManageUnits();
		PurchaseUnitSlot defender = Shop("Defender");
		defender.SelectUnit();
		Buttons().ConfirmUnitPurchase();
		Assert.False(World.Active("CanvasConfirm"));
		Assert.True(World.Active("CanvasConfirmPurchase"));
		World.Frames(5);
		Assert.True(World.Active("CanvasConfirmPurchase"));	// waits while the unit is not bought

		// The store's handler (its canvas closed, as when the confirm window's OK calls it).
		UnitSlotsMainMenu.instance.canvasStore.transform.FindChild("BuyOnionsButtons").GetComponent<BuyOnionsButtons>().BuyUnitWithOnions();
		World.Frames(3);
		Assert.False(World.Active("CanvasConfirmPurchase"));
		Assert.True(defender.purchased);
		defender.SelectUnit();
		Assert.Equal("Defender", UnitSlotsMainMenu.instance.unitSelectedFromShop.unitName);
	}

	[Fact]
	public void MissionSetButtonsSwitchPages_AndPastMissionTenTheMissionsOpenOnPageTwo()
	{
		World.Menu();
		GameSceneLoader.Instance.LoadMissionNumber(10);
		UnitSlotsMainMenu.instance.ActivateCanvasMissions(true);
		// After 18 frames the set buttons are still sliding in, which the non-zero position below
		// confirms.
		World.Frames(18);
		Assert.True(World.Active("MissionPage1"));
		Assert.False(World.Active("MissionPage2"));

		// Turned mid-slide: the hidden button's slide stops, it rests where ChangeSet put it.
		MissionSetButton button1 = GameObject.Find("MissionSetButton1").GetComponent<MissionSetButton>();
		Assert.NotEqual(Vector3.zero, button1.transform.localPosition);
		button1.ChangeSet();
		Assert.False(World.Active("MissionPage1"));
		Assert.True(World.Active("MissionPage2"));
		World.Frames(60);
		// Sixty frames later the hidden button has not moved from where ChangeSet left it.
		Assert.Equal(Vector3.zero, button1.transform.localPosition);
		GameObject.Find("MissionSetButton2").GetComponent<MissionSetButton>().ChangeSet();
		Assert.True(World.Active("MissionPage1"));
		Assert.False(World.Active("MissionPage2"));

		World.Menu();
		// Mission 12 is past ten, so the missions open directly on page two.
		GameSceneLoader.Instance.LoadMissionNumber(12);
		UnitSlotsMainMenu.instance.ActivateCanvasMissions(true);
		World.Frames(1);
		Assert.False(World.Active("MissionPage1"));
		Assert.True(World.Active("MissionPage2"));
	}

	// ---------------------------------------------------------------- Win count and menu music

	static string ShownWins()
	{
		// The canvas is opened and a frame is run so that WinQuantity writes its text before it is
		// read.
		UnitSlotsMainMenu.instance.ActivateCanvasMultiplayerOptions(true);
		World.Frames(1);
		return World.Get<WinQuantity>().GetComponent<Text>().text;
	}

	[Fact]
	public void WinQuantityShowsTheSavedVersusWins_ZeroWhenNone()
	{
		World.Menu();
		Assert.Equal("0", ShownWins());

		// The win count is saved before the menu loads, so the value read at load is the one
		// shown.
		World.Fresh();
		PlayerPrefs.SetInt("multiplayerWins", 7);
		Engine.LoadScene("MainMenu");
		World.Frames(1);
		Assert.Equal("7", ShownWins());
	}

	[Fact]
	public void MenuMusicFadesOutDuringAnAdVideoAndBackInAfter()
	{
		World.Menu();
		AudioSource music = GameObject.Find("MenuMusic").GetComponent<AudioSource>();
		Assert.Equal(0.5f, music.volume, 3);

		ChartboostSDK.Chartboost.SetShowingVideo(true);
		World.Frames(61 + 27);
		// The volume reaches zero while the source keeps playing, so it can fade back in instead
		// of restarting.
		Assert.Equal(0f, music.volume, 2);
		Assert.True(music.isPlaying);

		ChartboostSDK.Chartboost.SetShowingVideo(false);
		World.Frames(61 + 27);
		Assert.Equal(0.5f, music.volume, 2);
	}

	// ---------------------------------------------------------------- CameraSizer in the Game scene

	[Fact]
	public void CameraSizerFitsTheCameraToTheScreenAndRefitsWhenItChanges()
	{
		// The 1280x720 resolution is restored in finally, so later tests do not inherit the
		// portrait screen.
		Screen.SetResolution(1280, 720, true);
		try
		{
			World.Campaign();
			Camera camera = GameObject.Find("MainCamera").GetComponent<Camera>();
			// 1280x720 halved to fit the 960x640 landscape maximum: 640x360, half height 180.
			Assert.Equal(180f, camera.orthographicSize, 3);

			// Portrait 720x1280 uses the portrait sizes (max 640x960): 360x640, half height 320.
			Screen.SetResolution(720, 1280, true);
			World.Frames(1);
			Assert.Equal(320f, camera.orthographicSize, 3);
		}
		finally
		{
			Screen.SetResolution(1280, 720, true);
		}
	}
}
