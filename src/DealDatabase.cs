/*
 * Loads the deal configuration by deserializing the JSON text of the configuration file asset
 * named "DealConfiguration" into the Configuration property. DeliveryData, RewardsData and
 * GoldData are serializable holders of per-tier integer settings.
 */
using System;
using CSR.Shared.Communication.Core;
using Foundation;
         
[Serializable]
public class DeliveryData
{
    public int SpeedUpSecondsPerGold;
    public int Tier1CarDeliveryTime; 
    public int Tier1PartDeliveryTime;
    public int Tier2CarDeliveryTime;
    public int Tier2PartDeliveryTime;
    public int Tier3CarDeliveryTime;
    public int Tier3PartDeliveryTime;
    public int Tier4CarDeliveryTime;
    public int Tier4PartDeliveryTime;
    public int Tier5CarDeliveryTime;
    public int Tier5PartDeliveryTime;
}

[Serializable]
public class RewardsData
{
    public int RateAppTier1;
    public int RateAppTier2;
    public int RateAppTier3;
    public int RateAppTier4;
    public int RateAppTier5;    
}

[Serializable]
public class GoldData
{
    public MechanicsData  Mechanics;
    public RewardsData    Rewards;
}

public class DealDatabase : ConfigurationAssetLoader
{
    public DealConfiguration Configuration { get; private set; }

    /// <summary>
    /// Configuration stays null until asset data has been processed successfully, so readers must
    /// handle null.
    /// </summary>
    public DealDatabase() : base(CSRAssetTypes.configuration_file, "DealConfiguration")
    {
        Configuration = null;
    }

    protected override void ProcessEventAssetDataString(string assetDataString)
    {
        try
        {       
            // Configuration is assigned only when deserialization succeeds; if it throws, the
            // exception is swallowed and Configuration keeps whatever value it had before.
            Configuration = JsonConverter.DeserializeObject<DealConfiguration>(assetDataString);
        }
        catch
        {
            // intentionally left empty.
        }
    }
}
