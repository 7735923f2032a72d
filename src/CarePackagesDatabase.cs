/// <summary>
/// What the player has received from each care-package container, as the profile keeps it.
/// </summary>
public class CarePackagesDatabase
{
	public int ReceivedRewardCount(string containerName)
	{
		int count;
		PlayerProfileManager.Instance.ActiveProfile.CarePackageRewardsReceived.TryGetValue(containerName, out count);
		return count;
	}

	public int TotalReceivedCount(string containerName)
	{
		int count;
		PlayerProfileManager.Instance.ActiveProfile.CarePackagesReceived.TryGetValue(containerName, out count);
		return count;
	}
}
