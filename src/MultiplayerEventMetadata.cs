using System;
using System.Collections.Generic;

/// <summary>
/// A multiplayer event.
/// </summary>
[Serializable]
public class MultiplayerEventMetadata : IEventMetadata
{
	public int ID { get; set; }
	public SeasonEventType EventType { get; set; }
	public string Icon { get; set; }
	public string Feature { get; set; }

	/// <summary>
	/// Text keys of the event's title, description and narrative.
	/// </summary>
	public string Title { get; set; }
	public string Description { get; set; }
	public string Narrative { get; set; }

	public EventTheme Theme { get; set; } = new EventTheme();
	public float RPMultiplier { get; set; } = 1f;

	/// <summary>
	/// The cars the event may be raced in; any car when empty.
	/// </summary>
	public List<string> CarModels { get; set; } = new List<string>();

	/// <summary>
	/// When the event ends, in UTC.
	/// </summary>
	public DateTime EndTime { get; set; }

	public string GetTitle()
	{
		return Title;
	}

	public string GetDescription()
	{
		return Description;
	}

	public string GetNarrative()
	{
		return Narrative;
	}

	public bool IsActive()
	{
		return CSRDateTime.UtcNow < EndTime;
	}

	/// <summary>
	/// Days, hours and minutes left, e.g. "1d 02h 03m", with seconds added when asked; nothing left
	/// reads as zero.
	/// </summary>
	public string GetTimeRemainingString(bool showSeconds)
	{
		TimeSpan left = IsActive() ? EndTime - CSRDateTime.UtcNow : TimeSpan.Zero;
		string text = string.Format("{0}d {1:00}h {2:00}m", (int)left.TotalDays, left.Hours, left.Minutes);
		return showSeconds ? text + string.Format(" {0:00}s", left.Seconds) : text;
	}

	public bool DoesMeetRestrictions(CarPhysicsSetup physicsSetup)
	{
		return CarModels.Count == 0 || CarModels.Contains(physicsSetup.CarDBKey);
	}

	/// <summary>
	/// Introduces the event with its title and description; the button runs onDismiss.
	/// </summary>
	public void ShowIntroPopup(PopUpButtonAction onDismiss)
	{
		PopUpManager.Instance.TryShowPopUp(new PopUp
		{
			Title = Title,
			BodyText = Description,
			ConfirmText = "TEXT_BUTTON_OK",
			ConfirmAction = onDismiss,
		});
	}

	public void Initialise()
	{
	}

	public bool HasDependencies()
	{
		return !string.IsNullOrEmpty(Icon) || !string.IsNullOrEmpty(Feature);
	}
}
