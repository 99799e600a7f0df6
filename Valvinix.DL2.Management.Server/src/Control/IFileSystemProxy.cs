/*
 * Declares file-system operations on content entries: listing a server folder's items, filtered by
 * the requester's access type, and deleting, renaming or touching a single entry.
 */
#region

using Valvinix.DL2.Management.Services.Client.ContentService;

#endregion

namespace Valvinix.DL2.Management.Server.Control
{
    internal interface IFileSystemProxy
    {
        FileSystemEntryData[] GetItemListInFolder(string ipOfServer, AccessType accessTypeOfRequester,
            string folderName);

        void DeleteItem(FileSystemEntryData itemToDelete);
        void RenameItem(FileSystemEntryData itemToRename, string newName);

        void TouchItem(FileSystemEntryData itemToTouch);
    }
}
