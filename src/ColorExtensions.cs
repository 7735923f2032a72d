using DataSerialization;
using UnityEngine;

public static class ColorExtensions
{
	public static Color AsUnityColor(this SerializableColor colour)
	{
		return new Color(colour.R, colour.G, colour.B, colour.A);
	}
}
