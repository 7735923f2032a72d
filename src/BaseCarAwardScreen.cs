/*
 * Base screen that shows a car prize being awarded in the garage. Activation sets up the buttons,
 * hides the common UI and shows the vignette. It then calls the AwardPrize and SetupText hooks
 * that subclasses override. While the screen is open, Update keeps trying to show a share bubble
 * above the tweet button for the two international award nag triggers. The camera buttons hide the
 * buttons and show the logo for a screenshot, and the capture callback restores them.
 */
using UnityEngine;

public class BaseCarAwardScreen : CSRScreen
{
	public DummyTextButton CollectButton;
	public SpriteText PrizeNameText;
	public SpriteText BodyText;
	/// <summary>
	/// Adds frame time only while Finished is false; ShowAnimation sets Finished during OnActivate.
	/// </summary>
	protected float SkipLoadTimer;
	protected bool Finished;

	public ScreenEffect Vignette;
	public GameObject AnimatedScreenParent;
	public Animation PrizeAwardAnimations;

	public GameObject LoadingSpinner;

	public override ScreenID ID { get { return ScreenID.InternationalCarAward; } }

	public SpriteText CongratulationsText;

	protected BubbleMessage twitterMessage;

	public UIButton TweetCameraButton;
	public UIButton NormalCameraButton;

	public GameObject CSRLogo;

	public override void OnActivate(bool zAlreadyOnStack)
	{
		base.OnActivate(zAlreadyOnStack);

		// When returning to a screen already on the stack, all setup is skipped and AwardPrize is
		// not called again.
		if (zAlreadyOnStack)
			return;

        CollectButton.SetText(LocalisationManager.Translate("TEXT_BUTTON_NEXT"));
        CollectButton.ForceAwake();

        // With native sharing only the plain camera button shows. Otherwise the tweet button shows
        // when a tweet can be sent and the plain one when it cannot, and both stay hidden while
        // Twitter is disabled.
        if(BasePlatform.ActivePlatform.UsesNativeSharing())
        {
            TweetCameraButton.gameObject.SetActive(false);
            NormalCameraButton.gameObject.SetActive(true);
        }
        else
        {
            bool tweet = BasePlatform.ActivePlatform.CanSendTweet();
            TweetCameraButton.gameObject.SetActive(tweet && !SocialController.TwitterIsDisabled);
            NormalCameraButton.gameObject.SetActive(!tweet && !SocialController.TwitterIsDisabled);
        }

		GarageCameraManager.Instance.IgnoreButtonRegion(CollectButton.Runtime.UIButton);
		GarageCameraManager.Instance.IgnoreButtonRegion(TweetCameraButton);
		GarageCameraManager.Instance.IgnoreButtonRegion(NormalCameraButton);

		CSRLogo.gameObject.SetActive(false);

		CommonUI.Instance.gameObject.SetActive(false);

		Vignette.Show();

		// AwardPrize runs before LoadPrizeBundle, so the prize is granted before SetupText reads
		// the profile to build the text.
		AwardPrize();

		LoadPrizeBundle();
	}

	/// <summary>
	/// Kills any current bubble first, then shows a new one only for the two international award
	/// triggers; returns whether a bubble was shown.
	/// </summary>
	protected bool TriggerShareNag()
	{
		if (twitterMessage != null)
		{
			twitterMessage.KillNow();
			twitterMessage = null;
		}

		if (SocialController.Instance.CurrentSocialNag == SocialTriggers.InternationalCarAward || SocialController.Instance.CurrentSocialNag == SocialTriggers.InternationalLiveryAward)
		{
			string text = LocalisationManager.Translate("TEXT_TWEETNAG_SEASONPRIZE");
			twitterMessage = BubbleManager.Instance.ShowMessage(text, true, GetTwitterPicIconPosition(), BubbleMessage.NippleDir.DOWN, 0f, BubbleMessageConfig.ThemeStyle.SMALL, BubbleMessageConfig.PositionType.BOX_RELATIVE, 0.16f);
			twitterMessage.PersistThroughGarageFade = true;
			twitterMessage.GarageFadeZoomInPos = GetTwitterPicIconPosition();
			return true;
		}

		return false;
	}

	protected override void Update()
	{
		if (!Finished)
		{
			SkipLoadTimer += Time.deltaTime;
		}

		// Retried every frame while no bubble exists, so a trigger that a subclass sets after
		// base.OnActivate is picked up on a later frame.
		if (twitterMessage == null)
		{
			TriggerShareNag();
		}

		base.Update();
	}

	void OnTwitterButton()
	{
		if (!TouchManager.AttemptToUseButton())
			return;

		// Bubbles are faded and buttons hidden before capture so they stay out of the image;
		// ResetAfterScreenshot runs as the capture callback.
		BubbleManager.Instance.FadeAllOut();

		PrepareUIForScreenshot();
		ScreenshotCapture.Instance.CaptureAndTweetIfPossible(string.Empty, ResetAfterScreenshot);

        // When neither native sharing nor tweeting is available, the nag trigger is cleared.
        if (!BasePlatform.ActivePlatform.UsesNativeSharing() && !BasePlatform.ActivePlatform.CanSendTweet())
        {
            SocialController.Instance.ClearSocialNagTrigger();
        }
	}

	private Vector3 GetTwitterPicIconPosition()
	{
		Vector3 picPosition = TweetCameraButton.transform.position;
		// Moves the anchor up by half the button height, e.g. a 40-unit-high button at y=100 gives
		// y=120.
		picPosition.y += TweetCameraButton.height / 2;
		return picPosition;
	}

	void PrepareUIForScreenshot()
	{
		TweetCameraButton.gameObject.SetActive(false);
		NormalCameraButton.gameObject.SetActive(false);
		CSRLogo.gameObject.SetActive(true);
		CollectButton.gameObject.SetActive(false);
		GarageCameraManager.Instance.enabled = false;
	}

	void ResetAfterScreenshot()
	{
        if (BasePlatform.ActivePlatform.UsesNativeSharing())
        {
            NormalCameraButton.gameObject.SetActive(true);
        }
        else
        {
            bool tweet = BasePlatform.ActivePlatform.CanSendTweet();
            TweetCameraButton.gameObject.SetActive(tweet);
            NormalCameraButton.gameObject.SetActive(!tweet);
        }
		CollectButton.gameObject.SetActive(true);
		CSRLogo.gameObject.SetActive(false);
		GarageCameraManager.Instance.enabled = true;
	}

	void LoadPrizeBundle()
	{
		// The parent is hidden and then shown again at once by ShowAnimation, which also hides the
		// spinner, fills in the text and sets Finished.
		AnimatedScreenParent.SetActive(false);
        ShowAnimation();
	}

    protected virtual void SetupText()
    {
    }

    protected virtual void AwardPrize()
    {
    }

    void ShowAnimation()
    {
        LoadingSpinner.SetActive(false);

        AnimatedScreenParent.SetActive(true);
        SetupText();
        Finished = true;
    }

	public override void OnDeactivate()
	{
		// Removes the share bubble so it does not outlive the screen.
		if (twitterMessage != null)
		{
			twitterMessage.KillNow();
			twitterMessage = null;
		}
		base.OnDeactivate();
	}

	public virtual void OnContinue()
	{
	}

	public override bool HasBackButton()
	{
		return false;
	}

	protected virtual void ReloadScreen()
	{
	}

}
