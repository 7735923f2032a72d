/*
 * Decides whether a race event is blocked by a cash limit and, when the restriction button is
 * pressed, shows a popup giving the cash amount involved. IsRestrictionActive looks only at the
 * two cash restriction types. The button handler and the bubble graphics walk every restriction on
 * the event against the active profile's car physics setup. Popup text comes from a static table
 * keyed by restriction type.
 */
using System.Collections.Generic;
using System.Linq;

namespace EventPaneRestriction
{
    public class CashRequired : IRestriction
    {
        private readonly RaceEventData raceData;

        /// <summary>
        /// GetFailedRestrictions filters the event's restrictions down to these types before
        /// testing them.
        /// </summary>
        private readonly List<eRaceEventRestrictionType> cashSpecificRestrictions = new List<eRaceEventRestrictionType>
        {
            eRaceEventRestrictionType.CASH_MORE_THAN,
            eRaceEventRestrictionType.CASH_LESS_THAN
        };

        /// <summary>
        /// Maps each cash restriction type to its title and body keys; the body key is translated
        /// later and is given one format argument, the coloured cash string.
        /// </summary>
        private static readonly List<RestrictionHintPopup> RestrictionPopUps = new List<RestrictionHintPopup>()
        {
            new RestrictionHintPopup()
            {
                RestrictionType = eRaceEventRestrictionType.CASH_MORE_THAN,
                Title = "TEXT_POPUPS_RESTRICTION_CASH_NEED_MORE_TITLE",
                Body = "TEXT_POPUPS_RESTRICTION_CASH_NEED_MORE"
            },
            new RestrictionHintPopup()
            {
                RestrictionType = eRaceEventRestrictionType.CASH_LESS_THAN,
                Title = "TEXT_POPUPS_RESTRICTION_CASH_NEED_LESS_TITLE",
                Body = "TEXT_POPUPS_RESTRICTION_CASH_NEED_LESS"
            }
        };

        private class RestrictionHintPopup
        {
            public eRaceEventRestrictionType RestrictionType;
            public string Title;
            public string Body;
        }

        public CashRequired(RaceEventData currentRaceData)
        {
            this.raceData = currentRaceData;
        }

        /// <summary>
        /// A restriction counts as failed only when the naive check returns FALSE; any other
        /// RestrictionMet value is not failed. The result is lazy and is re-evaluated each time it
        /// is enumerated.
        /// </summary>
        private IEnumerable<RaceEventRestriction> GetFailedRestrictions()
        {
            var cashRestrictions = this.raceData.Restrictions.Where(q =>  cashSpecificRestrictions.Contains(q.RestrictionType) );
            return cashRestrictions.Where(q => q.CanMeetCashRestrictionNaive() == RaceEventRestriction.RestrictionMet.FALSE);
        }

        public bool IsRestrictionActive()
        {
            // An event with no cash restrictions is never active here.
            return GetFailedRestrictions().Any();
        }

        public void RestrictionButtonPressed()
        {
            var currentCarPhys = PlayerProfileManager.Instance.ActiveProfile.PlayerPhysicsSetup;
            // Unlike IsRestrictionActive, this takes the first restriction of any type that the
            // current car setup fails, in the event's order.
            var firstFailedRestriction = this.raceData.Restrictions.FirstOrDefault(q => !q.DoesMeetRestriction(currentCarPhys));

            if ( firstFailedRestriction == null )
            {
                return;
            }

            // A failed restriction of a type other than the two cash types finds no entry, so no
            // popup is shown.
            var restrictionPopUp = RestrictionPopUps.FirstOrDefault(q => q.RestrictionType == firstFailedRestriction.RestrictionType);

            if (restrictionPopUp == null)
            {
                return;
            }


            ShowCashChangeNeededPopup(restrictionPopUp, firstFailedRestriction.Cash);
        }

        /// <summary>
        /// Translates the body key and puts the coloured cash string into its {0} placeholder, so
        /// the body is flagged as already translated; the title is passed on as a key.
        /// </summary>
        private static void ShowCashChangeNeededPopup(RestrictionHintPopup popupType, int cash)
        {
            var popup = new PopUp
            {
                Title = popupType.Title,
                BodyText = string.Format(LocalisationManager.Translate(popupType.Body), CurrencyUtils.GetColouredCashString(cash)),
                BodyAlreadyTranslated = true,
                ConfirmText = "TEXT_BUTTON_OK",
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
            var carPhys = PlayerProfileManager.Instance.ActiveProfile.PlayerPhysicsSetup;

            // Adds one entry for every restriction on the event, not only cash ones, and passes
            // true as the last argument when the current car setup does not meet it.
            foreach(var r in this.raceData.Restrictions)
            {
                var met = r.DoesMeetRestriction(carPhys);
                bubble.AddRestriction(r.ToString(carPhys, string.Empty), r.GetTextureName(), !met);
            }
        }
    }
}
