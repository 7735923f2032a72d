/*
 * Blocks a race event that needs an extended fuel tank until the active profile has the upgraded
 * tank. It offers a mechanic popup whose confirm button opens the fuel upgrade shop.
 */
using System.Linq;

namespace EventPaneRestriction
{
    public class ExtendedGasTankRequired : IRestriction
    {
        private readonly RaceEventData raceData;

        public ExtendedGasTankRequired(RaceEventData currentRaceData)
        {
            this.raceData = currentRaceData;
        }

        public bool IsRestrictionActive()
        {
            // Active only when the event lists this restriction and the profile lacks the upgrade;
            // neither condition is enough alone.
            var required = raceData.Restrictions.Any(r => r.RestrictionType == eRaceEventRestrictionType.HAS_EXTENDED_GAS_TANK);
            return required && !PlayerProfileManager.Instance.ActiveProfile.HasUpgradedFuelTank;
        }

        public void RestrictionButtonPressed()
        {
            // Only a confirm action is set, so confirming pushes the FuelUpgradeShop screen and
            // cancel does nothing more here.
            var popup = new PopUp
            {
                Title = "TEXT_POPUPS_RESTRICTION_EXTENDED_GAS_REQUIRED_TITLE",
                BodyText = "TEXT_POPUPS_RESTRICTION_EXTENDED_GAS_REQUIRED_BODY",
                ConfirmText = "TEXT_BUTTON_OK",
                CancelText = "TEXT_BUTTON_NO_THANKS",
                ConfirmAction = () => { CSRScreenManager.Instance.PushScreen(ScreenID.FuelUpgradeShop); },
                BundledGraphicPath = "InternationalPortraits.mechanic",
                ImageCaption = "TEXT_NAME_MECHANIC",
                IsCrewLeader = true,
                UseImageCaptionForCrewLeader = true
            };
            PopUpManager.Instance.TryShowPopUp(popup);
        }

        public string RestrictionButtonText()
        {
            return "TEXT_BUTTON_NEXT";
        }

        public void AddRestrictionBubbleGraphics(EventPaneRestrictionBubble bubble)
        {
            // Always adds a single entry marked as unmet, using the translated restriction name
            // and the fuel icon, without checking the profile.
            string fuelReq = LocalisationManager.Translate("TEXT_RACE_EVENT_RESTRICTION_TYPE_EXTENDED_GAS_TANK");
            bubble.AddRestriction(fuelReq, "map_restriction_fuel", true);
        }
    }
}
