namespace TapjoyUnity {
  /// <summary>
  /// The handler class for Tapjoy callbacks.
  /// </summary>
  public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks {

    /// <summary>
    /// Gets the Fyber User ID.
    /// </summary>
    /// <returns>The Fyber User ID.</returns>
    public override string GetFyberUserId() {
      // Always returns an empty string, never null.
      return string.Empty;
    }
  }
}
