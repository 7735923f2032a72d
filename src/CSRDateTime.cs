using System;

/// <summary>
/// The device's clock, and conversions to and from Unix time in seconds.
/// </summary>
public static class CSRDateTime
{
	private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static DateTime Now
	{
		get { return DateTime.Now; }
	}

	public static DateTime UtcNow
	{
		get { return DateTime.UtcNow; }
	}

	public static long DateTimeToUnixTimestamp(DateTime time)
	{
		return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
	}

	public static DateTime UnixTimeStampToDateTime(long timestamp)
	{
		return Epoch.AddSeconds(timestamp);
	}
}
