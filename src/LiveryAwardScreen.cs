/*
 * Awards an unlockable livery for a car, with the car key and livery stored statically by
 * PrepareScreen before the screen is pushed. AwardPrize grants the livery, applies it to the
 * current car and reloads that car in the garage. OnActivate then sets the LiveryAward nag
 * trigger, but only if the car is owned. OnContinue restores the cameras and UI and pops back to
 * the workshop.
 */
using System.Linq;

public class LiveryAwardScreen : BaseCarAwardScreen
{
    /// <summary>
    /// Static so PrepareScreen can set them before the instance activates; they keep their values
    /// until the next PrepareScreen call.
    /// </summary>
    private static string carDBKey;
    private static string livery;

    public override ScreenID ID { get { return ScreenID.LiveryAward; } }

    public override void OnActivate(bool zAlreadyOnStack)
    {
        base.OnActivate(zAlreadyOnStack);

        // Checked after AwardPrize has run in base.OnActivate. LiveryAward is not one of the
        // triggers for which TriggerShareNag shows a bubble.
        if (PlayerProfileManager.Instance.ActiveProfile.CarsOwned.Any(c => c.CarDBKey == carDBKey))
        {
            SocialController.Instance.SetNewSocialNagTrigger(SocialTriggers.LiveryAward, LocalisationManager.Translate(CarDatabase.Instance.GetCar(PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey).LongName));
        }
    }

    protected override void SetupText()
    {
        // Both placeholders come from the active profile: the display name and the currently
        // selected car's name, not the car for carDBKey.
        string[] textParams = { PlayerProfileManager.Instance.ActiveProfile.DisplayNameWithUserNameFallback(), LocalisationManager.Translate(CarDatabase.Instance.GetCar(PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey).LongName) };
        string translation = string.Format(LocalisationManager.Translate("TEXT_LIVERY_USERNAME_WON"), textParams);
        // A newline splits the text: the first part goes to BodyText, the second, if present, to
        // PrizeNameText.
        string[] trans = translation.Split('\n');
        BodyText.Text = trans[0];
        if (trans.Length > 1)
        {
            PrizeNameText.Text = trans[1];
        }
        CongratulationsText.Text = LocalisationManager.Translate("TEXT_TIER_UNLOCKED_CONGRATULATIONS_TITLE");
    }

    public static void PrepareScreen(string carDBKey, string livery)
    {
        LiveryAwardScreen.carDBKey = carDBKey;
        LiveryAwardScreen.livery = livery;
    }

    protected override void AwardPrize()
    {
        GarageCameraManager.Instance.SuppressZoomView = true;
        GarageCameraManager.Instance.SuppressAutoCams = true;
        GarageCameraManager.Instance.SwitchToSeasonPrizeCamera();

        PlayerProfile playerProfile = PlayerProfileManager.Instance.ActiveProfile;
        playerProfile.AwardUnlockableLivery(carDBKey, livery);
        // The livery goes onto the currently selected car, which LoadCar then reloads in the
        // garage.
        playerProfile.ApplyUnlockableLiveryToCurrentCar(livery);
        SceneManagerGarage.Instance.LoadCar(PlayerProfileManager.Instance.ActiveProfile.GetCurrentCar());
    }

    public override void OnContinue()
    {
        GarageCameraManager.Instance.SuppressZoomView = false;
        GarageCameraManager.Instance.SuppressAutoCams = false;
        GarageCameraManager.Instance.SwitchToZoomedCameras();

        Vignette.Hide();
        CommonUI.Instance.gameObject.SetActive(true);

        // Unlike the international screen, there is no credits branch.
        CSRScreenManager.Instance.PopToScreen(ScreenID.Workshop);
    }

    protected override void ReloadScreen()
    {
        // Pop then push runs activation again with the same static values from PrepareScreen.
        CSRScreenManager.Instance.PopScreen();
        CSRScreenManager.Instance.PushScreen(ScreenID.LiveryAward);
    }
}
