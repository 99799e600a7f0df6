using System.Collections.Generic;

namespace FileWatcher
{
	/// <summary>
	/// A list of FileSystemWatcherEx Objects.
	/// </summary>
    public class WatchersExList : List<FileSystemWatcherEx>
    {
  
		/// <summary>
		/// Constructor.
		/// </summary>
        public WatchersExList():base()
        {
            
        }
    }
}
