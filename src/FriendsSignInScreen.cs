using UnityEngine;


public class FriendsSignInScreen : MonoBehaviour
{

    public const string RYFMiniDBKey = "MiniCooperS_RWF";

    public SpriteText bodyText;                                           // Reference to one of the sprite texts that contains the body text on a 'screen'.
    public SpriteText titleText;                                            // Reference to one of the sprite texts that contains the title for a 'screen'.
    public SpriteText carIncentiveText;                              // Car incentive text on the friends sign in screen

    public Transform offset;                                          //  Map screen to friends screen offset
    public DataDrivenObject DataDrivenNodeCar;  // DDE node for showing car incentive

    private void Start()
    {
        // Registers this object so the map screen can reach it through the cache.
        MapScreenCache.FriendsInviteScreenGO = gameObject;
    }

    public void SetUp()
    {
        // Set body text and title.
        bodyText.Text = LocalisationManager.Translate("TEXT_FRIENDS_LOGIN_SCREEN");
        titleText.Text = LocalisationManager.Translate("TEXT_MULTIPLAYER_FRIENDS");

        SetUpCarIncentive();

        // Assumes the active screen is the career map; any other screen makes the cast null and
        // the next line throws.
        CareerModeMapScreen careerModeMapScreen = CSRScreenManager.Instance.ActiveCSRScreen as CareerModeMapScreen;
        EventPane mEventPane = careerModeMapScreen.eventPane;

        // Centres horizontally in the space outside the event pane, e.g. screen width 1024 and
        // tight pane width 424 give offsetX 300.
        float offsetX = (GUICamera.Instance.ScreenWidth - mEventPane.PaneWidthTight)/2;
        // Shifts down by half the screen height plus nav bar height, so the screen clears the nav
        // bar. Negative because Y goes down here.
        float offsetY = -(GUICamera.Instance.ScreenHeight + CommonUI.Instance.NavBar.GetHeightTight())/2;

        offset.localPosition = new Vector3(offsetX,offsetY,0);
    }

    private void SetUpCarIncentive()
    {
        // The Mini check comes first, so the Zonda incentive is shown only once the Mini is owned.
        // If both cars are owned, no car node and no incentive text are shown.
        if (!PlayerProfileManager.Instance.ActiveProfile.IsCarOwned(RYFMiniDBKey))
        {
            SetCarNodesState(true, false);
            SetIncentiveText(LocalisationManager.Translate("TEXT_FRIENDS_FACEBOOK_INCENTIVE"));
        }
        else if (PlayerProfileManager.Instance.ActiveProfile.IsCarOwned(GameDatabase.Instance.Friends.CarRewardForNStars()))
        {
            SetCarNodesState(false, false);
            carIncentiveText.gameObject.SetActive(false);
        }
        else
        {
            SetCarNodesState(false, true);
            SetIncentiveText(string.Format(LocalisationManager.Translate("TEXT_FRIEND_ZONDA_INCENTIVE"), GameDatabase.Instance.Friends.NumStarsForCarReward()));
        }
    }

    private void SetCarNodesState(bool miniState, bool zondaState)
    {
        // Old car nodes are cleared on every call, so repeated SetUp calls never stack car models.
        DataDrivenNodeCar.DestroyChildren();

        if(miniState)
        {
            DataDrivenNodeCar.CreateDataDrivenObjectFromAssetID("UI_RYF_Mini_Signin_Screen", null);
        }
        
        if(zondaState)
        {
            DataDrivenNodeCar.CreateDataDrivenObjectFromAssetID("UI_RYF_Zonda_Signin_Screen", null);
        }
    }

    private void SetIncentiveText(string text)
    {
        carIncentiveText.Text = text;
    }
}
