/// <summary>
/// One map queue entry: a map name and the multiplayer mode played on it.
/// </summary>
public class MapQueueEntry
{
	public string Name;
	public MultiplayerMode Mode;
}
