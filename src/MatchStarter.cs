using UnityEngine;

/// <summary>
/// Starts the match when the Game scene opens, by the mode GameSceneLoader holds.
/// </summary>
public class MatchStarter : MonoBehaviour {
	public float p1BaseHp, p2BaseHp;

	void Start(){
		GameBehaviour.instance.PrepareGame();
		GameBehaviour.instance.StartGame(p1BaseHp, p2BaseHp);
		if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_LOCAL_PVP) {
			GameBehaviour.instance.StartNormalGame();
		} else if (GameSceneLoader.Instance.getGameMode() == (uint)GameModeFunctions.GameModes.GM_ONLINE_PVP) {
			GameBehaviour.instance.StartMultiplayerGame();
		}
	}

	public void Continue(){
		GameSceneLoader.Instance.LoadMainMenu();
	}
}
