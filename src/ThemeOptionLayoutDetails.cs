using System;

namespace DataSerialization
{
	/// <summary>
	/// How a world-tour theme's screens are laid out and tinted.
	/// </summary>
	[Serializable]
	public class ThemeOptionLayoutDetails
	{
		public SerializableColor Colour { get; set; } = new SerializableColor();
	}
}
