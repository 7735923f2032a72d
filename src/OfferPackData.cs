using System;

/// <summary>
/// One offer pack: the requirements under which it is offered.
/// </summary>
[Serializable]
public class OfferPackData
{
	public EligibilityRequirements Requirements { get; set; } = new EligibilityRequirements();
}
