/*
 * Boots the game from a single Awake: plain singletons are constructed, car, world-tour and
 * configuration data are loaded, and then each MonoBehaviour manager is added on its own child
 * GameObject under this one. Objectives are attached beneath the objective manager before it
 * checks for completed ones, and the home screen is pushed last, after every manager exists.
 */
using Fabric;
using TapjoyUnity.Internal;
using UnityEngine;

/// <summary>
/// The game's boot component, on the first scene's one GameObject. It creates what the game's code
/// reaches through singletons and what the scene would hold.
/// </summary>
public class GameStart : MonoBehaviour
{
	void Awake()
	{
		new PlayerProfileManager();
		new SeasonServerDatabase();
		new RaceEventQuery();
		new SocialController();
		new FriendsRewardManager();
		new ServerSynchronisedTime();
		new CarDatabase().Load();
		PlayerProfileManager.Instance.ActiveProfile.UpdateCurrentSetups();
		new TierXManager().Load();
		new GameDatabase().Load();
		new UserManager();
		new GooglePlayGamesController();
		new GameCenterController();
		new AppStore();
		new BasePlatform();
		new BaseDevice();
		new EditorNotificationManager();
		new UICacheManager();
		new VideoForRewardsManager();
		new SceneManagerGarage();
		new ScreenshotCapture();
		new RaceEventInfo();
		new RaceEventDifficulty();
		new LoadingScreenManager();
		new CarInfoUI();
		new CarStatsCalculator();

		AddManager<CSRScreenManager>("ScreenManager");
		AddManager<PopUpManager>("PopUpManager");
		AddManager<CoroutineManager>("CoroutineManager");
		ObjectiveManager objectives = AddManager<ObjectiveManager>("ObjectiveManager");
		AddObjective<ObjectiveIntroduceWorldTour>(objectives);
		AddObjective<ObjectiveBeatWorldTour>(objectives);
		// Called after both objectives are attached, so they exist as children of the manager when
		// it runs.
		objectives.FindCompletedObjectives();

		AddManager<FabricManager>("Fabric").gameObject.AddComponent<EventManager>();
		AddManager<GUICamera>("GUICamera");
		AddManager<TapjoyUnityInit>("Tapjoy");
		AddManager<UASDKIntegration>("UASDKIntegration");
		AddManager<CSRAdManager>("AdManager");
		AddManager<CommonUI>("CommonUI").gameObject.AddComponent<NavBar>();
		AddManager<GarageCameraManager>("GarageCamera");
		AddManager<BubbleManager>("BubbleManager");

		CSRScreenManager.Instance.PushScreen(ScreenID.Home);
	}

	/// <summary>
	/// Each manager gets a child GameObject named for it, so the scene shows one child per manager.
	/// </summary>
	private T AddManager<T>(string name) where T : UnityEngine.Component
	{
		GameObject manager = new GameObject(name);
		manager.transform.parent = transform;
		return manager.AddComponent<T>();
	}

	/// <summary>
	/// The objective's GameObject takes the class name and sits under the manager's object, not
	/// under this one.
	/// </summary>
	private static void AddObjective<T>(ObjectiveManager objectives) where T : Objective
	{
		GameObject objective = new GameObject(typeof(T).Name);
		objective.transform.parent = objectives.transform;
		objective.AddComponent<T>();
	}
}
