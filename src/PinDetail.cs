/// <summary>
/// A pin's details on the world-tour map. The statics are the debug menu's overrides of the
/// theme lock.
/// </summary>
public class PinDetail
{
	public enum TierXThemeLockTimerDebugFlags
	{
		NO_DEBUG_ACTION,
		THEME_LOCKED_SHOW_TIMER,
		THEME_LOCKED_SHOW_COMINGSOON,
		THEME_UNLOCKED,
	}

	public static bool _debugSeasonUnlock;
	public static TierXThemeLockTimerDebugFlags _debugSeasonUnlockTimerFlag;
}
