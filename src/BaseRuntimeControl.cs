/// <summary>
/// The runtime side of an interface control: whether it can be used.
/// </summary>
public class BaseRuntimeControl
{
	public enum State
	{
		Active,
		Disabled,
	}

	public State CurrentState { get; set; }
}
