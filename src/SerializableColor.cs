using System;

namespace DataSerialization
{
	/// <summary>
	/// A colour as the data gives it: red, green, blue and alpha from 0 to 1.
	/// </summary>
	[Serializable]
	public class SerializableColor
	{
		public float R { get; set; } = 1f;
		public float G { get; set; } = 1f;
		public float B { get; set; } = 1f;
		public float A { get; set; } = 1f;
	}
}
