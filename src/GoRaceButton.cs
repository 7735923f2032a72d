using UnityEngine;

/// <summary>
/// The button that goes on to the race, with its label.
/// </summary>
public class GoRaceButton : MonoBehaviour
{
	public SpriteText RaceText;
}
