/// <summary>
/// The live game state that eligibility conditions read.
/// </summary>
public interface IGameState
{
	/// <summary>
	/// CurrentWorldTourThemeID is the key PinScheduler looks the theme up by; when TierXManager
	/// knows no such theme, no pins are shown and no current pin is reported.
	/// </summary>
	bool CanOfferSuperNitrous { get; }
	string CurrentWorldTourSequenceID { get; }
	string CurrentWorldTourThemeID { get; }
	bool CurrentCarUsesEvoParts();
	int GetCurrentCarEvoPartsEarned(int upgradeLevel);
	int GetCurrentCarNumEvoPartsSpent();
	bool IsMechanicActive();
	bool IsProCarOwned(string carDBKey);
	bool IsAvailableToBuyInShowroom(string carDBKey);
	bool IsCarOwned(string carDBKey);
	bool IsCurrentCar(string carDBKey);
	int LastRacedEventSequenceLevel(string themeID, string sequenceID);
	/// <summary>
	/// PinScheduler takes the pin one past this level as current: a result of 2 makes Pins[3]
	/// current, while in a sequence of three pins (indices 0 to 2) no pin is current.
	/// </summary>
	int LastWonEventSequenceLevel(string themeID, string sequenceID);
	int LastShownEventSequenceLevel(string themeID, string sequenceID);
	int GetEventCountInSequenceFromProfile(string themeID, string sequenceID);
	bool IsSequenceComplete(string themeID, string sequenceID);
	int GetWorldTourRaceResultCount(string themeID, string sequenceID, string lifetimeGroup, bool won);
	int GetPinScheduleRacesWonSinceStateChange(string themeID);
	ScheduledPinLifetimeData GetPinLifetimeData(string themeID, string lifetimeGroup);
	void SetPinToRaced(string themeID, ScheduledPin pin, bool won);
	ThemeCompletionLevel GetWorldTourThemeCompletionLevel(string themeID);
	void IncrementWorldTourThemeCompletionLevel(string themeID);
}
