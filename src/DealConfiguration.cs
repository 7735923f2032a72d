using System;

/// <summary>
/// The configuration of the game's deals.
/// </summary>
[Serializable]
public class DealConfiguration
{
}
