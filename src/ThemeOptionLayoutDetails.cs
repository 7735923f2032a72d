using System;

namespace DataSerialization
{
	/// <summary>
	/// How a world-tour theme is laid out where it is offered.
	/// </summary>
	[Serializable]
	public class ThemeOptionLayoutDetails
	{
		public SerializableColor Colour { get; set; } = new SerializableColor();
	}
}
