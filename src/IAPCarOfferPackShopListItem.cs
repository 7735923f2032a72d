/*
 * Shop list entry for a paid offer pack of cars. Activation lays the entry out one way for owned
 * packs, another for bundles of several cars, and another for single cars. The car render texture
 * is requested from a bundle and faded in when it arrives. Viewing cars opens the showroom with a
 * list of cars that depends on ownership.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class IAPCarOfferPackShopListItem : OfferPackShopListItem
{
    // stickers //
	public SpriteText OwnedText;
	public FadeInSprite CarRender;
	
	public SimpleSprite RenderFloor;
	
	public float bundleRenderOffset;
	
	protected override void ActivateButton(DummyTextButton buttonToActivate, string buttonText)
	{
		// Owned packs only prefix the title and show the owned label; base.ActivateButton is not
		// called on this path.
		if (isOwned)
		{
	        OwnedText.gameObject.SetActive(true);
	        TitleText.Text = "RGBA(1,1,0,1)" + TitleText.Text;
	        TitleText.UpdateMesh();
		}
		else
		{
			// Bundles of two or more cars hide the title and move the render by bundleRenderOffset
			// and the race button by half of it: an offset of 10 moves them 10 and 5 units.
			if ( carsInOffer.Count > 1 )
			{
				TitleText.gameObject.SetActive(false);
				CarRender.transform.Translate(0, bundleRenderOffset, 0);
				
				CarRender.SetSize(1.2f, 1.2f);
				
				if (RenderFloor != null)
				{
					RenderFloor.gameObject.SetActive(false);
				}
				
				if (RaceButton != null)
				{
					RaceButton.transform.Translate(0, bundleRenderOffset /2, 0);
				}
			}
			base.ActivateButton(buttonToActivate, buttonText);
		}
	}

	protected override void SetupStickers(ProductData product)
	{
		base.SetupStickers(product);
		CashText.Text = string.Format( LocalisationManager.Translate("TEXT_GET_FREE_MONEY"), CurrencyUtils.GetCashString( _product.CSRProduct.BonusCash ) );
	}

  protected override void OnViewCars()
  {
    List<CarInfo> carsInOfferPack = this.carsInOffer.Select (c => CarDatabase.Instance.GetCar(c)).ToList();
	IGameState gs = new GameStateFacade ();
    if (!this.isOwned)
    {
      // Unowned packs show only the cars the player does not own yet; owned packs show every car
      // in the pack.
      carsInOfferPack = carsInOfferPack.FindAll( q => ! gs.IsCarOwned(q.Key) );
      ShowroomScreen.SetUpScreenForOfferPack( carsInOfferPack, _product );
    }
    else
      ShowroomScreen.SetUpScreenWithPresetList( carsInOfferPack );

    CSRScreenManager.Instance.PushScreen( ScreenID.Showroom );
  }
		
	protected override void SetupProductSprite(ShopScreen.ItemType type, int frameIndex, GameObject uiPrefab)
	{
		// don't display cash etc icons on gt3 car offer packs
		DataDrivenNode.gameObject.SetActive(false);

		// Every product code containing gt3offerpack uses the same render texture.
		var imageComponent = OfferData.ProductCode.Contains("gt3offerpack") ?
			"gt3offerpack" : OfferData.ProductCode;

		TexturePack.RequestTextureFromBundle("IAP_Cars_Renders." + imageComponent, ( Texture2D tex ) => {
			SetFadeInSpriteTexture(tex, CarRender);
		});
	}
	
  protected override void SetUpInfoText( OfferPackData offerData, ProductData product )
  {
    base.SetUpInfoText( offerData, product );
	if ( carsInOffer.Count <= 1 )
	{
		NumberText.Text = LocalisationManager.Translate("TEXT_TIER_5_SHORT").ToUpper();
	}
  }
	
	protected void SetFadeInSpriteTexture(Texture2D texture, FadeInSprite sprite)
	{
		// A null sprite or texture leaves the sprite unchanged.
		if (sprite != null && texture != null)
		{
		Vector2 minUV = new Vector2(0, (float)texture.height - 1);
		Vector2 maxUV = new Vector2(texture.width, texture.height);
		sprite.gameObject.SetActive(true);
		sprite.SetTexture(texture);
		sprite.Setup(sprite.width, sprite.height, minUV, maxUV);
		sprite.StartFade();
		}
	}

}
