/// <summary>
/// State of the game shared by the scripts: where the run is, and the price of a character.
/// </summary>
public static class GlobalData {

	public static bool isInGamePlay;
	public static bool isInGameOver;
	public static bool isInTutorial;
	public static bool isInRevival;
	public static bool isInPause;
	/// <summary>
	/// Set for a revival or a replayed tutorial: the gameplay scene then starts the run at once.
	/// </summary>
	public static bool disableMenuUI;
	/// <summary>
	/// Set when the gameplay scene is loaded for a revival, so AdServer skips its ads once.
	/// </summary>
	public static bool isRevivalScene;

	public static int playerPrice = 100;
}
