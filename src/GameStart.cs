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
		new CarDatabase().Load();
		new TierXManager().Load();
		new GameDatabase().Load();
		new UserManager();
		new GooglePlayGamesController();
		new GameCenterController();
		new SocialController();
		new AppStore();

		GameObject audio = new GameObject("Fabric");
		audio.AddComponent<FabricManager>();
		audio.AddComponent<EventManager>();
		audio.transform.parent = transform;

		GameObject gui = new GameObject("GUICamera");
		gui.AddComponent<GUICamera>();
		gui.transform.parent = transform;

		GameObject tapjoy = new GameObject("Tapjoy");
		tapjoy.AddComponent<TapjoyUnityInit>();
		tapjoy.transform.parent = transform;

		GameObject tracking = new GameObject("UASDKIntegration");
		tracking.AddComponent<UASDKIntegration>();
		tracking.transform.parent = transform;
	}
}
