/// <summary>
/// The car the player races with.
/// </summary>
public class CarPhysicsSetup
{
	public string CarDBKey { get; set; }
}
