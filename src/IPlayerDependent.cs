/// <summary>
/// Implemented by components that are handed the Player they work with.
/// </summary>
public interface IPlayerDependent
{
	void FillPlayer(Player player);
}
