using System;
using System.Collections.Generic;
using System.IO;

namespace Valvinix.DL2.Tools
{
	public sealed class FileSystemTools
	{
		private static readonly List<string> filesToRemove = new List<string>();

		private FileSystemTools()
		{
		}

		/// <summary>
		/// False when another handle holds the file, so that it can be neither written nor deleted.
		/// A file that is not there can be modified.
		/// </summary>
		public static bool CanModifyFile(string path)
		{
			if (!File.Exists(path))
				return true;
			try
			{
				using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				{
				}
				return true;
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		public static void DeleteFile(string path)
		{
			if (File.Exists(path))
			{
				File.SetAttributes(path, FileAttributes.Normal);
				File.Delete(path);
			}
		}

		public static void DeleteFolder(string path)
		{
			if (Directory.Exists(path))
				Directory.Delete(path, true);
		}

		/// <summary>
		/// Empties the folder and keeps the folder itself.
		/// </summary>
		public static void DeleteAllFilesAndFolders(string path)
		{
			foreach (string file in Directory.GetFiles(path))
				DeleteFile(file);
			foreach (string folder in Directory.GetDirectories(path))
				DeleteFolder(folder);
		}

		/// <summary>
		/// A file in use is removed when this program ends, which a restart of the server does.
		/// </summary>
		public static void RemoveFileAtReboot(string path)
		{
			lock (filesToRemove)
			{
				if (filesToRemove.Count == 0)
					AppDomain.CurrentDomain.ProcessExit += delegate { RemoveFiles(); };
				filesToRemove.Add(path);
			}
		}

		private static void RemoveFiles()
		{
			lock (filesToRemove)
			{
				foreach (string path in filesToRemove)
				{
					try
					{
						DeleteFile(path);
					}
					catch (Exception ex)
					{
						MemoryLogger.LogWriteException(ex);
					}
				}
			}
		}

		public static int GetFreeDiskSpaceInMegs(string driveLetter)
		{
			return (int)(GetDrive(driveLetter).AvailableFreeSpace / (1024 * 1024));
		}

		public static int GetTotalDiskSpaceInMegs(string driveLetter)
		{
			return (int)(GetDrive(driveLetter).TotalSize / (1024 * 1024));
		}

		/// <summary>
		/// A drive letter such as "D" names a drive on Windows; where there are no drive letters,
		/// it stands for the file system root.
		/// </summary>
		private static DriveInfo GetDrive(string driveLetter)
		{
			if (Path.DirectorySeparatorChar == '/' && driveLetter.Length == 1 && Char.IsLetter(driveLetter[0]))
				return new DriveInfo("/");
			return new DriveInfo(driveLetter);
		}
	}
}
