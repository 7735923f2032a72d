/*
 * Debug control for the theme lock display. Pressing the button flips
 * PinDetail._debugSeasonUnlock. OnGUI shows that value and a one-column selection grid whose index
 * picks the lock-timer debug flag.
 */
using UnityEngine;

public class WorldTourThemeUnlockDebugButton : FancyDebugButtonWorldTourCareer 
{
	public int selGridInt = 0;
	public string[] selStrings = new string[] { "No action", "Theme locked: Show timer", "Theme locked: Show coming soon", "Theme unlocked" };
	public override string GetButtonText()
	{
		return "Toggle WT Ita Lock Status";
	}

	public override void OnPressed()
	{
		PinDetail._debugSeasonUnlock = !PinDetail._debugSeasonUnlock;
	}

	public override void OnGUI( GUIStyle textStyle )
	{
		textStyle.fontSize = 30;
		GUI.Label( new Rect( 0, 50, 50, 50), PinDetail._debugSeasonUnlock.ToString() );
		
		// The flag is written on every OnGUI call, not only when the selection changes; index 0
		// and any other unmatched index give NO_DEBUG_ACTION.
		selGridInt = GUI.SelectionGrid(new Rect(0, 100, 250, 100), selGridInt, selStrings, 1);
		switch (selGridInt)
		{
		case 1:
			PinDetail._debugSeasonUnlockTimerFlag = PinDetail.TierXThemeLockTimerDebugFlags.THEME_LOCKED_SHOW_TIMER;
			break;
		case 2:
			PinDetail._debugSeasonUnlockTimerFlag = PinDetail.TierXThemeLockTimerDebugFlags.THEME_LOCKED_SHOW_COMINGSOON;
			break;
		case 3:
			PinDetail._debugSeasonUnlockTimerFlag = PinDetail.TierXThemeLockTimerDebugFlags.THEME_UNLOCKED;
			break;
		default:
			PinDetail._debugSeasonUnlockTimerFlag = PinDetail.TierXThemeLockTimerDebugFlags.NO_DEBUG_ACTION;
			break;
		}

		// The base drawing runs only in a frame where some GUI control changed.
		if ( !GUI.changed )
			return;

		base.OnGUI( textStyle );
	}
}
