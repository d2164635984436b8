/*
 * Drives the game through the same typed command lines a user enters, and checks the printed "name
 * = value" lines and saved PlayerPrefs. Enter runs a batch of lines with the console redirected
 * into a buffer, and Printed looks for one whole printed line in that buffer. The tests chain the
 * main menu, a campaign mission, the unit shop and a versus match. "frames N" advances play,
 * "mouse x y" moves the pointer, "show" prints a value and "opponent ..." lines script the other
 * side. AssignUnits is the shared opening that saves Swordsman and Archer into the first two
 * slots.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The example's typed commands, run as a user types them (Commands.Run), output captured.
public class ExampleTests
{
	// Runs the lines; returns what they printed.
	static string Enter(params string[] lines)
	{
		// Keep the current writer so it can be put back after the batch.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// From here on, everything Commands.Run prints lands in the buffer that Enter returns.
		Console.SetOut(output);
		try
		{
			foreach (string line in lines)
			{
				Commands.Run(line);
			}
		}
		finally
		{
			// The writer is restored in finally, so a command that throws does not leave later
			// tests writing into this buffer.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static void Printed(string expected, string output)
	{
		// Requiring the newline makes the expected text end where the printed line ends. For
		// example, "currencyAmount = 1" does not match a printed "currencyAmount = 10", because "=
		// 1" plus a newline is not in the output.
		Assert.Contains(expected + Environment.NewLine, output);
	}

	// Units placed in the middle lane (3) for a side.
	static int Placed(bool player1, string unitName)
	{
		int count = 0;
		foreach (UnitCommonBehaviour unit in UnityEngine.Object.FindObjectsOfType<UnitCommonBehaviour>())
		{
			// Only active units on lane 3 are counted, the lane that "mouse 640 320" picks for the
			// spawns in the versus test.
			if (unit.isActive && unit.line == 3 && unit.isPlayer1 == player1 && unit.unitName == unitName)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// One frame after opening unit management lets the shop load before units are selected. The
	/// two assignments fill the Unit0 and Unit1 keys checked below.
	/// </summary>
	static readonly string[] AssignUnits = {
		"MainMenuButtonEventsGeneral.GoToManageUnits",
		"frames 1",
		"@ShopSwordsman PurchaseUnitSlot.SelectUnit",
		"UnitSlotsMainMenu.AssignUnitToSlot 0",
		"@ShopArcher PurchaseUnitSlot.SelectUnit",
		"UnitSlotsMainMenu.AssignUnitToSlot 1",
	};

	[Fact]
	public void AssignUnitsWinMissionOneAndReturnToMissions()
	{
		World.Menu();
		Enter(AssignUnits);
		Assert.Equal("Swordsman", PlayerPrefs.GetString("Unit0"));
		Assert.Equal("Archer", PlayerPrefs.GetString("Unit1"));
		Enter("MainMenuButtonEventsGeneral.GoToMissions", "MainMenuButtonEventsGeneral.LoadMissionDetails 1");
		// The random generator is seeded just before the mission loads, so the computer's play and
		// the match outcome repeat from run to run.
		UnityEngine.Random.InitState(7);
		Enter("MainMenuButtonEventsGeneral.PlayMission", "frames 1");
		Printed("GameSceneLoader.getGameInProgress = true", Enter("show GameSceneLoader.getGameInProgress"));

		// Rounds: a swordsman down the middle lane, then time to earn the next one.
		for (int round = 0; round < 40 && !GameSceneLoader.Instance.LevelEnded; round++)
		{
			// Each round spawns slot 1 under y 320 and then waits 130 frames. The loop stops once
			// LevelEnded is set, or after 40 rounds, and the asserts that follow require that the
			// enemy base was the one destroyed.
			Enter("mouse 640 320", "UnitSpawner.SpawnUnit 1", "frames 130");
		}
		Assert.True(World.Get<GameBehaviour>().p2BaseCurrentHp <= 0);
		Assert.True(World.Get<GameBehaviour>().p1BaseCurrentHp < Scenes.BaseHp);
		string end = Enter("frames 300", "show active Victory", "show active Continue");
		Printed("active Victory = true", end);
		Printed("active Continue = true", end);

		string back = Enter("MatchStarter.Continue", "frames 1", "show active CanvasMissions", "show CurrencyManager.currencyAmount");
		Printed("active CanvasMissions = true", back);
		Assert.Equal(1, PlayerPrefs.GetInt("mission1"));
		// The first win's 5 and the time bonus's 5 (the base was hit: no HP bonus).
		Printed("CurrencyManager.currencyAmount = 10", back);
	}

	[Fact]
	public void BuyUnitAfterTheGift()
	{
		World.Menu();
		string offer = Enter(
			"MainMenuButtonEventsGeneral.GoToGift",
			"MainMenuButtonEventsGeneral.GoToGift",
			"MainMenuButtonEventsGeneral.GoToMainMenuOptions",
			"MainMenuButtonEventsGeneral.GoToManageUnits",
			"@ShopSkeleton PurchaseUnitSlot.SelectUnit",
			"frames 1",
			"show active OkButton",
			"show active GetMoreCoinsButton");
		Printed("active OkButton = false", offer);
		Printed("active GetMoreCoinsButton = true", offer);

		// After a third gift the balance covers the price and OK shows. After the purchase the
		// balance is 0, so three gifts together gave exactly the Skeleton's cost.
		string bought = Enter(
			"MainMenuButtonEventsGeneral.GoToGift",
			"frames 1",
			"show active OkButton",
			"MainMenuButtonEventsGeneral.ConfirmUnitPurchase",
			"BuyOnionsButtons.BuyUnitWithOnions",
			"frames 40",
			"show @ShopSkeleton PurchaseUnitSlot.purchased",
			"show active CanvasConfirmPurchase",
			"show CurrencyManager.currencyAmount",
			"@ShopSkeleton PurchaseUnitSlot.SelectUnit",
			"UnitSlotsMainMenu.AssignUnitToSlot 2");
		Printed("active OkButton = true", bought);
		Printed("@ShopSkeleton PurchaseUnitSlot.purchased = true", bought);
		Printed("active CanvasConfirmPurchase = false", bought);
		Printed("CurrencyManager.currencyAmount = 0", bought);
		Assert.Equal("Skeleton", PlayerPrefs.GetString("Unit2"));
	}

	// A typed command pays or gives nothing in the store; the ad network's video flag stays the host's to set.
	[Fact]
	public void TypedCommandsReachNoBillingType()
	{
		World.Menu();
		// None of these lines may add onions or remove ads. The balance stays 0 and
		// CheckIfRemoveAds stays false, while both store types are rejected as unreachable.
		string output = Enter(
			"BuyOnionsButtons.Buy100Onions",
			"SoomlaStore.CompleteMarketPurchase onion_100",
			"StoreInventory.GiveItem no_ads 1",
			"frames 1",
			"show CurrencyManager.currencyAmount",
			"show CurrencyManager.CheckIfRemoveAds",
			"Chartboost.SetShowingVideo true",
			"show InterstitialManagerChartBoost.PlayingVideo");
		Assert.Contains("Error: type SoomlaStore is not reachable", output);
		Assert.Contains("Error: type StoreInventory is not reachable", output);
		Printed("CurrencyManager.currencyAmount = 0", output);
		Printed("CurrencyManager.CheckIfRemoveAds = false", output);
		Printed("InterstitialManagerChartBoost.PlayingVideo = true", output);
	}

	[Fact]
	public void PlayVersusMatchAgainstTheTypedOpponent()
	{
		World.Menu();
		Enter(AssignUnits);
		// Seating the typed opponent puts its name on P2Name and leaves this side as player1. The
		// opponent's clock of 260 sets the match time read back as 52.
		string start = Enter(
			"MainMenuButtonEventsGeneral.GoToMultiplayerOptions",
			"MultiplayerButtonFunctions.StartArena",
			"opponent seat p_7777 Rival",
			"frames 1",
			"show @P2Name Text.text",
			"show GameBehaviour.player1",
			"opponent clock 260",
			"show GameBehaviour.GetGameTime");
		Printed("@P2Name Text.text = \"Rival\"", start);
		Printed("GameBehaviour.player1 = true", start);
		Printed("GameBehaviour.GetGameTime = 52", start);

		// The first "sent" empties the outgoing record, so the second one reports only what this
		// spawn and the opponent's lines caused. The opponent's "unit 2 3" places an Archer on
		// lane 3 on its side.
		string play = Enter("sent", "mouse 640 320", "UnitSpawner.SpawnUnit 1", "opponent unit 2 3", "opponent clock 40", "sent");
		Printed("sent 23: U x15, I x8", play);
		Assert.Equal(1, Placed(true, "Swordsman"));
		Assert.Equal(1, Placed(false, "Archer"));

		// Our swordsman of clock frame 57 (sent at 52, 5 ahead) is here; one of frame 99 is not: kill it there.
		Printed("sent 0", Enter("opponent check 1 57 p1", "sent"));
		Printed("sent 1: K x1", Enter("opponent check 1 99 p1", "sent"));
		Enter("opponent kill 1 57 p1", "frames 2");
		Assert.Equal(0, Placed(true, "Swordsman"));

		// A surrender ends the match as a victory. Continue returns to the versus menu, grants 10
		// currency and raises multiplayerWins to 1.
		string end = Enter("opponent surrender", "frames 200", "show active Victory", "MatchStarter.Continue", "frames 1",
			"show active CanvasMultiplayerOptions", "show CurrencyManager.currencyAmount");
		Printed("active Victory = true", end);
		Printed("active CanvasMultiplayerOptions = true", end);
		Printed("CurrencyManager.currencyAmount = 10", end);
		Assert.Equal(1, PlayerPrefs.GetInt("multiplayerWins"));
	}
}
