using System;

/// <summary>
/// How a multiplayer event looks: premium or plain, a car snapshot or a feature image, and its colours.
/// </summary>
[Serializable]
public class EventTheme
{
	public bool Premium { get; set; }
	public bool UsesSnapshot { get; set; }

	/// <summary>
	/// The car pictured when the theme uses a snapshot.
	/// </summary>
	public string SnapshotCar { get; set; }

	public ColourSwatch Swatch { get; set; } = new ColourSwatch();

	public ColourSwatch GetSwatch()
	{
		return Swatch;
	}
}
