/// <summary>
/// Where an objective stands.
/// </summary>
public enum eObjectiveState
{
	NotComplete,
	Complete,
	Disabled,
}
