/// <summary>
/// The car data's defaults.
/// </summary>
public static class CarDataDefaults
{
	private static readonly string[] DefaultCarForTier = { "Hatchback", "Coupe", "Muscle", "Sports", "Hyper" };

	/// <summary>
	/// The car a player of the tier starts with.
	/// </summary>
	public static string GetDefaultCarForTier(eCarTier tier)
	{
		return DefaultCarForTier[(int)tier];
	}
}
