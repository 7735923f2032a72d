/*
 * Raises the current theme's completion level by one on each press, and shows that level as a
 * label.
 */
using UnityEngine;

public class WorldTourThemesCompletionButton : FancyDebugButtonWorldTourCareer
{
	private IGameState gs = new GameStateFacade();
	/// <summary>
	/// Set only when the button is pressed, so the label shows the level of the theme that was
	/// current at the last press.
	/// </summary>
	private string themeID = string.Empty;
	
	public override string GetButtonText()
	{
		return "Increase Current Theme FTUE Level";
	}

	public override void OnPressed()
	{
		themeID = TierXManager.Instance.CurrentThemeName;
		gs.IncrementWorldTourThemeCompletionLevel(themeID);
	}
	
	public override void OnGUI( GUIStyle textStyle )
	{
		textStyle.fontSize = 30;
		GUI.Label( new Rect( 0, 50, 50, 50), gs.GetWorldTourThemeCompletionLevel(themeID).ToString() );		
	}
}
