/// <summary>
/// Whether a broadcast message requires at least one listener
/// </summary>
public enum MessengerMode
{
    /// <summary>
    /// This is the zero value, so the default mode needs no listener.
    /// </summary>
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER
}
