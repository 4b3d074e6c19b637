/// <summary>
/// The four states a game passes through: menu, play, level complete, level fail.
/// </summary>
public enum GameState
{
	MENU,
	GAME_PLAY,
	LEVEL_COMPLETE,
	LEVEL_FAIL
}
