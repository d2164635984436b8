using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Survives scene loads as a plain object: game mode, mission, field size and the state of the
/// current match. Rewards of a match are decided when it ends and granted once on leaving it.
/// </summary>
public class GameSceneLoader {
	private uint gameMode;
	private bool gameInProgress;
	public int CurrentMission{ get; private set;}
	public int FieldSize{ get; private set;}
	public bool Surrendered{ get; private set;}
	public bool LevelEnded{ get; private set;}
	private bool missionWon, firstMissionWin, firstVersusWin, rewardPending;

	private GameSceneLoader(){
		FieldSize = 1;
	}

	private static GameSceneLoader instance = null;
	public static GameSceneLoader Instance{
		get{
			if (instance == null) {
				instance = new GameSceneLoader();
			}
			return instance;
		}
	}

	public uint getGameMode(){
		return gameMode;
	}

	public bool getGameInProgress(){
		return gameInProgress;
	}

	public void setGameInProgress(bool inProgress){
		gameInProgress = inProgress;
	}

	public void SetFieldSize(int newFieldSize){
		FieldSize = newFieldSize;
	}

	public void SetSurrender(bool surrendered){
		Surrendered = surrendered;
	}

	public int GetOnionsFromMission(){
		return 5 * CurrentMission;
	}

	public void LoadMissionNumber(int missionNumber){
		CurrentMission = missionNumber;
	}

	public void LoadMission(int missionNumber){
		gameMode = (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP;
		CurrentMission = missionNumber;
		FieldSize = 1;
		ResetMatch();
		SceneManager.LoadScene("Game");
	}

	public void LoadMultiplayer(){
		gameMode = (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP;
		ResetMatch();
		SceneManager.LoadScene("Game");
	}

	void ResetMatch(){
		gameInProgress = false;
		Surrendered = false;
		LevelEnded = false;
		missionWon = false;
		rewardPending = false;
	}

	/// <summary>
	/// Called as the end screen begins. What decides the reward is read now, before the end
	/// screen saves "firstWin".
	/// </summary>
	public void SetMissionWon(bool won){
		LevelEnded = true;
		missionWon = won;
		firstMissionWin = gameMode == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP && won && PlayerPrefs.GetInt("mission" + CurrentMission, 0) == 0;
		firstVersusWin = gameMode == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP && won && PlayerPrefs.GetInt("firstWin", 0) == 0;
		rewardPending = true;
	}

	/// <summary>
	/// The continue button's way back. The surrender flag is final by now; a second call grants nothing.
	/// </summary>
	public void LoadMainMenu(){
		if (rewardPending) {
			rewardPending = false;
			GrantRewards();
		}
		setGameInProgress(false);
		SceneManager.LoadScene("MainMenu");
	}

	void GrantRewards(){
		if (gameMode == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) {
			if (firstMissionWin) {
				CurrencyManager.instance.GiveOnions(GetOnionsFromMission());
				PlayerPrefs.SetInt("mission" + CurrentMission, 1);
			}
		} else if (gameMode == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP) {
			if (missionWon) {
				if (firstVersusWin) {
					CurrencyManager.instance.GiveOnions(10);
				} else {
					CurrencyManager.instance.GiveOnions(5);
				}
				PlayerPrefs.SetInt("multiplayerWins", PlayerPrefs.GetInt("multiplayerWins", 0) + 1);
			} else if (!Surrendered) {
				CurrencyManager.instance.GiveOnions(2);
			}
		}
	}
}
