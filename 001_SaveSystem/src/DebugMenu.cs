/// <summary>
/// Debug switches, all off by default.
/// </summary>
public static class DebugMenu
{
    /// <summary>
    /// Logs each dialogue line shown and each cross or special token unlocked.
    /// </summary>
    public static bool DEBUG_LOG = false;

    /// <summary>
    /// Plays only the first line of each dialogue and applies the token actions of the others at
    /// once.
    /// </summary>
    public static bool DEBUG_LIMITDIALOG = false;
}
