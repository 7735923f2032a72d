using System;
using UnityEngine;

/// <summary>
/// The game server's clock. It is not valid until the server's time is handed in; from then on it
/// runs with the game's clock.
/// </summary>
public class ServerSynchronisedTime
{
	private static ServerSynchronisedTime instance;

	private DateTime serverTime;
	private float receivedAt;

	public bool ServerTimeValid { get; private set; }

	public ServerSynchronisedTime()
	{
		instance = this;
	}

	public static ServerSynchronisedTime Instance()
	{
		return instance;
	}

	/// <summary>
	/// Takes the time the server sent.
	/// </summary>
	public void SetServerTime(DateTime time)
	{
		serverTime = time;
		receivedAt = Time.time;
		ServerTimeValid = true;
	}

	public DateTime GetDateTime()
	{
		return serverTime.AddSeconds(Time.time - receivedAt);
	}
}
