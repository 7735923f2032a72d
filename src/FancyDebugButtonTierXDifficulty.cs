using UnityEngine;
using System.Collections.Generic;

public class FancyDebugButtonTierXDifficulty : FancyDebugButtonBalancing
{
	bool OverrideDifficulty;

	public override string GetButtonText()
	{
		return "TierX Difficulty";
	}

	public override void OnPressed()
	{

	}

	public override void OnGUI( GUIStyle textStyle )
	{
		TierXManager tierXManager = TierXManager.Instance;

		if( tierXManager == null )
		{
			GUI.Label( new Rect( 10, 30, 500, 30 ), "Tier X Manager is unavailable." );
			return;
		}

		DifficultyDeltas deltas = tierXManager.OverriddenDifficultyDeltas;

		float y = 30;
		
		OverrideDifficulty = GUI.Toggle( new Rect( 10, y, 500, 50 ), OverrideDifficulty, "Override TierX Difficulty Deltas" );

		y += 50;

		// These are the defaults used when the sliders are hidden.
		float easy = 0;
		float challenging = 0;
		float difficult = 0;

		if( OverrideDifficulty )
		{
			GUI.Label( new Rect( 10, y, 500, 30 ), "Difficulty Deltas:");

			y += 30;

			GUI.Label( new Rect( 10, y, 500, 30 ), "Easy: " + deltas.Easy, textStyle );
			// The slider covers -30 to 10 and is rounded to a whole value, so the int casts below
			// drop nothing. For example, 3.6 becomes 4.
			easy = Mathf.Round( GUI.HorizontalSlider( new Rect( 10, y + 30, 400, 30 ), deltas.Easy, -30, 10 ) );
			// Each row is a 30-high label followed by a 30-high slider, so it takes 60 in total.
			y += 60;

			GUI.Label( new Rect( 10, y, 500, 30 ), "Challenging: " + deltas.Challenging, textStyle );
			challenging = Mathf.Round( GUI.HorizontalSlider( new Rect( 10, y + 30, 400, 30 ), deltas.Challenging, -30, 10 ) );
			y += 60;

			GUI.Label( new Rect( 10, y, 500, 30 ), "Difficult: " + deltas.Difficult, textStyle );
			difficult = Mathf.Round( GUI.HorizontalSlider( new Rect( 10, y + 30, 400, 30 ), deltas.Difficult, -30, 10 ) );
		}

		// GUI.changed reports any control edit made so far this frame, so the toggle alone also
		// triggers a write. With the override off, easy, challenging and difficult stay 0 and are
		// written as zero into the override deltas only.
		if( GUI.changed )
		{
			tierXManager.OverrideDifficultyDeltas = OverrideDifficulty;

			deltas.Easy = (int)easy;
			deltas.Challenging = (int)challenging;
			deltas.Difficult = (int)difficult;

			if( OverrideDifficulty && tierXManager.ThemeDescriptor != null && tierXManager.ThemeDescriptor.DifficultyDeltas != null )
			{
				// While overriding, the same values are also copied into the current theme's deltas,
				// but only when a theme and its deltas exist.
				deltas = tierXManager.ThemeDescriptor.DifficultyDeltas;

				deltas.Easy = (int)easy;
				deltas.Challenging = (int)challenging;
				deltas.Difficult = (int)difficult;
			}
		}
	}

	public override System.Collections.Generic.List< string > GetDirectoryList()
	{
		List<string> directoryList = new List< string > { "Career" };
		
		directoryList.Add( "World Tour" );
		
		return directoryList;
	}

	public override System.Collections.Generic.List<FancyDebugButtonFilter> GetFilterList()
	{
		return new List<FancyDebugButtonFilter> { };
	}
	
	
}
