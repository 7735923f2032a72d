/*
 * Implements an event-pane restriction that is active while the selected car fails every CAR_MODEL
 * restriction of the event. IsRestrictionActive negates IsUsingValidCar.
 * AddRestrictionBubbleGraphics shows the first failing model restriction. RestrictionButtonPressed
 * looks for a matching car in the player's garage, then in the showroom, and raises the matching
 * popup. Each call reads the active profile and the car database singletons afresh, so results
 * follow the current selection.
 */
using System.Collections.Generic;
using System.Linq;
using Fabric;
using LocalAssets;

namespace EventPaneRestriction
{
	public class RTWWorldTourSpecificCarModelRequired : IRestriction
	{
		/// <summary>
		/// Event whose restriction list is filtered to CAR_MODEL entries on each call; set once in
		/// the constructor.
		/// </summary>
		private readonly RaceEventData eventData;

		public RTWWorldTourSpecificCarModelRequired(RaceEventData currentEventData)
		{
			this.eventData = currentEventData;
		}

		private bool IsUsingValidCar()
		{
			IEnumerable<RaceEventRestriction> carModelRestrictions = this.eventData.Restrictions.Where((RaceEventRestriction q) =>q.RestrictionType == eRaceEventRestrictionType.CAR_MODEL);
			// With no CAR_MODEL restrictions any car is accepted, so the restriction is never
			// active.
			if (!carModelRestrictions.Any())
			{
				return true;
			}
			string ID = PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey;
			CarInfo currentCarInfo = CarDatabase.Instance.GetCar(ID);
			// Passing a single model restriction is enough, since the restrictions act as
			// alternatives. A RestrictionMet value other than TRUE counts as a failure here.
			return carModelRestrictions.Where((RaceEventRestriction q) =>q.DoesMeetRestrictionNaive(currentCarInfo) == RaceEventRestriction.RestrictionMet.TRUE).Count() > 0;
		}

		public bool IsRestrictionActive()
		{
			return !IsUsingValidCar();
		}

		public void RestrictionButtonPressed()
		{
			IEnumerable<RaceEventRestriction> restrictionSubset = this.eventData.Restrictions.Where((RaceEventRestriction q) =>q.RestrictionType == eRaceEventRestrictionType.CAR_MODEL);
			List<CarGarageInstance> carsOwned = PlayerProfileManager.Instance.ActiveProfile.CarsOwned;
			// An owned car matches if its CarDBKey appears in the model list of any CAR_MODEL
			// restriction.
			IEnumerable<CarGarageInstance> matchingOwnedCars = carsOwned.Where((CarGarageInstance q) =>restrictionSubset.Where((RaceEventRestriction x) =>x.GetCarModels().Contains(q.CarDBKey)).Count() > 0);
			if (matchingOwnedCars.Any())
			{
				// The owned match with the highest CurrentPPIndex is offered. For example, with
				// matches at 300 and 450, the 450 car is proposed.
				IOrderedEnumerable<CarGarageInstance> orderedOwnedCars = matchingOwnedCars.OrderByDescending((CarGarageInstance q) =>q.CurrentPPIndex);
				ShowCompatibleCarOwnedPopUp(orderedOwnedCars.First());
				return;
			}
			List<CarInfo> allAvailableToBuy = CarDatabase.Instance.GetAllCars((CarInfo q) =>q.IsAvailableToBuyInShowroom());
			// Showroom cars must first meet all of the event's restrictions. If none do, the
			// fallback below accepts any car whose key is listed by a model restriction and
			// ignores the other restriction types.
			IEnumerable<CarInfo> matchingCars = allAvailableToBuy.Where((CarInfo q) =>eventData.DoesMeetRestrictions(q) == RaceEventRestriction.RestrictionMet.TRUE);
			if (!matchingCars.Any())
			{
				matchingCars = allAvailableToBuy.Where((CarInfo q) =>restrictionSubset.Count((RaceEventRestriction x) =>x.GetCarModels().Contains(q.Key)) > 0);
			}
			// If neither search finds a car, pressing the button shows nothing.
			if (matchingCars.Any())
			{
				ShowCompatibleCarShowroomPopUp(matchingCars);
			}
		}

		public string RestrictionButtonText()
		{
			return "TEXT_BUTTON_NEXT";
		}

		public void AddRestrictionBubbleGraphics(EventPaneRestrictionBubble bubble)
		{
			IEnumerable<RaceEventRestriction> matchingModels = this.eventData.Restrictions.Where((RaceEventRestriction q) =>q.RestrictionType == eRaceEventRestrictionType.CAR_MODEL);
			string ID = PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey;
			CarInfo currentCarInfo = CarDatabase.Instance.GetCar(ID);
			// Only FALSE counts as delinquent, so other RestrictionMet results add no bubble.
			IEnumerable<RaceEventRestriction> delinquentModels = matchingModels.Where((RaceEventRestriction q) =>q.DoesMeetRestrictionNaive(currentCarInfo) == RaceEventRestriction.RestrictionMet.FALSE);
			if (delinquentModels.Count() > 0)
			{
				// Only the first failing restriction's texture is shown, even when several fail.
				bubble.AddRestriction(LocalisationManager.Translate("TEXT_RACE_THE_WORLD_WORLD_TOUR_RESTRICTION"), delinquentModels.First().GetTextureName(), true);
			}
		}

		private static void ShowCompatibleCarShowroomPopUp(IEnumerable<CarInfo> cars)
		{
			Metrics.Log.AnEvent(Metrics.Events.RestrictionNewCarPopup);
			PopUp showroomPopUp = new PopUp
			{
				Title = "TEXT_POPUPS_RESTRICTION_CAR_SHOWROOM_TITLE",
				BodyText = "TEXT_POPUPS_RESTRICTION_CAR_SHOWROOM_BODY",
				ConfirmText = "TEXT_BUTTON_OK",
				CancelText = "TEXT_BUTTON_NO_THANKS",
				CancelAction = delegate
				{
					Metrics.Log.AnEvent(Metrics.Events.RestrictionNewCarCancel);
				},
				ConfirmAction = delegate
				{
					Metrics.Log.AnEvent(Metrics.Events.RestrictionNewCarConfirm);
					// The cars passed in are a deferred LINQ query, so they are enumerated when
					// the showroom reads them rather than when the popup was built.
					ShowroomScreen.ShowScreenWithPresetCarList(cars);
				},
				BundledGraphicPath = PopUpManager.Instance.graphics_agentPrefab,
				ImageCaption = "TEXT_NAME_AGENT"
			};
			PopUpManager.Instance.TryShowPopUp(showroomPopUp, PopUpManager.ePriority.Default, null);
		}

		private static void ShowCompatibleCarOwnedPopUp(CarGarageInstance car)
		{
			Metrics.Log.AnEvent(Metrics.Events.RestrictionSwitchCarPopup);
			string carName = LocalisationManager.Translate(CarDatabase.Instance.GetCar(car.CarDBKey).MediumName);
			// The body is translated and formatted here and flagged BodyAlreadyTranslated, while
			// Title stays a localisation key.
			string body = string.Format(LocalisationManager.Translate("TEXT_POPUPS_RESTRICTION_CAR_OWNED_BODY"), carName);
			PopUp carOwnedPopUp = new PopUp
			{
				Title = "TEXT_POPUPS_RESTRICTION_CAR_OWNED_TITLE",
				BodyText = body,
				BodyAlreadyTranslated = true,
				ConfirmText = "TEXT_BUTTON_OK",
				CancelText = "TEXT_BUTTON_NO_THANKS",
				CancelAction = delegate
				{
					Metrics.Log.AnEvent(Metrics.Events.RestrictionSwitchCarCancel);
				},
				ConfirmAction = delegate
				{
					Metrics.Log.AnEvent(Metrics.Events.RestrictionSwitchCarConfirm);
					// The key is stored on the static before PushScreen, so it is already set when
					// the car select screen is pushed.
					CarSelectScreen.OnLoadCar = car.CarDBKey;
					CSRScreenManager.Instance.PushScreen(ScreenID.CarSelect);
				},
				BundledGraphicPath = PopUpManager.Instance.graphics_raceOfficialPrefab,
				ImageCaption = "TEXT_NAME_RACE_OFFICIAL"
			};
			PopUpManager.Instance.TryShowPopUp(carOwnedPopUp, PopUpManager.ePriority.Default, null);
		}
	}
}
