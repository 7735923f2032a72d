/// <summary>
/// The garage scene and the car shown in it.
/// </summary>
public class SceneManagerGarage
{
	public static SceneManagerGarage Instance { get; private set; }

	public CarGarageInstance CurrentCar { get; private set; }

	public SceneManagerGarage()
	{
		Instance = this;
	}

	public void LoadCar(CarGarageInstance car)
	{
		CurrentCar = car;
	}
}
