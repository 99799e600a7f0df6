/*
 * Manages a fixture's media content tree on disk and the DMX number kept for each folder and file
 * under a registry key, and notifies a content manager client of changes. All paths come from two
 * configured roots: a directory for the files and an HKLM key path for DMX numbers and cached
 * media analysis, each split into an access-type subfolder, then folder and file names. Most
 * public operations check existence on disk, validate, capture a FolderData or FileData snapshot,
 * change disk and registry, then hand the snapshot to the content manager; errors are logged and
 * rethrown with a short message. A file watcher started by the static constructor feeds newly
 * created public files into the same refresh path, and the delete paths also clear thumbnails and
 * numbered cache files.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using Valvinix.DL2.Tools;

namespace Valvinix.DL2.Management.Tools
{
	/// <summary>
	/// Every member is static and reads the configuration loaded once by the static constructor;
	/// there is no per-instance state.
	/// </summary>
	public class FileSystem
	{
		private static string contentRootPath;
		/// <summary>
		/// Key path under HKLM (every registry call in this class passes Registry.LocalMachine)
		/// that the access-type folder keys sit beneath; each GetRegKey* path starts with it.
		/// </summary>
		private static string contentRootKeyString;
		/// <summary>
		/// When false, each ContentManager* wrapper returns at once, so disk and registry changes
		/// still happen but the content manager is not told about them.
		/// </summary>
		private static bool contentManagerActive = true;
		/// <summary>
		/// Stays null when the public root directory is missing at startup; held in a static field
		/// so the watcher object stays referenced after the constructor returns.
		/// </summary>
		private static FileWatcher.WatcherEx fileWatcher = null;
		
		/// <summary>
		/// Runs once, before the first use of any member. Configuration is read before the watcher
		/// starts, so the Created handler already sees the final contentManagerActive value. The
		/// watcher filters on file and directory name changes in all subfolders, but only the
		/// Created event is subscribed. The directory test happens only here: if the public root
		/// appears later, nothing is watched.
		/// </summary>
		static FileSystem()
		{
			contentRootPath = "D:\\DigitalLight\\ContentRoot";
			contentRootPath = Config.Instance().GetConfigString("ContentRootPath", contentRootPath);
			
			contentRootKeyString = "";
			contentRootKeyString = Config.Instance().GetConfigString("ContentRootKeyString", contentRootKeyString);
			
			contentManagerActive = Config.Instance().GetConfigBool ("ContentManagerActive", contentManagerActive);
			
			if (Directory.Exists(ContentManager.PUBLIC_FOLDER_ROOT_FULL_PATH) == true) {
				FileWatcher.WatcherInfo watcherInfo = new FileWatcher.WatcherInfo ();
				watcherInfo.ChangesFilters = NotifyFilters.FileName | NotifyFilters.DirectoryName;
				watcherInfo.IncludeSubFolders = true;
				watcherInfo.WatchesFilters = WatcherChangeTypes.All;
				watcherInfo.WatchForDisposed = false;
				watcherInfo.WatchForError = false;
				watcherInfo.WatchPath = ContentManager.PUBLIC_FOLDER_ROOT_FULL_PATH;
				watcherInfo.BufferKBytes = 8;
				watcherInfo.MonitorPathInterval = 250;
				fileWatcher = new FileWatcher.WatcherEx(watcherInfo);
				fileWatcher.EventCreated += new FileWatcher.WatcherExEventHandler(fileWatcher_Created);
				fileWatcher.Start();
			}
		}
		
		/// <summary>
		/// Runs for every created file or directory. A directory fails the File.Exists test inside
		/// WaitUntilFileIsReady, so only files reach the refresh; a file still growing after the
		/// wait limit is not refreshed by this handler.
		/// </summary>
		private static void fileWatcher_Created(System.Object sender, FileWatcher.WatcherExEventArgs e)
		{
			FileSystemEventArgs args = (FileSystemEventArgs)e.Arguments;
			if (WaitUntilFileIsReady (args.FullPath) == true) {
				ContentManagerRefreshMediaFile (args.FullPath);
			}
		}
		
		/// <summary>
		/// Treats a file as ready once two length reads 250 ms apart agree, trying at most 80 times
		/// (about 20 seconds). Example: length 0 at entry, then 4096, 8192, 8192 on the polls: the
		/// third poll matches and true is returned after 750 ms. A missing file returns false at
		/// once and any IO error returns false. The thread sleeps in place, so the caller is
		/// blocked for the whole wait.
		/// </summary>
		private static bool WaitUntilFileIsReady(string path)
		{
			try {
				int trialCount = 0;
				bool ready = false;
				
				if (File.Exists(path) == true) {
					FileInfo fileInfo = new FileInfo(path);
					
					long savedLength = fileInfo.Length;
					while ((ready == false) && (trialCount < 80)) {
						System.Threading.Thread.Sleep(250);
						trialCount++;
						fileInfo.Refresh();
						
						long currentLength = fileInfo.Length;
						if (currentLength == savedLength)
							ready = true;
						savedLength = currentLength;
					}
				}
				return ready;
			} catch (Exception) {
				return false;
			}
		}
		
		/// <summary>
		/// Builds a new object on every get, so each read looks up the local IP address, host name
		/// and configuration again. MinUserContentFolder is an instance member set to 2 here, so
		/// the FixtureData.MinUserContentFolder range checks further down go through this property
		/// and rebuild the whole object each time.
		/// </summary>
		public static FixtureData FixtureData
		{
			get {
				FixtureData fixtureData = new FixtureData();
				fixtureData.IpAddress = NetworkTools.LocalIpAddress.ToString();
				fixtureData.FixtureId = ConfigurationSystem.FixtureId;
				fixtureData.FixtureName = ConfigurationSystem.FixtureName;
				fixtureData.Hostname = Dns.GetHostName();
				fixtureData.UniqueNumber = ConfigurationSystem.FixtureUniqueNumber;
				fixtureData.SoftwareVersion = ApplicationTools.AssemblyVersion;
				fixtureData.Model = ConfigurationSystem.Model;
				fixtureData.MinUserContentFolder = 2;
				fixtureData.PublicFolderShare = GetSharePublicFolderPath();
				// The default pattern starts with (?i), so matching ignores case; the description
				// on the next line is a separate literal, not generated from the pattern.
				fixtureData.MediaFileFilterRegex = Config.Instance().GetConfigString("MediaFileFilterRegex", "(?i).*?\\.jpeg|.*?\\.jpg|.*?\\.jpe|.*?\\.gif|.*?\\.png|.*?\\.bmp|.*?\\.tga|.*?\\.avi|.*?\\.mov|.*?\\.mpa|.*?\\.mpe|.*?\\.mpg|.*?\\.mpeg|.*?\\.wav|.*?\\.m2v|.*?\\.mp4|.*?\\.divx|.*?\\.m2t|.*?\\.wmv");
				fixtureData.MediaFileFilterDesc = Config.Instance().GetConfigString("MediaFileFilterDesc", "Media files must be one of the following, *.jpg, *.gif, *.png, *.avi, *.mov, *.bmp, *.mpg, *.m2v, *.mpv, *.mp4, *.divx, *.m2t, *.wmv");

				return fixtureData;
			}
		}

		////////////////////////////////////////////////////////////////////
		// Content Manager
		////////////////////////////////////////////////////////////////////
		public static void ContentManagerRefreshMediaFile(string fileFullPath)
		{
			// Re-reads a public file from disk and registry and sends it to the content manager
			// with the file's current DMX. The folder name is the file's parent directory name, so
			// the path must name a file directly inside a public folder; anything else makes
			// GetFileData throw, which is only logged here.
			if (contentManagerActive == false) {
				return;
			}
			
			try {
				MemoryLogger.LogWriteInfo (String.Format ("{0} {1}", "ContentManagerRefreshMediaFile", fileFullPath));

				ContentManager contentManager = ContentManagerClient.GetContentManager();
				if (contentManager == null) {
					MemoryLogger.LogWriteInfo ("failed to get content manager");
					return;
				}

				// need to make sure we are using current version of the given file
				ThumbnailCreator.RemoveThumbnailFromCache (fileFullPath, RootFileType.Media, AccessType.Public);

				String folder = new FileInfo(fileFullPath).Directory.Name;
				String file = new FileInfo (fileFullPath).Name;
				// For a public movie file whose analysis values are missing or zero, GetFileData
				// runs the media analysis first, so this call can take as long as that analysis.
				FileData fileData = GetFileData(AccessType.Public, folder, file);
				contentManager.EditMediaFile (fileData, fileData.Dmx);
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
		}
		
		/// <summary>
		/// Shared pattern of every ContentManager* wrapper: no-op when inactive, fetch the client
		/// per call, log a null client or any exception and never throw. The caller's registry
		/// change therefore stands even if the content manager was not updated.
		/// </summary>
		public static void ContentManagerEditMediaFile(FileData fileData, int dmx)
		{
			if (contentManagerActive == false) {
				return;
			}
			
			try {
				ContentManager contentManager = ContentManagerClient.GetContentManager();
				if (contentManager == null) {
					MemoryLogger.LogWriteInfo ("failed to get content manager");
					return;
				}

				contentManager.EditMediaFile (fileData, dmx);
				MemoryLogger.LogWriteInfo ("editing media file dmx " + dmx.ToString ());

			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
		}
		
		/// <summary>
		/// Same guard and error handling as above; RenamePublicFile passes the absolute path of the
		/// renamed file as newFile.
		/// </summary>
		public static void ContentManagerEditMediaFile(FileData fileData, string newFile)
		{
			if (contentManagerActive == false) {
				return;
			}
			
			try {
				ContentManager contentManager = ContentManagerClient.GetContentManager();
				if (contentManager == null) {
					MemoryLogger.LogWriteInfo ("failed to get content manager");
					return;
				}
				contentManager.EditMediaFile (fileData, newFile);
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
		}
		
		/// <summary>
		/// DMX 0 is sent here when a folder is deleted or reset.
		/// </summary>
		public static void ContentManagerEditMediaFolder(FolderData folderData, int dmx)
		{
			if (contentManagerActive == false) {
				return;
			}
			
			try {
				ContentManager contentManager = ContentManagerClient.GetContentManager();
				if (contentManager == null) {
					MemoryLogger.LogWriteInfo ("failed to get content manager");
					return;
				}
				contentManager.EditMediaFolder (folderData, dmx);
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
		}
		
		/// <summary>
		/// RenamePublicFolder passes the absolute path of the renamed folder as newFolder, together
		/// with the snapshot taken before the move.
		/// </summary>
		public static void ContentManagerEditMediaFolder(FolderData folderData, string newFolder)
		{
			if (contentManagerActive == false) {
				return;
			}
			
			try {
				ContentManager contentManager = ContentManagerClient.GetContentManager();
				if (contentManager == null) {
					MemoryLogger.LogWriteInfo ("failed to get content manager");
					return;
				}
				contentManager.EditMediaFolder (folderData, newFolder);
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
		}
		
		/// <summary>
		/// Called by ClearAllPublicFolderDmx before it deletes the folder registry keys.
		/// </summary>
		public static void ContentManagerRemoveAllMediaFolders()
		{
			if (contentManagerActive == false) {
				return;
			}
			
			try {
				ContentManager contentManager = ContentManagerClient.GetContentManager();
				if (contentManager == null) {
					MemoryLogger.LogWriteInfo ("failed to get content manager");
					return;
				}
				contentManager.RemoveAllMediaFolders();
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
		}
		
		/// <summary>
		/// Called at the end of SetAllPublicContentDmx, after all imported values have been
		/// applied.
		/// </summary>
		public static void ContentManagerRefreshAllContent()
		{
			if (contentManagerActive == false) {
				return;
			}
			
			try {
				ContentManager contentManager = ContentManagerClient.GetContentManager();
				if (contentManager == null) {
					MemoryLogger.LogWriteInfo ("failed to get content manager");
					return;
				}
				contentManager.RefreshAllContent();
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
		}

		public static string GetAbsoluteFolderPath(AccessType folderAccessType)
		{
			// The enum name plus "Folder" gives the subdirectory, e.g. Public becomes
			// <contentRootPath>\PublicFolder.
			return Path.Combine(contentRootPath, folderAccessType.ToString() + "Folder");
		}
		
		public static string GetAbsoluteFolderPath(AccessType folderAccessType, string folder)
		{
			// The folder name goes through CombineWithinBase, so a name such as "..\\x" throws
			// ArgumentException; DoesFolderExist and everything built on it inherit this.
			return CombineWithinBase(GetAbsoluteFolderPath(folderAccessType), folder);
		}
		
		public static string GetAbsoluteFilePath(AccessType folderAccessType, string folder, string file)
		{
			// The file name is checked against the folder path, so it cannot point outside that
			// folder.
			return CombineWithinBase(GetAbsoluteFolderPath(folderAccessType, folder), file);
		}

		// combines the given name with the base path, the result must stay inside the base path
		private static string CombineWithinBase(string basePath, string name)
		{
			// Both paths are normalised with Path.GetFullPath, trailing separators trimmed, then
			// compared ignoring case. Example: base C:\Root\PublicFolder with name
			// "..\\PrivateFolder" gives C:\Root\PrivateFolder, which neither equals the base nor
			// starts with "C:\Root\PublicFolder\", so it throws. An empty name equals the base and
			// passes. The separator in the prefix test stops "PublicFolderX" from passing as
			// inside "PublicFolder". A rooted name replaces the base in Path.Combine and fails the
			// test. The un-normalised combined string is returned.
			string combined = Path.Combine(basePath, name);
			string fullBase = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string fullCombined = Path.GetFullPath(combined).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			if ((String.Compare(fullCombined, fullBase, StringComparison.OrdinalIgnoreCase) != 0) &&
				(fullCombined.StartsWith(fullBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase) == false)) {
				throw new ArgumentException(String.Format("Invalid name. ({0})", name));
			}
			return combined;
		}

		public static string GetSharePublicFolderPath()
		{
			// UNC share path built from the local IP, e.g. \\<ip>\PublicFolder; folder and file
			// names are appended to it by the two methods below.
			return String.Format("\\\\{0}\\{1}", NetworkTools.LocalIpAddress.ToString(), "PublicFolder");
		}

		public static string GetShareFolderPath(AccessType folderAccessType, string folder)
		{
			// Non-public access returns an empty string, so SharePath in FolderData and FileData
			// is empty for private content.
			if (AccessType.Public == folderAccessType) {
				return String.Format("{0}\\{1}", GetSharePublicFolderPath(), folder);
			} else {
				return "";
			}
		}

		public static string GetShareFilePath(AccessType fileAccessType, string folder, string file)
		{
			if (AccessType.Public == fileAccessType) {
				return String.Format("{0}\\{1}", GetShareFolderPath(AccessType.Public, folder), file);
			} else {
				return "";
			}
		}

		public static string GetRelativeFolderPath(AccessType folderAccessType, string folder)
		{
			// Example: Public with "Show" gives \PublicFolder\Show; used for
			// FolderData.RelativePath and error messages, and not passed through
			// CombineWithinBase.
			return String.Format("\\{0}\\{1}", folderAccessType.ToString() + "Folder", folder);
		}
		
		public static string GetRelativeFilePath(AccessType folderAccessType, string folder, string file)
		{
			return String.Format("{0}\\{1}", GetRelativeFolderPath(folderAccessType, folder), file);
		}
		
		public static string GetRegKeyFolderPath(AccessType folderAccessType)
		{
			// Folder and file keys nest below this one, e.g. <key>\PublicFolder\Show\clip.mpg
			// holds the Dmx value and the media analysis values of that file.
			string fullKeyPath = String.Format("{0}\\{1}", contentRootKeyString, folderAccessType.ToString() + "Folder");
			return fullKeyPath;
		}
		
		public static string GetRegKeyFolderPath(AccessType folderAccessType, string folder)
		{
			string fullKeyPath = String.Format("{0}\\{1}", GetRegKeyFolderPath(folderAccessType), folder);
			return fullKeyPath;
		}
		
		public static string GetRegKeyFilePath(AccessType fileAccessType, string folder, string file)
		{
			string fullKeyPath = String.Format("{0}\\{1}", GetRegKeyFolderPath(fileAccessType, folder), file);
			return fullKeyPath;
		}

		public static string GetRegKeyObjectPath(AccessType objectFileAccessType)
		{
			// Object keys sit beside the folder keys, e.g. <key>\PublicObject\<obj>.
			return String.Format("{0}\\{1}", contentRootKeyString, objectFileAccessType.ToString() + "Object");
		}
		
		public static string GetRegKeyObjectPath(AccessType objectFileAccessType, string obj)
		{
			return String.Format("{0}\\{1}", GetRegKeyObjectPath(objectFileAccessType), obj);
		}

		////////////////////////////////////////////////////////////////////
		// Folder
		////////////////////////////////////////////////////////////////////
		public static bool DoesFolderExist(AccessType folderAccessType, string folder)
		{
			// Throws ArgumentException, rather than returning false, for a name that leaves the
			// access folder.
			string folderPath = GetAbsoluteFolderPath(folderAccessType, folder);
			return Directory.Exists(folderPath);
		}
		
		public static FolderData GetFolderData(AccessType folderAccessType, string folder)
		{
			// FileCount counts only files directly inside the folder. Dmx comes from the registry
			// and is -1 when the read fails. The wrapped message uses e.ToString(), so it carries
			// the full trace, unlike the other wrappers here, which use e.Message.
			try {
				if(DoesFolderExist(folderAccessType, folder) == false) {
					throw new Exception(String.Format("Folder does not exist. ({0})", GetRelativeFolderPath(folderAccessType, folder)));
				}
			
				FolderData folderData = new FolderData();
				folderData.AccessType = folderAccessType;
				folderData.Name = folder;
				folderData.RelativePath = GetRelativeFolderPath(folderAccessType, folder);
				folderData.AbsolutePath = GetAbsoluteFolderPath(folderAccessType, folder);
				folderData.SharePath = GetShareFolderPath(folderAccessType, folder);
				folderData.IpAddress = NetworkTools.LocalIpAddress.ToString();
				folderData.FileCount = Directory.GetFiles(folderData.AbsolutePath).Length;
				folderData.Date = new DirectoryInfo(folderData.AbsolutePath).LastWriteTime;
				folderData.Dmx = GetFolderDmx(folderAccessType, folder);
			
				return folderData;
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error getting folder data. {0}", e.ToString()), e);
			}
		}
		
		public static FolderData[] GetFolderDataList (AccessType folderAccessType)
		{
			try {
				// One folder that fails GetFolderData aborts the whole list. The order is whatever
				// Directory.GetDirectories returns.
				if(Directory.Exists(GetAbsoluteFolderPath(folderAccessType)) == false) {
					throw new Exception(folderAccessType.ToString() + " folder directory missing! Directory=" + GetAbsoluteFolderPath(folderAccessType));
				}
				ArrayList tempArrayList = new ArrayList();
				string[] folders = Directory.GetDirectories(GetAbsoluteFolderPath(folderAccessType));
				
				foreach(string folderPath in folders) {
					string folder = Path.GetFileName(folderPath);
					FolderData folderData = GetFolderData(folderAccessType, folder);
					tempArrayList.Add(folderData);
					
				}
				MemoryLogger.LogWriteInfo ("Count = " + tempArrayList.Count);
				return (FolderData[])tempArrayList.ToArray (typeof(FolderData));
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error getting folder data list. {0}", e.Message), e);
			}
		}
		
		public static int GetFolderDmx(AccessType folderAccessType, string folder)
		{
			try {
				// Returns 0 when the value is absent (the default passed) and -1 when the read
				// throws; in the auto-assign loops below, -1 is neither a slot nor 0, so such a
				// folder is left alone.
				return RegistryTools.GetStringValue(Registry.LocalMachine, GetRegKeyFolderPath(folderAccessType, folder), "Dmx", 0);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
			return -1;
		}

		public static void SetFolderDmx(AccessType folderAccessType, string folder, int dmx)
		{
			try {
				// Writes the value without existence, range or uniqueness checks and without
				// notifying the content manager; the inner exception is not kept in the rethrown
				// one.
				RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFolderPath(folderAccessType, folder), "Dmx", dmx.ToString());
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error setting dmx. {0}", e.Message));
			}
		}
		
		////////////////////////////////////////////////////////////////////
		// Public Folder
		////////////////////////////////////////////////////////////////////
		public static void SetPublicFolderDmx(string folder, int dmx)
		{
			// Checks run in order: existence, uniqueness, range, and 0 passes all three, which
			// clears the number. With MinUserContentFolder at 2 the accepted values are 0 and 2 to
			// 240, e.g. 1 and 241 are rejected. Uniqueness counts every folder key, this folder's
			// own included, so setting a folder to the nonzero value it already holds is rejected.
			// The snapshot is taken before the registry write, so the content manager gets the old
			// FolderData plus the new dmx argument.
			try {
				if(DoesFolderExist(AccessType.Public, folder) == false) {
					throw new Exception(String.Format("Folder does not exist. ({0})", GetRelativeFolderPath(AccessType.Public, folder)));
				}
				
				if (IsPublicFolderDmxAvailable (dmx) == false) {
					throw new Exception(String.Format("Dmx value already exists. ({0})", dmx));
				}
				
				if ((dmx<FixtureData.MinUserContentFolder) || (dmx>240)) {
					if (0 != dmx) {
						throw new Exception(String.Format("Dmx value invalid, must be " + FixtureData.MinUserContentFolder.ToString() + "-" + 240.ToString() + " ({0})", dmx));
					}
				}

				FolderData folderData = GetFolderData(AccessType.Public, folder);

				RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFolderPath(AccessType.Public, folder), "Dmx", dmx.ToString());

				ContentManagerEditMediaFolder (folderData, dmx);
			}
			catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error setting dmx. {0}", e.Message));
			}
		}

		public static void TouchPublicFolder(string folder)
		{
			// Creates only the directory; no registry key is written, so the folder reads as DMX 0
			// until a number is assigned.
			try {
				if(DoesFolderExist(AccessType.Public, folder) == true) {
					throw new Exception(String.Format("Folder already exists. ({0})", GetRelativeFolderPath(AccessType.Public, folder)));
				}
				
				Directory.CreateDirectory(GetAbsoluteFolderPath(AccessType.Public, folder));
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error creating folder. {0}", e.Message));
			}
		}
		
		// deletes a public media folder
		public static void DeletePublicFolder(string folder)
		{
			// Every top-level file is lock-checked before anything changes, so one locked file
			// leaves folder, registry and content manager untouched. After that the content
			// manager is told DMX 0 using a snapshot taken while the folder still exists, then the
			// files are deleted, then the cache and registry key, then the thumbnails.
			try {
				if(DoesFolderExist(AccessType.Public, folder) == false) {
					throw new Exception(String.Format("Folder does not exist. ({0})", GetRelativeFolderPath(AccessType.Public, folder)));
				}

				string[] localFiles = Directory.GetFiles(GetAbsoluteFolderPath(AccessType.Public, folder));
				foreach (string file in localFiles) {
					if (FileSystemTools.CanModifyFile(file) == false) {
						throw new FileLockedException(folder + "\\" + new System.IO.FileInfo(file).Name);
					}
				}
				
				ContentManagerEditMediaFolder(GetFolderData(AccessType.Public, folder), 0);
				
				FileSystemTools.DeleteFolder(GetAbsoluteFolderPath(AccessType.Public, folder));
				
				// cleanup registry
				if (RegistryTools.DoesKeyExist(Registry.LocalMachine, GetRegKeyFolderPath(AccessType.Public, folder)) == true) {
					RemoveCacheFolder(folder);
					RegistryTools.DeleteKey(Registry.LocalMachine, GetRegKeyFolderPath(AccessType.Public, folder));
				}
				
				// purge cached items
				ThumbnailCreator.RemoveThumbnailFolderFromCache(GetAbsoluteFolderPath(AccessType.Public, folder));
			} catch (FileLockedException e) {
                string str = string.Format("Cannot delete folder {0} because file {1} is locked. Please make sure this file is not in use.", folder, e.FileName);
                MemoryLogger.LogWriteError(str);
                throw new Exception(str);
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
				throw new Exception (String.Format ("Error deleting folder. {0}", e.Message));
			}
		}
		
		// deletes all public media folders
		public static void DeleteAllPublicFolders()
		{
			// No catch here: the first folder that throws stops the loop, and folders deleted
			// before it stay deleted.
			FolderData[] folderDataList = GetFolderDataList(AccessType.Public);
			foreach(FolderData folderData in folderDataList) {
				DeletePublicFolder(folderData.Name);
			}
		}

		public static void RenamePublicFolder(string folder, string newFolder)
		{
			// The destination must not exist, and files must be unlocked before anything moves.
			// The snapshot is taken before Directory.Move, so the content manager receives the old
			// identity plus the new absolute path, and thumbnails are remapped from the old
			// absolute path to the new one.
			try {
				if(DoesFolderExist(AccessType.Public, folder) == false) {
					throw new Exception(String.Format("Folder does not exist. ({0})", GetRelativeFolderPath(AccessType.Public, folder)));
				}
				
				if(DoesFolderExist(AccessType.Public, newFolder) == true) {
					throw new Exception(String.Format("Folder already exists. ({0})", GetRelativeFolderPath(AccessType.Public, newFolder)));
				}
				
				string[] localFiles = Directory.GetFiles(GetAbsoluteFolderPath(AccessType.Public, folder));
				foreach (string file in localFiles) {
					if (FileSystemTools.CanModifyFile(file) == false) {
						throw new FileLockedException(folder + "\\" + new System.IO.FileInfo(file).Name);
					}
				}

				FolderData folderData = GetFolderData(AccessType.Public, folder);
				
				Directory.Move(GetAbsoluteFolderPath(AccessType.Public, folder), GetAbsoluteFolderPath(AccessType.Public, newFolder));

				// remap thumbnails
                ThumbnailCreator.RenameThumbnailFolderInCache(GetAbsoluteFolderPath(AccessType.Public, folder), GetAbsoluteFolderPath(AccessType.Public, newFolder));
				
				ContentManagerEditMediaFolder(folderData, GetAbsoluteFolderPath(AccessType.Public, newFolder));
			} catch (FileLockedException e) {
                string str = string.Format("Cannot rename folder {0} because file {1} is locked. Please make sure this file is not in use.", folder, e.FileName);
                MemoryLogger.LogWriteError(str);
                throw new Exception(str);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error renaming folder. {0}", e.Message));
			}
		}

		// auto sets the folder dmx for given folder
		public static void AutoSetPublicFolderDmx(string folder)
		{
			// Unlike AutoSetPublicFileDmx, there is no check for an existing number: a folder that
			// already has one gets the lowest free number instead. When no number is free,
			// GetNextPublicFolderDmx returns 0 and the folder is cleared.
			try {
				if(DoesFolderExist(AccessType.Public, folder) == false) {
					throw new Exception(String.Format("Folder does not exist. ({0})", GetRelativeFolderPath(AccessType.Public, folder)));
				}
				
				int nextDmx = GetNextPublicFolderDmx();
				FolderData folderData = GetFolderData (AccessType.Public, folder);

				RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFolderPath(AccessType.Public, folderData.Name), "Dmx", nextDmx.ToString());
				ContentManagerEditMediaFolder(folderData, nextDmx);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error auto setting folder dmx. {0}", e.Message));
			}
		}
		
		public static void AutoSetAllPublicFolderDmx()
		{
			try {
				FolderData[] folderDataList = GetFolderDataList(AccessType.Public);
				
				// SortedList keeps the slots MinUserContentFolder to 240 in ascending key order,
				// so the scan below finds the lowest free one. Each folder with DMX 0, in list
				// order, takes the lowest free slot. Example: A=2, B=0, C=5, D=0 gives B 3 and D
				// 4. When every slot is taken nextDmx stays -1 and the folder stays at 0.
				SortedList dmxList = new SortedList();
				for(int dmx = FixtureData.MinUserContentFolder; dmx <= 240; dmx++) {
					dmxList.Add(dmx, null);
				}
				
				foreach (FolderData folderData in folderDataList) {
					
					// Values outside the slot range (1, 241, -1) are ignored and block nothing;
					// two folders with the same value occupy one slot, and the later folder is
					// stored in it.
					if(dmxList.ContainsKey(folderData.Dmx) == true) {
					    dmxList[folderData.Dmx] = folderData;
					}
				}
				
				foreach (FolderData folderData in folderDataList) {
					if(folderData.Dmx == 0) {
						int nextDmx = -1;
						foreach (int dmx in dmxList.Keys) {
							if(dmxList[dmx] == null) {
								nextDmx = dmx;
								break;
							}
						}
						
						if(nextDmx > 0) {
							RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFolderPath(AccessType.Public, folderData.Name), "Dmx", nextDmx.ToString());
							dmxList[nextDmx] = folderData;
							
							ContentManagerEditMediaFolder(folderData, nextDmx);
						}
					}

				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error auto setting all folder dmx. {0}", e.Message));
			}
		}
		
		public static void ResetPublicFolderDmx(string folder)
		{
			try {
				if(DoesFolderExist(AccessType.Public, folder) == false) {
					throw new Exception(String.Format("Folder does not exist. ({0})", GetRelativeFolderPath(AccessType.Public, folder)));
				}
				
				// The key keeps existing with Dmx "0"; the content manager gets the pre-reset
				// snapshot and 0.
				FolderData folderData = GetFolderData(AccessType.Public, folder);
				
				int nextDmx = 0;

				RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFolderPath(AccessType.Public, folder), "Dmx", nextDmx.ToString());
				ContentManagerEditMediaFolder(folderData, nextDmx);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error resetting folder dmx. {0}", e.Message));
			}
		}
		
		public static void ResetAllPublicFolderDmx()
		{
			try {
				// The first failing folder stops the loop; folders reset before it stay reset.
				FolderData[] folderDataList = GetFolderDataList(AccessType.Public);
				
				foreach(FolderData folderData in folderDataList) {
					int nextDmx = 0;
					RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFolderPath(AccessType.Public, folderData.Name), "Dmx", nextDmx.ToString());
					ContentManagerEditMediaFolder(folderData, nextDmx);
				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error resetting all folder dmx. {0}", e.Message));
			}
		}

		public static int GetNextPublicFolderDmx()
		{
			// Returns the lowest number from MinUserContentFolder to 240 not held by a folder that
			// exists on disk, or 0 when all are taken or an error is logged.
			// IsPublicFolderDmxAvailable reads every registry key instead, so a key left for a
			// deleted folder can make a number free here yet taken there until
			// ScrubAllPublicFolderDmx runs.
			int nextDmx = 0;

			try {
				SortedList dmxList = new SortedList();
				for(int dmx = FixtureData.MinUserContentFolder; dmx <= 240; dmx++) {
					dmxList.Add(dmx, null);
				}
				
				FolderData[] folderDataList = GetFolderDataList(AccessType.Public);
				
				foreach (FolderData folderData in folderDataList) {
					
					if(dmxList.ContainsKey(folderData.Dmx) == true) {
					    dmxList[folderData.Dmx] = folderData;
					}
				}
				
				foreach (int dmx in dmxList.Keys) {
					if(dmxList[dmx] == null) {
						nextDmx = dmx;
						break;
					}
				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
			return nextDmx;
		}
		
		public static bool IsPublicFolderDmxAvailable (int dmx)
		{
			// 0 is always available. CreateSubKey creates the public folder key if it is absent,
			// so GetSubKeyNames works on an empty registry. Each subkey's Dmx goes through
			// Int32.Parse, so a non-numeric stored value throws out of this method.
			if (dmx == 0) {
				return true;
			}

			bool ret = true;

			using (RegistryKey localMachine = Registry.LocalMachine.CreateSubKey(GetRegKeyFolderPath(AccessType.Public))) {
				string[] folders = localMachine.GetSubKeyNames();
				foreach (string folder in folders) {
					if (dmx == Int32.Parse (RegistryTools.GetStringValue (localMachine, folder, "Dmx", "0"))) {
						ret = false;
						break;
					}
				}
				localMachine.Close ();
			}
			
			return ret;
		}
		
		public static void ScrubAllPublicFolderDmx()
		{
			try {
				// Deletes folder keys whose folder is gone from disk and, inside existing folders,
				// file keys whose file is gone. If the public key itself is absent, OpenSubKey
				// returns null and the resulting exception is logged and ends the scrub; a folder
				// or file name that makes the path checks throw ends it the same way.
				RegistryKey publicFolder = Registry.LocalMachine.OpenSubKey(GetRegKeyFolderPath(AccessType.Public));
				string[] folders = publicFolder.GetSubKeyNames();
				publicFolder.Close();
				
				foreach (string folder in folders) {
					if (DoesFolderExist(AccessType.Public, folder) == false) {
						Registry.LocalMachine.DeleteSubKeyTree(GetRegKeyFolderPath(AccessType.Public, folder));
					} else {
					RegistryKey publicFile = Registry.LocalMachine.OpenSubKey(GetRegKeyFolderPath(AccessType.Public, folder));
					string[] files = publicFile.GetSubKeyNames();
					publicFile.Close();
						
						foreach (string file in files) {
							if (DoesFileExist (AccessType.Public, folder, file) == false) {
								Registry.LocalMachine.DeleteSubKeyTree(GetRegKeyFilePath(AccessType.Public, folder, file));
							}
						}
					}
				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
		}
		
		public static void ClearAllPublicFolderDmx()
		{
			try {
				// The content manager is cleared first, then every folder key tree is deleted,
				// file keys included, so all folder and file numbers read as 0 afterwards; nothing
				// on disk changes.
				ContentManagerRemoveAllMediaFolders();

				RegistryKey publicFolder = Registry.LocalMachine.OpenSubKey(GetRegKeyFolderPath(AccessType.Public));
				string[] folders = publicFolder.GetSubKeyNames();
				publicFolder.Close();
				
				foreach (string folder in folders) {
					Registry.LocalMachine.DeleteSubKeyTree(GetRegKeyFolderPath(AccessType.Public, folder));
				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
		}
		
		////////////////////////////////////////////////////////////////////
		// File
		////////////////////////////////////////////////////////////////////
		public static bool DoesFileExist(AccessType fileAccessType, string folder, string file)
		{
			// Throws ArgumentException for names that leave the folder, as DoesFolderExist does.
			string filePath = GetAbsoluteFilePath(fileAccessType, folder, file);
			return File.Exists(filePath);
		}
		
		public static FileData GetFileData (AccessType fileAccessType, string folder, string file)
		{
			// Builds a full snapshot: paths, size, date, folder and file DMX, and movie properties
			// from the registry. For public movies the analysis values are filled in first, so the
			// first call on a new movie runs the media analysis.
			try {
				if(DoesFileExist(fileAccessType, folder, file) == false) {
					throw new Exception(String.Format("File does not exist. ({0})", GetRelativeFilePath(fileAccessType, folder, file)));
				}
			
				FileData fileData = new FileData();
				fileData.AccessType = fileAccessType;
				fileData.Folder = folder;
				fileData.Name = file;
				fileData.RelativePath = GetRelativeFilePath(fileAccessType, folder, file);
				fileData.AbsolutePath = GetAbsoluteFilePath(fileAccessType, folder, file);
				fileData.SharePath = GetShareFilePath(fileAccessType, folder, file);
				fileData.IpAddress = NetworkTools.LocalIpAddress.ToString();
				
				FileInfo fileInfo = new FileInfo(fileData.AbsolutePath);
				fileData.Size = fileInfo.Length;
				fileData.Date = fileInfo.LastWriteTime;

				fileData.FolderDmx = GetFolderDmx(fileAccessType, folder);
				fileData.Dmx = GetFileDmx(fileAccessType, folder, file);

				// The first test passes the extension and the second the file name; both end in
				// the same suffix, and EndsWith is case-sensitive, so "CLIP.AVI" is handled as a
				// non-movie.
				if((AccessType.Public == fileAccessType) && IsMoviePath(fileInfo.Extension)) {
					VerifyFileMpegDataExists(fileAccessType, folder, file, fileInfo);
				}
				
				if(IsMoviePath(file)) {
					fileData.MovieHeight = GetFileMovieHeight(fileAccessType, folder, file);
					fileData.MovieWidth = GetFileMovieWidth(fileAccessType, folder, file);
					fileData.FrameCount = GetFileFrameCount(fileAccessType, folder, file);
					// FrameRate is stored as a string and defaults to "0"; a stored value
					// Single.Parse cannot read throws and is wrapped below.
					fileData.FrameRate = Single.Parse(GetFileFrameRate(fileAccessType, folder, file));
					fileData.HasSound = GetFileHasSound(fileAccessType, folder, file);
					fileData.HasErrors = DoesFileHaveErrors(fileAccessType, folder, file);
					fileData.HasWarnings = DoesFileHaveWarnings(fileAccessType, folder, file);
				} else {
					// Non-movie files still read Width and Height, which are 0 unless something
					// wrote them.
					fileData.MovieHeight = GetFileMovieHeight(fileAccessType, folder, file);
					fileData.MovieWidth = GetFileMovieWidth(fileAccessType, folder, file);
					fileData.FrameCount = 0;
					fileData.FrameRate = 0.0f;
					fileData.HasSound = false;
					fileData.HasErrors = false;
					fileData.HasWarnings = false;
				}
				return fileData;
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error getting file data. {0}", e.Message), e);
			}
		}
		
		// determines if this file path is a movie type, not the greatest way to check for this
		private static bool IsMoviePath(string file)
		{
			// Suffix test with the leading dot, so a file named "avi" does not match; case
			// matters.
			return (file.EndsWith(".avi") || file.EndsWith(".mov") || file.EndsWith(".mpg") || file.EndsWith(".m2v") || file.EndsWith(".mpv") || file.EndsWith(".mpeg") || file.EndsWith(".divx") || file.EndsWith(".m2t") || file.EndsWith(".mp4") || file.EndsWith(".wmv") || file.EndsWith(".mpe"));
		}
		
		private static void VerifyFileMpegDataExists(AccessType fileAccessType, string folder, string file, FileInfo fileInfo)

		{
			// Built from a fixed key path rather than contentRootKeyString, with PrivateFolder or
			// PublicFolder chosen by access type; CreateSubKey creates the file key if it is
			// absent.
			String registryPath = "SOFTWARE\\Valvinix\\ContentRoot";
			registryPath += "\\";
			
			if (AccessType.Private == fileAccessType) {
				registryPath += "PrivateFolder";
			} else if (AccessType.Public == fileAccessType) {
				registryPath += "PublicFolder";
			}
			registryPath += "\\";
			registryPath += folder;
			registryPath += "\\";
			registryPath += file;
			
			using (RegistryKey localMachine = Registry.LocalMachine.CreateSubKey(registryPath)) {
				bool valuesExist = (localMachine.GetValue ("HasSound") != null);
				bool valuesExist2 = (localMachine.GetValue ("FrameCount") != null);
				bool valuesExist3 = (localMachine.GetValue ("FrameRate") != null);
				bool valuesExist4 = (localMachine.GetValue ("Width") != null);
				bool valuesExist5 = (localMachine.GetValue ("Height") != null);
				// Analysis runs when any of the five values is absent; when all exist, it still
				// runs if a count, width, height or frame rate is zero, so a file recorded as 0
				// frames is analysed again on every GetFileData call.
				bool shouldVerify = (valuesExist == false || valuesExist2 == false ||  valuesExist3 == false || valuesExist4 == false || valuesExist5 == false);
				// Its open, now read out its properties
				if (shouldVerify == false) {
					int frameCount = (int)localMachine.GetValue ("FrameCount");
					String frameRate = (String)localMachine.GetValue ("FrameRate");
					int width = (int)localMachine.GetValue ("Width");
					int height = (int)localMachine.GetValue ("Height");
					shouldVerify = (frameCount == 0 || frameRate == "0" || width == 0 || height == 0);
				}

				// HasSound is written as "Yes" or "No", which GetFileHasSound compares against.
				// Errors and warnings get separate counters: issues [Warning, Error, Error] are
				// stored as Warning0, Error0, Error1, the contiguous names GetFileIssues reads
				// back. Any error also forces the file's Dmx to "0".
				if (shouldVerify == true) {
					AnalysisResults results = MediaTools.MediaFileCheck (fileInfo.FullName);
					if (results.HasSound) {
						localMachine.SetValue ("HasSound", "Yes");
					} else {
						localMachine.SetValue ("HasSound", "No");
					}
					
					
					localMachine.SetValue ("FrameCount", results.FrameCount);
					localMachine.SetValue ("FrameRate", results.FrameRate);
					localMachine.SetValue ("Width", results.HorizontalResolution);
					localMachine.SetValue ("Height", results.VerticalResolution);

					int numberOfIssues = results.GetNumberOfIssues;
					
                    int numWarning = 0;
                    int numError = 0;

					for (int i = 0; i < numberOfIssues; i++) {
	                    MediaIssue issue = results.GetIssue(i);
	                    
						if (issue.Severity == MediaIssueSeverity.Error) {
							localMachine.SetValue ("Dmx", "0");
							localMachine.SetValue (GetErrorKeyForIndex (numError), issue.Issue);
							numError++;
						} else if (issue.Severity == MediaIssueSeverity.Warning) {
							localMachine.SetValue (GetWarningKeyForIndex (numWarning), issue.Issue);
							numWarning++;
						}
					}
				}
				localMachine.Close ();
			}
		}

		public static FileData[] GetFileDataList(AccessType fileAccessType, string folder)
		{
			// Calls the full GetFileData for each file, so movie analysis may run here; one
			// failing file aborts the list.
			try {
				if(DoesFolderExist(fileAccessType, folder) == false) {
					throw new Exception(String.Format("Folder does not exist. ({0})", GetRelativeFolderPath(fileAccessType, folder)));
				}
				string[] files = Directory.GetFiles(GetAbsoluteFolderPath(fileAccessType, folder));
				FileData[] fileDataList = new FileData[files.Length];
				int i = 0;
				
				foreach(string filePath in files) {
					fileDataList[i] = GetFileData(fileAccessType, folder, Path.GetFileName(filePath));
					i++;
				}
				
				return fileDataList;
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error getting file data list. {0}", e.Message), e);
			}
		}
		
		private static int GetFileKeyIntValue(AccessType fileAccessType, string folder, string file, string keyName)
		{
			try {
				// Returns 0 when the value is absent and -1 when the read throws.
				return RegistryTools.GetStringValue(Registry.LocalMachine, GetRegKeyFilePath(fileAccessType, folder, file), keyName, 0);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
			return -1;
		}
		
		private static string GetFileKeyStringValue(AccessType fileAccessType, string folder, string file, string keyName)
		{
			try {
				return RegistryTools.GetStringValue(Registry.LocalMachine, GetRegKeyFilePath(fileAccessType, folder, file), keyName, "");
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
			return "";
		}
		
		public static int GetFileDmx(AccessType fileAccessType, string folder, string file)
		{
			return GetFileKeyIntValue(fileAccessType, folder, file, "Dmx");
		}
		
		private static bool GetFileHasSound (AccessType fileAccessType, string folder, string file)
		{
			string str = GetFileKeyStringValue(fileAccessType, folder, file, "HasSound");
			// True only for the exact string "Yes"; an absent value reads as "" and gives false.
			return (0==(str.CompareTo("Yes")));
		}

		private static int GetFileFrameCount(AccessType fileAccessType, string folder, string file)
		{
			// Width, Height and FrameCount are read as DWORDs with 0 as the default.
			return RegistryTools.GetDWordValue(Registry.LocalMachine, GetRegKeyFilePath(fileAccessType, folder, file), "FrameCount", 0);
		}

		private static string GetFileFrameRate(AccessType fileAccessType, string folder, string file)
		{
			return RegistryTools.GetStringValue(Registry.LocalMachine, GetRegKeyFilePath(fileAccessType, folder, file), "FrameRate", "0");
		}

		private static int GetFileMovieWidth(AccessType fileAccessType, string folder, string file)
		{
			return RegistryTools.GetDWordValue(Registry.LocalMachine, GetRegKeyFilePath(fileAccessType, folder, file), "Width", 0);
		}

		private static int GetFileMovieHeight(AccessType fileAccessType, string folder, string file)
		{
			return RegistryTools.GetDWordValue(Registry.LocalMachine, GetRegKeyFilePath(fileAccessType, folder, file), "Height", 0);
		}
		
		// get the relative path to the thumbnail
		public static string GetFileThumbnailRelativePath(AccessType fileAccessType, string folder, string file)
		{
			try {
				// Returns null on any failure instead of throwing.
				return ThumbnailCreator.GetThumbNailRelativePath(GetAbsoluteFilePath(fileAccessType, folder, file), RootFileType.Media, fileAccessType);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				return null;
			}
		}

		private static string GetErrorKeyForIndex (int index)
		{
			return String.Format ("Error{0}", index);
		}

		private static string GetWarningKeyForIndex (int index)
		{
			return String.Format ("Warning{0}", index);
		}

		public static MpegIssue[] GetFileIssues(AccessType fileAccessType, string folder, string file)
		{
			// Reads Error0, Error1, … until the first empty or absent value, then Warning0,
			// Warning1, … the same way, so errors come first in the result. A gap ends the scan:
			// Error0 and Error2 without Error1 return only Error0.
			ArrayList arrayIssues = new ArrayList ();

			int currentIndex = 0;
			bool running = true;
			while (running) {
				string error = RegistryTools.GetStringValue (Registry.LocalMachine, GetRegKeyFilePath (fileAccessType, folder, file), GetErrorKeyForIndex (currentIndex), string.Empty);
				if (string.Empty.CompareTo (error) != 0) {
					MpegIssue issue = new MpegIssue ();
					issue.Severity = MpegIssue.SeverityDegree.Error;
					issue.Message = error;
					arrayIssues.Add (issue);
				} else {
					running = false;
				}

				currentIndex++;
			}

			currentIndex = 0;
			running = true;
			while (running) {
				string warning = RegistryTools.GetStringValue (Registry.LocalMachine, GetRegKeyFilePath (fileAccessType, folder, file), GetWarningKeyForIndex (currentIndex), string.Empty);
				if (string.Empty.CompareTo (warning) != 0) {
					MpegIssue issue = new MpegIssue ();
					issue.Severity = MpegIssue.SeverityDegree.Warning;
					issue.Message = warning;
					arrayIssues.Add (issue);
				} else {
					running = false;
				}

				currentIndex++;
			}

			return (MpegIssue[])arrayIssues.ToArray (typeof(MpegIssue));
		}
		
		private static bool DoesFileHaveWarnings(AccessType fileAccessType, string folder, string file)
		{
			try {
				// Only index 0 is checked; this matches the contiguous numbering written by
				// VerifyFileMpegDataExists.
				string warning = RegistryTools.GetStringValue (Registry.LocalMachine, GetRegKeyFilePath (fileAccessType, folder, file), GetWarningKeyForIndex (0), string.Empty);
				return (0 != (string.Empty.CompareTo (warning)));
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
			return false;
		}

		private static bool DoesFileHaveErrors(AccessType fileAccessType, string folder, string file)
		{
			try {
				string error = RegistryTools.GetStringValue (Registry.LocalMachine, GetRegKeyFilePath (fileAccessType, folder, file), GetErrorKeyForIndex (0), string.Empty);
				return (0 != (string.Empty.CompareTo (error)));
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
			return false;
		}

		public static void SetPrivateFileDmx(string folder, string file, int dmx)
		{
			try {
				// No existence, range or uniqueness checks and no content manager call; failures
				// are logged, not thrown.
				RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFilePath(AccessType.Private, folder, file), "Dmx", dmx.ToString());
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
		}

		public static void SetPublicFileDmx(string folder, string file, int dmx)
		{
			// Checks run in order: existence, uniqueness within the folder, range. 0 passes all
			// three; otherwise 1 to 255 are accepted, e.g. 256 is rejected. The file's own key
			// counts in the uniqueness check, so setting the value it already holds is rejected.
			// The snapshot is taken before the registry write.
			try {
				if(DoesFileExist(AccessType.Public, folder, file) == false) {
					throw new Exception(String.Format("File does not exist. ({0})", GetRelativeFilePath(AccessType.Public, folder, file)));
				}
				
				if (IsPublicFileDmxAvailable (folder, dmx) == false) {
					throw new Exception(String.Format("Dmx value already exists. ({0})", dmx));
				}
				
				if ((dmx<1) || (dmx>255)) {
					if (0 != dmx) {
						throw new Exception(String.Format("Dmx value invalid, must be " + 1.ToString() + "-" + 255.ToString() + " ({0})", dmx));
					}
				}
				
				FileData fileData = GetFileData(AccessType.Public, folder, file);

				RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFilePath(AccessType.Public, folder, file), "Dmx", dmx.ToString());

				ContentManagerEditMediaFile(fileData, dmx);
			}
			catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error setting dmx. {0}", e.Message));
			}
		}
		
		public static FileData GetPublicFileDataLite(string folder, string file)
		{
			// Fills only access type, folder, name and Dmx, so no paths, size or media analysis;
			// GetNextPublicFileDmx relies on this to find a free number without analysing movies.
			try {
				if(DoesFileExist(AccessType.Public, folder, file) == false) {
					throw new Exception(String.Format("File does not exist. ({0})", GetRelativeFilePath(AccessType.Public, folder, file)));
				}

				FileData fileData = new FileData ();
				fileData.AccessType = AccessType.Public;
				fileData.Folder = folder;
				fileData.Name = file;
				fileData.Dmx = RegistryTools.GetStringValue (Registry.LocalMachine, GetRegKeyFilePath (AccessType.Public, folder, file), "Dmx", 0);
				return fileData;
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error getting file data. {0}", e.Message), e);
			}
		}
		
		public static FileData[] GetPublicFileDataListLite(string folder)
		{
			try {
				if(DoesFolderExist(AccessType.Public, folder) == false) {
					throw new Exception(String.Format("Folder does not exist. ({0})", GetRelativeFolderPath(AccessType.Public, folder)));
				}

				string[] files = Directory.GetFiles(GetAbsoluteFolderPath(AccessType.Public, folder));
				FileData[] fileDataList = new FileData[files.Length];

				// One file whose Dmx read throws aborts the list through GetPublicFileDataLite's
				// exception.
				for (int i = 0; i < files.Length; i++) {
					string filePath = files[i];
					string fileName = Path.GetFileName(filePath);
					FileData fileData = GetPublicFileDataLite(folder, fileName);
					fileDataList[i] = fileData;
					}
				return fileDataList;
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error getting file data list. {0}", e.Message), e);
			}
		}

		public static void TouchPublicFile(string folder, string file)
		{
			try {
				if(DoesFileExist(AccessType.Public, folder, file) == true) {
					throw new Exception(String.Format("File already exists. ({0})", GetRelativeFilePath(AccessType.Public, folder, file)));
				}
				
				// Close releases the handle straight away, so later lock checks on the empty file
				// do not find it in use.
				File.CreateText(GetAbsoluteFilePath(AccessType.Public, folder, file)).Close();
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error creating file. {0}", e.Message));
			}
		}
		
		public static void DeletePublicFile(string folder, string file)
		{
			// The snapshot is taken first because GetFileData fails once the file is gone. A
			// locked file is not deleted, but its registry key, cache, content manager entry and
			// thumbnail are still cleared; the FileLockedException thrown at the end then reaches
			// the catch below, which schedules removal at reboot and reports it.
			try {
				if(DoesFileExist(AccessType.Public, folder, file) == false) {
					throw new Exception(String.Format("File does not exist. ({0})", GetRelativeFilePath(AccessType.Public, folder, file)));
				}
				
				FileData fileData = GetFileData(AccessType.Public, folder, file);

				bool locked = false;
				if (!FileSystemTools.CanModifyFile (GetAbsoluteFilePath (AccessType.Public, folder, file))) {
					locked = true;
				} else {
					FileSystemTools.DeleteFile (GetAbsoluteFilePath (AccessType.Public, folder, file));
				}

				// RemoveCacheFile reads this file's Dmx from the key, so it must run before
				// DeleteKey.
				if (RegistryTools.DoesKeyExist (Registry.LocalMachine, GetRegKeyFilePath (AccessType.Public, folder, file)) == true) {
					RemoveCacheFile (folder, file);
					RegistryTools.DeleteKey (Registry.LocalMachine, GetRegKeyFilePath (AccessType.Public, folder, file));
				}

				ContentManagerEditMediaFile (fileData, 0);

				// get rid of cached thumbnail
				ThumbnailCreator.RemoveThumbnailFromCache (fileData.AbsolutePath, RootFileType.Media, AccessType.Public);

				if (locked == true) {
					throw new FileLockedException(folder + "\\" + file);
				}
			} catch (FileLockedException e) {
                string str = string.Format("File locked {0}. File will be removed at next reboot.  File will remain in list until that time.", e.FileName);
                FileSystemTools.RemoveFileAtReboot(GetAbsoluteFilePath(AccessType.Public, folder, file));
                MemoryLogger.LogWriteError(str);
                throw new Exception(str);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error deleting file {0}: {1}", file, e.Message));
			}
		}
		
		// deletes all files in given public media folder
		public static void DeleteAllPublicFiles(string folder)
		{
			// No catch here: the first file that throws, including a locked one, stops the loop,
			// so later files are not deleted. GetFileDataList may also run movie analysis first.
			FileData[] fileDataList = GetFileDataList(AccessType.Public, folder);
			foreach(FileData fileData in fileDataList) {
				DeletePublicFile(fileData.Folder, fileData.Name);
			}
		}

		public static void RenamePublicFile(string folder, string file, string newFile)
		{
			try {
				if(DoesFileExist(AccessType.Public, folder, file) == false) {
					throw new Exception(String.Format("File does not exist. ({0})", GetRelativeFilePath(AccessType.Public, folder, file)));
				}
				
                // This throws only when newFile equals file exactly; another existing name reaches
                // File.Move, which throws IOException because the destination exists, and that is
                // wrapped below.
                if ((DoesFileExist(AccessType.Public, folder, newFile) == true) && (file.Equals(newFile))) {
					throw new Exception(String.Format("File already exists. ({0})", GetRelativeFilePath(AccessType.Public, folder, newFile)));
				}
					
				
				FileData fileData = GetFileData(AccessType.Public, folder, file);
				
				if (FileSystemTools.CanModifyFile(GetAbsoluteFilePath(AccessType.Public, folder, file)) == false) {
					throw new FileLockedException(folder + "\\" + file);
				}
				
				// Rename Files are case insensitive, work around this by renaming to a temp and then renaming
				// again to the new file name if possibly we are only changing the case of the file name
                if (file.ToUpper().Equals(newFile.ToUpper()))
                {
                    // If a file named "_rename.temp" already exists in the folder, this first move
                    // throws and nothing is renamed.
                    File.Move(GetAbsoluteFilePath(AccessType.Public, folder, file), GetAbsoluteFilePath(AccessType.Public, folder, "_rename.temp"));
                    File.Move(GetAbsoluteFilePath(AccessType.Public, folder, "_rename.temp"), GetAbsoluteFilePath(AccessType.Public, folder, newFile));
                }
                else
                {
				    File.Move(GetAbsoluteFilePath(AccessType.Public, folder, file), GetAbsoluteFilePath(AccessType.Public, folder, newFile));
                }

				// The content manager gets the pre-rename snapshot and the new absolute path;
				// thumbnails are then remapped from the old absolute path to the new one.
				ContentManagerEditMediaFile(fileData, GetAbsoluteFilePath(AccessType.Public, folder, newFile));

				// remap thumbnails
				ThumbnailCreator.RenameThumbnailInCache(GetAbsoluteFilePath(AccessType.Public, folder, file), GetAbsoluteFilePath(AccessType.Public, folder, newFile), RootFileType.Media, AccessType.Public);
			} catch (FileLockedException e) {
				string tmpStr = string.Format ("Cannot rename file {0}. Please make sure this file is not in use.", e.FileName);
				MemoryLogger.LogWriteError (tmpStr);
				throw new Exception(tmpStr);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error renaming file. {0}", e.Message));
			}
		}

		// auto sets the file dmx for the given file
		public static void AutoSetPublicFileDmx(string folder, string file)
		{
			try {
				// Progress is logged at error level throughout this method.
				MemoryLogger.LogWriteError (String.Format ("FileSystem.AutoSetPublicFileDmx  {0} {1}", folder, file));
				if(DoesFileExist(AccessType.Public, folder, file) == false) {
					throw new Exception(String.Format("File does not exist. ({0})", GetRelativeFilePath(AccessType.Public, folder, file)));
				}
				
				MemoryLogger.LogWriteError ("FileSystem.AutoSetPublicFileDmx file exists");
				FileData fileData = GetFileData(AccessType.Public, folder, file);
				// Only a file at 0 gets a number. GetNextPublicFileDmx returns 0 when the folder
				// has no free number, and 0 is then written back.
				if(fileData.Dmx == 0) {
					int nextDmx = GetNextPublicFileDmx(fileData.Folder);
					MemoryLogger.LogWriteError (String.Format ("FileSystem.AutoSetPublicFileDmx  current dmx 0  next dmx {0}", nextDmx));
					MemoryLogger.LogWriteError ("FileSystem.AutoSetPublicFileDmx  set registry values");
					RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFilePath(AccessType.Public, fileData.Folder, fileData.Name), "Dmx", nextDmx.ToString());
					MemoryLogger.LogWriteError ("FileSystem.AutoSetPublicFileDmx  update graphics engine");
					ContentManagerEditMediaFile(fileData, nextDmx);
				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error auto setting file dmx. {0}", e.Message));
			}
		}
		
		// auto sets the file dmx for all files in the given folder
		public static void AutoSetAllPublicFileDmx(string folder)
		{
			try {
				FileData[] fileDataList = GetFileDataList(AccessType.Public, folder);
				
				// Slots 1 to 255 in ascending order. Example: files with 1, 0, 3, 0 in list order
				// get 2 and 4. Values outside 1 to 255, such as -1 from a failed read, block
				// nothing and are not reassigned.
				SortedList dmxList = new SortedList();
				for(int dmx = 1; dmx < 256; dmx++) {
					dmxList.Add(dmx, null);
				}
				
				foreach (FileData fileData in fileDataList) {
					
					if(dmxList.ContainsKey(fileData.Dmx) == true) {
					    dmxList[fileData.Dmx] = fileData;
					}
				}
				
				foreach (FileData fileData in fileDataList) {
					if(fileData.Dmx == 0) {
						int nextDmx = -1;
						foreach (int dmx in dmxList.Keys) {
							if(dmxList[dmx] == null) {
								nextDmx = dmx;
								break;
							}
						}
						
						if(nextDmx > 0) {
							RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFilePath(AccessType.Public, fileData.Folder, fileData.Name), "Dmx", nextDmx.ToString());
							dmxList[nextDmx] = fileData;
							
							ContentManagerEditMediaFile(fileData, nextDmx);
						}
					}

				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error auto setting all file dmx. {0}", e.Message));
			}
		}
		
		public static void ResetPublicFileDmx(string folder, string file)
		{
			try {
				if(DoesFileExist(AccessType.Public, folder, file) == false) {
					throw new Exception(String.Format("File does not exist. ({0})", GetRelativeFilePath(AccessType.Public, folder, file)));
				}
				
				FileData fileData = GetFileData(AccessType.Public, folder, file);
				
				int nextDmx = 0;

				// The key keeps existing with Dmx "0"; the content manager gets the pre-reset
				// snapshot and 0.
				RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFilePath(AccessType.Public, folder, file), "Dmx", nextDmx.ToString());
				ContentManagerEditMediaFile(fileData, nextDmx);
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error resetting file dmx. {0}", e.Message));
			}
		}
		
		public static void ResetAllPublicFileDmx(string folder)
		{
			try {
				// The first failing file stops the loop; files reset before it stay reset.
				FileData[] fileDataList = GetFileDataList(AccessType.Public, folder);
				
				foreach(FileData fileData in fileDataList) {
					int nextDmx = 0;
					RegistryTools.SetStringValue(Registry.LocalMachine, GetRegKeyFilePath(AccessType.Public, fileData.Folder, fileData.Name), "Dmx", nextDmx.ToString());
					ContentManagerEditMediaFile(fileData, nextDmx);
				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				throw new Exception(String.Format("Error resetting all file dmx. {0}", e.Message));
			}
		}
		
		public static int GetNextPublicFileDmx(string folder)
		{
			int nextDmx = 0;

			try {
				SortedList dmxList = new SortedList();
				// The slots run from 1 to 254, because the loop ends before 255. The result is the
				// lowest slot not held by a file on disk, or 0 when all are taken or an error is
				// logged.
				for(int dmx = 1; dmx < 255; dmx++) {
					dmxList.Add(dmx, null);
				}
				
				FileData[] fileDataList = GetPublicFileDataListLite(folder);
				
				foreach (FileData fileData in fileDataList) {
					
					if(dmxList.ContainsKey(fileData.Dmx) == true) {
					    dmxList[fileData.Dmx] = fileData;
					}
				}
				
				foreach (int dmx in dmxList.Keys) {
					if(dmxList[dmx] == null) {
						nextDmx = dmx;
						break;
					}
				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
			}
			return nextDmx;
		}
		
		public static bool IsPublicFileDmxAvailable (string folder, int dmx)
		{
			// 0 is always available. CreateSubKey creates the folder key if it is absent. The scan
			// covers every file key in the folder, including keys of files no longer on disk, and
			// a non-numeric Dmx makes Int32.Parse throw.
			if (dmx == 0) {
				return true;
			}
			RegistryKey localMachine = Registry.LocalMachine.CreateSubKey(GetRegKeyFolderPath(AccessType.Public, folder));
			string[] files = localMachine.GetSubKeyNames();
			bool ret = true;
			foreach (string file in files) {
				if (dmx == Int32.Parse (RegistryTools.GetStringValue (localMachine, file, "Dmx", "0"))) {
					ret = false;
					break;
				}
			}
			localMachine.Close ();
			return ret;
		}
		
		public static string DeleteAllPublicContent()
		{
			// check locked status
			string lockedFile = IsAnyPublicContentLocked();
			// Any non-empty result, including the generic error text from
			// IsAnyPublicContentLocked, stops the delete and is returned as if it were a locked
			// file name.
			if (lockedFile != "") {
				return lockedFile;
			}

			// don't delete till we know for sure that we can!
			DeleteAllPublicFolders();

			// Runs after all folders are gone and also catches cache folders that
			// DeletePublicFolder skipped because they had no registry key.
			CleanupRootCachePublicFolders ();
			return "";
		}
		
		public static string GetAllPublicContentDmx()
		{
			// Produces <Content><Folder Name Dmx><File Name Dmx/></Folder></Content>, the shape
			// SetAllPublicContentDmx reads. The writer is closed before ToArray so buffered output
			// reaches the stream. GetFileDataList may run movie analysis for each file.
			MemoryStream memoryStream = new MemoryStream();
			XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, null);
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("Content");

			FolderData[] folderDataList = FileSystem.GetFolderDataList(AccessType.Public);
			foreach (FolderData folderData in folderDataList) {
				xmlWriter.WriteStartElement("Folder");
				xmlWriter.WriteAttributeString("Name", folderData.Name);
				xmlWriter.WriteAttributeString("Dmx", GetFolderDmx(AccessType.Public, folderData.Name).ToString());

				FileData[] fileDataList = FileSystem.GetFileDataList(AccessType.Public, folderData.Name);
				foreach (FileData fileData in fileDataList) {
					xmlWriter.WriteStartElement("File");
					xmlWriter.WriteAttributeString("Name", fileData.Name);
					xmlWriter.WriteAttributeString("Dmx", GetFileDmx(AccessType.Public, folderData.Name, fileData.Name).ToString());
					xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();
			}
			
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndDocument();
			
			xmlWriter.Close();
			byte[] streamBytes = memoryStream.ToArray();
			string xml = Encoding.UTF8.GetString(streamBytes);

			return xml;
		}
		
		public static void SetAllPublicContentDmx(string xml)
		{

			XmlDocument xmlDocument = new XmlDocument();
			// With no XmlResolver, external entities and DTDs in the input are not fetched.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(xml);
			
			XmlNodeList folderNodeList = xmlDocument.SelectNodes("/Content/Folder");
			foreach (XmlNode folderNode in folderNodeList) {
				// A Folder or File node without a Name or Dmx attribute throws here outside any
				// try, ending the import before the refresh call.
				string folderName = folderNode.Attributes["Name"].Value;
				string folderDmx = folderNode.Attributes["Dmx"].Value;

				int folderDmxXX = ConvertTools.GetInt(folderDmx, 0);

				try {
					// Each value goes through the full Set* validation against the current
					// registry, and failures are logged and skipped. Values are applied one at a
					// time, so swapping two folders' numbers in one import fails for the first
					// folder set, because the other still holds the number.
					SetPublicFolderDmx(folderName, folderDmxXX);
				} catch (Exception e) {
					MemoryLogger.LogWriteException(e);
				}

				// process files
				XmlNodeList fileNodeList = folderNode.SelectNodes("File");
				foreach (XmlNode fileNode in fileNodeList) {
					string fileName = fileNode.Attributes["Name"].Value;
					string fileDmx = fileNode.Attributes["Dmx"].Value;
					
					int fileDmxXX = ConvertTools.GetInt(fileDmx, 0);
				
					try {
						SetPublicFileDmx(folderName, fileName, fileDmxXX);
					} catch (Exception e) {
						MemoryLogger.LogWriteException(e);
					}
				}
				
			}
			
			ContentManagerRefreshAllContent();
		}
		
		public static void ScrubAllPublicContentDmx()
		{
			ScrubAllPublicFolderDmx();
		}
		
		public static void ClearAllPublicContentDmx()
		{
			ClearAllPublicFolderDmx();
		}
		
		// determines the status of the public folder locked statuses of the public content
		public static string IsAnyPublicContentLocked()
		{
			// Stops at the first locked file and returns it as "Folder\File"; returns "" when none
			// is locked and a fixed message for any other error. GetFileDataList may run movie
			// analysis on every movie.
			try {
				FolderData[] folderDataList = GetFolderDataList(AccessType.Public);
				foreach (FolderData folderData in folderDataList) {
					FileData[] fileDataList = GetFileDataList(AccessType.Public, folderData.Name);
					foreach (FileData fileData in fileDataList) {
						if (FileSystemTools.CanModifyFile(fileData.AbsolutePath) == false) {
							throw new FileLockedException(fileData.Folder + "\\" + fileData.Name);
						}
					}
				}
				return "";
			} catch (FileLockedException e) {
				MemoryLogger.LogWriteInfo("Found locked file: " + e.FileName);
				return e.FileName;
			} catch (Exception e) {
				MemoryLogger.LogWriteException(e);
				return "Unknown error while determining file lock status!";
			}
		}
		
		public static string GetFirstAvailablePrivateContentFilePath()
		{
			try {
				// Only the first file of each folder is checked, in the order Directory.GetFiles
				// returns; "" when no folder yields one or on error.
				FolderData[] folderDataList = GetFolderDataList(AccessType.Private);
				foreach (FolderData folderData in folderDataList) {
					FileData[] fileDataList = GetFileDataList(AccessType.Private, folderData.Name);
					if (fileDataList.Length > 0) {
						string filePath = fileDataList[0].AbsolutePath;
						FileInfo fileInfo = new FileInfo (filePath);
						if (fileInfo.Exists) {
							return filePath;
						}
					}
				}
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
			return "";
		}


		// removes cache file associated with the given file and folder
		private static void RemoveCacheFile(string folder, string file)
		{
			if (RegistryTools.DoesKeyExist (Registry.LocalMachine, "Software\\Valvinix\\ContentRoot") == true) {
				// The root value is joined to "cache" with no separator added, e.g. root "C:\R\"
				// and folder "Show" give C:\R\cache\Show.
				string root = RegistryTools.GetStringValue(Registry.LocalMachine, "Software\\Valvinix\\ContentRoot", "Root", "");
				string cacheFolderPath = string.Format ("{0}cache\\{1}", root, folder);

				string folderDmxString = RegistryTools.GetStringValue(Registry.LocalMachine, GetRegKeyFolderPath(AccessType.Public, folder), "Dmx", "");
				string fileDmxString = RegistryTools.GetStringValue(Registry.LocalMachine, GetRegKeyFilePath(AccessType.Public, folder, file), "Dmx", "");

				// Both numbers must be present. Example: folder DMX 3 and file DMX 5 give index 3
				// × 256 + 5 = 773, so 773.dds and 773.txt are deleted.
				if (folderDmxString.Length!=0 && fileDmxString.Length!=0)
				{
				int folderDmx = ConvertTools.GetInt(folderDmxString, 0);
				int fileDmx = ConvertTools.GetInt(fileDmxString, 0);
				int index = (folderDmx * 256) + (fileDmx);
				string cachedFile = string.Format ("{0}\\{1}.dds", cacheFolderPath, index.ToString ());
				string cachedFileInfo = string.Format ("{0}\\{1}.txt", cacheFolderPath, index.ToString ());

				if (File.Exists (cachedFile)==true) {
					FileSystemTools.DeleteFile(cachedFile);
				}
				if (File.Exists (cachedFileInfo)==true) {
					FileSystemTools.DeleteFile(cachedFileInfo);
				}
				}
			}
		}

		private static void RemovePublicCacheFolderAndFiles(string cacheFolder)
		{
			// Each file is deleted on its own and failures are only logged; Directory.Delete is
			// not recursive, so it fails and logs if anything is left.
			string[] cacheFolderFiles = Directory.GetFiles (cacheFolder);
			foreach (string file in cacheFolderFiles) {
				try 
				{
					File.Delete (file);
				} catch (Exception e) {
					MemoryLogger.LogWriteException (e);
				}
			}
			try 
			{
				Directory.Delete (cacheFolder);
			} catch (Exception e) {
				MemoryLogger.LogWriteException (e);
			}
		}

		private static void RemovePublicCacheFilesOnly(string cacheFolder)
		{
			string[] cacheFolderFiles = Directory.GetFiles (cacheFolder);
			foreach (string file in cacheFolderFiles) {
				// The number is the text between the last backslash and the last dot:
				// "...\Show\10241.dds" gives 10241 and is deleted, while 773.dds is kept. A name
				// without a dot or with a non-numeric stem throws out of this method.
				string f1 = file.Substring (file.LastIndexOf ("\\") + 1);
				string f = f1.Substring (0, f1.LastIndexOf ("."));
				Int32 fileInt = System.Convert.ToInt32 (f);

                // only remove cache for media folder/files
				if (fileInt >= 10240) {
					try 
					{
						File.Delete (file);
					} catch (Exception e) {
						MemoryLogger.LogWriteException (e);
					}
				}
			}
		}

		private static void RemoveCacheFolder(string folder)
		{
			// A cache folder named like an existing private folder keeps its files numbered below
			// 10240 and only the higher ones are removed; any other cache folder is removed whole.
			// A missing PrivateFolder directory throws from GetDirectories.
			string root = RegistryTools.GetStringValue(Registry.LocalMachine, "Software\\Valvinix\\ContentRoot", "Root", "");
			string cacheFolderPath = String.Format ("{0}cache\\{1}", root, folder);
			if (Directory.Exists (cacheFolderPath) == true) {
				string privateFolderPath = String.Format ("{0}\\PrivateFolder", root);
				string[] privateFolders = Directory.GetDirectories (privateFolderPath);
				string cacheFolder = cacheFolderPath.Substring (cacheFolderPath.LastIndexOf ("\\") + 1);

				bool found = false;
				foreach (string privateFolder in privateFolders) {
					string temp = privateFolder.Substring (privateFolder.LastIndexOf ("\\") + 1);
					if (temp.CompareTo (cacheFolder) == 0) {
						found = true;
						break;
					}
				}

				if (found == false) {
					RemovePublicCacheFolderAndFiles (cacheFolderPath);
				} else {
					RemovePublicCacheFilesOnly (cacheFolderPath);
				}
			}
		}

		// removes any 'left over' cache for deleted public folders
		private static void CleanupRootCachePublicFolders()
		{
			string root;
			// Applies the same keep or remove rule as RemoveCacheFolder to every cache subfolder;
			// a missing cache or PrivateFolder directory throws out to DeleteAllPublicContent.
			root = RegistryTools.GetStringValue(Registry.LocalMachine, @"SOFTWARE\Valvinix\ContentRoot", "Root", "");
			string privateFolderPath = String.Format ("{0}\\PrivateFolder", root);
			string[] privateFolders = Directory.GetDirectories (privateFolderPath);

			string rootCacheFolder = String.Format ("{0}cache", root);
			string[] cacheFolders = Directory.GetDirectories (rootCacheFolder);
			foreach (string cacheFolder in cacheFolders) {
				string cacheName = cacheFolder.Substring (cacheFolder.LastIndexOf ("\\") + 1);
				bool found = false;
				foreach (string privateFolder in privateFolders) {
					string folderName = privateFolder.Substring (privateFolder.LastIndexOf ("\\") + 1);
					if (cacheName.CompareTo (folderName) == 0) {
						found = true;
						break;
					}

				}
				if (found == false) {
					RemovePublicCacheFolderAndFiles (cacheFolder);
				} else {
					RemovePublicCacheFilesOnly(cacheFolder);
				}
			}
		}
	}

}
