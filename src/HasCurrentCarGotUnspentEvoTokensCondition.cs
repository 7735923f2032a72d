/*
 * Passes when the current car uses evo parts and has spent fewer of them than it earned.
 */
using DataSerialization;
using System.Linq;

public class HasCurrentCarGotUnspentEvoTokensCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        if (!gameState.CurrentCarUsesEvoParts())
        {
            return false;
        }

        // Sums earned counts over levels 0 to NUM_UPGRADE_LEVELS minus 1; for example, earning 2,
        // 0 and 1 with 2 spent gives 3 > 2, so it passes.
        int totalEarnedEvoTokens = Enumerable.Range(0, CarUpgradeData.NUM_UPGRADE_LEVELS).Sum(i => gameState.GetCurrentCarEvoPartsEarned(i));
        int usedEvoTokens = gameState.GetCurrentCarNumEvoPartsSpent();

        return usedEvoTokens < totalEarnedEvoTokens;
    }
}
