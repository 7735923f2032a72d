using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Loads the cars of the game and looks them up by key.
/// </summary>
public class CarDatabase : ConfigurationAssetLoader
{
	public static CarDatabase Instance { get; private set; }

	private Dictionary<string, CarInfo> cars = new Dictionary<string, CarInfo>();

	public CarDatabase() : base(CSRAssetTypes.configuration_file, "Cars")
	{
		Instance = this;
	}

	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		cars = JsonConverter.DeserializeObject<List<CarInfo>>(assetDataString).ToDictionary(car => car.Key);
	}

	/// <summary>
	/// Throws KeyNotFoundException for an unknown key.
	/// </summary>
	public CarInfo GetCar(string carDBKey)
	{
		return cars[carDBKey];
	}

	public CarInfo GetCarOrNull(string carDBKey)
	{
		CarInfo car;
		return cars.TryGetValue(carDBKey, out car) ? car : null;
	}

	public List<CarInfo> GetAllCars(System.Func<CarInfo, bool> filter)
	{
		return cars.Values.Where(filter).ToList();
	}

	public string GetCarNiceName(string carDBKey)
	{
		return LocalisationManager.Translate(GetCar(carDBKey).LongName);
	}

	/// <summary>
	/// The cheapest cash price among the tier's cars sold for cash; 0 when none is.
	/// </summary>
	public int GetLowestCashPriceInTier(eCarTier tier)
	{
		List<int> prices = cars.Values.Where(car => car.BaseCarTier == tier && car.CashPrice > 0).Select(car => car.CashPrice).ToList();
		return prices.Count > 0 ? prices.Min() : 0;
	}
}
