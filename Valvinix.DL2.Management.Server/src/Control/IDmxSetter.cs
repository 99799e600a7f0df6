/*
 * Declares DMX operations: setting a given DMX number on one content item, auto-setting or
 * resetting one item, and auto-setting or resetting every item in a folder named on a server given
 * by IP address.
 */
#region

using Valvinix.DL2.Management.Services.Client.ContentService;

#endregion

namespace Valvinix.DL2.Management.Server.Control
{
    internal interface IDmxSetter
    {
        void ChangeItemDmx(FileSystemEntryData itemToChange, int newDmx);
        void AutoSetDmxForItem(FileSystemEntryData itemToSet);
        void ResetDmxForItem(FileSystemEntryData itemToReset);
        void AutoSetDmxForFolder(string ipAddressOfServer, string folderName);
        void ResetDmxForFolder(string ipAddressOfServer, string folderName);
    }
}
