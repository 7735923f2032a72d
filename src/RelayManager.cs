using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The relay race in progress, from the leg times the profile keeps. The relay is the event group
/// of the current race event; its events are the legs, in order.
/// </summary>
public static class RelayManager
{
	private static PlayerProfile Profile
	{
		get { return PlayerProfileManager.Instance.ActiveProfile; }
	}

	private static List<RaceEventData> Legs
	{
		get { return RaceEventInfo.Instance.CurrentEvent.Group.RaceEvents; }
	}

	/// <summary>
	/// The player's total time over the legs run, less the opponents'; negative while ahead.
	/// </summary>
	public static float GetTimeDifference()
	{
		return Profile.RelayHumanTimes.Sum() - Profile.RelayAiTimes.Sum();
	}

	public static int GetRacesDone()
	{
		return Profile.RelayHumanTimes.Count;
	}

	public static int GetRaceCount()
	{
		return GetRaceCount(RaceEventInfo.Instance.CurrentEvent);
	}

	public static int GetRaceCount(RaceEventData relayEvent)
	{
		return relayEvent.Group.RaceEvents.Count;
	}

	/// <summary>
	/// The leg's time; 0 for a leg not yet run.
	/// </summary>
	public static float GetHumanRaceTime(int raceIndex)
	{
		return raceIndex < Profile.RelayHumanTimes.Count ? Profile.RelayHumanTimes[raceIndex] : 0f;
	}

	public static float GetAiRaceTime(int raceIndex)
	{
		return raceIndex < Profile.RelayAiTimes.Count ? Profile.RelayAiTimes[raceIndex] : 0f;
	}

	/// <summary>
	/// The lower total time wins; a tie goes to the player, as a tied leg does.
	/// </summary>
	public static bool HumanWon()
	{
		return GetTimeDifference() <= 0f;
	}

	/// <summary>
	/// The first leg not yet run; null once every leg is.
	/// </summary>
	public static RaceEventData GetNextRelayEvent()
	{
		int racesDone = GetRacesDone();
		return racesDone < Legs.Count ? Legs[racesDone] : null;
	}

	public static void SetResultsSeen()
	{
		Profile.RelayResultsSeen = true;
		PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
	}

	/// <summary>
	/// Asks the player to confirm leaving the relay. On confirm the relay is reset first when
	/// resetRelay is set, then onConfirm runs; cancel does nothing.
	/// </summary>
	public static void ShowConfirmQuitPopup(PopUpButtonAction onConfirm, bool resetRelay)
	{
		PopUpManager.Instance.TryShowPopUp(new PopUp
		{
			Title = "TEXT_POPUPS_RELAY_QUIT_TITLE",
			BodyText = "TEXT_POPUPS_RELAY_QUIT_BODY",
			ConfirmText = "TEXT_BUTTON_QUIT",
			CancelText = "TEXT_BUTTON_CANCEL",
			ConfirmAction = () =>
			{
				if (resetRelay)
				{
					ResetRelayData();
				}
				onConfirm();
			},
		});
	}

	/// <summary>
	/// Forgets the legs run and whether their results were seen, so the next relay starts afresh.
	/// </summary>
	public static void ResetRelayData()
	{
		Profile.RelayHumanTimes.Clear();
		Profile.RelayAiTimes.Clear();
		Profile.RelayResultsSeen = false;
		PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
	}
}
