using System;

/// <summary>
/// The app store's answer to a purchase: the product bought, with the store's receipt and its
/// signature.
/// </summary>
[Serializable]
public class PurchaseResult
{
	public string ProductID { get; set; }
	public string Receipt { get; set; }
	public string Signature { get; set; }
}
