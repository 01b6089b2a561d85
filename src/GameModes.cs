/// <summary>
/// Tells single-player play apart from multiplayer play.
/// </summary>
public enum GameModes
{
	SINGLEPLAYER,
	MULTIPLAYER
}
