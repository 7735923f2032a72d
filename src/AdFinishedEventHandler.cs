/// <summary>
/// Raised by an ad provider when a shown ad ends.
/// </summary>
public delegate void AdFinishedEventHandler(object sender, AdFinishedEventArgs args);
