using Newtonsoft.Json;

/// <summary>
/// The game's JSON facade over Json.NET: public fields and properties by name. A member given in
/// the text replaces the object's default value rather than filling it in.
/// </summary>
public static class JsonConverter
{
	private static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings
	{
		ObjectCreationHandling = ObjectCreationHandling.Replace,
	};

	public static T DeserializeObject<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json, ReadSettings);
	}

	public static string SerializeObject(object value, bool prettyPrint)
	{
		return JsonConvert.SerializeObject(value, prettyPrint ? Formatting.Indented : Formatting.None);
	}
}
