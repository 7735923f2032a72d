/*
 * Checks the eligibility rules end to end. Requirement sets are parsed from JSON through the
 * SceneTest helpers, initialised, and evaluated against a fresh GameStateFacade over the active
 * profile, so each test edits Profile first and then asserts on the result. Beyond single
 * conditions, it covers flow conditions from the loaded database, condition-type lookup, inclusive
 * ranges, and a profile coming back after a save and restart.
 */
using UnityEngine;
using Xunit;

public class RulesTests : SceneTest
{
	/// <summary>
	/// Each test gets a newly booted game on a cleared scene with its own saved-data folder, so no
	/// profile edits carry over between tests.
	/// </summary>
	public RulesTests()
	{
		Boot();
	}

	[Fact]
	public void RequirementsPassWhenAnyStateHasAllItsConditions()
	{
		// With 500 cash, the 100 minimum holds and the 1000 minimum fails. The first set passes
		// through its second state alone, while the second fails because its single state needs
		// both conditions.
		Profile.Cash = 500;
		const string cash = "{\"Type\":\"CashAmount\",\"Details\":{\"MinValue\":100}}";
		const string rich = "{\"Type\":\"CashAmount\",\"Details\":{\"MinValue\":1000}}";
		Assert.True(Eligible("{\"PossibleGameStates\":[{\"Conditions\":[" + rich + "]},{\"Conditions\":[" + cash + "]}]}"));
		Assert.False(Eligible("{\"PossibleGameStates\":[{\"Conditions\":[" + cash + "," + rich + "]}]}"));
		// An empty list of states is not eligible, but a state with no conditions is.
		Assert.False(Eligible("{\"PossibleGameStates\":[]}"));
		Assert.True(Eligible("{\"PossibleGameStates\":[{\"Conditions\":[]}]}"));
		Assert.True(new AlwaysEligibleDummyEligibilityRequirements().IsEligible(new GameStateFacade()));
		Assert.False(new NeverEligibleDummyEligibilityRequirements().IsEligible(new GameStateFacade()));
	}

	[Fact]
	public void FlowConditionsAnswerFromTheLoadedSets()
	{
		FlowConditionsConfiguration flows = GameDatabase.Instance.FlowConditions.Configuration;
		// The flow stays false until the profile owns and has selected the Mini and has entered
		// one race. A flow name absent from the loaded sets answers true.
		Assert.False(flows.IsFlowConditionValid("OfferSuperNitrous", new GameStateFacade()));
		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = "MiniCooperS_RWF" });
		Profile.CurrentlySelectedCarDBKey = "MiniCooperS_RWF";
		Profile.RacesEntered = 1;
		Assert.True(flows.IsFlowConditionValid("OfferSuperNitrous", new GameStateFacade()));
		Assert.True(flows.IsFlowConditionValid("NoSuchFlow", new GameStateFacade()));
	}

	[Fact]
	public void ConditionTypesResolveWithOrWithoutTheSuffixAndUnknownOnesThrow()
	{
		// With no TierEnum given, the uncompleted crew event count still reaches the minimum of 3.
		EligibilityCondition condition = new EligibilityCondition { Type = "CrewEventsUncompletedInTier", Details = new EligibilityConditionDetails { MinValue = 3 } };
		Assert.True(condition.IsValid(new GameStateFacade()));
		// An unknown type fails at Initialise with ArgumentException rather than at evaluation. A
		// short name such as CashAmount resolves to the class with the Condition suffix, as
		// ToString shows.
		Assert.Throws<System.ArgumentException>(() => new EligibilityCondition { Type = "NoSuch" }.Initialise());
		Assert.Equal("CashAmountCondition holds", new EligibilityCondition { Type = "CashAmount" }.ToString());
	}

	[Fact]
	public void RangesIncludeBothBounds()
	{
		// Both bounds are inclusive: 100 passes with min and max both 100, and fails once either
		// bound moves past it by one.
		Profile.Cash = 100;
		Assert.True(Condition("CashAmount", "{\"MinValue\":100,\"MaxValue\":100}"));
		Assert.False(Condition("CashAmount", "{\"MinValue\":101}"));
		Assert.False(Condition("CashAmount", "{\"MaxValue\":99}"));
		// Human times total 21 and AI times total 22, so the difference is 21 - 22 = -1.0, which
		// fails a minimum of -0.5. The two recorded races give the race count of 2.
		Profile.RelayHumanTimes.AddRange(new[] { 10f, 11f });
		Profile.RelayAiTimes.AddRange(new[] { 10.5f, 11.5f });
		Assert.True(Condition("CurrentRelayRaceTimeDifference", "{\"MinFloatValue\":-1.0,\"MaxFloatValue\":-1.0}"));
		Assert.False(Condition("CurrentRelayRaceTimeDifference", "{\"MinFloatValue\":-0.5}"));
		Assert.True(Condition("RacesDoneInCurrentRelayRace", "{\"MinValue\":2,\"MaxValue\":2}"));
	}

	[Fact]
	public void EconomyConditionsReadCashAndTierCarPrices()
	{
		// In the loaded data, the TIER_1 car threshold sits at 20000: 19999 lacks the cash and
		// 20000 does not.
		Profile.Cash = 19999;
		Assert.True(Condition("DoesNotHaveCashForTierCar", "{\"TierEnum\":\"TIER_1\"}"));
		Profile.Cash = 20000;
		Assert.False(Condition("DoesNotHaveCashForTierCar", "{\"TierEnum\":\"TIER_1\"}"));
		// Packages and their rewards are counted separately per key. Three packages meet a minimum
		// of 3, one reward misses 2, and a key never recorded fails a minimum of 1.
		Profile.CarePackagesReceived["Weekly"] = 3;
		Profile.CarePackageRewardsReceived["Weekly"] = 1;
		Assert.True(Condition("CarePackagesReceivedCount", "{\"StringValue\":\"Weekly\",\"MinValue\":3}"));
		Assert.False(Condition("CarePackageRewardsReceived", "{\"StringValue\":\"Weekly\",\"MinValue\":2}"));
		Assert.False(Condition("CarePackagesReceivedCount", "{\"StringValue\":\"Daily\",\"MinValue\":1}"));
	}

	[Fact]
	public void CarConditionsReadTheGarage()
	{
		Assert.False(Condition("CarOwnedInTier", "{\"TierEnum\":\"TIER_4\"}"));
		// Adding SportsEvo makes a TIER_4 car owned. Its earned evo parts total 2 + 0 + 3 = 5
		// against 4 spent, leaving one unspent token; raising the spent count to 5 leaves none.
		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = "SportsEvo", IsPro = true, EvoPartsEarned = { 2, 0, 3 }, NumEvoPartsSpent = 4 });
		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = "MiniCooperS_RWF" });
		Assert.True(Condition("CarOwnedInTier", "{\"TierEnum\":\"TIER_4\"}"));
		Assert.True(Condition("IsProCarOwned", "{\"StringValue\":\"SportsEvo\"}"));
		// IsProCarOwned matches the given key, so the partial name Mini fails.
		Assert.False(Condition("IsProCarOwned", "{\"StringValue\":\"Mini\"}"));

		// Only the selected car is checked: the Mini does not use evo parts, while SportsEvo does.
		Profile.CurrentlySelectedCarDBKey = "MiniCooperS_RWF";
		Assert.False(Condition("CurrentCarUsesEvoParts"));
		Profile.CurrentlySelectedCarDBKey = "SportsEvo";
		Assert.True(Condition("CurrentCarUsesEvoParts"));
		Assert.True(Condition("HasCurrentCarGotUnspentEvoTokens"));
		Profile.GetCurrentCar().NumEvoPartsSpent = 5;
		Assert.False(Condition("HasCurrentCarGotUnspentEvoTokens"));

		// The mechanic counts as active once races remain on it.
		Assert.False(Condition("IsMechanicActive"));
		Profile.MechanicRacesRemaining = 2;
		Assert.True(Condition("IsMechanicActive"));
	}

	[Fact]
	public void CrewEventsLeftCountTheTiersCrewBattle()
	{
		// Completing events 210 and 211 is expected to leave exactly one uncompleted crew event in
		// TIER_2, while TIER_3 stays at three.
		Profile.EventsCompleted.AddRange(new[] { 210, 211 });
		Assert.True(Condition("CrewEventsUncompletedInTier", "{\"TierEnum\":\"TIER_2\",\"MinValue\":1,\"MaxValue\":1}"));
		Assert.True(Condition("CrewEventsUncompletedInTier", "{\"TierEnum\":\"TIER_3\",\"MinValue\":3,\"MaxValue\":3}"));
	}

	[Fact]
	public void RuntimeKillSwitchConditionReadsTheLoadedSwitches()
	{
		// Answers come from the kill switches loaded at boot, where Twitter is switched on and
		// Facebook is not.
		Assert.True(Condition("RuntimeKillswitchEnabled", "{\"StringValue\":\"Twitter\"}"));
		Assert.False(Condition("RuntimeKillswitchEnabled", "{\"StringValue\":\"Facebook\"}"));
	}

	[Fact]
	public void OfferPackCountCountsTheEligibleOffers()
	{
		// No bundle is eligible with an empty garage; owning the Hatchback makes exactly one
		// eligible.
		Assert.True(Condition("WorldTourBundlesEligibleCount", "{\"MaxValue\":0}"));
		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = "Hatchback" });
		Assert.True(Condition("WorldTourBundlesEligibleCount", "{\"MinValue\":1,\"MaxValue\":1}"));
	}

	[Fact]
	public void ProfileIsSavedAndLoadedOnTheNextStart()
	{
		// The save is forced just before Restart, which quits and boots again on the same
		// saved-data folder, so the cash and world tour level must come back from disk.
		Profile.Cash = 1234;
		Profile.GetWorldTourProgress("TierX_Europe").CompletionLevel = ThemeCompletionLevel.LEVEL_2;
		PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
		Restart();
		Assert.Equal(1234, Profile.Cash);
		Assert.Equal(ThemeCompletionLevel.LEVEL_2, Profile.GetWorldTourProgress("TierX_Europe").CompletionLevel);
	}
}
