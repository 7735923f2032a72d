using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translates text keys through the shipped string table; a key the table lacks stands for itself.
/// </summary>
public static class LocalisationManager
{
	private static Dictionary<string, string> table;

	public static string Translate(string key)
	{
		if (table == null)
		{
			TextAsset asset = Resources.Load<TextAsset>("Localisation");
			table = JsonConverter.DeserializeObject<Dictionary<string, string>>(asset.text);
		}
		string text;
		return key != null && table.TryGetValue(key, out text) ? text : key;
	}
}
