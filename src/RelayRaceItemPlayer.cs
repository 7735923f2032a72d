/*
 * Fills a relay leg row for the player's own car. After the inherited setup, it offers an upgrade
 * button only when the leg is unraced, the relay hasn't started and the active profile owns the
 * car. It then sets the stats display from the car's base tier and performance index. The button
 * makes that car the profile's current car, refreshes its car and physics setup, and opens the
 * tuning screen.
 */
using UnityEngine;


public class RelayRaceItemPlayer : RelayRaceItemPlayerBase
{
	public CarStatsElem CarStats;
	public DummyTextButton UpgradeButton;
	public PackedSprite UpgradeIcon;
	[HideInInspector]
	public BubbleMessage UpgradeBubbleMessage;
	public override void Setup ( RaceEventData relayEvent, int raceIndex, bool relayStarted, bool wonRelayLeg )
	{
		base.Setup ( relayEvent, raceIndex, relayStarted, wonRelayLeg );

		CarInfo carInfo = GetCarInfo();

		PlayerProfile playerProfile = PlayerProfileManager.Instance.ActiveProfile;
		CarGarageInstance playerCar = playerProfile.GetCarFromID( carInfo.Key );

		bool ownsCar = !(playerCar == null);

		UpgradeButton.ForceAwake();

		// Because of the ownership check, the else branch only runs with a non-null playerCar.
		if ( alreadyRaced || relayStarted || !ownsCar )
		{
			UpgradeButton.Show( false );
		}
		else
		{
			UpgradeButton.Show( true );

			foreach ( Transform t in UpgradeButton.transform )
			{
				t.localScale = Vector3.one;
			}

			// Show(true) has already run, so the button and icon are turned off here for cars that
			// are fully upgraded and fitted, for grind relays, and for cars using evo upgrades.
			if ( ( (playerCar.GetIsFullyUpgraded() && playerCar.GetIsFullyFitted() )) || relayEvent.IsGrindRelay() || carInfo.UsesEvoUpgrades())
			{
				UpgradeButton.gameObject.SetActive( false );
				UpgradeIcon.gameObject.SetActive( false );
			}

		}

		int ppIndex = RaceEventDifficulty.Instance.GetHumanCarPPIndex( race );
		CarStats.Set( carInfo.BaseCarTier, ppIndex );

		name = "RelayRaceItemPlayer" + ( raceIndex + 1 );
	}

	public void OnUpgradeButton()
	{
		// Set the profile.
		string carDBKey = GetCarInfo().Key;

		PlayerProfile playerProfile = PlayerProfileManager.Instance.ActiveProfile;
		playerProfile.CurrentlySelectedCarDBKey = carDBKey;
		playerProfile.UpdateCurrentCarSetup();
		playerProfile.UpdateCurrentPhysicsSetup();

		CarInfoUI.Instance.SetCurrentCarIDKey( carDBKey );
		CSRScreenManager.Instance.PushScreen( ScreenID.Tuning );
	}
}
