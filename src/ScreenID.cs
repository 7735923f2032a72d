/// <summary>
/// The game's screens.
/// </summary>
public enum ScreenID
{
	/// <summary>
	/// Home is 0, so an unset ScreenID reads Home.
	/// </summary>
	Home,
	Workshop,
	CareerModeMap,
	CrewProgression,
	Showroom,
	CarSelect,
	Tuning,
	FuelUpgradeShop,
	Manufacturer,
	ShopOverview,
	Credits,
	InternationalCarAward,
	LiveryAward,
	WorldTourProgress,
	MultiplayerEvent,
	RPBoost,
	RelayResults,
	RaceRewards,
	/// <summary>
	/// VSDummy's ID; BeginRace pushes it after setting VSMode.
	/// </summary>
	VS,
}
