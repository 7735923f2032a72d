/*
 * Debug career button that moves the active profile to just before the last boss race of tier 5.
 * Earlier tiers are completed, tier-5 events are recorded as won, and the default tier-5 car is
 * selected with every upgrade at maximum. Multiplayer tutorial flags and stats are also set, and
 * cash is added. Objectives are then cleared and recomputed from the resulting profile state.
 */
using UnityEngine;

public class FancyDebugButtonJumpToLastEventBeforeWorldTour : FancyDebugButtonCareer
{
    public override string GetButtonText()
    {
        return "Jump To Pre World Tour Intro";
    }
    public override void OnPressed()
    {
        // Casts the numeric values 0 to 3 to eCarTier, giving and completing each one; tier 5 is
        // given a car but not completed, since its events are marked one by one below.
        for (int i = 0; i < 4; i++)
        {
            GiveTierCar((eCarTier)i);
            CompleteTier((eCarTier)i, true);
        }
        GiveTierCar(eCarTier.TIER_5);
        PlayerProfile profile = PlayerProfileManager.Instance.ActiveProfile;

        foreach (RaceEventData eventData in GameDatabase.Instance.Career.RaceEventsById.Values)
        {
            // Only tier5 events
            if( eventData.Parent.GetTierEvents().GetCarTier() == eCarTier.TIER_5 )
            {
                if (eventData.IsBossRace())
                {
                    // Leave the 3rd boss race uncompleted
                    if (eventData.BossRaceIndex() == 2)
                        continue;
                }

                // Each counted event also raises RacesEntered and RacesWon by one, so the race
                // stats stay in line with the number of completed events.
                profile.AddEventCompleted(eventData.EventID);
                profile.RacesEntered++;
                profile.RacesWon++;
            }
        }

        // Selecting the car in both the profile and CarInfoUI comes first, so GetCurrentCar below
        // returns this tier-5 car and the upgrades land on it.
        string carDBKey = CarDataDefaults.GetDefaultCarForTier(eCarTier.TIER_5);
        profile.CurrentlySelectedCarDBKey = carDBKey;
        CarInfoUI.Instance.SetCurrentCarIDKey(carDBKey);

        CarGarageInstance car = PlayerProfileManager.Instance.ActiveProfile.GetCurrentCar();
        foreach (eUpgradeType type in CarUpgrades.ValidUpgrades)
        {
            CarUpgradeStatus upgrade = car.UpgradeStatus[type];
            // Owned and fitted are both set to the top level, so the car is fully upgraded and has
            // nothing left to buy.
            upgrade.levelOwned = CarUpgradeData.NUM_UPGRADE_LEVELS;
            upgrade.levelFitted = CarUpgradeData.NUM_UPGRADE_LEVELS;
        }
        // These refreshes run only after every upgrade level has been set, so the car setup,
        // physics and performance index are rebuilt from the maxed levels.
        PlayerProfileManager.Instance.ActiveProfile.UpdateCurrentCarSetup();
        PlayerProfileManager.Instance.ActiveProfile.UpdateCurrentPhysicsSetup();
        CarStatsCalculator.Instance.CalculateUpgradeScreenPerformanceIndex();

        // Give non elite mini cooper
        string carKey = "MiniCooperS_RWF";
        profile.GiveCar(carKey, 0, false);
        // An existing best time is kept; only a missing entry gets a time 0.1 below the car's
        // bronze star time.
        if (!profile.BestCarTimes.ContainsKey(carKey))
        {
            profile.BestCarTimes.Add(carKey, StarsManager.GetStarTime(carKey, StarType.BRONZE) - 0.1f);
        }

        profile.FriendRacesWon++;
        profile.BestEverMultiplayerWinStreak = 4;
        profile.BestEverMultiplayerWinStreakBanked = 4;
        profile.TotalMultiplayerStreaksCompleted = 2;
        profile.TotalMultiplayerStreaksLost = 0;
        profile.NumberOfStargazerMoments = 1;

        // Complete all v&t steps
        profile.MultiplayerTutorial_VersusRaceTeamCompleted = true;
        profile.MultiplayerTutorial_ConsumablesTimeRaceTeamCompleted = true;
        profile.MultiplayerTutorial_TracksideUpgradesCompleted = true;
        profile.MultiplayerTutorial_FirstPrizeCompleted = true;
        profile.MultiplayerTutorial_CardsButNoCarPartCompleted = true;
        profile.MultiplayerTutorial_EliteClubCompleted = true;
        profile.MultiplayerTutorial_LostWinStreakCompleted = true;
        profile.MultiplayerTutorial_MapRaceTeamCompleted = true;
        profile.MultiplayerTutorial_FirstCarPartCompleted = true;
        profile.MultiplayerTutorial_PrizeScreenCompleted = true;
        profile.MultiplayerTutorial_ElitePassCompleted = true;
        profile.MultiplayerTutorial_EliteCarCompleted = true;
        profile.MultiplayerTutorial_HasSeenRespectScreen = true;

        profile.OnlineRacesWon = 5;

        // Give next step stuff
        profile.GetCurrentCar().EliteCar = true;
        profile.AddCash(500000);

        // Clearing before FindCompletedObjectives makes the objective list come only from the
        // profile state built above.
        PlayerProfileManager.Instance.ActiveProfile.ObjectivesCompleted.Clear();
        ObjectiveManager.Instance.FindCompletedObjectives();
    }
}
