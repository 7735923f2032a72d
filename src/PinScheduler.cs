using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The world tour's pin schedule: which pin of each sequence of the current theme comes next.
/// </summary>
public class PinScheduler
{
	/// <summary>
	/// The pins on show: the current pin of each sequence of the current theme.
	/// </summary>
	public List<ScheduledPin> GetPins(IGameState gameState)
	{
		ThemeLayout theme = TierXManager.Instance.GetTheme(gameState.CurrentWorldTourThemeID);
		return theme == null ? new List<ScheduledPin>() : theme.Sequences.Select(sequence => GetCurrentPinInSequence(gameState, sequence.ID)).Where(pin => pin != null).ToList();
	}

	/// <summary>
	/// The pin after the last one won in the sequence of the current theme; null when no theme is
	/// current, the theme has no such sequence, or every pin of it is won.
	/// </summary>
	public ScheduledPin GetCurrentPinInSequence(IGameState gameState, string sequenceID)
	{
		ThemeLayout theme = TierXManager.Instance.GetTheme(gameState.CurrentWorldTourThemeID);
		PinSequence sequence = theme == null ? null : theme.GetSequence(sequenceID);
		if (sequence == null)
		{
			return null;
		}
		int level = gameState.LastWonEventSequenceLevel(theme.ID, sequenceID) + 1;
		return level < sequence.Pins.Count ? sequence.Pins[level] : null;
	}
}
