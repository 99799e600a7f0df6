/*
 * Event data that carries one flag telling handlers whether a path is currently available.
 */
using System;
using FileWatcher;

namespace FileWatcher
{
	public class PathAvailablitiyEventArgs : EventArgs
	{
		public bool PathIsAvailable;

		public PathAvailablitiyEventArgs( bool available )
		{
			this.PathIsAvailable = available;
		}
	}
}
