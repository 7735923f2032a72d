using System;
using System.Collections.Generic;

/// <summary>
/// Serializable so the fields can be filled from saved or configured data.
/// </summary>
[Serializable]
public class PriceInfo
{
    /// <summary>
    /// Whole-unit amounts; nothing here bounds them or rejects negatives.
    /// </summary>
    public int Cash;
    public int Gold;
}

/// <summary>
/// Configuration element to control how RevenueTrackingManager works.
/// </summary>
[Serializable]
public class RevenueTrackingConfiguration
{
    /// <summary>
    /// Prices to report for the purposes of data analytics
    /// If price is a valid integer, it means the real Pricepoint and real currency
    /// is associated with another product, for example offers based on iron source,
    /// if its a float, it means the real price point, in dollar.
    /// </summary>
    public Dictionary<string, float> Prices = new Dictionary<string, float>()
    {
                    {"gold1", 2.99f},
                    {"gold2", 4.99f},
                    {"gold3", 9.99f},
                    {"gold4", 19.99f},
                    {"gold5", 59.99f},
                    {"gold6", 99.99f},
                    {"cash1", 2.99f},
                    {"cash2", 4.99f},
                    {"cash3", 9.99f},
                    {"cash4", 19.99f},
                    {"cash5", 49.99f},
                    {"cash6", 99.99f},
                    {"supernitrous1", 2.99f},

    };

    /// <summary>
    /// How much ProjP2ReV earned from purchasing the 2.99(index 0) pack
    /// </summary>
    public float PricePoint2Revenue = 0.7f;
    /// <summary>
    /// Whether to enable this feature.
    /// </summary>
    public bool Enabled = true;
    /// <summary>
    /// Whether to produce debug logout ( these are high frequency logs, should be set to false in a release)
    /// </summary>
    public bool DebugLogOutEnabled = true;

    /// <summary>
    /// Whether to push purchase events to apsalar
    /// </summary>
    public bool ApsalarSendEventEnabled = true;


}

/// <summary>
/// The legal configuration: what revenue tracking may report.
/// </summary>
[Serializable]
public class LegalConfiguration
{
    public RevenueTrackingConfiguration RevenueTracking = new RevenueTrackingConfiguration();
}
