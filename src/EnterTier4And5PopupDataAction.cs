/*
 * Two popup actions, one for tier 4 and one for tier 5, that work only while the career map screen
 * is active. Each selects its tier on the map, then starts a coroutine that waits half a second
 * and requests a buy-tier-car popup at objective priority. Both popup buttons trigger the
 * tier-progress rate-the-app prompt. The showroom button first opens the showroom with that tier's
 * car list. The two classes differ only in the tier they use.
 */
using System.Collections;
using UnityEngine;

public class EnterTier4PopupDataAction : PopupDataActionBase
{
    public EnterTier4PopupDataAction()
    {
    }

    public override void Execute(EligibilityConditionDetails details)
    {
        CareerModeMapScreen careerModeMapScreen = CSRScreenManager.Instance.ActiveCSRScreen as CareerModeMapScreen;
        // On any other screen nothing happens: no tier is selected and no popup is requested.
        if (careerModeMapScreen == null)
        {
            return;
        }
        careerModeMapScreen.OnTierSelected(eCarTier.TIER_4);

        CoroutineManager.Instance.StartCoroutineDelegate(ShowOnEnterTier4Popup);
    }

    private IEnumerator ShowOnEnterTier4Popup()
    {
        // The popup is built only after a 0.5-second wait that follows the tier selection.
        yield return new WaitForSeconds(0.5f);
        
        // The dismiss action goes first and the showroom action second, in the order
        // BuyTierCarPopup takes them.
        PopUp p = PopUpDatabase.Common.BuyTierCarPopup(
            eCarTier.TIER_4,
            new PopUpButtonAction(PopUpDismiss),
            new PopUpButtonAction(PopUpShowroom));
        PopUpManager.Instance.TryShowPopUp(p, PopUpManager.ePriority.Objective, null);
    }

    public void PopUpShowroom()
    {
        ShowroomScreen.ShowScreenWithTierCarList(eCarTier.TIER_4);
        RateTheAppNagger.TryShowPrompt(RateTheAppTrigger.TIERPROGRESS);
    }

    public void PopUpDismiss()
    {
        RateTheAppNagger.TryShowPrompt(RateTheAppTrigger.TIERPROGRESS);
    }
}

public class EnterTier5PopupDataAction : PopupDataActionBase
{
    public EnterTier5PopupDataAction()
    {
    }

    public override void Execute(EligibilityConditionDetails details)
    {
        CareerModeMapScreen careerModeMapScreen = CSRScreenManager.Instance.ActiveCSRScreen as CareerModeMapScreen;
        // Same screen check as the tier 4 action.
        if (careerModeMapScreen == null)
        {
            return;
        }
        careerModeMapScreen.OnTierSelected(eCarTier.TIER_5);

        CoroutineManager.Instance.StartCoroutineDelegate(ShowOnEnterTier5Popup);
    }

    private IEnumerator ShowOnEnterTier5Popup()
    {
        yield return new WaitForSeconds(0.5f);

        PopUp p = PopUpDatabase.Common.BuyTierCarPopup(
            eCarTier.TIER_5,
            new PopUpButtonAction(PopUpDismiss),
            new PopUpButtonAction(PopUpShowroom));
        PopUpManager.Instance.TryShowPopUp(p, PopUpManager.ePriority.Objective, null);
    }

    public void PopUpShowroom()
    {
        // The showroom opens before the rate prompt is tried.
        ShowroomScreen.ShowScreenWithTierCarList(eCarTier.TIER_5);
        RateTheAppNagger.TryShowPrompt(RateTheAppTrigger.TIERPROGRESS);
    }

    public void PopUpDismiss()
    {
        RateTheAppNagger.TryShowPrompt(RateTheAppTrigger.TIERPROGRESS);
    }
}
