using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The meter of how hard the relay's next leg is, coloured by its rating. Its old reading is the
/// leg just run, or the next leg itself before any is run.
/// </summary>
public class RelayRaceDifficulty : MonoBehaviour
{
	private static readonly Color[] RatingColours =
	{
		new Color(0.2f, 0.8f, 0.2f, 1f), new Color(0.9f, 0.8f, 0.1f, 1f), new Color(0.9f, 0.4f, 0.1f, 1f), new Color(0.8f, 0.1f, 0.1f, 1f),
	};

	/// <summary>
	/// Shows the rating's colour, from the old rating's until set to the new one.
	/// </summary>
	public SpriteRoot Meter;

	public RaceEventDifficulty.Rating DifficultyRating { get; private set; }
	public RaceEventDifficulty.Rating OldDifficultyRating { get; private set; }

	private int difficulty;
	private int oldDifficulty;

	/// <summary>
	/// The index, flag and returning flag ask for nothing more here.
	/// </summary>
	public void Setup(RaceEventData relayEvent, int racesDone, int i, bool b1, bool returningToScreen)
	{
		List<RaceEventData> legs = relayEvent.Group.RaceEvents;
		difficulty = RaceEventDifficulty.Instance.GetDifficulty(legs[racesDone]);
		oldDifficulty = racesDone > 0 ? RaceEventDifficulty.Instance.GetDifficulty(legs[racesDone - 1]) : difficulty;
		DifficultyRating = RaceEventDifficulty.GetRating(difficulty);
		OldDifficultyRating = RaceEventDifficulty.GetRating(oldDifficulty);
		Meter.SetColor(RatingColours[(int)OldDifficultyRating]);
	}

	public void SetBaseColorToTarget()
	{
		Meter.SetColor(RatingColours[(int)DifficultyRating]);
	}

	public bool NoChangeInDifficulty()
	{
		return difficulty == oldDifficulty;
	}

	public bool NoChangeInRating()
	{
		return DifficultyRating == OldDifficultyRating;
	}

	public void InitDifficultyAnim(string clipName)
	{
		AnimationUtils.PlayFirstFrame(GetComponent<Animation>(), clipName);
	}

	public void PlayDifficultyAnim(string clipName)
	{
		AnimationUtils.PlayAnim(GetComponent<Animation>(), clipName);
	}

	public void FinishDifficultyAnim(string clipName)
	{
		AnimationUtils.PlayLastFrame(GetComponent<Animation>(), clipName);
	}
}
