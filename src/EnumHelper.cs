using System;

public static class EnumHelper
{
	/// <summary>
	/// The enum value of that name; throws ArgumentException for a name the enum lacks.
	/// </summary>
	public static T FromString<T>(string value)
	{
		return (T)Enum.Parse(typeof(T), value);
	}
}
