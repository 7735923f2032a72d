/// <summary>
/// The car classes of the career, in order.
/// </summary>
public enum eCarTier
{
	TIER_1,
	TIER_2,
	TIER_3,
	TIER_4,
	TIER_5,

	/// <summary>
	/// A relay's legs, raced in the cars the relay gives rather than in one class.
	/// </summary>
	LimitedRelay,
}
