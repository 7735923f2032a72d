/*
 * Mini-store variant of the car offer pack entry: after the base activation it enlarges the car
 * render to 2 by 2 and shows an upper-cased collection title.
 */
using UnityEngine;

public class IAPCarOfferPackMiniStoreListItem : IAPCarOfferPackShopListItem
{
	
	public IAPCarOfferPackMiniStoreListItem () : base ()
	{
	}
	
	protected override void ActivateButton(DummyTextButton buttonToActivate, string buttonText )
	{
		base.ActivateButton(buttonToActivate, buttonText);
		CarRender.SetSize(2, 2);
		TitleText.Text = LocalisationManager.Translate("TEXT_COMPLETE_GT3_COLLECTION").ToUpper();
		TitleText.gameObject.SetActive(true);
	}
}
