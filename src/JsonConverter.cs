using Newtonsoft.Json;

/// <summary>
/// The game's JSON facade over Json.NET: public fields and properties by name.
/// </summary>
public static class JsonConverter
{
	public static T DeserializeObject<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}

	public static string SerializeObject(object value, bool prettyPrint)
	{
		return JsonConvert.SerializeObject(value, prettyPrint ? Formatting.Indented : Formatting.None);
	}
}
