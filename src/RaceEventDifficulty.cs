/// <summary>
/// How hard a race is for the player: the opponent's car's performance index against the player's.
/// </summary>
public class RaceEventDifficulty
{
	public enum Rating
	{
		Easy,
		Challenging,
		Hard,
		Extreme,
	}

	public static RaceEventDifficulty Instance { get; private set; }

	public RaceEventDifficulty()
	{
		Instance = this;
	}

	/// <summary>
	/// The race's car as the player has it, upgrades and all; as it leaves the showroom when the
	/// player does not own it.
	/// </summary>
	public int GetHumanCarPPIndex(RaceEventData raceEvent)
	{
		CarGarageInstance car = PlayerProfileManager.Instance.ActiveProfile.GetCarFromID(raceEvent.GetHumanCar());
		return car != null ? car.CurrentPPIndex : CarDatabase.Instance.GetCar(raceEvent.GetHumanCar()).PPIndex;
	}

	/// <summary>
	/// By how many PP the opponent's car is ahead of the player's; negative while behind.
	/// </summary>
	public int GetDifficulty(RaceEventData raceEvent)
	{
		return raceEvent.AICarPPIndex - GetHumanCarPPIndex(raceEvent);
	}

	/// <summary>
	/// Easy while the player's car is at least as quick, then a rating per 20 PP behind.
	/// </summary>
	public static Rating GetRating(int difficulty)
	{
		return difficulty <= 0 ? Rating.Easy : difficulty <= 20 ? Rating.Challenging : difficulty <= 40 ? Rating.Hard : Rating.Extreme;
	}
}
