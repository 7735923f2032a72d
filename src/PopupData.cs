using System;

/// <summary>
/// A popup described in configuration: its texts, the requirements under which it shows, and the
/// action (a PopupDataActionBase class, named with or without that suffix) its confirm runs.
/// </summary>
[Serializable]
public class PopupData
{
	public string Title = string.Empty;
	public string Body = string.Empty;
	public string ConfirmText = "TEXT_BUTTON_OK";
	public EligibilityRequirements Requirements = new EligibilityRequirements();
	public string ConfirmActionType;
	public EligibilityConditionDetails ConfirmActionDetails = new EligibilityConditionDetails();

	public string TitleText
	{
		get { return Title; }
	}

	public void Initialise()
	{
		Requirements.Initialise();
	}

	public virtual bool IsEligible(IGameState gs)
	{
		return Requirements.IsEligible(gs);
	}

	/// <summary>
	/// The popup; confirming it runs the data's action, then confirmAction.
	/// </summary>
	public PopUp GetPopup(PopUpButtonAction confirmAction)
	{
		return new PopUp
		{
			Title = Title,
			BodyText = Body,
			ConfirmText = ConfirmText,
			ConfirmAction = () =>
			{
				if (!string.IsNullOrEmpty(ConfirmActionType))
				{
					CreateAction().Execute(ConfirmActionDetails);
				}
				confirmAction();
			},
		};
	}

	private PopupDataActionBase CreateAction()
	{
		Type type = typeof(PopupData).Assembly.GetType(ConfirmActionType + "PopupDataAction") ?? typeof(PopupData).Assembly.GetType(ConfirmActionType);
		return (PopupDataActionBase)Activator.CreateInstance(type);
	}
}
