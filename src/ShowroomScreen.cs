using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The showroom, showing the list of cars it was opened with.
/// </summary>
public class ShowroomScreen : CSRScreen
{
	/// <summary>
	/// The cars the showroom shows next.
	/// </summary>
	public static List<CarInfo> CarList { get; private set; } = new List<CarInfo>();

	public override ScreenID ID
	{
		get { return ScreenID.Showroom; }
	}

	/// <summary>
	/// The showroom shows the cars it sells.
	/// </summary>
	public static bool VisibleInShowroom(CarInfo car)
	{
		return car.IsAvailableToBuyInShowroom();
	}

	public static void ShowScreenWithTierCarList(eCarTier tier)
	{
		ShowScreenWithPresetCarList(CarDatabase.Instance.GetAllCars(car => car.BaseCarTier == tier));
	}

	public static void ShowScreenWithPresetCarList(IEnumerable<CarInfo> cars)
	{
		CarList = cars.ToList();
		CSRScreenManager.Instance.PushScreen(ScreenID.Showroom);
	}
}
