/// <summary>
/// The opponent's side of a relay leg.
/// </summary>
public class RelayRaceItemOpponent : RelayRaceItem
{
	/// <summary>
	/// The opponent's picture: a blank placeholder, there once the item has its leg.
	/// </summary>
	public bool AvatarIsLoaded
	{
		get { return race != null; }
	}
}
