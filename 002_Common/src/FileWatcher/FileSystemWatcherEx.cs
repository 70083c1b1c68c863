using System.IO;

namespace FileWatcher
{
    /// <summary>
    /// Watches a folder and its subfolders and raises the WatcherEx events for files created,
    /// deleted and written to; Arguments carries the FileSystemEventArgs.
    /// </summary>
    public class FileSystemWatcherEx : FileSystemWatcher
    {
        public event WatcherExEventHandler EventCreated;
        public event WatcherExEventHandler EventDeleted;
        public event WatcherExEventHandler EventChangedLastWrite;

        public FileSystemWatcherEx(string path)
            : base(path)
        {
            IncludeSubdirectories = true;
            NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
            Created += (s, e) => EventCreated?.Invoke(this, new WatcherExEventArgs(this, e, ArgumentType.FileSystem, NotifyFilters.FileName));
            Deleted += (s, e) => EventDeleted?.Invoke(this, new WatcherExEventArgs(this, e, ArgumentType.FileSystem, NotifyFilters.FileName));
            Changed += (s, e) => EventChangedLastWrite?.Invoke(this, new WatcherExEventArgs(this, e, ArgumentType.FileSystem, NotifyFilters.LastWrite));
        }
    }
}
