/// <summary>
/// Popup data whose eligibility check always returns false, so it never qualifies.
/// </summary>
public class DontShowDummyPopupData : PopupData
{
    public DontShowDummyPopupData() : base()
    {
    }

    public override bool IsEligible(IGameState gs)
    {
        return false;
    }
}
