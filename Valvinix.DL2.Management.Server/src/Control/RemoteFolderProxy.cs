/*
 * Forwards folder operations for a media server to that server's content service. Every method
 * except TouchItem first gets a service object from Services.GetContentService, using the given
 * server address or the item's IpAddress, and keeps no state between calls. Listing picks the
 * private or public folder list by the requester's access type. Delete and rename turn a non-empty
 * error string from the service into an ApplicationException. All DMX calls act on public folders.
 */
using System;
using Valvinix.DL2.Management.Services.Client.ContentService;
using ServerContentService = Valvinix.DL2.Management.Services.Client.ContentService.ContentService;
using FileSystemEntryData = Valvinix.DL2.Management.Services.Client.ContentService.FileSystemEntryData;

namespace Valvinix.DL2.Management.Server.Control
{
	internal class RemoteFolderProxy : IFileSystemFolderProxy, IDmxSetter
	{
		#region IFileSystemFolderProxy Members

		/// <summary>
		/// Returns the private list for Private and the public list for Public; folderName is not
		/// passed on, so the whole folder list of the server comes back.
		/// </summary>
		public FileSystemEntryData[] GetItemListInFolder(string ipOfServer, AccessType accessTypeOfRequester, string folderName)
		{
			ServerContentService service = Services.GetContentService(ipOfServer);
			
			if (accessTypeOfRequester == AccessType.Private)
				return service.GetPrivateFolderDataList();

			if (accessTypeOfRequester == AccessType.Public)
				return service.GetPublicFolderDataList();

			// Any other access type gives null rather than an empty array, so callers must check
			// for it.
			return null;
		}

		public void DeleteItem(FileSystemEntryData itemToDelete)
		{
			ServerContentService service = Services.GetContentService(itemToDelete.IpAddress);

			// The item's Name is the folder name on the server; an empty string means success, and
			// any other reply, null included, is thrown as the message.
			string errorMessage = service.DeletePublicFolder(itemToDelete.Name);
			if (errorMessage != "")
				throw new ApplicationException(errorMessage);
		}

		public void RenameItem(FileSystemEntryData itemToRename, string newName)
		{
			ServerContentService service = Services.GetContentService(itemToRename.IpAddress);

			string errorMessage = service.RenamePublicFolder(itemToRename.Name, newName);
			if (errorMessage != "")
				throw new ApplicationException(errorMessage);
		}

		/// <summary>
		/// Folders need no touch here; a new folder is made through CreateNewItem instead.
		/// </summary>
		public void TouchItem(FileSystemEntryData itemToTouch)
		{

		}

		public void ChangeItemDmx(FileSystemEntryData itemToChange, int newDmx)
		{
			ServerContentService service = Services.GetContentService(itemToChange.IpAddress);

			service.SetPublicFolderDmx(itemToChange.Name, newDmx);
		}

		/// <summary>
		/// The item's Name picks the single public folder to set.
		/// </summary>
		public void AutoSetDmxForItem(FileSystemEntryData itemToSet)
		{
			ServerContentService service = Services.GetContentService(itemToSet.IpAddress);

			service.AutoSetPublicFolderDmx(itemToSet.Name, true);
		}

		public void ResetDmxForItem(FileSystemEntryData itemToReset)
		{
			ServerContentService service = Services.GetContentService(itemToReset.IpAddress);

			service.ResetPublicFolderDmx(itemToReset.Name);
		}

		public void AutoSetDmxForFolder(string ipAddressOfServer, string folderName)
		{
			ServerContentService service = Services.GetContentService(ipAddressOfServer);

			// folderName is not used, so this acts on every public folder on the server, not on
			// one folder.
			service.AutoSetAllPublicFolderDmx(false);
		}

		public void ResetDmxForFolder(string ipAddressOfServer, string folderName)
		{
			ServerContentService service = Services.GetContentService(ipAddressOfServer);

			// Like AutoSetDmxForFolder, this resets all public folders on the server and ignores
			// folderName.
			service.ResetAllPublicFolderDmx();
		}

		public void CreateNewItem(string ipAddressOfServer, string folderName)
		{
			ServerContentService service = Services.GetContentService(ipAddressOfServer);

			// A new folder is created by touching its name in the public area of the server.
			service.TouchPublicFolder(folderName);
		}

		#endregion
	}
}
