using System;
using System.IO;

namespace FileWatcher
{
    /// <summary>
    /// Bundles the watcher, an untyped payload and a tag for reading it. Consumers must use ArgType
    /// to decide how to cast Arguments, because Arguments is only an Object.
    /// </summary>
    public class WatcherExEventArgs
    {
        /// <summary>
        /// The FileSystemWatcherEx that the event that was to be generated
        /// </summary>
        public FileSystemWatcherEx Watcher;

        /// <summary>
        /// The extra argument(s) that this event was supplied.
        /// </summary>
        public Object Arguments;

        /// <summary>
        /// The type of argument that Arguments is.
        /// </summary>
        public ArgumentType ArgType;

        /// <summary>
        /// The type of event to process.
        /// </summary>
        public NotifyFilters Filter;

		/// <summary>
		/// Construct a Event Item to store to the FileSystemWatcherEx object to listen for file events
		/// </summary>
		/// <param name="watcher"><see cref="FileWatcher.WatcherExEventArgs.Watcher"/></param>
		/// <param name="arguments"><see cref="FileWatcher.WatcherExEventArgs.Arguments"/></param>
		/// <param name="argType"><see cref="FileWatcher.WatcherExEventArgs.ArgType"/></param>
		/// <param name="filter"><see cref="FileWatcher.WatcherExEventArgs.Filter"/></param>
        public WatcherExEventArgs(FileSystemWatcherEx watcher,Object arguments, ArgumentType argType, NotifyFilters filter)
        {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
			Filter = filter;
        }

		/// <summary>
		/// Construct a Event Item to store to the FileSystemWatcherEx object to listen for file events
        /// <param name="watcher"><see cref="FileWatcher.WatcherExEventArgs.Watcher"/></param>
        /// <param name="arguments"><see cref="FileWatcher.WatcherExEventArgs.Arguments"/></param>
        /// <param name="argType"><see cref="FileWatcher.WatcherExEventArgs.ArgType"/></param>
		/// </summary>
        public WatcherExEventArgs(FileSystemWatcherEx watcher, Object arguments, ArgumentType argType)
        {
            Watcher = watcher;
            Arguments = arguments;
            ArgType = argType;
            // This overload always records Attributes as the filter. Callers that need any other
            // change kind must use the four-argument constructor.
            Filter = NotifyFilters.Attributes;
        }
    }
}
