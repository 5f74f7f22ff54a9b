namespace CasioEventLogger.Droid
{
    /// <summary>
    /// The Android side of the event logger. On Android the Personal folder is the app's files
    /// folder, where the portable logger already keeps its file, so nothing more is needed here;
    /// EDIFICE.Droid's MainActivity.cs names this namespace in a using only.
    /// </summary>
    internal static class EventLoggerDroid
    {
    }
}
