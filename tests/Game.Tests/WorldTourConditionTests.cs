/*
 * Checks the world tour conditions against pins raced through one GameStateFacade, with
 * TierX_Europe as the current theme unless a test sets up another. Race looks up the pin by theme,
 * sequence and index and records it as won or lost. Each Condition call then evaluates a single
 * condition against the profile through its own facade.
 */
using Xunit;

public class WorldTourConditionTests : SceneTest
{
	/// <summary>
	/// Used by Race within a test; the Condition helper evaluates through new facades rather than
	/// this one.
	/// </summary>
	private readonly GameStateFacade state;

	public WorldTourConditionTests()
	{
		Boot();
		state = new GameStateFacade();
		TierXManager.Instance.CurrentThemeName = "TierX_Europe";
	}

	private void Race(string themeID, string sequenceID, int level, bool won)
	{
		state.SetPinToRaced(themeID, TierXManager.Instance.GetTheme(themeID).GetSequence(sequenceID).Pins[level], won);
	}

	[Fact]
	public void SequenceLevelsCompletionAndJustFinished()
	{
		// With pin 0 won and pin 1 lost, the raced level is 1, the won level is 0, and the
		// sequence is not complete.
		Race("TierX_Europe", "Sprint", 0, true);
		Race("TierX_Europe", "Sprint", 1, false);
		Assert.True(Condition("WorldTourSequenceLevelRaced", "{\"StringValue\":\"Sprint\",\"MinValue\":1,\"MaxValue\":1}"));
		Assert.True(Condition("WorldTourSequenceLevelWon", "{\"StringValue\":\"Sprint\",\"MinValue\":0,\"MaxValue\":0}"));
		Assert.False(Condition("WorldTourSequenceComplete", "{\"StringValue\":\"Sprint\"}"));
		Assert.False(Condition("HasJustFinishedWorldTourSequence", "{\"StringValues\":[\"Sprint\"]}"));

		// Winning pins 1 and 2 completes the sequence, making it current and just finished; of
		// Sprint and Drag, only one counts as complete.
		Race("TierX_Europe", "Sprint", 1, true);
		Race("TierX_Europe", "Sprint", 2, true);
		Assert.True(Condition("WorldTourSequenceComplete", "{\"StringValue\":\"Sprint\"}"));
		Assert.True(Condition("CurrentWorldTourSequence", "{\"StringValue\":\"Sprint\"}"));
		Assert.True(Condition("HasJustFinishedWorldTourSequence", "{\"StringValues\":[\"Drag\",\"Sprint\"]}"));
		Assert.True(Condition("WorldTourSequenceCompleteCount", "{\"StringValues\":[\"Sprint\",\"Drag\"],\"MinValue\":1,\"MaxValue\":1}"));

		// Racing a Drag pin means Sprint is no longer the sequence just finished.
		Race("TierX_Europe", "Drag", 0, true);
		Assert.False(Condition("HasJustFinishedWorldTourSequence", "{\"StringValues\":[\"Sprint\"]}"));
	}

	[Fact]
	public void ConditionsSeeTheEnteredThemeAndItsSequenceButNoSequenceItLacks()
	{
		// SetupTheme switches the conditions to the Asia theme, whose Sprint starts at level 0.
		TierXManager.Instance.SetupTheme("TierX_Asia");
		Assert.True(Condition("WorldTourSequenceLevel", "{\"StringValue\":\"Sprint\",\"MinValue\":0,\"MaxValue\":0}"));
		// Winning pin 1 alone completes Asia's Sprint and counts as its final pin, while Drag
		// gives false for the same check.
		Race("TierX_Asia", "Sprint", 1, true);
		Assert.True(Condition("CurrentWorldTourSequence", "{\"StringValue\":\"Sprint\"}"));
		Assert.True(Condition("WorldTourSequenceCompleteCount", "{\"StringValues\":[\"Sprint\",\"Drag\"],\"MinValue\":1,\"MaxValue\":1}"));
		Assert.True(Condition("WorldTourLastRaceInSequenceWasFinalPin", "{\"StringValue\":\"Sprint\"}"));
		Assert.False(Condition("WorldTourLastRaceInSequenceWasFinalPin", "{\"StringValue\":\"Drag\"}"));
	}

	[Fact]
	public void ThemeExpressionsSelectThemesAndTheMatchRequirementCounts()
	{
		Race("TierX_Europe", "Sprint", 0, true);
		Race("TierX_Europe", "Sprint", 1, true);
		Race("TierX_Europe", "Sprint", 2, true);
		// ThemeID is a pattern. Any passes with Europe complete, All fails because another
		// matching theme is not complete, and a pattern matching no theme fails All.
		Assert.True(Condition("WorldTourSequenceComplete", "{\"StringValue\":\"Sprint\",\"ThemeID\":\"TierX_.*\",\"MatchRequirmentEnum\":\"Any\"}"));
		Assert.False(Condition("WorldTourSequenceComplete", "{\"StringValue\":\"Sprint\",\"ThemeID\":\"TierX_.*\",\"MatchRequirmentEnum\":\"All\"}"));
		Assert.False(Condition("WorldTourSequenceComplete", "{\"StringValue\":\"Sprint\",\"ThemeID\":\"Nowhere\",\"MatchRequirmentEnum\":\"All\"}"));
		// A won level of 2 is found across the matched themes. With no matched theme the level is
		// -1, which a minimum of 0 rejects.
		Assert.True(Condition("WorldTourSequenceLevelWon", "{\"StringValue\":\"Sprint\",\"ThemeID\":\"TierX_(Asia|Europe)\",\"MinValue\":2}"));
		Assert.True(Condition("WorldTourSequenceLevelWon", "{\"StringValue\":\"Sprint\",\"ThemeID\":\"Nowhere\",\"MinValue\":-1,\"MaxValue\":-1}"));
		Assert.False(Condition("WorldTourSequenceLevelRaced", "{\"StringValue\":\"Sprint\",\"ThemeID\":\"Nowhere\",\"MinValue\":0}"));
	}

	[Fact]
	public void ThemeCompletionPinAgeShownLevelAndAnimations()
	{
		// Incrementing raises the current theme from 0 to 1, while an unmatched theme still reads
		// 0.
		Assert.True(Condition("WorldTourThemeCompletionLevel", "{\"MinValue\":0,\"MaxValue\":0}"));
		state.IncrementWorldTourThemeCompletionLevel("TierX_Europe");
		Assert.True(Condition("WorldTourThemeCompletionLevel", "{\"MinValue\":1,\"MaxValue\":1}"));
		Assert.True(Condition("WorldTourThemeCompletionLevel", "{\"ThemeID\":\"Nowhere\",\"MinValue\":0,\"MaxValue\":0}"));

		WorldTourThemeProgress progress = Profile.GetWorldTourProgress("TierX_Europe");
		// Pin age is races won since the state change less the race count when first shown: 12 - 9
		// = 3. Before that count is set, the age reads 0.
		progress.RacesWonSinceStateChange = 12;
		Assert.True(Condition("WorldTourScheduledPinAge", "{\"StringValue\":\"SprintPins\",\"MinValue\":0,\"MaxValue\":0}"));
		progress.GetPinLifetime("SprintPins").RaceCountFirstShownAt = 9;
		Assert.True(Condition("WorldTourScheduledPinAge", "{\"StringValue\":\"SprintPins\",\"MinValue\":3,\"MaxValue\":3}"));

		// The shown sequence level comes from LastShownLevel.
		progress.GetSequence("Drag").LastShownLevel = 1;
		Assert.True(Condition("WorldTourSequenceLevel", "{\"StringValue\":\"Drag\",\"MinValue\":1,\"MaxValue\":1}"));

		// Two of the three listed animations are completed for the theme, giving a count of 2.
		Profile.WorldTourAnimationsCompleted.Add(new WorldTourAnimationsCompleted { ThemeID = "TierX_Europe", AmimCompletedForTheme = { "Sprint1", "Drag1" } });
		Assert.True(Condition("AreAnimationsCompleted", "{\"StringValues\":[\"Sprint1\",\"Sprint2\",\"Drag1\"],\"MinValue\":2,\"MaxValue\":2}"));
	}
}
