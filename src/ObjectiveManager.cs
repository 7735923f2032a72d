/// <summary>
/// Holds the game's objectives and tells them of the game's changes.
/// </summary>
public class ObjectiveManager : UnityEngine.MonoBehaviour
{
	public static ObjectiveManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void ScreenHasChanged(ScreenID newScreen)
	{
	}
}
