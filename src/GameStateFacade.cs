using System;
using System.Linq;

/// <summary>
/// The live game state, read from the active profile, the car data and the world tour.
/// </summary>
public class GameStateFacade : IGameState
{
	private static PlayerProfile Profile
	{
		get { return PlayerProfileManager.Instance.ActiveProfile; }
	}

	/// <summary>
	/// The player's progress in the theme, as read: a blank one, not kept, for a theme not yet
	/// played or for none.
	/// </summary>
	private static WorldTourThemeProgress Progress(string themeID)
	{
		WorldTourThemeProgress progress;
		return themeID != null && Profile.WorldTourProgress.TryGetValue(themeID, out progress) ? progress : new WorldTourThemeProgress();
	}

	/// <summary>
	/// Super nitrous is offered for the current car once the player has raced.
	/// </summary>
	public bool CanOfferSuperNitrous
	{
		get { return Profile.GetCurrentCar() != null && Profile.RacesEntered > 0; }
	}

	public string CurrentWorldTourThemeID
	{
		get { return TierXManager.Instance.CurrentThemeName; }
	}

	/// <summary>
	/// The sequence of the pin last raced in the current theme.
	/// </summary>
	public string CurrentWorldTourSequenceID
	{
		get
		{
			string themeID = CurrentWorldTourThemeID;
			return themeID == null ? null : Progress(themeID).CurrentSequenceID;
		}
	}

	public bool CurrentCarUsesEvoParts()
	{
		CarGarageInstance car = Profile.GetCurrentCar();
		return car != null && CarDatabase.Instance.GetCar(car.CarDBKey).UsesEvoUpgrades();
	}

	public int GetCurrentCarEvoPartsEarned(int upgradeLevel)
	{
		CarGarageInstance car = Profile.GetCurrentCar();
		return car == null ? 0 : car.GetEvoPartsEarned(upgradeLevel);
	}

	public int GetCurrentCarNumEvoPartsSpent()
	{
		CarGarageInstance car = Profile.GetCurrentCar();
		return car == null ? 0 : car.NumEvoPartsSpent;
	}

	public bool IsMechanicActive()
	{
		return Profile.MechanicRacesRemaining > 0;
	}

	public bool IsProCarOwned(string carDBKey)
	{
		return Profile.CarsOwned.Any(car => car.CarDBKey == carDBKey && car.IsPro);
	}

	public bool IsAvailableToBuyInShowroom(string carDBKey)
	{
		return CarDatabase.Instance.GetCar(carDBKey).IsAvailableToBuyInShowroom();
	}

	public bool IsCarOwned(string carDBKey)
	{
		return Profile.IsCarOwned(carDBKey);
	}

	public bool IsCurrentCar(string carDBKey)
	{
		return Profile.CurrentlySelectedCarDBKey == carDBKey;
	}

	public int LastRacedEventSequenceLevel(string themeID, string sequenceID)
	{
		return Progress(themeID).GetSequence(sequenceID).LastRacedLevel;
	}

	public int LastWonEventSequenceLevel(string themeID, string sequenceID)
	{
		return Progress(themeID).GetSequence(sequenceID).LastWonLevel;
	}

	public int LastShownEventSequenceLevel(string themeID, string sequenceID)
	{
		return Progress(themeID).GetSequence(sequenceID).LastShownLevel;
	}

	/// <summary>
	/// The number of pins in the theme's sequence; 0 for an unknown theme or sequence.
	/// </summary>
	public int GetEventCountInSequenceFromProfile(string themeID, string sequenceID)
	{
		ThemeLayout theme = TierXManager.Instance.GetTheme(themeID);
		PinSequence sequence = theme == null ? null : theme.GetSequence(sequenceID);
		return sequence == null ? 0 : sequence.Pins.Count;
	}

	public bool IsSequenceComplete(string themeID, string sequenceID)
	{
		int count = GetEventCountInSequenceFromProfile(themeID, sequenceID);
		return count > 0 && LastWonEventSequenceLevel(themeID, sequenceID) == count - 1;
	}

	/// <summary>
	/// Races of the lifetime group won or lost; an empty sequence ID counts every sequence.
	/// </summary>
	public int GetWorldTourRaceResultCount(string themeID, string sequenceID, string lifetimeGroup, bool won)
	{
		return Progress(themeID).RaceResults.Count(result =>
			(string.IsNullOrEmpty(sequenceID) || result.SequenceID == sequenceID) && result.LifetimeGroup == lifetimeGroup && result.Won == won);
	}

	public int GetPinScheduleRacesWonSinceStateChange(string themeID)
	{
		return Progress(themeID).RacesWonSinceStateChange;
	}

	/// <summary>
	/// Null when no pin of the theme is in that lifetime group.
	/// </summary>
	public ScheduledPinLifetimeData GetPinLifetimeData(string themeID, string lifetimeGroup)
	{
		ThemeLayout theme = TierXManager.Instance.GetTheme(themeID);
		if (theme == null || !theme.Sequences.Any(sequence => sequence.Pins.Any(pin => pin.LifetimeGroup == lifetimeGroup)))
		{
			return null;
		}
		return Progress(themeID).GetPinLifetime(lifetimeGroup);
	}

	/// <summary>
	/// Records the race: the sequence's raced level (and won level on a win), the win count, the
	/// pin's lifetime group and the result, whose sequence becomes the current one.
	/// </summary>
	public void SetPinToRaced(string themeID, ScheduledPin pin, bool won)
	{
		WorldTourThemeProgress progress = Profile.GetWorldTourProgress(themeID);
		WorldTourSequenceProgress sequence = progress.GetSequence(pin.ParentSequence.ID);
		sequence.LastRacedLevel = pin.Level;
		if (won)
		{
			sequence.LastWonLevel = pin.Level;
			progress.RacesWonSinceStateChange++;
		}
		if (pin.LifetimeGroup != null)
		{
			progress.GetPinLifetime(pin.LifetimeGroup).RaceCountLastRacedAt = progress.RacesWonSinceStateChange;
		}
		progress.RaceResults.Add(new WorldTourRaceResult { SequenceID = pin.ParentSequence.ID, LifetimeGroup = pin.LifetimeGroup, Won = won });
	}

	public ThemeCompletionLevel GetWorldTourThemeCompletionLevel(string themeID)
	{
		return Progress(themeID).CompletionLevel;
	}

	/// <summary>
	/// Raises the level by one; the highest level stays, and outside a theme nothing is raised.
	/// </summary>
	public void IncrementWorldTourThemeCompletionLevel(string themeID)
	{
		if (themeID == null)
		{
			return;
		}
		WorldTourThemeProgress progress = Profile.GetWorldTourProgress(themeID);
		if (progress.CompletionLevel < Enum.GetValues(typeof(ThemeCompletionLevel)).Cast<ThemeCompletionLevel>().Max())
		{
			progress.CompletionLevel++;
		}
	}
}
