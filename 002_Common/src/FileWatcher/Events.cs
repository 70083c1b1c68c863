/*
 * Event argument and list types for file-system watching. PathAvailablitiyEventArgs carries only a
 * flag saying whether a path is available. WatcherEventArgs and WatcherExEventArgs each pair a
 * watcher with an untyped payload, its ArgumentType and a NotifyFilters value; the first wraps
 * FileSystemWatcher and the second FileSystemWatcherEx.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FileWatcher
{
    public class PathAvailablitiyEventArgs : System.EventArgs
    {
        public bool PathIsAvailable { get; set; }

        public PathAvailablitiyEventArgs(bool available)
        {
            PathIsAvailable = available;
        }
    }

    /// <summary>
    /// Adds nothing to List; it only gives the watcher collection its own type name.
    /// </summary>
    public class WatchersList : List<FileSystemWatcher> { }

    public class WatcherEventArgs
    {
        public FileSystemWatcher Watcher { get; set; }
        public object Arguments { get; set; }
        public ArgumentType ArgType { get; set; }
        public NotifyFilters Filter { get; set; }

        public WatcherEventArgs(FileSystemWatcher watcher, object arguments, ArgumentType argType, NotifyFilters filter)
        {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            Filter = filter;
        }
        public WatcherEventArgs(FileSystemWatcher watcher, object arguments, ArgumentType argType)
        {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            // The constructor without a filter sets Attributes, so Filter is never left at its
            // default value.
            Filter = NotifyFilters.Attributes;
        }
    }
    public class WatcherExEventArgs
    {
        public FileSystemWatcherEx Watcher { get; set; }
        public object Arguments { get; set; }
        public ArgumentType ArgType { get; set; }
        public NotifyFilters Filter { get; set; }

        public WatcherExEventArgs(FileSystemWatcherEx watcher, object arguments, ArgumentType argType, NotifyFilters filter)
        {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            Filter = filter;
        }
        public WatcherExEventArgs(FileSystemWatcherEx watcher, object arguments, ArgumentType argType)
        {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            Filter = NotifyFilters.Attributes;
        }
    }
    /// <summary>
    /// Same as WatchersList, for FileSystemWatcherEx.
    /// </summary>
    public class WatchersExList : List<FileSystemWatcherEx> { }

}
