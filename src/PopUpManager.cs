using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows popups one at a time; the others wait in order of priority, then of arrival.
/// </summary>
public class PopUpManager : MonoBehaviour
{
	public enum ePriority
	{
		Default,
		Objective,
	}

	public static PopUpManager Instance { get; private set; }

	public string graphics_agentPrefab
	{
		get { return "Characters/Agent"; }
	}

	public string graphics_raceOfficialPrefab
	{
		get { return "Characters/RaceOfficial"; }
	}

	/// <summary>
	/// The popup on screen; null when none is.
	/// </summary>
	public PopUp ShownPopUp { get; private set; }

	private readonly List<KeyValuePair<PopUp, ePriority>> waiting = new List<KeyValuePair<PopUp, ePriority>>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the popup, or queues it behind the one shown. Refuses a popup with the same title and
	/// body as one shown or waiting.
	/// </summary>
	public bool TryShowPopUp(PopUp popUp, ePriority priority = ePriority.Default, object context = null)
	{
		if (popUp == null || IsSame(ShownPopUp, popUp) || waiting.Exists(entry => IsSame(entry.Key, popUp)))
		{
			return false;
		}
		int index = waiting.FindIndex(entry => entry.Value < priority);
		waiting.Insert(index < 0 ? waiting.Count : index, new KeyValuePair<PopUp, ePriority>(popUp, priority));
		if (ShownPopUp == null)
		{
			ShowNext();
		}
		return true;
	}

	/// <summary>
	/// The confirm button: closes the popup, runs its confirm action, then shows the next.
	/// </summary>
	public void ConfirmPopUp()
	{
		Close(ShownPopUp.ConfirmAction);
	}

	public void CancelPopUp()
	{
		Close(ShownPopUp.CancelAction);
	}

	private void Close(PopUpButtonAction action)
	{
		ShownPopUp = null;
		if (action != null)
		{
			action();
		}
		if (ShownPopUp == null)
		{
			ShowNext();
		}
	}

	private void ShowNext()
	{
		if (waiting.Count > 0)
		{
			ShownPopUp = waiting[0].Key;
			waiting.RemoveAt(0);
		}
	}

	private static bool IsSame(PopUp a, PopUp b)
	{
		return a != null && a.Title == b.Title && a.BodyText == b.BodyText;
	}
}
