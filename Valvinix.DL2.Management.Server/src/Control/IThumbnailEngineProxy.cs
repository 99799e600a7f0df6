/*
 * Declares a lookup returning the thumbnail path for a content entry, given the requester's access
 * type and wanted size.
 */
#region

using Valvinix.DL2.Management.Services.Client.ContentService;

#endregion

namespace Valvinix.DL2.Management.Server.Control
{
    internal interface IThumbnailEngineProxy
    {
        string GetThumbnailPathForItem(FileSystemContentDataEntry itemToThumbnail, AccessType accessTypeOfReqester,
            int expectedWidth, int expectedHeight);
    }
}
