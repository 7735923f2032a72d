/*
 * Deserializes a JSON configuration asset into a map from condition names to eligibility
 * requirements, then answers whether a named condition holds for a game state. Configuration stays
 * null until ProcessEventAssetDataString runs, so queries must come after loading.
 */
using DataSerialization;
using System.Collections.Generic;

[System.Serializable]
public class FlowConditionsConfiguration
{
    public Dictionary<string, EligibilityRequirements> FlowConditionRequirements = new Dictionary<string, EligibilityRequirements>();

    public bool IsFlowConditionValid(string conditionName, IGameState gameState)
    {
        if (FlowConditionRequirements.ContainsKey(conditionName))
        {
            return FlowConditionRequirements[conditionName].IsEligible(gameState);
        }
        // Names with no entry count as valid, so unknown conditions never block.
        return true;
    }
}

public class FlowConditionsDatabase : ConfigurationAssetLoader
{
    public FlowConditionsConfiguration Configuration { get; private set; }

    public FlowConditionsDatabase() : base(CSRAssetTypes.configuration_file, "FlowConditionsConfiguration")
    {
        Configuration = null;
    }

    protected override void ProcessEventAssetDataString(string assetDataString)
    {
        // Each call replaces the whole configuration object.
        Configuration = JsonConverter.DeserializeObject<FlowConditionsConfiguration>(assetDataString);
    }
}
