/*
 * Two popup actions move the career map screen to tier 2 or tier 3, and do nothing unless that
 * screen is the active one. The tier 3 action also schedules a popup offering tier 3 cars, and
 * both of that popup's buttons lead to the rate-the-app prompt.
 */
using UnityEngine;

public class EnterTier2PopupDataAction : PopupDataActionBase
{
	public EnterTier2PopupDataAction(){}

	public override void Execute( EligibilityConditionDetails details )
	{

			CareerModeMapScreen careerModeMapScreen = CSRScreenManager.Instance.ActiveCSRScreen as CareerModeMapScreen;
			if( careerModeMapScreen == null )
			{
				return;
			}
		
			careerModeMapScreen.OnTierSelected( eCarTier.TIER_2 );
	}
}

public class EnterTier3PopupDataAction : PopupDataActionBase
{
	public EnterTier3PopupDataAction(){}

	public override void Execute( EligibilityConditionDetails details )
	{

			CareerModeMapScreen careerModeMapScreen = CSRScreenManager.Instance.ActiveCSRScreen as CareerModeMapScreen;
			if( careerModeMapScreen == null )
			{
				return;
			}
		
			careerModeMapScreen.OnTierSelected( eCarTier.TIER_3 );

			// The popup is built in a coroutine so it can appear half a second after the tier
			// selection.
			CoroutineManager.Instance.StartCoroutineDelegate( new CoroutineManager.CoroutineMethod( ShowEnterTier3PopUp ) );
	}

	private System.Collections.IEnumerator ShowEnterTier3PopUp()
	{
		yield return new WaitForSeconds( 0.5f );

		PopUp popUp = PopUpDatabase.Common.BuyTierCarPopup( eCarTier.TIER_3, new PopUpButtonAction( PopUpDismiss ), new PopUpButtonAction( PopUpShowroom ) );
		PopUpManager.Instance.TryShowPopUp( popUp, PopUpManager.ePriority.Objective, null );
	}

	public void PopUpShowroom()
	{
		// Opens the showroom listing tier 3 cars, then tries the same tier-progress rating prompt
		// that dismissing gives.
		ShowroomScreen.ShowScreenWithTierCarList( eCarTier.TIER_3 );
		RateTheAppNagger.TryShowPrompt( RateTheAppTrigger.TIERPROGRESS );
	}

	public void PopUpDismiss()
	{
		RateTheAppNagger.TryShowPrompt( RateTheAppTrigger.TIERPROGRESS );
	}
}
