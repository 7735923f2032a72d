/*
 * Blocks a relay event while the player does not own every human car used across the event's
 * group. Both car lists are lazy queries, re-run against the active profile whenever they are
 * enumerated. The button offers to open the showroom with the missing cars, and the bubble shows
 * one entry per relay race.
 */
using System.Collections.Generic;
using System.Linq;

namespace EventPaneRestriction
{
    public class RelayCarsRequired : IRestriction
    {
        private readonly RaceEventData eventData;

        public RelayCarsRequired(RaceEventData currentEventData)
        {
            this.eventData = currentEventData;
        }

        private IEnumerable<string> GetRelayCars()
        {
            // One entry per race event in the group, in group order, so a car used in two races
            // appears twice.
            return this.eventData.Group.RaceEvents.Select(r => r.GetHumanCar());
        }

        private IEnumerable<string> GetRequiredCars()
        {
            return GetRelayCars().Where(c => !PlayerProfileManager.Instance.ActiveProfile.IsCarOwned(c));
        }

        public bool IsRestrictionActive()
        {
            return GetRequiredCars().Any();
        }

        public void RestrictionButtonPressed()
        {
            // Keeps only missing cars visible in the showroom; the query is deferred, so the
            // checks run when it is enumerated, not when the popup is built.
            var cars = from c in GetRequiredCars() select CarDatabase.Instance.GetCar(c) into reqCar where ShowroomScreen.VisibleInShowroom(reqCar) select reqCar;

            var popup = new PopUp
            {
                Title = "TEXT_POPUPS_RESTRICTION_CAR_SHOWROOM_TITLE",
                BodyText = "TEXT_POPUPS_RESTRICTION_CAR_SHOWROOM_BODY",
                ConfirmText = "TEXT_BUTTON_OK",
                CancelText = "TEXT_BUTTON_NO_THANKS",
                ConfirmAction = () => { ShowroomScreen.ShowScreenWithPresetCarList(cars); },
                BundledGraphicPath = PopUpManager.Instance.graphics_agentPrefab,
                ImageCaption = "TEXT_NAME_AGENT"
            };
            PopUpManager.Instance.TryShowPopUp(popup);
        }

        public string RestrictionButtonText()
        {
            return "TEXT_BUTTON_NEXT";
        }

        public void AddRestrictionBubbleGraphics(EventPaneRestrictionBubble bubble)
        {
            IEnumerable<string> reqCars = GetRequiredCars();
            IEnumerable<string> relayCars = GetRelayCars();

            var nicerNames = reqCars.Select(c => CarDatabase.Instance.GetCarNiceName(c));

            string reqCarsList = LocalisationManager.Translate("TEXT_RACE_EVENT_RESTRICTION_TYPE_RELAY_CARS") + "\n" + string.Join("\n", nicerNames.ToArray());

            const string icon = "map_restriction_manufacturer";
            bool addList = true;
            // With relay cars A, B and C and only B owned, A gets the header and both missing
            // names, B an empty unflagged entry, and C an empty flagged entry.
            foreach (var rc in relayCars)
            {
                if (reqCars.Contains(rc))
                {
                    if (!addList)
                    {
                        bubble.AddRestriction(string.Empty, "map_restriction_manufacturer", true);
                        continue;
                    }
                    bubble.AddRestriction(reqCarsList, icon, true);
                    addList = false;
                    continue;
                }
                bubble.AddRestriction(string.Empty, "map_restriction_manufacturer", false);
            }
        }
    }
}
