using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A JSON object read from text, with typed lookups by key.
/// </summary>
public class JsonDict
{
	private JObject json = new JObject();

	/// <summary>
	/// Answers false, keeping what was held, when the text is not a JSON object.
	/// </summary>
	public bool Read(string text)
	{
		try
		{
			json = JObject.Parse(text ?? string.Empty);
			return true;
		}
		catch (JsonException)
		{
			return false;
		}
	}

	public ICollection<string> Keys
	{
		get { return ((IDictionary<string, JToken>)json).Keys; }
	}

	public JsonDict GetJsonDict(string key)
	{
		return new JsonDict { json = (JObject)json[key] };
	}

	public int GetInt(string key)
	{
		return json.Value<int>(key);
	}

	/// <summary>
	/// The string value of the key, or the JSON text of a value that is not a string; null when absent.
	/// </summary>
	public string GetString(string key)
	{
		JToken token = json[key];
		if (token == null || token.Type == JTokenType.Null)
		{
			return null;
		}
		return token.Type == JTokenType.String ? token.Value<string>() : token.ToString(Formatting.None);
	}
}
