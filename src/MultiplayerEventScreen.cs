using System;
using UnityEngine;

/// <summary>
/// Screen for one multiplayer event. OnActivate loads the saved event and theme, then fills the
/// text, images, restriction state and prize bar, and Update keeps watching for the event to end.
/// </summary>
public class MultiplayerEventScreen : BaseMultiplayerHubScreen {
    public GameObject SpotPrizeBarParent;
    public GameObject SpotPrizeBarPrefab;
    public FadeInSprite CarSnapshotSprite;
    public CarSnapshotEvent CarSnapshot;
    /// <summary>
    /// Blend factor from white toward the theme's primary swatch for the event icon on non-premium
    /// themes. For example, 0.2 moves the tint a fifth of the way from white.
    /// </summary>
    public float IconTintIntensity = 0.2f;
    public override ScreenID ID {
        get { return ScreenID.MultiplayerEvent; }
    }
    /// <summary>
    /// Set in OnActivate from the saved event data. The time, theme, restriction and race paths
    /// each check it for null before use.
    /// </summary>
    private MultiplayerEventMetadata currentMultiplayerEvent;
    private SpotPrizeBar spotPrizeBar;
    public SpriteText EventNarrative;
    
    
    /// <summary>
    /// Runs once on activation and then every frame from Update, so the countdown text stays
    /// current.
    /// </summary>
    private void UpdateTimeRemaining() {
        if ((this.currentMultiplayerEvent != null)) {
            this.TimeRemaining.Text = this.currentMultiplayerEvent.GetTimeRemainingString(false);
        }
    }
    
    /// <summary>
    /// The text fields are filled straight away. The icon and feature textures arrive later through
    /// bundle callbacks, so each sprite is faded in and shown only inside its own callback.
    /// </summary>
    protected override void ApplyTheme() {
        base.ApplyTheme();
        if ((this.currentMultiplayerEvent == null)) {
            return;
        }
        this.EventDescription.text = LocalisationManager.Translate(this.currentMultiplayerEvent.GetDescription());
        this.EventTitle.text = LocalisationManager.Translate(this.currentMultiplayerEvent.GetTitle()).ToUpper();
        this.EventNarrative.text = LocalisationManager.Translate(this.currentMultiplayerEvent.GetNarrative());
        TexturePack.RequestTextureFromBundle(this.currentMultiplayerEvent.Icon, (tex) => {
            this.SetFadeInSpriteTextureAndResizeToFit(tex, this.EventIcon);
            this.SetClipPosition();
            // Premium themes keep the icon's own colours; other themes get the light swatch tint.
            if ((this.currentTheme.Premium == false)) {
                Renderer componentRenderer = this.EventIcon.GetComponent<Renderer>();
                componentRenderer.material.SetColor("_Tint", Color.Lerp(Color.white, this.currentTheme.GetSwatch().Primary, IconTintIntensity));
            }
            this.EventIcon.StartFade();
            this.EventIcon.gameObject.SetActive(true);
        });
        // A theme shows either the car snapshot or the feature image, never both.
        if (this.currentTheme.UsesSnapshot) {
            this.CarSnapshot.Setup(this.currentTheme, (()=>{
                this.CarSnapshotSprite.StartFade();
                this.CarSnapshotSprite.gameObject.SetActive(true);
			}));
        }
        else {
            TexturePack.RequestTextureFromBundle(this.currentMultiplayerEvent.Feature, (tex) => {
                this.SetFadeInSpriteTextureAndResizeToFitAndScale(tex, this.FeatureImage, new Vector2(featureImageScale, featureImageScale));
                if ((this.currentTheme.Premium == false)) {
                    this.FeatureImage.transform.Translate(0f, 0.13f, 0f);
                }
            });
        }
    }
    
    /// <summary>
    /// Gives one of three outcomes: no event hides the race button; unmet restrictions show the
    /// animated restriction panel and hide the race button and timer; otherwise the panel is hidden
    /// and racing is enabled.
    /// </summary>
    private void CheckRestrictions() {
        if (this.currentMultiplayerEvent == null) {
            this.RaceButton.SetActive(false);
        }
        else if (!this.currentMultiplayerEvent.DoesMeetRestrictions(PlayerProfileManager.Instance.ActiveProfile.PlayerPhysicsSetup)) {
            this.RestrictionPanel.Setup(this.currentMultiplayerEvent);
            this.RestrictionPanel.RestrictionBubble.ShowRestrictionBubbleMessage();
            this.RestrictionPanel.AnimateRestriction();
            this.RaceButton.SetActive(false);
            this.TimeRemaining.gameObject.SetActive(false);
        }
        else {
            this.RestrictionPanel.gameObject.SetActive(false);
            this.RaceButton.SetActive(true);
        }
    }
    
    public override void OnActivate(bool zAlreadyOnStack) {
        MultiplayerEvent.Actual.SaveToProfile();
        base.OnActivate(zAlreadyOnStack);
        // currentTheme must be assigned before ApplyTheme, because ApplyTheme and its texture
        // callbacks read it.
        this.currentMultiplayerEvent = MultiplayerEvent.Saved.Data;
        this.currentTheme = this.currentMultiplayerEvent.Theme;
        this.ApplyTheme();
        this.UpdateTimeRemaining();
        this.CheckRestrictions();
        // On refusal the method stops before the prize bar is built, the event is marked entered
        // or the RP bonus is shown.
        if (!this.CheckEntryAllowed()) {
            return;
        }
        // The prize bar is created from the prefab and placed at the origin of its parent.
        GameObject prizeBarObject = Instantiate(this.SpotPrizeBarPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        prizeBarObject.transform.parent = this.SpotPrizeBarParent.transform;
        prizeBarObject.transform.localPosition = Vector3.zero;
        this.spotPrizeBar = prizeBarObject.GetComponent<SpotPrizeBar>();
        this.spotPrizeBar.Setup(this.currentMultiplayerEvent, this.MainPane.Width);
        // HasBeenEntered is checked before SetEntered runs. As a result, the difficulty hook and
        // intro popup happen only on the first visit, and the bar's intro animation starts when
        // the popup button is pressed.
        if (!MultiplayerEvent.Saved.HasBeenEntered()) {
            DifficultyManager.OnNewEventStarted();
            this.currentMultiplayerEvent.ShowIntroPopup(new PopUpButtonAction(this.spotPrizeBar.StartIntroAnimation));
        }
        MultiplayerEvent.Saved.SetEntered();
        if ((this.currentMultiplayerEvent.RPMultiplier > 1f)) {
            this.RPBonusParent.SetActive(true);
            // The "0" format rounds to a whole number, so a multiplier of 2.4 shows as "x2".
            this.RPBonusMultiplier.text = string.Format("x{0:0}", this.currentMultiplayerEvent.RPMultiplier);
        }
    }
    
    protected override void Update() {
        base.Update();
        // Checked every frame, so an event that ends while the screen is open triggers
        // MPEventEnded.
        this.CheckForEventEnd(this.currentMultiplayerEvent, SeasonServerDatabase.Instance.MultiplayerEvents, new Action(this.MPEventEnded));
        this.UpdateTimeRemaining();
    }
    
    protected override RtwLeaderboardStatusItem GetMostRecentEventActiveStatus() {
        return SeasonServerDatabase.Instance.MultiplayerEvents.GetMostRecentActiveStatus();
    }
    
    protected override bool CheckEntryAllowed() {
        if (base.CheckEntryAllowed()) {
            // An ID of -1 means there is no active multiplayer event. The ended popup is shown and
            // entry is refused.
            if ((SeasonServerDatabase.Instance.MultiplayerEvents.GetMostRecentActiveEventID() == -1)) {
                this.MPEventEnded();
                return false;
            }
            return true;
        }
        return false;
    }
    
    protected void MPEventEnded() {
        EventUtilities.ShowMPEventEndedPopUp(new PopUpButtonAction(()=>{
            // Closing the popup removes this screen and refreshes the screen stack at once.
            CSRScreenManager.Instance.PopScreen();
            CSRScreenManager.Instance.UpdateImmediately();
        }));
    }
    
    protected override void OnRace() {
        // Checked again at tap time, because the event may have ended after the screen opened.
        if (((this.currentMultiplayerEvent != null) 
                    && this.currentMultiplayerEvent.IsActive())) {
            base.OnRace();
        }
        else {
            PopUpDatabase.Common.ShowStargazerPopup("TEXT_POPUPS_MULTIPLAYER_EVENT_ENDED_TITLE", "TEXT_POPUPS_MULTIPLAYER_EVENT_ENDED_BODY", null, false);
        }
    }
}
