/// <summary>
/// Whether a provider has an ad ready to show in a space.
/// </summary>
public enum AdPrecachingState
{
	NotPrecached,
	Precached,
}
