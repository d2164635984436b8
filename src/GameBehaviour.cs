/*
 * Runs one match: it sets up the field and the local player's unit slots, ticks cooldowns, gold
 * and the match clock in Update, applies damage to the two bases, and plays the end-of-match
 * sequence with its rewards. In local mode the clock and gold advance from frame counters in
 * Update; in online mode gameTime only advances through AddGameTime, which also pays gold, spawns
 * queued units and periodically cross-checks units with the other side. Unit commands, local or
 * remote, go into a spawn list keyed by side and time frame, and they spawn once gameTime reaches
 * that frame. Online, LoadMultiplayerGame sets player1 and the field size, which
 * StartMultiplayerGame then reads, so it has to run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class GameBehaviour : MonoBehaviour{
	public float p1BaseHpMax, p2BaseHpMax, p1BaseCurrentHp, p2BaseCurrentHp;
	public Image p1HPBar, p2HPBar;
	public Text goldContUI;
	public int currentGoldP1, currentGoldP2;
	public UnitSlot[] unitSlotsUI;
	public UnitSlot[] unitsP1, unitsP2;
	/// <summary>
	/// Static handle to the component, assigned in OnEnable, so other code reaches the most
	/// recently enabled instance.
	/// </summary>
	public static GameBehaviour instance{ get; private set;}
	public bool isPaused;
	public GameObject endBackgroundGO, victoryGO, defeatGO, continueGO, onionsEarnedGO, timeBonusGO, HPBonusGO, LostConnectionGO;
	public GameObject matchWonGO, matchLostGO, firstWinGO;
	string myParticipantId;
	/// <summary>
	/// Frame countdown for the gold and time-sync tick in Update. It starts at 5 and is reset to 4,
	/// so the first tick comes on the sixth frame and later ones every fifth frame, six per second
	/// at 30 fps.
	/// </summary>
	private int cont = 5;
	/// <summary>
	/// Match clock in ticks. Local mode adds one every 31 frames and online mode adds one per
	/// AddGameTime call. Spawn frames and unit checks are compared against it.
	/// </summary>
	private uint gameTime;
	/// <summary>
	/// Frames since the last AddGameTime call. At 300, about ten seconds at 30 fps, Update shows
	/// the lost-connection panel and pauses.
	/// </summary>
	private int lostConnectionCont;
	/// <summary>
	/// Which side the local device controls. It picks which unit array and gold counter drive the
	/// UI, and remote commands are mapped to the opposite side.
	/// </summary>
	public bool player1 = true;
	public bool spawnAllowed;
	/// <summary>
	/// Pending and already spawned unit commands. Entries stay after spawning with their Spawned
	/// flag set, so late duplicates of the same command are still rejected.
	/// </summary>
	private HashSet<SpawnUnitListItem> spawnUnitList;
	/// <summary>
	/// Units registered through AddUnitToAllUnitsList, searched by spawn frame, name and side for
	/// the online existence checks. This file only adds to it, so lookups filter on isActive.
	/// </summary>
	private HashSet<UnitCommonBehaviour> allUnitsInField;
	/// <summary>
	/// Frame countdown for the local-mode clock. It runs from 30 down to 0 and is reset, so
	/// gameTime rises once every 31 frames.
	/// </summary>
	private int gameTimeCont = 30;
	private System.TimeSpan ts;
	public Text gameTimeUIText;
	public string p1NameText = string.Empty, p2NameText = string.Empty;
	public Text p1Name, p2Name;
	/// <summary>
	/// Set by the local-mode clock. It is true while gameTime is below the mission's time-bonus
	/// limit; once the limit is reached it stays false, since gameTime only grows there.
	/// </summary>
	private bool finishedOnTime;
	public GameObject fieldShort, fieldNormal, fieldLong, p2BasesShort, p2BasesNormal, p2BasesLong;
	public GameObject starShit;
	
	void OnEnable()
	{
		instance = this;
	}
	
	/// <summary>
	/// Resets the clock and time scale for a local match. The field and unit slots are set up
	/// earlier by LoadNormalGame through PrepareGame.
	/// </summary>
	public void StartNormalGame()
	{
		Time.timeScale = 1;
		gameTime = 0;
		gameTimeUIText.text = "00:00";
		GameSceneLoader.Instance.setGameInProgress(true);
	}
	
	/// <summary>
	/// Sets up an online match from the field size and player1 side chosen in LoadMultiplayerGame,
	/// fills the slots and UI for that side, and starts the clock at zero.
	/// </summary>
	public void StartMultiplayerGame()
	{
		SetFieldObjects(GameSceneLoader.Instance.FieldSize);
		Constants.SetMapConstants (GameSceneLoader.Instance.FieldSize);
		
		// Fresh sets each match, so spawn commands and unit checks from a previous match cannot
		// match the new time frames.
		spawnUnitList = new HashSet<SpawnUnitListItem>();
		allUnitsInField = new HashSet<UnitCommonBehaviour>();
		FillUnitSlots();
		FillUIWithPlayerUnits ();
		
		Time.timeScale = 1;
		gameTime = 0;
		// Resets the lost-connection countdown so a new match does not start already near the
		// 300-frame limit.
		lostConnectionCont = 0;
		GameSceneLoader.Instance.setGameInProgress(true);

		p1Name.text = p1NameText;
		p2Name.text = p2NameText;

		if(LostConnectionGO.activeSelf) LostConnectionGO.SetActive(false);

	}

	/// <summary>
	/// Local setup: fills the slots and UI for the given side, then activates the field objects and
	/// map constants for the chosen size.
	/// </summary>
	void LoadNormalGame(bool isPlayer1){
		player1 = isPlayer1;
		FillUnitSlots();
		FillUIWithPlayerUnits ();
		SetFieldObjects(GameSceneLoader.Instance.FieldSize);
		Constants.SetMapConstants (GameSceneLoader.Instance.FieldSize);
	}

	/// <summary>
	/// With at least two participants, sets player1 from whether the first listed participant is
	/// this device. It copies the first two display names and picks the field size from the first
	/// participant's ID.
	/// </summary>
	public void LoadMultiplayerGame(){
		myParticipantId = MultiplayerController.Instance.GetMyParticipantId();
		List<GooglePlayGames.BasicApi.Multiplayer.Participant> allPlayersList = MultiplayerController.Instance.GetAllPlayers ();
		if (allPlayersList.Count > 1) {
			for (int i = 0; i < allPlayersList.Count; i++) {
				string theParticipantId = allPlayersList [0].ParticipantId;
				if (theParticipantId == myParticipantId) {
					player1 = true;
				} else {
					player1 = false;
				}
			}
			p1NameText = allPlayersList [0].DisplayName;
			p2NameText = allPlayersList [1].DisplayName;
			// Field size comes from the first run of digits in the first participant's ID. A
			// leading digit of 0–2 gives size 0, 3–6 gives size 1 and 7–9 gives size 2, so a run
			// starting with 5 selects size 1.
			string participantDigits = Regex.Match (allPlayersList [0].ParticipantId, @"\d+").Value;
			char firstDigitChar = participantDigits.ToCharArray () [0]; 
			int firstDigit = (int)char.GetNumericValue (firstDigitChar);
			if (firstDigit < 3) {
				GameSceneLoader.Instance.SetFieldSize (0);
			} else if (firstDigit < 7) {
				GameSceneLoader.Instance.SetFieldSize (1);				
			} else if (firstDigit < 10) {
				GameSceneLoader.Instance.SetFieldSize (2);				
			}
		}

	}

	/// <summary>
	/// Activates exactly one field and its matching player-2 bases for size 0, 1 or 2. Any other
	/// value leaves all six objects as they were.
	/// </summary>
	private void SetFieldObjects (int fieldSize){
		if (fieldSize == 0) {
			fieldShort.SetActive(true);
			p2BasesShort.SetActive(true);
			fieldNormal.SetActive(false);
			p2BasesNormal.SetActive(false);
			fieldLong.SetActive(false);
			p2BasesLong.SetActive(false);
		} else if (fieldSize == 1) {
			fieldShort.SetActive(false);
			p2BasesShort.SetActive(false);
			fieldNormal.SetActive(true);
			p2BasesNormal.SetActive(true);
			fieldLong.SetActive(false);
			p2BasesLong.SetActive(false);
		} else if (fieldSize == 2) {
			fieldShort.SetActive(false);
			p2BasesShort.SetActive(false);
			fieldNormal.SetActive(false);
			p2BasesNormal.SetActive(false);
			fieldLong.SetActive(true);
			p2BasesLong.SetActive(true);
		}
	}
	

	
	/// <summary>
	/// Per-frame loop, skipped while paused or when no game is in progress. Cooldowns tick every
	/// frame, gold and online time sync tick on the cont countdown, and the clock or the connection
	/// watchdog runs depending on the mode.
	/// </summary>
	void Update(){
		if (!isPaused && GameSceneLoader.Instance.getGameInProgress())
		{
			UpdateCooldowns();
			SendCooldownsToUISlots();
			if (cont > 0) {
				cont--;
			} else {
				// A value of 4 gives one tick every five frames; each step up or down adds or
				// removes one frame between ticks.
				cont = 4; // THIS GUY IS WHAT MAKES THE GAME FASTER OR SLOWER GENERALLY
				if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP){ // GOLD HERE
					RunGold();
				} else if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP)
				{
					// Online, this tick only sends the time increment; gameTime, gold and spawns
					// advance in AddGameTime. Player 2 sends gameTime+1 while player 1 sends
					// gameTime.
					if (player1)
						MultiplayerController.Instance.SendGameTimeIncrement(gameTime);
					else
						MultiplayerController.Instance.SendGameTimeIncrement(gameTime+1);

				}
			}
			if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP){
				if (gameTimeCont > 0) {
					gameTimeCont--;
				} else {
					gameTimeCont = 30;
					// Once per 31 frames. For example, after 75 ticks the text reads 01:15.
					gameTime += 1;
					ts = System.TimeSpan.FromSeconds(gameTime);
					gameTimeUIText.text = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
					// The time bonus holds only while the clock is below the mission's limit;
					// reaching the limit turns the clock red.
					if (gameTime < Constants.GetMissionTimeBonus(GameSceneLoader.Instance.CurrentMission)) {
						finishedOnTime = true;
					} else {
						finishedOnTime = false;
						gameTimeUIText.color = Color.red;
					}
				}
			} else if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP){
				// Counts frames without an AddGameTime call, which resets the count. The panel and
				// the pause are not undone here.
				lostConnectionCont++;
				if (lostConnectionCont >= 300) {
					LostConnectionGO.SetActive(true);
					isPaused = true;
				}
			}
		}
	}

	/// <summary>
	/// Chooses the setup path by mode. Local play always runs as player 1, while online play
	/// derives the side from the participant list.
	/// </summary>
	public void PrepareGame(){
		if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) {
			LoadNormalGame (true);
		} else if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP) {
			LoadMultiplayerGame();
		}
	}
	
	/// <summary>
	/// True only when both sides' slot arrays hold more than one entry.
	/// </summary>
	public bool CheckIfUnitsLoaded(){
		if (unitsP1.Length > 1 && unitsP2.Length > 1) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Fills only the local side's slot array and keeps its inspector-set length. Slot i comes from
	/// the pool under "Slot" plus the saved PlayerPrefs value "Unit"+i, which is empty when unset.
	/// </summary>
	void FillUnitSlots(){
		if(player1){
			for(int i = 0; i < unitsP1.Length; i++){
				unitsP1[i] = UnitObjectPool.instance.GetObjectForType("Slot" + PlayerPrefs.GetString("Unit"+ i, string.Empty), false).GetComponent<UnitSlot>();
			}
		}
		else{
			for(int i = 0; i < unitsP2.Length; i++){
				unitsP2[i] = UnitObjectPool.instance.GetObjectForType("Slot" + PlayerPrefs.GetString("Unit"+ i, string.Empty), false).GetComponent<UnitSlot>();
			}
		}
	}
	
	/// <summary>
	/// Copies the name, cooldown and gold cost of each local slot into the UI slot at the same
	/// index, numbering them from 1. unitSlotsUI must be at least as long as the slot array.
	/// </summary>
	void FillUIWithPlayerUnits(){
		if(player1){
			int i = 0;
			foreach(UnitSlot unitSlot in unitsP1){
				unitSlotsUI[i].FillUnitSlotUI(i+1, unitsP1[i].unitName, unitsP1[i].cooldownFrames, unitsP1[i].unitGoldValue);
				i++;
			}
		}
		else{
			int i = 0;
			foreach(UnitSlot unitSlot in unitsP2){
				unitSlotsUI[i].FillUnitSlotUI(i+1, unitsP2[i].unitName, unitsP2[i].cooldownFrames, unitsP2[i].unitGoldValue);
				i++;
			}
		}
	}
	
	/// <summary>
	/// Runs every unpaused frame, so cooldowns are counted in frames. The counters stop at 0.
	/// </summary>
	void UpdateCooldowns(){
		if(player1){
			foreach(UnitSlot unitSlot in unitsP1){
				if(unitSlot.cooldownFramesCont > 0){
					unitSlot.cooldownFramesCont--;
				}
			}
		}
		else{
			foreach(UnitSlot unitSlot in unitsP2){
				if(unitSlot.cooldownFramesCont > 0){
					unitSlot.cooldownFramesCont--;
				}
			}
		}
	}

	/// <summary>
	/// Mirrors each counter into its UI slot. It raises onCooldown when the counter is above 0 and
	/// leaves the flag untouched otherwise.
	/// </summary>
	void SendCooldownsToUISlots(){
		if(player1){
			int i = 0;
			foreach(UnitSlot unitSlot in unitsP1){
				unitSlotsUI[i].cooldownFramesCont = unitSlot.cooldownFramesCont;
				if (unitSlot.cooldownFramesCont > 0){
					unitSlotsUI[i].onCooldown = true;
				}
				i++;
			}
		}
		else{
			int i = 0;
			foreach(UnitSlot unitSlot in unitsP2){
				unitSlotsUI[i].cooldownFramesCont = unitSlot.cooldownFramesCont;
				if (unitSlot.cooldownFramesCont > 0){
					unitSlotsUI[i].onCooldown = true;
				}
				i++;
			}
		}
	}

	/// <summary>
	/// Gold tick. It shows the local player's gold as it was before this tick's increment, then
	/// adds 1 to each side that is below the 9999 cap. Local mode runs it on the cont countdown and
	/// online mode from AddGameTime.
	/// </summary>
	void RunGold(){
		if (player1) {
			if (currentGoldP1 < 9999){
				goldContUI.text = currentGoldP1.ToString();
			}
		} else {
			if (currentGoldP2 < 9999){
				goldContUI.text = currentGoldP2.ToString();
			}
		}
		if (currentGoldP1 < 9999) {
			currentGoldP1++;
		}
		if (currentGoldP2 < 9999) {
			currentGoldP2++;
		}
	}
	
	/// <summary>
	/// Adds gold to one side only while that side is below 9999, then clamps the result. For
	/// example, 9990 + 25 becomes 9999, and at 9999 nothing is added.
	/// </summary>
	public void AddGold(bool isPlayer1, int amount, Vector3 goldPosition){ 
		if (isPlayer1 && currentGoldP1 < 9999) {
			currentGoldP1 += amount;
			if (currentGoldP1 > 9999) {
				currentGoldP1 = 9999;
			}

		} else if (!isPlayer1 && currentGoldP2 < 9999){
			currentGoldP2 += amount;
			if (currentGoldP2 > 9999) {
				currentGoldP2 = 9999;
			}
		}

		// Floating gold text appears only for the local side's gain. It shows the requested amount
		// even when the cap cut it.
		if (player1 == isPlayer1) {
			AddGoldTextPooled goldText = EtcObjectPool.instance.GetObjectForType("AddGoldText", false).GetComponent<AddGoldTextPooled>();
			
			goldText.PlayOnce(goldPosition, amount);
		}
	}
	
	/// <summary>
	/// Sets both bases to full HP. The full-HP bonus and star later compare current HP with these
	/// maxima using ==, so any damage at all loses them.
	/// </summary>
	public void StartGame(float newP1BaseHP, float newP2BaseHP){
		p1BaseHpMax = newP1BaseHP;
		p2BaseHpMax = newP2BaseHP;
		p1BaseCurrentHp = p1BaseHpMax;
		p2BaseCurrentHp = p2BaseHpMax;
	}
	
	/// <summary>
	/// isPlayer1 names the attacker: damage from player 1 lands on player 2's base, and damage from
	/// player 2 lands on player 1's base.
	/// </summary>
	public void BaseTakeDamage(bool isPlayer1, float damage){
		// Damage is ignored once either base is at 0 or below, so EndMatch starts only once.
		if (p1BaseCurrentHp > 0 && p2BaseCurrentHp > 0){
			if(isPlayer1)
			{ 
				
				p2BaseCurrentHp -= damage;
				// Bar width is the remaining HP as a percent. For example, 300 of 1000 HP gives a
				// width of 30.
				p2HPBar.rectTransform.sizeDelta = new Vector2(p2BaseCurrentHp*100/p2BaseHpMax, p2HPBar.rectTransform.sizeDelta.y);
				if (p2BaseCurrentHp <= 0){
					// The attacker wins when the defender's base falls.
					EndMatch (isPlayer1);
				}
			}
		
			else
			{
				p1BaseCurrentHp -= damage;
				p1HPBar.rectTransform.sizeDelta = new Vector2(p1BaseCurrentHp*100/p1BaseHpMax, p1HPBar.rectTransform.sizeDelta.y);
				if (p1BaseCurrentHp <= 0){
					EndMatch (isPlayer1);
				}
			}
		}
	}
	
	/// <summary>
	/// Converts the winning side into a local victory flag, giving victory when player1Won matches
	/// the local side.
	/// </summary>
	public void EndMatch(bool player1Won){
		if (player1Won) {
			if (player1){
				StartCoroutine (SequenceEndMatch(true));
			} else {
				StartCoroutine (SequenceEndMatch(false));
			}
		} else {
			if (player1){
				StartCoroutine (SequenceEndMatch(false));
			} else {
				StartCoroutine (SequenceEndMatch(true));
			}
		}
	}
				
	/// <summary>
	/// End-of-match sequence shown frame by frame. Time.timeScale is set to 0, yet yield return
	/// null still resumes each frame, so the fades and frame waits keep running while gameplay is
	/// frozen.
	/// </summary>
	IEnumerator SequenceEndMatch(bool isVictory){
		GameSceneLoader.Instance.SetMissionWon(isVictory);
		// Online, the result is sent to the other side: a win goes out as victory and a loss as
		// surrender.
		if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP) {
			if (isVictory) {
				MultiplayerController.Instance.SendVictory (player1);
			} else {
				MultiplayerController.Instance.SendSurrender (player1);
			}
		}
		
		isPaused = true;
		Time.timeScale = 0;
		
		int currentFrame = 0;
		float lerp = 0f;
		
		endBackgroundGO.SetActive(true);
		while (lerp < 1f) {
			yield return null;
			// Steps of 0.025 make each fade take 40 frames.
			lerp += 0.025f;
			endBackgroundGO.GetComponent<Image>().color = Color.Lerp(Constants.transparentBlack, Constants.semiTransparentBlack, lerp);
		}
		
		if (isVictory){
			lerp = 0;
			victoryGO.SetActive(true);
			PooledSound victorySound = SoundObjectPool.instance.GetObjectForType ("SoundVictory", false).GetComponent<PooledSound>();
			victorySound.PlayOnce ();
			while (lerp < 1f) {
				yield return null;
				lerp += 0.025f;
				victoryGO.GetComponent<Image>().color = Color.Lerp(Constants.transparentWhite, Constants.white, lerp);
			}
		} else {
			lerp = 0;
			defeatGO.SetActive(true);
			PooledSound defeatSound = SoundObjectPool.instance.GetObjectForType ("SoundDefeat", false).GetComponent<PooledSound>();
			defeatSound.PlayOnce ();
			while (lerp < 1f) {
				yield return null;
				lerp += 0.025f;
				defeatGO.GetComponent<Image>().color = Color.Lerp(Constants.transparentWhite, Constants.white, lerp);
			}
		}

		// Past mission 1, or in any online match, an interstitial is cached and the
		// showInterstitial counter grows by one.
		if (GameSceneLoader.Instance.CurrentMission > 1 || GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP) {
			InterstitialManagerChartBoost.Instance.CacheInterstitial();
			PlayerPrefs.SetInt("showInterstitial", PlayerPrefs.GetInt("showInterstitial", 0) + 1);
		}

		// showRewarded counts finished matches up to 2. The match that brings it to 2 caches a
		// rewarded video, and later matches skip this block.
		if (PlayerPrefs.GetInt ("showRewarded", 0) < 2) {
			PlayerPrefs.SetInt("showRewarded", PlayerPrefs.GetInt("showRewarded", 0) + 1);
			if (PlayerPrefs.GetInt("showRewarded", 0) >= 2){
				InterstitialManagerChartBoost.Instance.CacheRewardedVideo();
			}
		}
		
		
		currentFrame = 0;
		while (currentFrame < 30) {
			yield return null;
			currentFrame++;
		}
		
		if(isVictory){
			if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) { 
				// The per-mission key decides the reward shown. A value of 0 shows the mission's
				// onion amount from GetOnionsFromMission, 1 shows and gives a single onion, and
				// other values show nothing.
				if (PlayerPrefs.GetInt ("mission"+ GameSceneLoader.Instance.CurrentMission, 0) == 0) {
					onionsEarnedGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = GameSceneLoader.Instance.GetOnionsFromMission().ToString();
					onionsEarnedGO.SetActive(true);
					PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
					bonusSound.PlayOnce ();
				} else if (PlayerPrefs.GetInt ("mission"+ GameSceneLoader.Instance.CurrentMission, 0) == 1) {
					onionsEarnedGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "1";
					onionsEarnedGO.SetActive(true);
					PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
					bonusSound.PlayOnce ();
					CurrencyManager.instance.GiveOnions(1);
				}
				currentFrame = 0;
				while (currentFrame < 10) {
					yield return null;
					currentFrame++;
				}
				// Full-HP bonus. The first time, with the key at 0, it gives 5 onions and sets the
				// key to 1; after that each full-HP win gives 1. Without full HP the panel shows 0
				// in grey.
				if (PlayerPrefs.GetInt ("basemission"+ GameSceneLoader.Instance.CurrentMission, 0) == 0) {
					if ((player1 && p1BaseCurrentHp == p1BaseHpMax) || (!player1 && p2BaseCurrentHp == p2BaseHpMax)) {
						PlayerPrefs.SetInt("basemission"+ GameSceneLoader.Instance.CurrentMission, 1);
						CurrencyManager.instance.GiveOnions(5);
						HPBonusGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "5";
						HPBonusGO.SetActive(true);
						PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
						bonusSound.PlayOnce ();
					} else {
						HPBonusGO.transform.FindChild("Text").GetComponent<Text>().color = Color.grey;
						HPBonusGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "0";
						HPBonusGO.SetActive(true);
					}
				} else if (PlayerPrefs.GetInt ("basemission"+ GameSceneLoader.Instance.CurrentMission, 0) == 1) {
					if ((player1 && p1BaseCurrentHp == p1BaseHpMax) || (!player1 && p2BaseCurrentHp == p2BaseHpMax)) {
						CurrencyManager.instance.GiveOnions(1);
						HPBonusGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "1";
						HPBonusGO.SetActive(true);
						PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
						bonusSound.PlayOnce ();
					} else {
						HPBonusGO.transform.FindChild("Text").GetComponent<Text>().color = Color.grey;
						HPBonusGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "0";
						HPBonusGO.SetActive(true);
					}
				}
				
				currentFrame = 0;
				while (currentFrame < 10) {
					yield return null;
					currentFrame++;
				}
				// The time bonus uses the same scheme as the HP bonus, keyed on finishedOnTime
				// from the local clock.
				if (PlayerPrefs.GetInt ("timemission"+ GameSceneLoader.Instance.CurrentMission, 0) == 0) {
					if (finishedOnTime) {
						PlayerPrefs.SetInt("timemission"+ GameSceneLoader.Instance.CurrentMission, 1);
						CurrencyManager.instance.GiveOnions(5);
						timeBonusGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "5";
						timeBonusGO.SetActive(true);
						PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
						bonusSound.PlayOnce ();
					} else {
						timeBonusGO.transform.FindChild("Text").GetComponent<Text>().color = Color.grey;
						timeBonusGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "0";
						timeBonusGO.SetActive(true);
					}
				} else if (PlayerPrefs.GetInt ("timemission"+ GameSceneLoader.Instance.CurrentMission, 0) == 1) {
					if (finishedOnTime) {
						CurrencyManager.instance.GiveOnions(1);
						timeBonusGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "1";
						timeBonusGO.SetActive(true);
						PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
						bonusSound.PlayOnce ();
					} else {
						timeBonusGO.transform.FindChild("Text").GetComponent<Text>().color = Color.grey;
						timeBonusGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "0";
						timeBonusGO.SetActive(true);
					}
				}
				
				currentFrame = 0;
				while (currentFrame < 10) {
					yield return null;
					currentFrame++;
				}
			} else if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP) {
				matchWonGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "5";
				matchWonGO.SetActive(true);
				if (PlayerPrefs.GetInt("firstWin", 0) == 0) {
					firstWinGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "5";
					firstWinGO.SetActive(true);
					PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
					bonusSound.PlayOnce ();
					PlayerPrefs.SetInt("firstWin", 1);
				}
			}

			// Star rating for local missions: star 1 for any win, one more for full base HP and
			// one more for finishing on time.
			if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) {
				int starQty = 0;

				starShit.SetActive(true);
				lerp = 0;
				while (lerp < 1f){
					yield return null;
					lerp+= 0.1f;
					starShit.GetComponent<Image>().color = Color.Lerp(Constants.transparentWhite, Constants.white, lerp);
				}	
				currentFrame = 0;
				while (currentFrame < 15) {
					yield return null;
					currentFrame++;
				}

				starQty++;
				starShit.GetComponent<Transform>().FindChild("Star1").GetComponent<Image>().color = Constants.white;
				PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
				bonusSound.PlayOnce ();

				currentFrame = 0;
				while (currentFrame < 5) {
					yield return null;
					currentFrame++;
				}

				if ((player1 && p1BaseCurrentHp == p1BaseHpMax) || (!player1 && p2BaseCurrentHp == p2BaseHpMax)) {
					starQty++;
				} 
				 
				// Traced cases: full HP and on time gives starQty 3, lighting Star2 here and Star3
				// below. On time without full HP gives 2 and lights Star2 in the next check. Full
				// HP but late gives 2 and lights only Star2 here.
				if (starQty == 2) {
					starShit.GetComponent<Transform>().FindChild("Star2").GetComponent<Image>().color = Constants.white;
					bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
					bonusSound.PlayOnce ();
				}
				currentFrame = 0;
				while (currentFrame < 5) {
					yield return null;
					currentFrame++;
				}

				if (finishedOnTime) {
					starQty++;
				} 

				// Star2 is lit by the time bonus only when the HP bonus did not already light it.
				if (finishedOnTime && starQty == 2) {
					starShit.GetComponent<Transform>().FindChild("Star2").GetComponent<Image>().color = Constants.white;
					bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
					bonusSound.PlayOnce ();
				} else if (starQty == 3) {
					starShit.GetComponent<Transform>().FindChild("Star3").GetComponent<Image>().color = Constants.white;
					bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
					bonusSound.PlayOnce ();
				}
			}
		
		} else {
			// Online losses that were not surrenders show 2 onions.
			if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP && !GameSceneLoader.Instance.Surrendered) {
				matchLostGO.transform.FindChild("AmountOnions").GetComponent<Text>().text = "2";
				matchLostGO.SetActive(true);
				PooledSound bonusSound = SoundObjectPool.instance.GetObjectForType ("SoundBonus", false).GetComponent<PooledSound>();
				bonusSound.PlayOnce ();
			} 
		}

		currentFrame = 0;
		while (currentFrame < 30) {
			yield return null;
			currentFrame++;
		}

		// The continue object appears only after a final 30-frame wait.
		continueGO.SetActive(true);
	}

	
	/// <summary>
	/// Remote commands always belong to the opposite side, hence !player1. A position of 9999 marks
	/// no position, so SpawnUnitsOnList uses Activate instead of ActivateInPlace.
	/// </summary>
	public void ActivateUnitMultiplayer(short unitNumber, short line, uint timeFrame){ // called by multiplayercontroller when it receives a new command
		AddUnitToSpawnList(unitNumber, timeFrame, line, !player1, 9999);
	}
	
	/// <summary>
	/// Local commands queue for the local side with the same 9999 marker.
	/// </summary>
	public void ActivateUnitSelf(short unitNumber, short line, uint timeFrame){
		AddUnitToSpawnList(unitNumber, timeFrame, line, player1, 9999);
	}

	/// <summary>
	/// Positioned variant. The X position is kept so the unit is placed with ActivateInPlace.
	/// </summary>
	public void ActivateUnitMultiplayerSkeleton(short unitNumber, short line, uint timeFrame, int thePositionX){ // called by multiplayercontroller when it receives a new command
		AddUnitToSpawnList(unitNumber, timeFrame, line, !player1, thePositionX);
	}
	
	public void ActivateUnitSelfSkeleton(short unitNumber, short line, uint timeFrame, int thePositionX){
		AddUnitToSpawnList(unitNumber, timeFrame, line, player1, thePositionX);
	}

	/// <summary>
	/// Spawns every queued, unspawned command whose frame has been reached. Each unit is stamped
	/// with the scheduled frame, not the current gameTime, so later checks can match it by name,
	/// frame and side.
	/// </summary>
	public void SpawnUnitsOnList(){ 
		foreach(SpawnUnitListItem itemToVerify in spawnUnitList)
		{
			// Marking the entry Spawned first keeps it from spawning again on later calls.
			if (!itemToVerify.Spawned && itemToVerify.TimeFrame <= gameTime){
				itemToVerify.SetSpawnedTrue();
				UnitCommonBehaviour unitToSpawn = UnitObjectPool.instance.GetObjectForType(itemToVerify.UnitName, false).GetComponent<UnitCommonBehaviour>();
				if (itemToVerify.PositionX == 9999){
				unitToSpawn.Activate(itemToVerify.Line, itemToVerify.Player1);
				} else {
				unitToSpawn.ActivateInPlace(itemToVerify.Line, itemToVerify.Player1, itemToVerify.PositionX);
				}
				unitToSpawn.SetTimeSpawned(itemToVerify.TimeFrame);
			}
		}
	}

	/// <summary>
	/// Duplicates are judged by side and time frame alone, so a second command for the same side
	/// and frame is dropped even if the unit or line differs. This absorbs the repeated sends from
	/// the multiple-times coroutines.
	/// </summary>
	public void AddUnitToSpawnList(short unitNumber, uint theTimeFrame, short theLine, bool isPlayer1, int thePositionX){
		bool isAlreadyOnTheList = false;
		foreach (SpawnUnitListItem item in spawnUnitList){
			if (item.Player1 == isPlayer1 && item.TimeFrame == theTimeFrame){
				isAlreadyOnTheList = true;
			}
		}
		if (!isAlreadyOnTheList){
			spawnUnitList.Add(new SpawnUnitListItem(Constants.getUnitNameFromNumber(unitNumber), theTimeFrame, theLine, isPlayer1, thePositionX));
		}
	}
	
	/// <summary>
	/// Starts the repeated send for one unit command; the coroutine sets the count.
	/// </summary>
	public void SendUnitMultiplayerMultipleTimes(int theUnitNumber, int theLine, bool isPlayer1, uint timeFrame){
			StartCoroutine (SendUnitMultiplayerMultipleTimesCoroutine(theUnitNumber, theLine, isPlayer1, timeFrame));
	}

	public void SendUnitMultiplayerMultipleTimesSkeleton(int theUnitNumber, int theLine, bool isPlayer1, uint timeFrame, int thePositionX){
			StartCoroutine (SendUnitMultiplayerMultipleTimesCoroutineSkeleton(theUnitNumber, theLine, isPlayer1, timeFrame, thePositionX));
	}

	/// <summary>
	/// Sends the same command on every even frame over 30 frames, 15 sends in all. The receiving
	/// AddUnitToSpawnList keeps only one because it checks side and frame.
	/// </summary>
	public IEnumerator SendUnitMultiplayerMultipleTimesCoroutine(int theUnitNumber, int theLine, bool isPlayer1, uint timeFrame){ // A bit of a waste of ressources, but there's no other way to make it work
		int currentFrame = 0;
		while (currentFrame < 30) {
			currentFrame++;
			yield return null;
			if (currentFrame % 2 == 0) {
				MultiplayerController.Instance.SendMyUpdate((short)theUnitNumber, (short)theLine, isPlayer1, timeFrame);
			}
		}
	}

	/// <summary>
	/// Same 15 sends for the positioned variant, carrying the X position.
	/// </summary>
	public IEnumerator SendUnitMultiplayerMultipleTimesCoroutineSkeleton(int theUnitNumber, int theLine, bool isPlayer1, uint timeFrame, int thePositionX){ // A bit of a waste of ressources, but there's no other way to make it work
		int currentFrame = 0;
		while (currentFrame < 30) {
			currentFrame++;
			yield return null;
			if (currentFrame % 2 == 0) {
				MultiplayerController.Instance.SendMyUpdateUnitSkeleton((short)theUnitNumber, (short)theLine, isPlayer1, timeFrame, thePositionX);
			}
		}
	}

	public uint GetGameTime(){
		return this.gameTime;
	} 

	/// <summary>
	/// One online clock tick. Below the guard value, gameTime grows by one, the raw count is shown,
	/// the watchdog resets, gold is paid and due units spawn. At or above the guard value, the
	/// clock wraps to 0.
	/// </summary>
	public void AddGameTime(){
		if (this.gameTime < 4294960000u) {
			this.gameTime++;
			gameTimeUIText.text = this.gameTime.ToString();
			lostConnectionCont = 0;
			RunGold(); // this is called here because of the interpolation of the multiplayermatches, so there's no gap between the end of the match and the calculation of the gold
			SpawnUnitsOnList(); // same here, for the same reason
			// gameTime is at least 1 after the increment, so a multiple of 10 here is at least 10,
			// and gameTime-10 in SendAllUnitChecks cannot wrap below zero.
			if (this.gameTime % 10 == 0) { // Check for existence of units
				SendAllUnitChecks();
			}
		} else {
			this.gameTime = 0;
		}
	}
	/// <summary>
	/// Answers an existence query. When no active unit matches the name, spawn frame and side, a
	/// kill message for that unit is sent back.
	/// </summary>
	public void CheckUnitExistsAndAlive(short unitNumber, uint timeFrame, bool isPlayer1){
		string unitName = Constants.getUnitNameFromNumber(unitNumber);
		bool unitExists = false;
		foreach (UnitCommonBehaviour unit in allUnitsInField) {
			if (unit.TimeSpawned == timeFrame && unit.unitName.Equals(unitName) && unit.isPlayer1 == isPlayer1 && unit.isActive){
				unitExists = true;
			}
		}
		if (!unitExists){
			MultiplayerController.Instance.SendUnitKill(unitNumber, timeFrame, isPlayer1);
		}
	}

	/// <summary>
	/// Kills each active unit that matches the name, spawn frame and side with 9999 damage.
	/// </summary>
	public void ForceKillUnit(short unitNumber, uint timeFrame, bool isPlayer1){
		string unitName = Constants.getUnitNameFromNumber(unitNumber);
		foreach (UnitCommonBehaviour unit in allUnitsInField) {
			if (unit.TimeSpawned == timeFrame && unit.unitName.Equals(unitName) && unit.isPlayer1 == isPlayer1 && unit.isActive){
				unit.TakeDamage(9999);
			}
		}
	}

	public void AddUnitToAllUnitsList(UnitCommonBehaviour unitToAdd){
		allUnitsInField.Add(unitToAdd);
	}

	/// <summary>
	/// Asks the other side to confirm every active unit spawned more than 10 ticks ago; for
	/// example, at gameTime 40 that means units spawned before frame 30. Younger units are skipped.
	/// </summary>
	private void SendAllUnitChecks(){
		foreach (UnitCommonBehaviour unit in allUnitsInField) {
			if (unit.isActive && unit.TimeSpawned < (gameTime-10)){
				unit.AskExistsOnTheOtherSide();
			}
		}
	}
}
