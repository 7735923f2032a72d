using System;

/// <summary>
/// Contains unique AI data that should be used instead of any generated randomly.
/// </summary>
[Serializable]
public class PinSchedulerAIDriverOverrides
{
    /// <summary>
    /// If not set to empty string, this name will be used instead of generating one randomly.
    /// </summary>
    public string Name = null;

    /// <summary>
    /// If not set to empty string, this number plate string will be used instead of generating one randomly.
    /// </summary>
    public string NumberPlateString = null;
}
