/*
 * Keeps a cache of thumbnail images under a configured root directory. Each thumbnail's path is
 * built from the access type, the root file type and the source file's names. On request, the
 * class makes sure the Thumbnails folder exists, creating it and sharing it over the network the
 * first time. It then asks a content manager to render the image only if no cached file is there
 * yet. The rename and remove methods keep the cache in step with changes to the source files; they
 * log any exception and return false. The content manager is held in a static field and dropped
 * after any failure.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net.Sockets;
using System.Management;
using Valvinix.DL2.Tools;
using System.Runtime.InteropServices;


namespace Valvinix.DL2.Management.Tools
{
	public class ThumbnailCreator
	{
		/// <summary>
		/// This field is shared by all callers, created lazily and set back to null whenever a call
		/// on it fails.
		/// </summary>
		private static ContentManager contentManager = null;
		private static readonly string PUBLIC_FOLDER = "PublicFolder";
		private static readonly string THUMBNAIL_CACHE = "Thumbnails";

		
			
		/// <summary>
		/// The image is loaded once from the EmptyThumb.gif resource, scoped to this type's
		/// namespace, and then reused.
		/// </summary>
		private static Bitmap emptyThumbnail;

		public static Bitmap EmptyThumbnail
		{
			get
			{
				if (emptyThumbnail == null)
				{
					Type type = Type.GetType("Valvinix.DL2.Management.Tools.ThumbnailCreator");
					emptyThumbnail = new Bitmap(type, @"EmptyThumb.gif");
				}

				return emptyThumbnail;
			}
		}

		private static String RootDir
		{
			get
			{
				// This is read from config on each access and concatenated with relative paths by
				// every cache method.
				return Config.Instance().GetConfigString("Application.ThumbnailRootDirectory",@"D:\DigitalLight");
			}
		}

		public static String GetThumbNailRelativePath(String fileAbsolutePath, RootFileType fileType, AccessType fileAccessType)
		{
			// Returns the relative path of the cached thumbnail, or null when it cannot be
			// created.
			return CreateThumbnailInCacheAndReturnRelativePath(fileAbsolutePath, fileType, fileAccessType);
		}

		public static Boolean RenameThumbnailInCache(String fileOldAbsolutePath, String fileNewAbsolutePath, RootFileType fileType, AccessType fileAccessType)
		{
			try
			{
				// Both paths go through the same conversion, so the target differs only by the
				// file name and, for public folders, the parent folder name.
				String oldthumbFileAbsolutePath = RootDir + ConvertFileAbsolutePathToThumbnailRelativePath(fileOldAbsolutePath, fileType, fileAccessType);
				String newThumbFileAbsolutePath = RootDir + ConvertFileAbsolutePathToThumbnailRelativePath(fileNewAbsolutePath, fileType, fileAccessType);
				
				// A missing old thumbnail counts as success, and a Move onto an existing target
				// throws and is reported as false.
				if (File.Exists(oldthumbFileAbsolutePath))
					File.Move(oldthumbFileAbsolutePath, newThumbFileAbsolutePath);

				return true;
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
				return false;
			}
		}

		public static Boolean RemoveThumbnailFromCache(String fileAbsolutePath, RootFileType fileType, AccessType fileAccessType)
		{
			try
			{
				String thumbFileAbsolutePath = RootDir + ConvertFileAbsolutePathToThumbnailRelativePath(fileAbsolutePath, fileType, fileAccessType);
				
				if (File.Exists(thumbFileAbsolutePath))
					File.Delete(thumbFileAbsolutePath);

				return true;
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
				return false;
			}
		}

		public static Boolean RenameThumbnailFolderInCache(String folderOldAbsolutePath, String folderNewAbsolutePath)
		{
			try
			{
				// Only the last path segment of each folder is used, because FileInfo.Name returns
				// just that segment.
				String oldthumbFolderAbsolutePath = RootDir + THUMBNAIL_CACHE + "\\" + PUBLIC_FOLDER + new FileInfo(folderOldAbsolutePath).Name;
				String newThumbFolderAbsolutePath = RootDir + THUMBNAIL_CACHE + "\\" + PUBLIC_FOLDER + new FileInfo(folderNewAbsolutePath).Name;
				
				if (Directory.Exists(oldthumbFolderAbsolutePath))
					Directory.Move(oldthumbFolderAbsolutePath, newThumbFolderAbsolutePath);

				return true;
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
				return false;
			}
		}

		public static Boolean RemoveThumbnailFolderFromCache(String fileAbsolutePath)
		{
			try
			{
				String thumbFolderAbsolutePath = RootDir + THUMBNAIL_CACHE + "\\" + PUBLIC_FOLDER + new FileInfo(fileAbsolutePath).Name;
				
				// Passing true to Directory.Delete removes every thumbnail inside the folder as
				// well.
				if (Directory.Exists(thumbFolderAbsolutePath))
					Directory.Delete(thumbFolderAbsolutePath, true);

				return true;
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
				return false;
			}
		}

		private static Boolean GenerateThumbnail(String sourceFilePath, String thumbnailPath)
		{
			try
			{
				//ensure we have a valid contentManager
				try
				{
					// The first call creates the manager and later calls Test it. If Test throws,
					// the field is cleared, the check below fails and this call returns false; the
					// next call fetches a new manager.
					if (contentManager == null)
						contentManager = ContentManagerClient.GetContentManager();
					else
						contentManager.Test();
				}
				catch (Exception e)
				{
					MemoryLogger.LogWriteException(e);
					contentManager = null;
				}

				if (contentManager != null)
					return contentManager.GenerateThumbnail(sourceFilePath, thumbnailPath);
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
				// An exception from GenerateThumbnail also drops the manager, so the next call
				// reconnects.
				contentManager = null;
			}
			return false;

		}

		private static String ConvertFileAbsolutePathToThumbnailRelativePath(String fileAbsolutePath, RootFileType fileType, AccessType fileAccessType)
		{
			// With access type name A, a PublicFolder file ...\Photos\img.png maps to
			// Thumbnails\AFolderPhotos\img.png_.jpg. An Objects file maps to
			// Thumbnails\AObject\img.png_.jpg. Any other type gives Thumbnails\A_.jpg.
			FileInfo fileInfo = new FileInfo(fileAbsolutePath);
			String relativePath = @"Thumbnails\";
			relativePath = relativePath + fileAccessType.ToString();
			if (RootFileType.PublicFolder == fileType)
				relativePath = relativePath + @"Folder" + fileInfo.Directory.Name + @"\" + fileInfo.Name;
			else if (RootFileType.Objects == fileType)
				relativePath = relativePath + @"Object\" + fileInfo.Name;
			// The suffix follows the full file name, including its extension, so img.png and
			// img.gif get separate thumbnails.
			relativePath = relativePath + @"_.jpg";
			
			return relativePath;
		}

		private static void ShareDirectory(String directoryToShare)
		{
			// Permissions 0 and a null security descriptor leave access to the defaults, a
			// max_uses of -1 means an unlimited number of connections, and a zero password pointer
			// sets no share password.
			NetApiProxy.SHARE_INFO_502 shareInfoFile = new NetApiProxy.SHARE_INFO_502();

			shareInfoFile.shi502_netname = "Thumbnails"; 
			shareInfoFile.shi502_type = (uint)NetApiProxy.SHARE_TYPE.STYPE_DISKTREE; 
			shareInfoFile.shi502_permissions = 0; 
			shareInfoFile.shi502_path = directoryToShare; 
			shareInfoFile.shi502_passwd = IntPtr.Zero; 
			shareInfoFile.shi502_remark= "Thumbnails for dl2"; 
			shareInfoFile.shi502_max_uses= -1; 
			shareInfoFile.shi502_security_descriptor = IntPtr.Zero; 
					

			// The struct is copied into unmanaged memory for the native call and freed straight
			// after it; false is passed because the block is new and holds nothing to release.
			int nStructSize = Marshal.SizeOf(shareInfoFile); 
			IntPtr ptrShareInfo = Marshal.AllocCoTaskMem(nStructSize); 
			Marshal.StructureToPtr(shareInfoFile, ptrShareInfo, false); 
			int nShareAdd = NetApiProxy.NetShareAdd(null, 502, ptrShareInfo, IntPtr.Zero); 
			Marshal.FreeCoTaskMem(ptrShareInfo); 

			// Errors are only logged, so a share that fails does not stop thumbnails from being
			// created, and codes outside the enum fall to the default case.
			NetApiProxy.NetError nRet = (NetApiProxy.NetError) nShareAdd;
			
			if(NetApiProxy.NetError.NERR_Success != nRet) 
			{
				switch(nRet)
				{ 
					case NetApiProxy.NetError.ERROR_ACCESS_DENIED: 
						MemoryLogger.LogWriteError("Valvinix.DL2.Management.Tools.ThumbnailCreator.ShareDirectory: Access Denied"); 
						break; 

					case NetApiProxy.NetError.ERROR_INVALID_PARAMETER: 
						MemoryLogger.LogWriteError("Valvinix.DL2.Management.Tools.ThumbnailCreator.ShareDirectory: specified parameter is invalid"); 
						break; 
			
					case NetApiProxy.NetError.ERROR_INVALID_LEVEL: 
						MemoryLogger.LogWriteError("Valvinix.DL2.Management.Tools.ThumbnailCreator.ShareDirectory: value specified for the level parameter is invalid"); 
						break; 

					case NetApiProxy.NetError.ERROR_INVALID_NAME: 
						MemoryLogger.LogWriteError("Valvinix.DL2.Management.Tools.ThumbnailCreator.ShareDirectory: character or file system name is invalid"); 
						break; 

					case NetApiProxy.NetError.NERR_DuplicateShare: 
						MemoryLogger.LogWriteError("Valvinix.DL2.Management.Tools.ThumbnailCreator.ShareDirectory: share name is already in use on this server"); 
						break; 

					case NetApiProxy.NetError.NERR_RedirectedPath: 
						MemoryLogger.LogWriteError("Valvinix.DL2.Management.Tools.ThumbnailCreator.ShareDirectory: operation is invalid for a redirected resource"); 
						break; 

					case NetApiProxy.NetError.NERR_UnknownDevDir: 
						MemoryLogger.LogWriteError("Valvinix.DL2.Management.Tools.ThumbnailCreator.ShareDirectory: directory does not exist"); 
						break; 

					default: 
						MemoryLogger.LogWriteError("Valvinix.DL2.Management.Tools.ThumbnailCreator.ShareDirectory: Unknown Error"); 
						break; 
				}; 
			} 

		}

		private static void VerifyThumbnailDirectoryExistsAndIsShared()
		{
			// A share is attempted only when this method creates the folder, so a folder that
			// already exists is never shared here.
			String thumbnailFolderPath = RootDir + @"Thumbnails";

			//Does this directory not exist?
			if (!Directory.Exists(thumbnailFolderPath))
			{
				//create it
				Directory.CreateDirectory(thumbnailFolderPath);

				//--make share
				ShareDirectory(thumbnailFolderPath);
			}
		}

		/// <summary>
		/// The steps run in order: ensure the root folder exists, build the path, create its parent
		/// folder, then generate the image only if the file is missing. A cached file is returned
		/// without checking whether it is stale.
		/// </summary>
		private static String CreateThumbnailInCacheAndReturnRelativePath(String fileAbsolutePath, RootFileType fileType, AccessType fileAccessType)
		{
			try
			{
				VerifyThumbnailDirectoryExistsAndIsShared();

				String thumbFileRelativePath = ConvertFileAbsolutePathToThumbnailRelativePath(fileAbsolutePath, fileType, fileAccessType);
				String thumbFileAbsolutePath = RootDir + thumbFileRelativePath;
				// The parent folder, such as AFolderPhotos, may not exist yet even when the
				// Thumbnails root does.
				String thumbFolderPath = Directory.GetParent(thumbFileAbsolutePath).FullName;

				if (!Directory.Exists(thumbFolderPath))
					Directory.CreateDirectory(thumbFolderPath);

				if (!File.Exists(thumbFileAbsolutePath))
				{
					if (!GenerateThumbnail(fileAbsolutePath, thumbFileAbsolutePath))
					{
						MemoryLogger.LogWriteError("ThumbnailCreator.CreateThumbnailInCacheAndReturnRelativePath: Failed to generate thumbnail");
						return null;
					}
				}

				return thumbFileRelativePath;
			}
			catch (Exception ex)
			{
				MemoryLogger.LogWriteException(ex);
				return null;
			}
		}

	private class NetApiProxy
	{
		/// <summary>
		/// These values are Win32 and LAN Manager error codes that NetShareAdd can return; with
		/// NERR_BASE at 2100, NERR_DuplicateShare is 2118.
		/// </summary>
		public enum NetError 
		{
			NERR_Success = 0,
			ERROR_ACCESS_DENIED = 5,
			ERROR_INVALID_PARAMETER = 87,
			ERROR_INVALID_NAME = 123,
			ERROR_INVALID_LEVEL = 124,
			NERR_BASE = 2100,
			NERR_UnknownDevDir = (NERR_BASE + 16),
			NERR_RedirectedPath = (NERR_BASE + 17),
			NERR_DuplicateShare = (NERR_BASE + 18),
			NERR_BufTooSmall = (NERR_BASE + 23)
		}; 

		/// <summary>
		/// The field order must match the native SHARE_INFO_502 layout, because the struct is
		/// passed by pointer, and the LPWStr fields are marshalled as pointers to Unicode strings.
		/// </summary>
		public struct SHARE_INFO_502
		{ 
			[MarshalAs(UnmanagedType.LPWStr)] public string shi502_netname;
			public uint shi502_type;
			[MarshalAs(UnmanagedType.LPWStr)] public string shi502_remark;
			public int shi502_permissions; 
			public int shi502_max_uses; 
			public int shi502_current_uses; 
			[MarshalAs(UnmanagedType.LPWStr)] public string shi502_path;
			public IntPtr shi502_passwd; 
			public int shi502_reserved; 
			public IntPtr shi502_security_descriptor; 
		};


		//http://msdn.microsoft.com/library/default.asp?url=/library/en-us/oscodelib/q_9_1damp.asp 
		public enum SHARE_TYPE : ulong 
		{ 
			STYPE_DISKTREE	= 0x00000000, 
			STYPE_PRINTQ	= 0x00000001, 
			STYPE_DEVICE	= 0x00000002, 
			STYPE_IPC		= 0x00000003, 
			STYPE_SPECIAL	= 0x80000000  // Isn't in dll include 
		}; 

		/// <summary>
		/// A null server name means the local machine, level 502 selects the SHARE_INFO_502 layout,
		/// and a zero parm_err means no index of a bad parameter is returned.
		/// </summary>
		[DllImport("Netapi32.dll")] 
		public extern static int NetShareAdd([MarshalAs(UnmanagedType.LPWStr)] string strServer, 
			int dwLevel, IntPtr buf, IntPtr parm_err); 

	}; 
	

	}
}
