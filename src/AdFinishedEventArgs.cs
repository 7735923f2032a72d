using System;

/// <summary>
/// How a shown ad ended.
/// </summary>
public class AdFinishedEventArgs : EventArgs
{
	public enum Status
	{
		Succeeded,
		Failed,
		Dismissed,
	}

	public Status Result { get; private set; }

	public AdFinishedEventArgs(Status status)
	{
		Result = status;
	}
}
