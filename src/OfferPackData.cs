using System;

/// <summary>
/// One offer pack: its store product and the requirements under which it is offered.
/// </summary>
[Serializable]
public class OfferPackData
{
	public string ProductCode { get; set; }

	public EligibilityRequirements Requirements { get; set; } = new EligibilityRequirements();
}
