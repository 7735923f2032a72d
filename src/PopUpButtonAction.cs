/// <summary>
/// What a popup button does.
/// </summary>
public delegate void PopUpButtonAction();
