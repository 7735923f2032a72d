using System;
using System.Collections.Generic;
using System.Linq;

public static class CollectionExtensions
{
	public static int MaxValue<T>(this IEnumerable<T> source, Func<T, int> selector)
	{
		return source.Max(selector);
	}

	/// <summary>
	/// The value of the key, added as a new value first when the key is absent.
	/// </summary>
	public static TValue GetOrCreate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) where TValue : new()
	{
		TValue value;
		if (!dictionary.TryGetValue(key, out value))
		{
			value = new TValue();
			dictionary[key] = value;
		}
		return value;
	}
}
