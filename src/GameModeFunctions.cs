/// <summary>
/// Game modes as GameSceneLoader.getGameMode() returns them.
/// </summary>
public static class GameModeFunctions
{
	public enum GameModes
	{
		GM_LOCAL_PVP = 0,	// a match on this device against the computer (campaign)
		GM_ONLINE_PVP = 1	// versus online
	}
}
