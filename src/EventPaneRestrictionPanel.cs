using UnityEngine;

/// <summary>
/// Stands in for the race button when the player's car may not race the event, telling which cars may.
/// </summary>
public class EventPaneRestrictionPanel : MonoBehaviour
{
	public EventPaneRestrictionBubble RestrictionBubble;

	/// <summary>
	/// The panel shows only when the current car is none of the event's cars, so each is unmet.
	/// </summary>
	public void Setup(MultiplayerEventMetadata eventMetadata)
	{
		foreach (string car in eventMetadata.CarModels)
		{
			RestrictionBubble.AddRestriction(LocalisationManager.Translate(CarDatabase.Instance.GetCar(car).LongName), "CarRenders." + car, true);
		}
	}

	public void AnimateRestriction()
	{
		gameObject.SetActive(true);
	}
}
