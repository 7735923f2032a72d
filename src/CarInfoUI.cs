/// <summary>
/// The car-information panels' state: the car they show.
/// </summary>
public class CarInfoUI
{
	public static CarInfoUI Instance { get; private set; }

	public string CurrentCarIDKey { get; private set; }

	public CarInfoUI()
	{
		Instance = this;
	}

	public void SetCurrentCarIDKey(string carDBKey)
	{
		CurrentCarIDKey = carDBKey;
	}
}
