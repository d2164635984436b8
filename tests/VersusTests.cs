using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Versus online through MultiplayerButtonFunctions and MultiplayerController in live scenes.
public class VersusTests
{
	/// <summary>
	/// Tests seat the opponent, deliver its messages and read SentMessages through this client.
	/// </summary>
	static RealTimeMultiplayerClient Room
	{
		get { return PlayGamesPlatform.Instance.RealTime; }
	}

	// The menu with two units saved, on the versus screen.
	static MultiplayerButtonFunctions VersusMenu()
	{
		World.Menu();
		PlayerPrefs.SetString("Unit0", "Swordsman");
		PlayerPrefs.SetString("Unit1", "GoldMiner");
		World.Get<MainMenuButtonEventsGeneral>().GoToMultiplayerOptions();
		return World.Get<MultiplayerButtonFunctions>();
	}

	static GameBehaviour Match(string opponentId)
	{
		VersusMenu();
		return Seat(opponentId);
	}

	// From the versus screen: StartArena, the opponent sits down, a frame loads the match.
	static GameBehaviour Seat(string opponentId)
	{
		// The game scene loads one frame after the opponent is seated, not before; clearing
		// SentMessages drops the traffic sent while the match was set up.
		World.Get<MultiplayerButtonFunctions>().StartArena();
		Assert.True(Room.SeatOpponent(opponentId, "Rival"));
		Assert.Null(World.Get<GameBehaviour>());
		World.Frames(1);
		Room.SentMessages.Clear();
		return World.Get<GameBehaviour>();
	}

	/// <summary>
	/// For example, Msg('U', S(1), S(3), U(7)) is 1, 'U', two bytes for 1, two bytes for 3 and four
	/// bytes for 7, ten bytes in all.
	/// </summary>
	static byte[] Msg(char kind, params byte[][] parts)
	{
		List<byte> data = new List<byte>();
		data.Add(1);
		data.Add((byte)kind);
		foreach (byte[] part in parts)
		{
			data.AddRange(part);
		}
		return data.ToArray();
	}

	static void Deliver(char kind, params byte[][] parts)
	{
		// The first argument is true only for F and V messages; every other kind is delivered with
		// false.
		Assert.True(Room.DeliverFromOpponent(kind == 'F' || kind == 'V', Msg(kind, parts)));
	}

	static byte[] S(short value)
	{
		return BitConverter.GetBytes(value);
	}

	static byte[] U(uint value)
	{
		return BitConverter.GetBytes(value);
	}

	// The opponent's clock increments up to the given time.
	static void ClockTo(GameBehaviour game, uint time)
	{
		// The clock accepts only the next value, so this sends each step in turn: going from 0 to
		// 2 sends 1 and then 2.
		while (game.GetGameTime() < time)
		{
			Deliver('I', U(game.GetGameTime() + 1));
		}
	}

	static List<SentMessage> Sent(char kind)
	{
		// Byte 0 is always 1, so the kind letter is read from byte 1.
		return Room.SentMessages.FindAll(delegate(SentMessage m) { return (char)m.Data[1] == kind; });
	}

	static List<UnitCommonBehaviour> ActiveUnits(string unitName)
	{
		List<UnitCommonBehaviour> found = new List<UnitCommonBehaviour>();
		foreach (UnitCommonBehaviour unit in UnityEngine.Object.FindObjectsOfType<UnitCommonBehaviour>())
		{
			// Pooled units are inactive, so only units on the field are counted.
			if (unit.isActive && unit.unitName == unitName)
			{
				found.Add(unit);
			}
		}
		return found;
	}

	[Fact]
	public void SignInCheckLoggedInAndSignOut()
	{
		MultiplayerButtonFunctions buttons = VersusMenu();
		// CheckLoggedIn copies the sign-in state into UnitSlotsMainMenu.instance.loggedIn.
		buttons.CheckLoggedIn();
		Assert.False(UnitSlotsMainMenu.instance.loggedIn);
		buttons.SignIn();
		buttons.CheckLoggedIn();
		Assert.True(UnitSlotsMainMenu.instance.loggedIn);
		Assert.Equal("Player", Social.localUser.userName);
		buttons.SignOut();
		buttons.CheckLoggedIn();
		Assert.False(UnitSlotsMainMenu.instance.loggedIn);
	}

	[Fact]
	public void PostScoreReportsWinsAndShowsLeaderboard()
	{
		MultiplayerButtonFunctions buttons = VersusMenu();
		PlayerPrefs.SetInt("multiplayerWins", 3);
		// The 3 saved wins are posted as a long score, and that leaderboard is the only one shown.
		buttons.PostScore();
		Assert.Equal(3L, PlayGamesPlatform.Instance.Scores["YOUR_LEADERBOARD_ID"]);
		Assert.Equal(new List<string> { "YOUR_LEADERBOARD_ID" }, PlayGamesPlatform.Instance.ShownLeaderboards);
	}

	[Fact]
	public void CancelSearchBeforeAnOpponentLeavesTheRoom()
	{
		MultiplayerButtonFunctions buttons = VersusMenu();
		buttons.StartArena();
		Assert.True(Room.IsWaiting);
		// Once the search is cancelled the room stops waiting, a later seat fails and no match
		// loads.
		buttons.CancelSearch();
		Assert.False(Room.IsWaiting);
		Assert.False(Room.SeatOpponent("p_7777", "Rival"));
		World.Frames(2);
		Assert.Null(World.Get<GameBehaviour>());
	}

	[Fact]
	public void SeatedOpponentLoadsMatchWithSidesFieldAndNames()
	{
		// Ids sort "p_4000" (us) before "p_7777": we are player 1; the first id's digit 4 gives the normal field.
		GameBehaviour game = Match("p_7777");
		Assert.Equal((uint)GameModeFunctions.GameModes.GM_ONLINE_PVP, GameSceneLoader.Instance.getGameMode());
		Assert.True(game.player1);
		Assert.Equal(1, GameSceneLoader.Instance.FieldSize);
		Assert.True(game.fieldNormal.activeSelf && game.p2BasesNormal.activeSelf);
		Assert.False(game.fieldShort.activeSelf || game.fieldLong.activeSelf);
		Assert.Equal("Player", game.p1Name.text);
		Assert.Equal("Rival", game.p2Name.text);
		Assert.Equal("Swordsman", game.unitsP1[0].unitName);

		// "p_1000" is listed first: we are player 2 on the short field (digit 1).
		game = Match("p_1000");
		Assert.False(game.player1);
		Assert.Equal(0, GameSceneLoader.Instance.FieldSize);
		Assert.True(game.fieldShort.activeSelf && game.p2BasesShort.activeSelf);
		Assert.False(game.fieldNormal.activeSelf || game.fieldLong.activeSelf);
		Assert.Equal("Rival", game.p1Name.text);
		Assert.Equal("Player", game.p2Name.text);
		Assert.Equal("Swordsman", game.unitsP2[0].unitName);
		// As player 2 the camera starts at maxCameraX.
		Assert.Equal(Constants.maxCameraX, World.Get<CameraDragger>().theCamera.position.x);
	}

	[Fact]
	public void SharedClockRunsOnlyOnOpponentIncrements()
	{
		GameBehaviour game = Match("p_7777");
		World.Frames(30);
		Assert.Equal(0u, game.GetGameTime());
		Assert.Equal(6, Sent('I').Count);
		Deliver('I', U(1));
		Assert.Equal(1u, game.GetGameTime());
		// An increment counts only when it is the current time plus 1, so the repeated 1 and the
		// jump to 5 are ignored; 2 is then accepted and shown.
		Deliver('I', U(1));
		Deliver('I', U(5));
		Assert.Equal(1u, game.GetGameTime());
		Deliver('I', U(2));
		Assert.Equal(2u, game.GetGameTime());
		Assert.Equal("2", game.gameTimeUIText.text);
	}

	[Fact]
	public void UnitSpawnedHereIsSentFifteenTimesAndAppearsAtItsFrame()
	{
		GameBehaviour game = Match("p_7777");
		ClockTo(game, 2);
		game.currentGoldP1 = 100;
		Input.mousePosition = new Vector3(640f, 320f, 0f);
		int pooled = World.Pooled(UnitObjectPool.instance, "Swordsman");
		World.Get<UnitSpawner>().SpawnUnit(1);
		Assert.Equal(50, game.currentGoldP1);
		// The pool count does not change on spawn, because the unit is taken from the pool only
		// when its frame comes.
		Assert.Equal(pooled, World.Pooled(UnitObjectPool.instance, "Swordsman"));
		World.Frames(30);
		List<SentMessage> units = Sent('U');
		Assert.Equal(15, units.Count);
		foreach (SentMessage m in units)
		{
			Assert.Equal(Msg('U', S(1), S(3), U(7)), m.Data);
		}
		ClockTo(game, 6);
		Assert.Empty(ActiveUnits("Swordsman"));
		ClockTo(game, 7);
		UnitCommonBehaviour unit = Assert.Single(ActiveUnits("Swordsman"));
		Assert.True(unit.isPlayer1);
		Assert.Equal(3, unit.line);
		Assert.Equal(7u, unit.TimeSpawned);
		Assert.Equal(pooled - 1, World.Pooled(UnitObjectPool.instance, "Swordsman"));

		// Selected, then placed by a lane tap: the unit taken at selection goes back too.
		World.Frames(30);
		int gold = game.currentGoldP1;
		World.Get<UnitSpawner>().SelectUnitByClick(1);
		World.Get<UnitSpawner>().SpawnSelectedUnitOnLineClick();
		// Gold drops by 50 while the pool count stays at its value from before the selection.
		Assert.Equal(gold - 50, game.currentGoldP1);
		Assert.Equal(pooled - 1, World.Pooled(UnitObjectPool.instance, "Swordsman"));
	}

	[Fact]
	public void OpponentsUnitAndSkeletonAppearOnTheOtherSide()
	{
		GameBehaviour game = Match("p_7777");
		Deliver('U', S(2), S(2), U(1));
		Deliver('S', S(7), S(4), U(2), BitConverter.GetBytes(100));
		ClockTo(game, 1);
		UnitCommonBehaviour archer = Assert.Single(ActiveUnits("Archer"));
		Assert.False(archer.isPlayer1);
		Assert.Equal(2, archer.line);
		Assert.Equal((float)Constants.player2StartX, archer.transform.position.x);
		Assert.Empty(ActiveUnits("Skeleton"));
		ClockTo(game, 2);
		UnitCommonBehaviour skeleton = Assert.Single(ActiveUnits("Skeleton"));
		Assert.False(skeleton.isPlayer1);
		Assert.Equal(4, skeleton.line);
		Assert.Equal(100f, skeleton.transform.position.x);
	}

	[Fact]
	public void CheckForMissingUnitAnswersKillAndKillRemovesUnit()
	{
		GameBehaviour game = Match("p_7777");
		Deliver('U', S(2), S(2), U(1));
		ClockTo(game, 1);
		UnitCommonBehaviour archer = Assert.Single(ActiveUnits("Archer"));
		Room.SentMessages.Clear();

		// The opponent's archer of frame 1 is here: no answer. A swordsman of frame 3 is not: kill it.
		Deliver('C', S(2), U(1), BitConverter.GetBytes(false));
		Assert.Empty(Sent('K'));
		Deliver('C', S(1), U(3), BitConverter.GetBytes(false));
		SentMessage kill = Assert.Single(Sent('K'));
		// The kill reply repeats the fields of the check it answers.
		Assert.Equal(Msg('K', S(1), U(3), BitConverter.GetBytes(false)), kill.Data);

		// A kill for the archer of frame 1 drops its hp to 0 or below, and two frames later it is
		// off the field.
		Deliver('K', S(2), U(1), BitConverter.GetBytes(false));
		World.Frames(2);
		Assert.True(archer.currentHp <= 0);
		Assert.Empty(ActiveUnits("Archer"));
	}

	// Plays one match from the versus screen to Continue; returns the onions it gave.
	static int PlayToEnd(Action end, string screen, string hidden)
	{
		Seat("p_7777");
		int onions = CurrencyManager.instance.currencyAmount;
		end();
		World.Frames(200);
		Assert.True(World.Active(screen));
		Assert.False(World.Active(hidden));
		Assert.True(World.Active("Continue"));
		// No onions are paid while the end screen shows; the difference appears only after
		// Continue has returned to the versus screen.
		Assert.Equal(onions, CurrencyManager.instance.currencyAmount);
		World.Get<MatchStarter>().Continue();
		World.Frames(1);
		Assert.True(World.Active("CanvasMultiplayerOptions"));
		return CurrencyManager.instance.currencyAmount - onions;
	}

	[Fact]
	public void SurrenderOrOpponentsEndGiveTheRightScreenAndOnions()
	{
		VersusMenu().SignIn();
		Action opponentSurrenders = delegate { Deliver('F', BitConverter.GetBytes(false)); };

		// First win 10 (MatchWon and FirstWin), then 5; each counted and answered with our victory.
		Assert.Equal(10, PlayToEnd(delegate {
			opponentSurrenders();
			// The opponent's surrender is answered with exactly one victory message.
			Assert.Single(Sent('V'));
			World.Frames(140);
			Assert.True(World.Active("MatchWon") && World.Active("FirstWin"));
		}, "Victory", "Defeat"));
		// Every win adds one to multiplayerWins: the first makes 1 and the second 2.
		Assert.Equal(1, PlayerPrefs.GetInt("multiplayerWins"));
		Assert.Equal(5, PlayToEnd(delegate {
			opponentSurrenders();
			World.Frames(140);
			Assert.True(World.Active("MatchWon"));
			Assert.False(World.Active("FirstWin"));
		}, "Victory", "Defeat"));
		Assert.Equal(2, PlayerPrefs.GetInt("multiplayerWins"));

		// The opponent's victory: a loss worth 2.
		Assert.Equal(2, PlayToEnd(delegate {
			Deliver('V', BitConverter.GetBytes(false));
			World.Frames(140);
			Assert.True(World.Active("MatchLost"));
			// The loss panel shows 2 as its onion amount, which matches what Continue pays.
			Assert.Equal("2", GameObject.Find("MatchLost").transform.FindChild("AmountOnions").GetComponent<Text>().text);
		}, "Defeat", "Victory"));

		// Our own surrender: the opponent hears it, a loss worth nothing.
		Assert.Equal(0, PlayToEnd(delegate {
			// Surrendering sends F and sets Surrendered; no MatchLost panel appears, no onions are
			// paid and the win count stays at 2.
			World.Get<MultiplayerButtonFunctions>().Surrender();
			Assert.NotEmpty(Sent('F'));
			Assert.True(GameSceneLoader.Instance.Surrendered);
			World.Frames(140);
			Assert.False(World.Active("MatchLost"));
		}, "Defeat", "Victory"));
		Assert.Equal(2, PlayerPrefs.GetInt("multiplayerWins"));
	}

	[Fact]
	public void ThreeHundredFramesWithoutIncrementsShowsLostConnection()
	{
		GameBehaviour game = Match("p_7777");
		// The increment after 250 frames restarts the count, so 250 more frames stay connected; 60
		// more, 310 since the last increment, show LostConnection and pause the game.
		World.Frames(250);
		Deliver('I', U(1));
		World.Frames(250);
		Assert.False(World.Active("LostConnection"));
		Assert.False(game.isPaused);
		World.Frames(60);
		Assert.True(World.Active("LostConnection"));
		Assert.True(game.isPaused);
	}
}
