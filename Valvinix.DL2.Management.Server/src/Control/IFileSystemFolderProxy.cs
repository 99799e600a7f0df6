/*
 * Extends the file-system proxy contract with creating a new item in a named folder on a server.
 */
namespace Valvinix.DL2.Management.Server.Control
{
    internal interface IFileSystemFolderProxy : IFileSystemProxy
    {
        void CreateNewItem(string ipAddressOfServer, string folderName);
    }
}
