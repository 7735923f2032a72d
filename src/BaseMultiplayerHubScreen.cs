using System;
using UnityEngine;

/// <summary>
/// Base of the multiplayer hub screens: the event's texts, icon and feature image in its theme, the
/// race button with the restriction panel that replaces it, and the RP bonus badge.
/// </summary>
public abstract class BaseMultiplayerHubScreen : CSRScreen
{
	public SpriteText TimeRemaining;
	public SpriteText EventTitle;
	public SpriteText EventDescription;
	public FadeInSprite EventIcon;
	public FadeInSprite FeatureImage;
	public GameObject IconClip;
	public GameObject RaceButton;
	public EventPaneRestrictionPanel RestrictionPanel;
	public HubMainPane MainPane;
	public GameObject RPBonusParent;
	public SpriteText RPBonusMultiplier;

	protected float featureImageScale = 1f;
	protected EventTheme currentTheme;

	/// <summary>
	/// The badge shows only where a subclass finds a bonus.
	/// </summary>
	public override void OnActivate(bool zAlreadyOnStack)
	{
		base.OnActivate(zAlreadyOnStack);
		RPBonusParent.SetActive(false);
	}

	/// <summary>
	/// The icon stays hidden until its texture has arrived; subclasses fill in the event's look.
	/// </summary>
	protected virtual void ApplyTheme()
	{
		EventIcon.gameObject.SetActive(false);
	}

	/// <summary>
	/// The hub sets no condition of its own; a subclass refuses entry when its event is over.
	/// </summary>
	protected virtual bool CheckEntryAllowed()
	{
		return true;
	}

	/// <summary>
	/// The race button: the RP boost screen comes first, with the race, its entry fee and the bonuses.
	/// </summary>
	protected virtual void OnRace()
	{
		CSRScreenManager.Instance.PushScreen(ScreenID.RPBoost);
	}

	/// <summary>
	/// The server's status of the hub's most recent active event; null when none is active.
	/// </summary>
	protected abstract RtwLeaderboardStatusItem GetMostRecentEventActiveStatus();

	/// <summary>
	/// The shown event has ended once the server's most recent active event is another one (or none).
	/// </summary>
	protected void CheckForEventEnd(IEventMetadata eventMetadata, SeasonServerEventList events, Action onEventEnded)
	{
		if (events.GetMostRecentActiveEventID() != eventMetadata.ID)
		{
			onEventEnded();
		}
	}

	/// <summary>
	/// Pins the clip to the middle of the icon's top edge.
	/// </summary>
	protected void SetClipPosition()
	{
		IconClip.transform.position = EventIcon.transform.position + new Vector3(0f, EventIcon.height / 2f, 0f);
	}

	/// <summary>
	/// Draws the texture at its own size in pixels.
	/// </summary>
	protected void SetFadeInSpriteTextureAndResizeToFit(Texture2D texture, FadeInSprite sprite)
	{
		SetFadeInSpriteTextureAndResizeToFitAndScale(texture, sprite, new Vector2(1f, 1f));
	}

	protected void SetFadeInSpriteTextureAndResizeToFitAndScale(Texture2D texture, FadeInSprite sprite, Vector2 scale)
	{
		sprite.SetTexture(texture);
		sprite.SetSize(texture.width * scale.x, texture.height * scale.y);
	}
}
