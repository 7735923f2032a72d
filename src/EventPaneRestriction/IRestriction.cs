namespace EventPaneRestriction
{
	/// <summary>
	/// A restriction that locks an event pane: whether it applies, its bubble entries, and the
	/// button that helps the player meet it.
	/// </summary>
	public interface IRestriction
	{
		bool IsRestrictionActive();
		void RestrictionButtonPressed();
		string RestrictionButtonText();
		void AddRestrictionBubbleGraphics(EventPaneRestrictionBubble bubble);
	}
}
