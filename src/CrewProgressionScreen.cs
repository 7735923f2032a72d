/// <summary>
/// The crew progression screen; it plays a narrative scene when set up with one.
/// </summary>
public class CrewProgressionScreen : CSRScreen
{
	public NarrativeScene Scene { get; private set; }

	public override ScreenID ID
	{
		get { return ScreenID.CrewProgression; }
	}

	public void SetupForNarrativeScene(NarrativeScene scene)
	{
		Scene = scene;
	}
}
