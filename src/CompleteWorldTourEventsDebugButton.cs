/*
 * Shows the scheduled world tour pins in a scrollable debug panel and lets each one be recorded as
 * won or lost, or have its whole sequence recorded as won. Pressing the button fetches the pins
 * through the game state and caches them in scheduledPins. OnGUI draws one row per cached pin,
 * writes results through the same game state, then fetches the list again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CompleteWorldTourEventsDebugButton : FancyDebugButtonWorldTourCareer 
{
	private Vector2 scrollPosition;
	/// <summary>
	/// Stays empty until the button is first pressed, so OnGUI shows the empty-list message before
	/// then.
	/// </summary>
	private List<ScheduledPin> scheduledPins = new List<ScheduledPin>();
	
	private IGameState gameState = new GameStateFacade();

	public override string GetButtonText()
	{
		return "Complete Event";
	}
	
	public override void OnPressed()
	{		
		refreshListOfPins();		
	}

	private void refreshListOfPins()
	{
		// With no theme entered, the list is reset to empty rather than keeping pins from an
		// earlier theme.
		if (TierXManager.Instance == null || TierXManager.Instance.PinSchedule == null)
		{
			scheduledPins = new List<ScheduledPin>();
			return;
		}
		
		scheduledPins = TierXManager.Instance.PinSchedule.GetPins(gameState);
	}
	
	public override void OnGUI(GUIStyle textStyle)
	{
		GUILayout.Label(string.Empty, GUILayout.Width(470));
		GUILayout.Label(string.Empty, GUILayout.Width(470));
		string currentTheme;
		currentTheme = String.Empty;
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(470), GUILayout.Height(470));
		if (TierXManager.Instance == null || TierXManager.Instance.PinSchedule == null)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label("A world tour theme has not been entered.");
			GUILayout.EndHorizontal();
			
		}
		else
		{
			currentTheme = TierXManager.Instance.CurrentThemeName;
		}
        if (scheduledPins.Count == 0)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label("No events to display.");
            GUILayout.EndHorizontal();
        }
		var buttonLoseText = "Lose";
		var buttonCompleteSeqText = "Complete";
		foreach (ScheduledPin pin in scheduledPins)
		{
			GUILayout.BeginHorizontal();
			// The button labelled with the pin ID records a win (true); the Lose button records a
			// loss (false).
			if (GUILayout.Button(pin.ID, GUILayout.Height(60)))
			{
				gameState.SetPinToRaced(currentTheme, pin, true);
				refreshListOfPins();
				// The break skips the EndHorizontal at the end of the loop, so the group is closed
				// here to keep the layout calls paired.
				GUILayout.EndHorizontal();
				break;
			}
			if (GUILayout.Button(buttonLoseText, GUILayout.Height(60)))
			{
				gameState.SetPinToRaced(currentTheme, pin, false);
				refreshListOfPins();
				GUILayout.EndHorizontal();
				break;
			}
			if (GUILayout.Button(buttonCompleteSeqText, GUILayout.Height(60)))
			{
				// Every pin in the parent sequence is recorded as won, including pins that are not
				// listed.
				List<ScheduledPin> pinsInSeq = pin.ParentSequence.Pins;

				foreach (ScheduledPin scheduledPin in pinsInSeq)
				{
					gameState.SetPinToRaced(currentTheme, scheduledPin, true);	
				}
				refreshListOfPins();
				GUILayout.EndHorizontal();
				break;
			}
			
			GUILayout.EndHorizontal();
			
		}
		GUILayout.EndScrollView();			
	}
}
