using System;
using System.IO;

namespace FileWatcher
{
	/// <summary>
	/// The kinds of argument a WatcherExEventArgs carries.
	/// </summary>
	public enum ArgumentType
	{
		FileSystem,
		Renamed,
		Error
	}

	public delegate void WatcherExEventHandler(object sender, WatcherExEventArgs e);

	/// <summary>
	/// What a WatcherEx watches, and how.
	/// </summary>
	public class WatcherInfo
	{
		public string WatchPath;
		public bool IncludeSubFolders;
		public NotifyFilters ChangesFilters;
		public WatcherChangeTypes WatchesFilters;
		public bool WatchForDisposed;
		public bool WatchForError;
		public int BufferKBytes;
		public int MonitorPathInterval;
	}

	/// <summary>
	/// A FileSystemWatcher that a WatcherEx owns.
	/// </summary>
	public class FileSystemWatcherEx : FileSystemWatcher
	{
		public FileSystemWatcherEx(string path) : base(path)
		{
		}
	}

	/// <summary>
	/// Watches a folder as its WatcherInfo says, and raises EventCreated for each file or folder
	/// created there.
	/// </summary>
	public class WatcherEx : IDisposable
	{
		private readonly WatcherInfo watcherInfo;
		private readonly WatchersExList watchers = new WatchersExList();

		public event WatcherExEventHandler EventCreated;

		public WatcherEx(WatcherInfo watcherInfo)
		{
			this.watcherInfo = watcherInfo;
		}

		public void Start()
		{
			FileSystemWatcherEx watcher = new FileSystemWatcherEx(watcherInfo.WatchPath);
			watcher.IncludeSubdirectories = watcherInfo.IncludeSubFolders;
			watcher.NotifyFilter = watcherInfo.ChangesFilters;
			if (watcherInfo.BufferKBytes > 0)
				watcher.InternalBufferSize = watcherInfo.BufferKBytes * 1024;
			if ((watcherInfo.WatchesFilters & WatcherChangeTypes.Created) != 0)
			{
				watcher.Created += delegate (object sender, FileSystemEventArgs e)
				{
					WatcherExEventHandler handler = EventCreated;
					if (handler != null)
						handler(this, new WatcherExEventArgs(watcher, e, ArgumentType.FileSystem, watcherInfo.ChangesFilters));
				};
			}
			watcher.EnableRaisingEvents = true;
			watchers.Add(watcher);
		}

		public void Dispose()
		{
			foreach (FileSystemWatcherEx watcher in watchers)
				watcher.Dispose();
			watchers.Clear();
		}
	}
}
