using System;

/// <summary>
/// Gold prices of the mechanic.
/// </summary>
[Serializable]
public class MechanicsData
{
}
