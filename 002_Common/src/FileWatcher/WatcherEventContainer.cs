/*
 * Declares the kinds of argument a file watcher can report, and the handler signatures for
 * path-availability, plain and extended watcher events.
 */
namespace FileWatcher
{
    public enum ArgumentType
    {
        FileSystem = 0,
        Renamed = 1,
        Error = 2,
        StandardEvent = 3,
        PathAvailability = 4,
    }

    public delegate void PathAvailabilityHandler(object sender, PathAvailablitiyEventArgs e);

    public delegate void WatcherEventHandler(object sender, WatcherEventArgs e);

    public delegate void WatcherExEventHandler(object sender, WatcherExEventArgs e);
}
