using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button of the debug menu. The menu lists it by its text in its directories, under its
/// filters; pressing it calls OnPressed, and while it is open the menu's GUI pass calls OnGUI.
/// </summary>
public abstract class FancyDebugButton
{
	public abstract string GetButtonText();

	public virtual void OnPressed()
	{
	}

	/// <summary>
	/// A button without a panel draws nothing.
	/// </summary>
	public virtual void OnGUI(GUIStyle textStyle)
	{
	}

	/// <summary>
	/// The directory path the button is listed under; empty for the menu's top.
	/// </summary>
	public virtual List<string> GetDirectoryList()
	{
		return new List<string>();
	}

	/// <summary>
	/// The filters the button is listed under; none lists it under no filter.
	/// </summary>
	public virtual List<FancyDebugButtonFilter> GetFilterList()
	{
		return new List<FancyDebugButtonFilter>();
	}
}
