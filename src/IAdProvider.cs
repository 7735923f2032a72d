/// <summary>
/// An ad service the ad manager shows ads through. Ad spaces are named as the service knows
/// them: the game's space name followed by GetRuntimeAdSpaceAppends.
/// </summary>
public interface IAdProvider
{
	event AdFinishedEventHandler AdFinished;

	string Name { get; }
	bool IsEnabled { get; }

	void Show(string adSpace);
	void Precache(string adSpace);
	AdPrecachingState PrecachingStatus(string adSpace);
	string GetRuntimeAdSpaceAppends();
	void Reset();
}
