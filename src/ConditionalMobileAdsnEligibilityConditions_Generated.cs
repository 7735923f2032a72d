/*
 * Defines eligibility conditions, each a subclass of EligibilityConditionBase that overrides
 * IsConditionValid to answer one yes-or-no question about the player or game. Each reads its input
 * from the IGameState argument, the active player profile or other shared singletons, and takes
 * its parameters from the EligibilityConditionDetails it is given, such as a string, an integer, a
 * tier, a date window or a numeric range. Many pass a count to the base class's IsInRange, so the
 * range stored in the details decides the answer. Some also override
 * HumanReadableValidConditionString to describe the requirement as text. The conditions keep no
 * state of their own between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldAmountCondition : EligibilityConditionBase
{
	/// <summary>
	/// Reads the gold total from the active profile on each call, so the result follows the current
	/// balance rather than any cached value.
	/// </summary>
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		int goldCount = PlayerProfileManager.Instance.ActiveProfile.GetCurrentGold();

		return IsInRange( goldCount, details );
	}
	protected override string HumanReadableValidConditionString( EligibilityConditionDetails details )
	{
		// Builds the text from the base class's HumanReadableRange on the same details, so the
		// message describes the range that IsInRange tests.
		return "Gold count is " + HumanReadableRange(details);
	}
}
public class IsAvailableToBuyInShowroomCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// StringValue holds the car identifier, and the showroom check itself is left to the game
		// state.
		return gameState.IsAvailableToBuyInShowroom(details.StringValue);
	}
}
public class IsCarOwnedCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return gameState.IsCarOwned(details.StringValue);
	}
	protected override string HumanReadableValidConditionString( EligibilityConditionDetails details )
	{
		// Shows only the identifier from StringValue, not whether the car is actually owned.
		return details.StringValue + " is owned";
	}
}
public class IsCertainDeviceTimeCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Uses the device clock through CSRDateTime. The server-time condition below gets its time
		// from the synchronised server clock instead.
		System.DateTime time = CSRDateTime.UtcNow;
		// Both bounds are exclusive. Example: with a window from 10:00 to 12:00, a time of exactly
		// 10:00 or 12:00 fails and 10:01 passes.
		if((time.CompareTo(details.MinDateTime) > 0) && (time.CompareTo(details.MaxDateTime) < 0))
			return true;
		else
			return false;
	}
}
public class IsCertainServerTimeCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Before the server time is valid, the condition fails outright instead of falling back to
		// the device clock.
		if( ! ServerSynchronisedTime.Instance().ServerTimeValid)
			return false;

		System.DateTime time = ServerSynchronisedTime.Instance().GetDateTime();
		// Uses the same exclusive window as the device-time check, but applied to the server time.
		if((time.CompareTo(details.MinDateTime) > 0) && (time.CompareTo(details.MaxDateTime) < 0))
			return true;
		else
			return false;
	}
}
public class IsCurrentCarCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return gameState.IsCurrentCar(details.StringValue);
	}
	protected override string HumanReadableValidConditionString( EligibilityConditionDetails details )
	{
		return "The current car is " + details.StringValue;
	}
}
public class IsCurrentScreenInListCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		ScreenID screen = CSRScreenManager.Instance.CurrentScreen;

		// Passes as soon as any listed screen matches. An empty StringValues list gives false.
		foreach (string testScreen in details.StringValues)
		{
			// Each entry is parsed into a ScreenID on every call, so the list holds enum names as
			// strings.
			ScreenID expectedScreen = EnumHelper.FromString<ScreenID>(testScreen);
			if (screen == expectedScreen)
			{
				return true;
			}
		}
		return false;
	}
}
public class IsServerTimeValidCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return ServerSynchronisedTime.Instance().ServerTimeValid;
	}
}
public class NotShowingEventTypeInSequenceCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Looks up the pin currently showing in the sequence named by SequenceID.
		ScheduledPin pin = TierXManager.Instance.PinSchedule.GetCurrentPinInSequence(gameState, details.SequenceID);
		// Fails only when a pin is showing and its event type equals the one in the details. No
		// pin at all counts as passing.
		if(pin != null && pin.EventType == details.EventType)
			return false;
		else
			return true;
	}
}
public class ObjectiveCompleteCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return LegacyObjectivesManager.IsLegacyObjectiveCompleted(details.ObjectiveEnum);
	}
}
public class PlayedCurrentSeasonCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Compared below against -1, which this code treats as meaning there is no active season.
		int activeSeasonID = SeasonServerDatabase.Instance.GetMostRecentActiveSeasonLeaderboardID();
		int playerLastPlayedSeasonID = PlayerProfileManager.Instance.ActiveProfile.SeasonLastPlayedLeaderboardID;

		// Example: if the active season is 7 and the player last played season 6, the result is
		// false. With no active season (-1), the result is false whatever the profile holds.
		if (activeSeasonID == -1 || activeSeasonID != playerLastPlayedSeasonID)
			return false;

		return true;
	}
}
public class PlayerProfileBooleanCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		bool prop = false;
		// Reads a profile property by the name in StringValue. Any exception is swallowed and prop
		// stays false. That covers a missing property, a value that is not a bool, and a null
		// name.
		try {
			prop = (bool)GetPropValue(PlayerProfileManager.Instance.ActiveProfile, details.StringValue);
		}
		catch {
		}
		return prop;
	}
	public static object GetPropValue(object src, string propName)
	{
		// Looks up a public instance property on the object's runtime type. If no property
		// matches, GetProperty returns null and the following GetValue throws. Callers outside the
		// try block above receive that exception.
		return src.GetType().GetProperty(propName).GetValue(src, null);
	}
}
public class AlwaysFalseCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return false;
	}
}
public class AlwaysTrueCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return true;
	}
}
public class CarOwnedCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Tests the number of cars in the profile's owned list against the range.
		return IsInRange( PlayerProfileManager.Instance.ActiveProfile.CarsOwned.Count, details );
	}
}
public class CareerEventsCompleteAnyCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Ignores the details: any completed event at all makes this pass.
		int eventCompletedCount = PlayerProfileManager.Instance.ActiveProfile.EventsCompleted.Count;
		return ( eventCompletedCount > 0 );
	}
}
public class CareerEventsCompleteCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		int eventCompletedCount = 0;
		// Counts how many of the listed event IDs the profile has completed. Example: for IDs 5, 8
		// and 9, with 5 and 9 completed, the count is 2. A duplicate ID counts twice, and an empty
		// list gives 0, which is still tested against the range.
		foreach (int eventId in details.IntValues)
		{
			if( PlayerProfileManager.Instance.ActiveProfile.EventsCompleted.Contains(eventId) )
			{
				eventCompletedCount++;
			}
		}
		return IsInRange( eventCompletedCount, details );
	}
}
public class CompletedCarSpecificEventsPerTierCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Per-tier completion counts come from the career race database, not the profile.
		RaceEventDatabaseData events = GameDatabase.Instance.CareerConfiguration.CareerRaceEvents;
		// Only tiers 1 to 5 are handled. Any other tier value returns false without consulting the
		// range.
		switch(details.TierEnum)
		{
		case eCarTier.TIER_1:
			return IsInRange( events.Tier1.CarSpecificEvents.NumEventsComplete(), details );
		case eCarTier.TIER_2:
			return IsInRange( events.Tier2.CarSpecificEvents.NumEventsComplete() , details );
		case eCarTier.TIER_3:
			return IsInRange( events.Tier3.CarSpecificEvents.NumEventsComplete() , details );
		case eCarTier.TIER_4:
			return IsInRange( events.Tier4.CarSpecificEvents.NumEventsComplete() , details );
		case eCarTier.TIER_5:
			return IsInRange( events.Tier5.CarSpecificEvents.NumEventsComplete() , details );
		default:
			return false;
		}
	}
}
public class CompletedEventsPerTierCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{		
		// Unlike the database-backed tier conditions, these counts come from per-tier fields on
		// the profile.
		PlayerProfile playerProfile = PlayerProfileManager.Instance.ActiveProfile;
		switch(details.TierEnum)
		{
		case eCarTier.TIER_1:
			return IsInRange(playerProfile.EventsCompletedTier1, details);
		case eCarTier.TIER_2:
			return IsInRange(playerProfile.EventsCompletedTier2, details);
		case eCarTier.TIER_3:
			return IsInRange(playerProfile.EventsCompletedTier3, details);
		case eCarTier.TIER_4:
			return IsInRange(playerProfile.EventsCompletedTier4, details);
		case eCarTier.TIER_5:
			return IsInRange(playerProfile.EventsCompletedTier5, details);
		default:
			return false;
		}
	}
}
public class CompletedManufacturerSpecificEventsPerTierCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{			
		// Same tier dispatch as the car-specific condition, but counts manufacturer-specific
		// events.
		RaceEventDatabaseData events = GameDatabase.Instance.CareerConfiguration.CareerRaceEvents;
		switch(details.TierEnum)
		{
		case eCarTier.TIER_1:
			return IsInRange(events.Tier1.ManufacturerSpecificEvents.NumEventsComplete(),details);
		case eCarTier.TIER_2:
			return IsInRange(events.Tier2.ManufacturerSpecificEvents.NumEventsComplete(),details);
		case eCarTier.TIER_3:
			return IsInRange(events.Tier3.ManufacturerSpecificEvents.NumEventsComplete(),details);
		case eCarTier.TIER_4:
			return IsInRange(events.Tier4.ManufacturerSpecificEvents.NumEventsComplete(),details);
		
		case eCarTier.TIER_5:
			return IsInRange(events.Tier5.ManufacturerSpecificEvents.NumEventsComplete(),details);
		default:
			return false;
		}
	}
}
public class CompletedRestrictedEventsPerTierCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{			
		// Same tier dispatch again, counting restriction events for the chosen tier.
		RaceEventDatabaseData events = GameDatabase.Instance.CareerConfiguration.CareerRaceEvents;
		switch(details.TierEnum)
		{
		case eCarTier.TIER_1:
			return IsInRange(events.Tier1.RestrictionEvents.NumEventsComplete(),details);
		case eCarTier.TIER_2:
			return IsInRange(events.Tier2.RestrictionEvents.NumEventsComplete(),details);
		case eCarTier.TIER_3:
			return IsInRange(events.Tier3.RestrictionEvents.NumEventsComplete(),details);
		case eCarTier.TIER_4:
			return IsInRange(events.Tier4.RestrictionEvents.NumEventsComplete(),details);
			
		case eCarTier.TIER_5:
			return IsInRange(events.Tier5.RestrictionEvents.NumEventsComplete(),details);
		default:
			return false;
		}
	}
}
public class CurrentGameModeCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Compares a static field of the map screen, so the answer depends on what that screen
		// last set.
		return (CareerModeMapScreen.CurrentGameMode == details.GameModeEnum);
	}
}
public class CurrentMapPaneSelectedCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// IntValue holds the expected pane index on the map screen.
		return (CareerModeMapScreen.mapPaneSelected == details.IntValue);
	}
}
public class CurrentWorldTourThemeCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return gameState.CurrentWorldTourThemeID == details.ThemeID;
	}
}
public class EventCompleteCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// IntValue holds the event ID to look up in the completed set.
		return PlayerProfileManager.Instance.ActiveProfile.EventsCompleted.Contains(details.IntValue);
	}
	protected override string HumanReadableValidConditionString( EligibilityConditionDetails details )
	{
		// Recomputes completion so that the text reports the player's actual state, not only the
		// requirement.
		bool completed = PlayerProfileManager.Instance.ActiveProfile.EventsCompleted.Contains(details.IntValue);
		return " Event ID  " + details.IntValue + " completed :" + completed;
	}
}
public class FacebookUserPermissionStatus : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// StringValues holds the list of permissions handed to Granted.
		return SocialController.Instance.FacebookPermissions.Granted(details.StringValues);
	}
}
public class FriendsCarHasWonStarCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Uses >= on the star enum, so a car with a higher star than required also passes. This
		// relies on the enum being ordered from low to high.
		return StarsManager.GetMyStarForCar(details.StringValue) >= details.RYFStarEnum;
	}
}
public class HasCarForTierCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Needs exact equality of base tier, not an at-least test. A profile with no cars gives
		// false.
		foreach( CarGarageInstance carInstance in PlayerProfileManager.Instance.ActiveProfile.CarsOwned )
		{
			if (carInstance.GetBaseCarTier == details.TierEnum)
			{
				return true;
			}
		}
		
		return false;
	}
}
public class HasPlayedDailyBattlesCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// DateTime.MinValue stands for never having played, so any later timestamp passes.
		return PlayerProfileManager.Instance.ActiveProfile.DailyBattlesLastEventAt > System.DateTime.MinValue;
	}
}
public class HasSeenPopupCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// IntValue holds the popup ID whose seen count is tested against the range.
		var seenCount = PlayerProfileManager.Instance.ActiveProfile.GetPopupSeenCount(details.IntValue);
		return IsInRange( seenCount, details );
	}
}
public class HasVisitedMechanicScreenCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Either the profile flag or the completion of that one objective satisfies the condition.
		return PlayerProfileManager.Instance.ActiveProfile.HasVisitedMechanicScreen 
			|| PlayerProfileManager.Instance.ActiveProfile.ObjectivesCompleted.Contains (10521);
	}
}
public class HasWonLastRaceCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Reads the static result tracker, so the answer reflects the most recently recorded race
		// result.
		return RaceResultsTracker.You.IsWinner;
	}
}
public class HasWonMultiplayerOnlineRaceCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return PlayerProfileManager.Instance.ActiveProfile.OnlineRacesWon > 0;
	}
}
public class HighestUnlockedClassCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Needs the highest unlocked class to equal the tier exactly. The minimum variant further
		// down uses >= instead.
		return RaceEventQuery.Instance.getHighestUnlockedClass() == details.TierEnum;
	}
}
public class IsDebugMenuActiveCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return false;
	}
}
public class IsLoggedIntoFacebookCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return SocialController.Instance.isLoggedIntoFacebook;
	}
}
public class IsMultiplayerDisabledCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return MultiplayerUtils.DisableMultiplayer;
	}
}
public class IsMultiplayerUnlockedCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return MultiplayerUtils.IsMultiplayerUnlocked();
	}
}
public class IsStandaloneOSXCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return false;
	}
}
public class IsWaitingForRYFRewardCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return FriendsRewardManager.Instance.HasToGiveRewards();
	}
}
public class IsWorldTourAvailableCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return true;
	}
}
public class IsWorldTourUnlockedCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return GameDatabase.Instance.Career.IsWorldTourUnlocked();
	}
}
public class LadderRacesCompleteCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		RaceEventDatabaseData events = GameDatabase.Instance.CareerConfiguration.CareerRaceEvents;
		LadderEvents ladderEvents = null;
		// Unlike the other per-tier conditions, the tier choice is stored first, and null marks a
		// tier that was not matched.
		switch(details.TierEnum)
		{
		case eCarTier.TIER_1:
			ladderEvents = events.Tier1.LadderEvents;
			break;
		case eCarTier.TIER_2:
			ladderEvents = events.Tier2.LadderEvents;
			break;
		case eCarTier.TIER_3:
			ladderEvents = events.Tier3.LadderEvents;
			break;
		case eCarTier.TIER_4:
			ladderEvents = events.Tier4.LadderEvents;
			break;
		case eCarTier.TIER_5:
			ladderEvents = events.Tier5.LadderEvents;
			break;
		default:
			break;
		}
		
		// Also catches a tier whose ladder events are null in the database, returning false
		// instead of throwing.
		if(ladderEvents == null)
			return false;
		
		return IsInRange(ladderEvents.NumEventsComplete(),details);
	}
}
public class MinHighestUnlockedClassCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Passes for the given tier and every higher one, relying on the tier enum being ordered.
		return (RaceEventQuery.Instance.getHighestUnlockedClass() >= details.TierEnum);
	}
}
public class RYFRacesEnteredCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return IsInRange(PlayerProfileManager.Instance.ActiveProfile.FriendRacesPlayed, details);
	}
}
public class RYFRacesLoseCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return IsInRange(PlayerProfileManager.Instance.ActiveProfile.FriendRacesLost, details);
	}
}
public class RYFRacesWonCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{		
		return IsInRange(PlayerProfileManager.Instance.ActiveProfile.FriendRacesWon, details);
	}
}
public class RYFStarTotalCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{		
		// Star stats are gathered across all tiers on each call.
		return IsInRange(StarsManager.GetStarStatsForAllTiers().TotalStars, details);
	}
}
public class RYFStarTypeCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// NumStars is indexed by the star enum, giving the count for that one star type.
		return IsInRange(StarsManager.GetStarStatsForAllTiers().NumStars[details.RYFStarEnum], details);
	}
}
public class RacesEnteredCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return IsInRange(PlayerProfileManager.Instance.ActiveProfile.RacesEntered, details);
	}
}
public class RacesWonCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return IsInRange(PlayerProfileManager.Instance.ActiveProfile.RacesWon, details);
	}
}
public class TierBossChallengeFinishedCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		return BoostNitrous.TierBossChallengeFinished(details.TierEnum);
	}
}
public class TimePastSinceLastBundleOfferCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		System.DateTime bundleOfferUnlocked = PlayerProfileManager.Instance.ActiveProfile.LastBundleOfferTimeShown;
		// The timer ends at the last time the offer was shown plus TimeSpanDifference.
		System.DateTime bundleOfferTimerEnds = bundleOfferUnlocked.Add(details.TimeSpanDifference);

		// This uses CSRDateTime.Now, while the popup timer further down uses UtcNow.
		System.TimeSpan timerRemaining = (bundleOfferTimerEnds.Subtract(CSRDateTime.Now));

		// Passes only once the end time has gone by. Example: shown at 10:00 with a two-hour
		// difference, the check fails at exactly 12:00, because zero is not less than zero, and
		// passes at 12:01.
		return (timerRemaining < System.TimeSpan.Zero);
	}
}
public class TimePastSincePopupSeenCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		PlayerProfile activeProfile = PlayerProfileManager.Instance.ActiveProfile;
		var seenCount = activeProfile.GetPopupSeenCount(details.IntValue);
		// A popup that was never seen fails, so its timer never starts before the first view.
		if ( seenCount < 1 )
		{
			return false;
		}

		System.DateTime popupSeenFirstTime = PlayerProfileManager.Instance.ActiveProfile.GetPopupFirstSeenTime(details.IntValue);
		
		System.DateTime popupEndTime = popupSeenFirstTime.Add(details.TimeSpanDifference);
		// Measured from the first time the popup was seen, not the latest, using the same strict
		// comparison as the bundle timer.
		System.TimeSpan timerRemaining = (popupEndTime.Subtract( CSRDateTime.UtcNow ));
		return (timerRemaining < System.TimeSpan.Zero);
	}
	protected override string HumanReadableValidConditionString( EligibilityConditionDetails details )
	{
		// Does not check the seen count first. The remaining time printed turns negative once the
		// wait has passed.
		System.DateTime popupSeenFirstTime = PlayerProfileManager.Instance.ActiveProfile.GetPopupFirstSeenTime(details.IntValue);
		
		System.DateTime popupEndTime = popupSeenFirstTime.Add(details.TimeSpanDifference);
		System.TimeSpan timerRemaining = (popupEndTime.Subtract( CSRDateTime.UtcNow ));
		return string.Format(" The popup with ID{0} was seen at {1}. The time needed to pass is {2}. The time remaining is  {3}",details.IntValue,popupSeenFirstTime,details.TimeSpanDifference,timerRemaining);
	}
}
public class RandomRangeCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Unity's Random.value returns a float from 0 to 1, so the range in the details must be
		// fractional. A new number is drawn on each evaluation, so repeated checks can disagree.
		float randValue = Random.value;

		return IsInRange( randValue, details );
	}
}
public class WorldTourLastRaceInSequenceWasFinalPinCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// The base class supplies the theme IDs matching the details. AreMatchesValid then applies
		// LastRaceWasFinalPin to each of them, and the details' match requirement decides how the
		// per-theme results combine.
		List<string> themesToCheck = WorldTourThemeIDs(gameState, details);
		return AreMatchesValid(themesToCheck, LastRaceWasFinalPin, gameState, details);
	}
	
	private bool LastRaceWasFinalPin( string theme, IGameState gameState, EligibilityConditionDetails details )
	{
		// StringValue names the sequence here, while ThemeID is the theme pattern used by the base
		// lookup.
		int lastRacedLevel = gameState.LastRacedEventSequenceLevel( theme , details.StringValue );
		int eventCount = gameState.GetEventCountInSequenceFromProfile( theme , details.StringValue );
		
		// The last pin in a sequence has index eventCount - 1, so the raced level is treated as
		// zero-based. Example: 5 events means level 4 is the final pin. A sequence the theme does
		// not have has no final pin.
		return eventCount > 0 && (lastRacedLevel == (eventCount -1) );
	}
	protected override string HumanReadableValidConditionString( EligibilityConditionDetails details )
	{
		return "In " + details.MatchRequirmentEnum + " of the themes which match the expression " + "'" + details.ThemeID + "'" + " the last pin raced in the sequence " + details.StringValue + " is the final pin of the sequence";
	}
}
public class WorldTourRaceResultCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		// Resolves a single theme through the base class, unlike the final-pin condition, which
		// checks a list of themes.
		string themeId = WorldTourThemeID(gameState, details);
		string sequenceId = details.SequenceID;
		// StringValue is used as the lifetime group, and Won selects which results are counted.
		string lifeTimeGroup = details.StringValue;
		bool hasWon = details.Won;
		
		int raceCount = gameState.GetWorldTourRaceResultCount( themeId , sequenceId, lifeTimeGroup , hasWon );		
		return IsInRange( raceCount, details );
	}
}
public class WorldTourRacesSincePinRacedCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		string themeId = WorldTourThemeID(gameState, details);

		int racesWonSinceStateChange = gameState.GetPinScheduleRacesWonSinceStateChange(themeId);

		// StringValue names the lifetime group whose lifetime data holds the race count at the
		// time it was last raced.
		ScheduledPinLifetimeData lifetimeData = gameState.GetPinLifetimeData(themeId, details.StringValue);
		
		int countWhenPinWasRaced = lifetimeData.RaceCountLastRacedAt;
		// Example: 12 races won since the state change, with the pin last raced at a count of 9,
		// gives 3 races since.
		int racesSinceThisPinWasRaced = racesWonSinceStateChange - countWhenPinWasRaced;
		
		return IsInRange( racesSinceThisPinWasRaced, details );
	}
	protected override string HumanReadableValidConditionString( EligibilityConditionDetails details )
	{
		return "The number of races since a pin of lifetime group '" + details.StringValue + "' was raced is " + HumanReadableRange(details);
	}
}
public class WorldTourRacesWonSinceStateChangeCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid( IGameState gameState, EligibilityConditionDetails details )
	{
		string themeId = WorldTourThemeID(gameState, details);
		
		int racesWonSinceStateChange = gameState.GetPinScheduleRacesWonSinceStateChange(themeId);
		
		// MinValue is used here as the race count at the state change, not as the lower bound of a
		// range.
		int countAtStateChange = details.MinValue;
		
		// Passes immediately when no races have been won since that count.
		if( racesWonSinceStateChange == countAtStateChange )
			return true;
		
		int racesSinceStateChange = racesWonSinceStateChange - countAtStateChange;
		
		// Otherwise passes on every positive multiple of IncrementValue. Example: with MinValue 3
		// and an increment of 2, counts 3, 5 and 7 pass, while 4 and 1 fail.
		if( racesSinceStateChange > 0 && racesSinceStateChange % details.IncrementValue == 0 )
			return true;

		return false;
	}
}
