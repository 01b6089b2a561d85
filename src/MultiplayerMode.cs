/// <summary>
/// Multiplayer game modes; the int value is stored in room properties and map queue strings.
/// </summary>
public enum MultiplayerMode
{
	Deathmatch,
	TeamDeathmatch
}
