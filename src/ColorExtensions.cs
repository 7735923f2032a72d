/*
 * Turns a serialized colour into a Unity Color, channel for channel.
 */
using DataSerialization;
using UnityEngine;

public static class ColorExtensions
{
	public static Color AsUnityColor(this SerializableColor colour)
	{
		return new Color(colour.r, colour.g, colour.b, colour.a);
	}
}
