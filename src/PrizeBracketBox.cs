/*
 * Fills one prize bracket panel: the top-percent sticker, the rank points needed to reach it, and
 * a display for the prize. Setup drives everything; gold, cash and upgrade amounts go to their own
 * label through SetupValuePrize, while a car prize starts an asynchronous texture load whose
 * callback sizes and fades in PrizeImage. Labels and images not chosen by the prize type are left
 * as they are.
 */
using System;
using UnityEngine;

public class PrizeBracketBox : MonoBehaviour
{
	public GameObject   BracketRoot;
	
	public GameObject[]		PercentileStickers;
	public SpriteText		BeatLabel;
	public SpriteText		BeatRPValue;
	
	public SpriteText	GoldOnlyPrize;
	public SpriteText	CashOnlyPrize;
	public SpriteText	FreeUpgradesOnlyPrize;
	public Sprite		LiveryOnlyPrize;
	public FadeInSprite	PrizeImage;

	public Transform	ProCarOverlayParent;
	public GameObject	LoadingSpinner;
	
	public	void		Setup(int leaderboardID, RtwLeaderboardPrizeData rtwPrize, SeasonPrizeMetadata prizeMetadata, IEventMetadata eventMetaData, int boxNr)
	{
		LoadingSpinner.SetActive(false);		
		
		// Enable the correct slot in the sticker
		PercentileStickers[boxNr].SetActive(true);

		// Find any nested SpriteText and set them to the correct percentile text.
		SpriteText[] percentileSprites = PercentileStickers[boxNr].transform.parent.GetComponentsInChildren<SpriteText>();
		// Every SpriteText under the sticker's parent gets this text, not only the one on the
		// sticker just enabled.
		foreach(SpriteText sprite in percentileSprites)
		{
			sprite.Text = LocalisedTopPercentile(rtwPrize.requirement);
		}
		
		// Required RP value
		BeatLabel.Text = LocalisationManager.Translate("TEXT_MULTIPLAYER_BEAT_RP");
		
		// Needed for the RP cost of getting one of the top slots
		float RPCost = NetworkReplayManager.Instance.Leaderboard.GetRPBound(leaderboardID, rtwPrize.requirement);
		// A negative bound leaves BeatRPValue unchanged; event mode formats it as an event score,
		// other modes as whole rank points after truncation.
		if(RPCost >= 0.0f)
		{
			if(MultiplayerUtils.SelectedMultiplayerMode == MultiplayerMode.EVENT)
			{
				BeatRPValue.Text = MultiplayerEvent.Saved.GetScoreText(RPCost);
			}
			else
			{
				BeatRPValue.Text = CurrencyUtils.GetRankPointsString((int)RPCost, true, false);
			}
		}
		
		switch(prizeMetadata.Type)
		{
		case SeasonPrizeMetadata.ePrizeType.Car:
			// The as cast yields null for any other metadata type, and SetupCarImage then does
			// nothing.
			SetupCarImage(prizeMetadata, eventMetaData as SeasonEventMetadata);
			break;
		case SeasonPrizeMetadata.ePrizeType.Gold:
			int goldPrize = -1;
			// Amount labels are shown only when the prize data parses as an integer; if parsing
			// fails nothing is shown for this prize.
			if(prizeMetadata.GetPrizeDataAsInt(out goldPrize))
			{
				SetupValuePrize(CurrencyUtils.GetGoldString(goldPrize), GoldOnlyPrize);
			}
			break;
		case SeasonPrizeMetadata.ePrizeType.Cash:
			int cashPrize = -1;
			if(prizeMetadata.GetPrizeDataAsInt(out cashPrize))
			{
				SetupValuePrize(CurrencyUtils.GetShortCashString(cashPrize), CashOnlyPrize);
			}
			break;
		case SeasonPrizeMetadata.ePrizeType.Upgrades:
			int upgradePrize = -1;
			if(prizeMetadata.GetPrizeDataAsInt(out upgradePrize))
			{
				// Upgrade count without decimals, so 3 becomes 3x.
				SetupValuePrize(string.Format("{0:0}x", upgradePrize), FreeUpgradesOnlyPrize);
			}
			break;
		case SeasonPrizeMetadata.ePrizeType.Livery:
			LiveryOnlyPrize.gameObject.SetActive(true);
			break;
		default:
			break;
		}
	}
	
	private void SetupValuePrize(string amount, SpriteText sprite)
	{
		sprite.gameObject.SetActive(true);
		sprite.text = amount;
	}
	
	private void SetupCarImage(SeasonPrizeMetadata prizeData, SeasonEventMetadata eventData)
	{
		if(prizeData.Type == SeasonPrizeMetadata.ePrizeType.Car && eventData != null && eventData.SeasonCarImageBundle != string.Empty)
		{
			// The callback runs when the texture arrives, so PrizeImage appears later; the pro
			// overlay below is created straight away without waiting for it.
			TexturePack.RequestTextureFromBundle(eventData.SeasonCarImageBundle + ".Prize Car", delegate(Texture2D texture)
			{
				ApplyPrizeTexture(PrizeImage, texture);
			});
			
			// If we are awarding a pro prize then add the overlay to it using a prefab.
			if(prizeData.AwardedCarIsPro)
			{
				EliteCarOverlay overlay = EliteCarOverlay.Create(false);
				overlay.Setup(Vector3.zero, ProCarOverlayParent, 0.3f, 0.25f);
			}
		}
	}

	private	string	LocalisedTopPercentile(int percentile)
	{
		return string.Format(LocalisationManager.Translate("TEXT_MULTIPLAYER_TOP_PERCENT"), percentile);
	}
	
	private	void	ApplyPrizeTexture(FadeInSprite sprite, Texture2D texture)
	{
		if(sprite != null && texture != null)
		{
			sprite.SetTexture(texture);
			sprite.StartFade();
			sprite.gameObject.SetActive(true);
			// Keeps the sprite's width and derives its height from the texture's aspect: width 200
			// with a 512 by 256 texture gives height 100.
			sprite.Setup(sprite.width, sprite.width / ((float)texture.width / texture.height), new Vector2(0.0f, texture.height), new Vector2(texture.width, texture.height));
		}
	}
}
