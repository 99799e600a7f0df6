using System;
using System.Collections.Generic;
using System.IO;
using Valvinix.DL2.Management.Server.Control;
using Valvinix.DL2.Management.Services.Client.ContentService;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Server.Utility
{
	/// <summary>
	/// The folders and files of this machine's own disk, below the root that the setting
	/// LocalFileSystem.RootDirectory names (the user's documents folder by default).
	/// </summary>
	internal class LocalFileSystemProxy : IFileSystemProxy
	{
		public static string RootDirectory
		{
			get
			{
				return Config.Instance().GetConfigString("LocalFileSystem.RootDirectory", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
			}
		}

		/// <summary>
		/// The full paths of the folder's subfolders, in name order.
		/// </summary>
		public static string[] GetFolderList(string path)
		{
			string[] folders = Directory.GetDirectories(path);
			Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
			return folders;
		}

		/// <summary>
		/// The name a folder shows in the tree: its own name, or the whole path for a root.
		/// </summary>
		public static string GetNodeNameForPath(string path)
		{
			string name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
			return name.Length == 0 ? path : name;
		}

		public static bool DoesPathContainSubfolders(string path)
		{
			try
			{
				return Directory.GetDirectories(path).Length > 0;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		#region IFileSystemProxy Members

		/// <summary>
		/// The subfolders, then the files, of the folder. A folder entry has no size.
		/// </summary>
		public FileSystemEntryData[] GetItemListInFolder(string ipOfServer, AccessType accessTypeOfRequester, string folderName)
		{
			List<FileSystemContentDataEntry> entries = new List<FileSystemContentDataEntry>();
			foreach (string folder in GetFolderList(folderName))
				entries.Add(CreateEntry(new DirectoryInfo(folder), 0));
			string[] files = Directory.GetFiles(folderName);
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			foreach (string file in files)
			{
				FileInfo fileInfo = new FileInfo(file);
				entries.Add(CreateEntry(fileInfo, fileInfo.Length));
			}
			return entries.ToArray();
		}

		private static FileSystemContentDataEntry CreateEntry(FileSystemInfo info, long size)
		{
			FileSystemContentDataEntry entry = new FileSystemContentDataEntry();
			entry.Name = info.Name;
			entry.AbsolutePath = info.FullName;
			entry.SharePath = info.FullName;
			entry.RelativePath = info.FullName.Substring(Path.GetDirectoryName(info.FullName).Length);
			entry.Date = info.LastWriteTime;
			entry.Size = size;
			return entry;
		}

		public void DeleteItem(FileSystemEntryData itemToDelete)
		{
			if (Directory.Exists(itemToDelete.AbsolutePath))
				FileSystemTools.DeleteFolder(itemToDelete.AbsolutePath);
			else
				FileSystemTools.DeleteFile(itemToDelete.AbsolutePath);
		}

		public void RenameItem(FileSystemEntryData itemToRename, string newName)
		{
			string newPath = Path.Combine(Path.GetDirectoryName(itemToRename.AbsolutePath), newName);
			if (Directory.Exists(itemToRename.AbsolutePath))
				Directory.Move(itemToRename.AbsolutePath, newPath);
			else
				File.Move(itemToRename.AbsolutePath, newPath);
		}

		public void TouchItem(FileSystemEntryData itemToTouch)
		{
			File.SetLastWriteTime(itemToTouch.AbsolutePath, DateTime.Now);
		}

		#endregion
	}
}
