/// <summary>
/// Something a data-driven popup does when confirmed; named in the popup's data.
/// </summary>
public abstract class PopupDataActionBase
{
	public abstract void Execute(EligibilityConditionDetails details);
}
