using System;

/// <summary>
/// A reward the player earns by watching a video, and the ad space the video plays in.
/// </summary>
[Serializable]
public class VideoForRewardConfiguration
{
	public enum eRewardID
	{
		VideoForRPBonus,
	}

	public eRewardID RewardID { get; set; }
	public AdManager.AdSpace AdSpace { get; set; }

	/// <summary>
	/// For the RP bonus, the minutes the boost runs.
	/// </summary>
	public int RewardAmount { get; set; }

	/// <summary>
	/// How many of these videos the player may watch for the reward in a day.
	/// </summary>
	public int DailyCap { get; set; }

	public AdManager.AdSpace GetAdSpace()
	{
		return AdSpace;
	}
}
