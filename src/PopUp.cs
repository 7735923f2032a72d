/// <summary>
/// A popup to show: its texts (localisation keys unless said to be translated), picture and
/// buttons.
/// </summary>
public class PopUp
{
	public string Title { get; set; }
	public string BodyText { get; set; }
	public bool BodyAlreadyTranslated { get; set; }
	public string ConfirmText { get; set; }
	public string CancelText { get; set; }
	public PopUpButtonAction ConfirmAction { get; set; }
	public PopUpButtonAction CancelAction { get; set; }
	public string BundledGraphicPath { get; set; }
	public string ImageCaption { get; set; }
	public bool IsCrewLeader { get; set; }
	public bool UseImageCaptionForCrewLeader { get; set; }
	public bool IsBig { get; set; }
}
