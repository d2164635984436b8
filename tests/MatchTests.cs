// A campaign match started from the menu (GameSceneLoader, MatchStarter), its end screen, the rewards it
// grants once on continue, and the way back to the missions screen.
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
	static int Onions()
	{
		return StoreInventory.GetItemBalance("currency_onion");
	}

	// The "AmountOnions" text of an end-screen panel, as a number ("0" when the panel is not shown).
	static int Shown(string panelName)
	{
		GameObject panel = GameObject.Find(panelName);
		if (panel == null)
		{
			return 0;
		}
		return int.Parse(panel.transform.FindChild("AmountOnions").GetComponent<Text>().text);
	}

	static void PlayMission(int mission)
	{
		MainMenuButtonEventsGeneral menu = World.Get<MainMenuButtonEventsGeneral>();
		menu.LoadMissionDetails(mission);
		menu.PlayMission();
		Engine.Step();
	}

	// The menu with a unit saved in slot 0, then mission 3 from it.
	static void StartMission3()
	{
		World.Menu();
		PlayerPrefs.SetString("Unit0", "Swordsman");
		PlayMission(3);
	}

	// Destroys a base, runs the end screen until its continue button shows.
	static void EndMatch(bool won)
	{
		GameBehaviour.instance.BaseTakeDamage(won, 9999);
		World.Frames(250);
		Assert.True(World.Active("Continue"));
	}

	static int ContinueTwice()
	{
		MatchStarter starter = World.Get<MatchStarter>();
		starter.Continue();
		starter.Continue();
		Engine.Step();
		return Onions();
	}

	[Fact]
	public void FirstWinOfMission3FromTheMenuShowsAndGrantsTheMissionOnionsAndBonuses()
	{
		World.Menu();
		MainMenuButtonEventsGeneral menu = World.Get<MainMenuButtonEventsGeneral>();
		menu.GoToManageUnits();
		World.Frames(1);
		GameObject.Find("ShopSwordsman").GetComponent<PurchaseUnitSlot>().SelectUnit();
		UnitSlotsMainMenu.instance.AssignUnitToSlot(0);
		menu.GoToMissions();
		Assert.True(World.Active("CanvasMissions"));
		PlayMission(3);

		Assert.True(World.Active("Player1Base"));
		Assert.False(World.Active("MainMenuButtons"));
		Assert.True(GameSceneLoader.Instance.getGameInProgress());
		Assert.Equal(3, GameSceneLoader.Instance.CurrentMission);
		Assert.Equal(Scenes.BaseHp, GameBehaviour.instance.p2BaseCurrentHp);
		Assert.Equal("Swordsman", GameBehaviour.instance.unitsP1[0].unitName);

		// Mission3: the computer's first GoldMiner once it has the gold; gold and clock tick.
		World.Frames(200);
		bool computerUnit = false;
		foreach (UnitCommonBehaviour unit in Object.FindObjectsOfType<UnitCommonBehaviour>())
		{
			computerUnit = computerUnit || (unit.isActive && !unit.isPlayer1 && unit.unitName == "GoldMiner");
		}
		Assert.True(computerUnit);
		Assert.True(int.Parse(GameBehaviour.instance.goldContUI.text) > 0);
		Assert.NotEqual("00:00", GameBehaviour.instance.gameTimeUIText.text);

		EndMatch(true);
		Assert.True(World.Active("Victory"));
		Assert.False(World.Active("Defeat"));
		Assert.True(World.Active("Stars"));
		Assert.Equal(GameSceneLoader.Instance.GetOnionsFromMission(), Shown("OnionsEarned"));
		int shown = Shown("OnionsEarned") + Shown("HPBonus") + Shown("TimeBonus");

		Assert.Equal(shown, ContinueTwice());
		Assert.Equal(1, PlayerPrefs.GetInt("mission3"));
		Assert.True(World.Active("CanvasMissions"));
		Assert.False(GameSceneLoader.Instance.getGameInProgress());
	}

	[Fact]
	public void ARepeatWinShowsAndGrantsOneOnionPlusTheBonusesShown()
	{
		StartMission3();
		EndMatch(true);
		int afterFirst = ContinueTwice();

		PlayMission(3);
		Assert.True(GameSceneLoader.Instance.getGameInProgress());
		Assert.False(GameSceneLoader.Instance.LevelEnded);
		EndMatch(true);
		Assert.Equal(1, Shown("OnionsEarned"));
		int shown = Shown("OnionsEarned") + Shown("HPBonus") + Shown("TimeBonus");

		Assert.Equal(afterFirst + shown, ContinueTwice());
		Assert.True(World.Active("CanvasMissions"));
	}

	[Fact]
	public void ALossShowsTheDefeatGrantsNothingAndTheGameplayMusicFades()
	{
		StartMission3();
		AudioSource music = GameObject.Find("GameplayMusic").GetComponent<AudioSource>();
		World.Frames(70);
		Assert.True(music.volume >= 0.5f);

		EndMatch(false);
		Assert.True(World.Active("Defeat"));
		Assert.False(World.Active("Victory"));
		Assert.False(World.Active("OnionsEarned"));
		Assert.False(World.Active("Stars"));
		Assert.True(music.volume < 0.2f);

		Assert.Equal(0, ContinueTwice());
		Assert.Equal(0, PlayerPrefs.GetInt("mission3"));
		Assert.True(World.Active("CanvasMissions"));
	}
}
