/*
 * Exposes a multiplayer mode whose availability depends on the season car set held by
 * RaceEventInfo.instance. Each override feeds the MultiplayerModeBox base: text keys, event data,
 * car eligibility and button text. Entering passes to the base entry unless the current car is
 * outside that set, in which case the showroom opens listing the season cars.
 */
using System.Collections.Generic;

/// <summary>
/// Handles initial setup and entering the RTW World Tour multiplayer mode.
/// </summary>
public class MultiplayerModeBoxRTWWorldTour : MultiplayerModeBox
{
    protected override string GetTitle()
    {
        return "TEXT_MULTIPLAYER_RACETHEWORLD_WORLDTOUR";
    }

    protected override string GetBody()
    {
        return "TEXT_MODESELECT_RTWWT_DESC";
    }

    protected override RaceEventData GetEventData()
    {
        RaceTheWorldWorldTourEvents rtwwt = GameDatabase.Instance.CareerConfiguration.CareerRaceEvents.RaceTheWorldWorldTourEvents;

        // Takes the first event of the first group; an empty group or event list throws here.
        return rtwwt.RaceEventGroups[0].RaceEvents[0];
    }

    protected override bool IsCarEligible(CarGarageInstance car)
    {
        return RaceEventInfo.instance.SeasonCars.Contains(car.CarDBKey);
    }

    protected override bool CanEnterMode()
    {
        return RaceEventInfo.instance.SeasonCars.Count > 0;
    }

    protected override string GetButtonText(int cashEntryFee, int goldEntryFee)
    {
        // Checked before eligibility, so with no season cars the offline text wins over the
        // get-eligible-car text.
        if (RaceEventInfo.instance.SeasonCars.Count == 0)
        {
            return LocalisationManager.Translate("TEXT_MULTIPLAYER_OFFLINE");
        }
        else if (!IsCurrentCarEligible())
        {
            return LocalisationManager.Translate("TEXT_BUTTON_GETELIGIBLECAR");
        }
        else
        {
            return base.GetButtonText(cashEntryFee, goldEntryFee);
        }
    }

    protected override void OnEnterImpl()
    {
        if (!IsCurrentCarEligible())
        {
            // Tell the user what cars are eligible and take them to the showroom
            HashSet<string> rtwSeasonCars = RaceEventInfo.instance.SeasonCars;
            List<CarInfo> cars = new List<CarInfo>();
            // HashSet order is unspecified, so the showroom list order is too.
            foreach (string carKey in rtwSeasonCars)
            {
                cars.Add(CarDatabase.Instance.GetCar(carKey));
            }

            ShowroomScreen.ShowScreenWithPresetCarList(cars);
        }
        else
        {
            base.OnEnterImpl();
        }
    }
}
