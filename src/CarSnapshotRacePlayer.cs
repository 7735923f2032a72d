using UnityEngine;

/// <summary>
/// The picture of the car the player races in a race. No car art is shipped: the picture is a
/// blank placeholder, loaded as soon as it is asked for.
/// </summary>
public class CarSnapshotRacePlayer : MonoBehaviour
{
	public string CarDBKey { get; private set; }

	public bool SnapshotIsLoaded
	{
		get { return CarDBKey != null; }
	}

	/// <summary>
	/// The second argument asks for nothing more here.
	/// </summary>
	public void Setup(RaceEventData race, object unknownSecond)
	{
		CarDBKey = race.GetHumanCar();
	}
}
