using System;

namespace DataSerialization
{
	/// <summary>
	/// A colour as data: red, green, blue and alpha from 0 to 1.
	/// </summary>
	[Serializable]
	public class SerializableColor
	{
		public float r { get; set; }
		public float g { get; set; }
		public float b { get; set; }
		public float a { get; set; } = 1f;
	}
}
