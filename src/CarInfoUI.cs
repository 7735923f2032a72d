/// <summary>
/// The panel that describes a car: the car it shows is set by key.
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
