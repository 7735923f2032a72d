using System;

/// <summary>
/// A product on sale in the app store: its identifier and its price, as the store gives it, in a
/// currency.
/// </summary>
[Serializable]
public class AppStoreProduct
{
	public string Identifier { get; set; }
	public string Price { get; set; }
	public string CurrencyCode { get; set; }
}
