/// <summary>
/// Finds the career crew battle event for the details tier and counts how many events in its parent
/// group are not yet complete, then range-checks that number.
/// </summary>
public class CrewEventsUncompletedInTier : EligibilityConditionBase {

    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details) {
        RaceEventData careerCrewBattle = RaceEventQuery.Instance.GetCrewBattleEvent(GameDatabase.Instance.CareerConfiguration.CareerRaceEvents.GetTierEvents(details.TierEnum), false);
        int uncompletedCrewEvents;
        if (careerCrewBattle != null) {
            // Example: a parent group of 4 events with 1 complete gives 3.
            uncompletedCrewEvents = careerCrewBattle.Parent.NumOfEvents() - careerCrewBattle.Parent.NumEventsComplete();
        } else {
            // A tier with no crew battle counts as zero uncompleted events.
            uncompletedCrewEvents = 0;
        }
        return IsInRange(uncompletedCrewEvents, details);
    }
}
