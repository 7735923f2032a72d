using System.Collections.Generic;

/// <summary>
/// The platform's app store as the game sees it. The store is a service: it has listed no products
/// until it answers, and no purchase is paid unless it says so.
/// </summary>
public class AppStore
{
	public static AppStore Instance { get; private set; }

	private List<AppStoreProduct> products = new List<AppStoreProduct>();

	public AppStore()
	{
		Instance = this;
	}

	public List<AppStoreProduct> GetProducts()
	{
		return products;
	}

	/// <summary>
	/// The store's answer to the product request: the products on sale, with their prices.
	/// </summary>
	public void OnProductsReceived(List<AppStoreProduct> received)
	{
		products = received;
	}
}
