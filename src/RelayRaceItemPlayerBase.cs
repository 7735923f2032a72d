/*
 * Adds a player car snapshot to a relay leg, with the car looked up from the race's human car.
 * Setup runs the inherited setup before handing the race to the snapshot.
 */
using UnityEngine;


public class RelayRaceItemPlayerBase : RelayRaceItem
{
	public CarSnapshotRacePlayer PlayerSnapshot;

	public override bool SnapshotIsLoaded
	{
		get { return PlayerSnapshot.SnapshotIsLoaded; }
	}

	protected override CarInfo GetCarInfo()
	{
		return CarDatabase.Instance.GetCar( race.GetHumanCar() );
	}

	public override void Setup( RaceEventData relayEvent, int raceIndex, bool relayStarted, bool wonRelayLeg )
	{
		base.Setup( relayEvent, raceIndex, relayStarted, wonRelayLeg );

		PlayerSnapshot.Setup( race, null );
	}
}
