/*
 * Awards a car, or a livery version of it when isPro is set, using a key stored by PrepareScreen
 * before the screen is pushed. AwardPrize grants the prize and reloads the current car under the
 * prize camera. OnActivate then sets the social nag trigger that the base Update turns into a
 * share bubble. OnContinue restores the cameras and UI and leaves for the credits or the workshop.
 */
using System.Linq;

public class InternationalCarAwardScreen : BaseCarAwardScreen
{
	/// <summary>
	/// Static so PrepareScreen can set them before the instance activates; they keep their values
	/// until the next PrepareScreen call.
	/// </summary>
	private static string carDBKey;
	private static bool isPro;

	public override ScreenID ID { get { return ScreenID.InternationalCarAward; } }

	public override void OnActivate(bool zAlreadyOnStack)
    {
		base.OnActivate(zAlreadyOnStack);

		// Runs after base.OnActivate, so the ownership check sees the profile after AwardCar. It
		// also runs when the screen was already on the stack.
		if (isPro && PlayerProfileManager.Instance.ActiveProfile.CarsOwned.Any(c => c.CarDBKey == carDBKey))
		{
			SocialController.Instance.SetNewSocialNagTrigger(SocialTriggers.InternationalLiveryAward, LocalisationManager.Translate(CarDatabase.Instance.GetCar(PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey).LongName));
		}
		else
		{
			SocialController.Instance.SetNewSocialNagTrigger(SocialTriggers.InternationalCarAward, LocalisationManager.Translate(CarDatabase.Instance.GetCar(PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey).LongName));
		}
	}

	protected override void SetupText()
	{
		string[] textParams = { PlayerProfileManager.Instance.ActiveProfile.DisplayNameWithUserNameFallback(), LocalisationManager.Translate(CarDatabase.Instance.GetCar(PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey).LongName) };
		// {0} is the display name and {1} the selected car's name. A result like "X won\nY" puts
		// "X won" in BodyText and "Y" in PrizeNameText; with no newline PrizeNameText keeps its
		// previous text.
		string translation = string.Format(LocalisationManager.Translate(isPro ? "TEXT_INTERNATIONAL_USERNAME_WON_LIVERY" : "TEXT_INTERNATIONAL_USERNAME_WON"), textParams);
		string[] trans = translation.Split('\n');
		BodyText.Text = trans[0];
		if (trans.Length > 1)
		{
			PrizeNameText.Text = trans[1];
		}
		CongratulationsText.Text = LocalisationManager.Translate("TEXT_TIER_UNLOCKED_CONGRATULATIONS_TITLE");
	}

	public static void PrepareScreen(string carDBKey, bool isPro)
	{
		InternationalCarAwardScreen.carDBKey = carDBKey;
		InternationalCarAwardScreen.isPro = isPro;
	}

    protected override void AwardPrize()
    {
		// Both suppressions stay on until OnContinue clears them.
		GarageCameraManager.Instance.SuppressZoomView = true;
		GarageCameraManager.Instance.SuppressAutoCams = true;
		GarageCameraManager.Instance.SwitchToSeasonPrizeCamera();

		PlayerProfile playerProfile = PlayerProfileManager.Instance.ActiveProfile;
		playerProfile.AwardCar(carDBKey, isPro);
		SceneManagerGarage.Instance.LoadCar(PlayerProfileManager.Instance.ActiveProfile.GetCurrentCar());
    }

    public override void OnContinue()
    {
		GarageCameraManager.Instance.SuppressZoomView = false;
		GarageCameraManager.Instance.SuppressAutoCams = false;
		GarageCameraManager.Instance.SwitchToZoomedCameras();

		Vignette.Hide();
		CommonUI.Instance.gameObject.SetActive(true);

		// A pro award pushes the credits on top; otherwise the stack pops back to the workshop.
		if (isPro)
		{
			CSRScreenManager.Instance.PushScreen(ScreenID.Credits);
		}
		else
		{
			CSRScreenManager.Instance.PopToScreen(ScreenID.Workshop);
		}
    }

	protected override void ReloadScreen()
	{
		// Pop then push runs activation again with the same static values from PrepareScreen.
		CSRScreenManager.Instance.PopScreen();
		CSRScreenManager.Instance.PushScreen(ScreenID.InternationalCarAward);
	}
}
