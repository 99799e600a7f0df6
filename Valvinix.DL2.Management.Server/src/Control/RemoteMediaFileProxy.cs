/*
 * Forwards file operations inside one folder of a media server to that server's content service,
 * and asks the service for thumbnail paths. Each call gets a fresh service from
 * Services.GetContentService, either by the given address or by the item's IpAddress. The item
 * methods cast the entry to FileData and use its Folder and Name to name the file on the server.
 * Listing and thumbnails choose private or public calls by access type, while changes act only on
 * public files. Delete and rename throw an ApplicationException when the service returns a
 * non-empty error string.
 */
using System;
using Valvinix.DL2.Management.Services.Client.ContentService;
using ServerContentService = Valvinix.DL2.Management.Services.Client.ContentService.ContentService;
using FileData = Valvinix.DL2.Management.Services.Client.ContentService.FileData;
using FileSystemEntryData = Valvinix.DL2.Management.Services.Client.ContentService.FileSystemEntryData;
using FileSystemContentDataEntry = Valvinix.DL2.Management.Services.Client.ContentService.FileSystemContentDataEntry;

namespace Valvinix.DL2.Management.Server.Control
{
	internal class RemoteMediaFileProxy : IFileSystemProxy, IDmxSetter, IThumbnailEngineProxy
	{
		#region IFileSystemProxy Members

		public FileSystemEntryData[] GetItemListInFolder(string ipOfServer, AccessType accessTypeOfRequester, string folderName)
		{
			// Starts as an empty array, so an access type that is neither Private nor Public
			// yields zero entries instead of null.
			FileData[] result = new FileData[0];
			
			ServerContentService service = Services.GetContentService(ipOfServer);
			if (accessTypeOfRequester == AccessType.Private)
				result = service.GetPrivateFileDataList(folderName);

			if (accessTypeOfRequester == AccessType.Public)
				result = service.GetPublicFileDataList(folderName);

			return result;
		}


		/// <summary>
		/// Touching a file does nothing here.
		/// </summary>
		public void TouchItem(FileSystemEntryData itemToTouch)
		{

		}

		public void DeleteItem(FileSystemEntryData itemToDelete)
		{
			// Items must be FileData; for any other entry 'as' yields null and the IpAddress read
			// on the next line throws a NullReferenceException.
			FileData itemToDeleteFile = itemToDelete as FileData;
			ServerContentService service = Services.GetContentService(itemToDeleteFile.IpAddress);

			// The file is named by its Folder plus Name; an empty reply means success, and any
			// other text, null included, becomes the exception message.
			string errorMessage = service.DeletePublicFile(itemToDeleteFile.Folder, itemToDeleteFile.Name);
			if (errorMessage != "")
				throw new ApplicationException(errorMessage);
		}

		public void RenameItem(FileSystemEntryData itemToRename, string newName)
		{
			FileData itemToRenameFile = itemToRename as FileData;
			ServerContentService service = Services.GetContentService(itemToRenameFile.IpAddress);

			// Only Name changes; the file stays in the same Folder.
			string errorMessage = service.RenamePublicFile(itemToRenameFile.Folder, itemToRenameFile.Name, newName);
			if (errorMessage != "")
				throw new ApplicationException(errorMessage);
		}

		public void ChangeItemDmx(FileSystemEntryData itemToChange, int newDMX)
		{
			FileData itemToChangeFile = itemToChange as FileData;
			ServerContentService service = Services.GetContentService(itemToChangeFile.IpAddress);

			service.SetPublicFileDmx(itemToChangeFile.Folder, itemToChangeFile.Name, newDMX);
		}

		public void AutoSetDmxForItem(FileSystemEntryData itemToSet)
		{
			FileData itemToSetFile = itemToSet as FileData;
			ServerContentService service = Services.GetContentService(itemToSetFile.IpAddress);

			// Each item is auto-set on its own with the flag false.
			service.AutoSetPublicFileDmx(itemToSetFile.Folder, itemToSetFile.Name, false);
		}

		public void ResetDmxForItem(FileSystemEntryData itemToReset)
		{
			FileData itemToResetFile = itemToReset as FileData;
			ServerContentService service = Services.GetContentService(itemToResetFile.IpAddress);

			service.ResetPublicFileDmx(itemToResetFile.Folder, itemToResetFile.Name);
		}

		public void AutoSetDmxForFolder(string ipAddressOfServer, string folderName)
		{
			ServerContentService service = Services.GetContentService(ipAddressOfServer);

			// Unlike the folder proxy, this passes folderName, so only the files of that one
			// folder are set.
			service.AutoSetAllPublicFileDmx(folderName, false);
		}

		public void ResetDmxForFolder(string ipAddressOfServer, string folderName)
		{
			ServerContentService service = Services.GetContentService(ipAddressOfServer);

			service.ResetAllPublicFileDmx(folderName);
		}

		#endregion

		#region IThumbnailEngineProxy Members

		/// <summary>
		/// The service makes the thumbnail at the requested width and height and returns its path
		/// as a string; the entry must be FileData, as in the other item methods.
		/// </summary>
		public string GetThumbnailPathForItem(FileSystemContentDataEntry itemToThumbnail, AccessType accessTypeOfReqester, int expectedWidth, int expectedHeight)
		{
			FileData itemToThumbnailFile = itemToThumbnail as FileData;
			ServerContentService service = Services.GetContentService(itemToThumbnailFile.IpAddress);
			if (accessTypeOfReqester == AccessType.Private)
				return service.GeneratePrivateFileThumbnail(itemToThumbnailFile.Folder, itemToThumbnailFile.Name, expectedWidth, expectedHeight);

			if (accessTypeOfReqester == AccessType.Public)
				return service.GeneratePublicFileThumbnail(itemToThumbnailFile.Folder, itemToThumbnailFile.Name, expectedWidth, expectedHeight);

			// Access types other than Private and Public get null, not a path.
			return null;
		}

		#endregion
	}
}
