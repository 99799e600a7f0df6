/*
 * Declares completion events on the ContentService SOAP client for public-folder Dmx operations,
 * private files and public files. Each is a field-like event typed by a delegate named after its
 * operation, and the declaration itself adds no logic. A handler list stays null until a caller
 * subscribes. Because these are events, code outside ContentService can only add or remove
 * handlers, while only code inside this partial class can raise them.
 */
namespace Valvinix.DL2.Management.Services.Client.ContentService {
    using System.Xml.Serialization;

    public partial class ContentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The public-folder Dmx events start here. Handlers attach with +=, and any code raising
        /// these events has to check for null first, since nothing is attached by default.
        /// </summary>
        public event AutoSetAllPublicFolderDmxCompletedEventHandler AutoSetAllPublicFolderDmxCompleted;
        
        public event ResetPublicFolderDmxCompletedEventHandler ResetPublicFolderDmxCompleted;
        
        public event ResetAllPublicFolderDmxCompletedEventHandler ResetAllPublicFolderDmxCompleted;
        
        public event GetNextPublicFolderDmxCompletedEventHandler GetNextPublicFolderDmxCompleted;
        
        public event IsPublicFolderDmxAvailableCompletedEventHandler IsPublicFolderDmxAvailableCompleted;
        
        public event ScrubAllPublicFolderDmxCompletedEventHandler ScrubAllPublicFolderDmxCompleted;
        
        public event ClearAllPublicFolderDmxCompletedEventHandler ClearAllPublicFolderDmxCompleted;

        /// <summary>
        /// The private-file events begin here and mirror several public-file names below: exists,
        /// data, data list, Dmx and thumbnail.
        /// </summary>
        public event DoesPrivateFileExistCompletedEventHandler DoesPrivateFileExistCompleted;
        
        public event GetPrivateFileDataCompletedEventHandler GetPrivateFileDataCompleted;
        
        public event GetPrivateFileDataListCompletedEventHandler GetPrivateFileDataListCompleted;
        
        public event GetPrivateFileDmxCompletedEventHandler GetPrivateFileDmxCompleted;
        
        public event GetPrivateFileIssuesCompletedEventHandler GetPrivateFileIssuesCompleted;
        
        public event GeneratePrivateFileThumbnailCompletedEventHandler GeneratePrivateFileThumbnailCompleted;

        /// <summary>
        /// The public-file events cover reads plus changes such as touch, delete, rename and Dmx
        /// set, auto-set or reset.
        /// </summary>
        public event DoesPublicFileExistCompletedEventHandler DoesPublicFileExistCompleted;
        
        public event GetPublicFileDataCompletedEventHandler GetPublicFileDataCompleted;
        
        public event GetPublicFileDataListCompletedEventHandler GetPublicFileDataListCompleted;
        
        public event GetPublicFileDmxCompletedEventHandler GetPublicFileDmxCompleted;
        
        public event GeneratePublicFileThumbnailCompletedEventHandler GeneratePublicFileThumbnailCompleted;
        
        public event TouchPublicFileCompletedEventHandler TouchPublicFileCompleted;
        
        public event DeletePublicFileCompletedEventHandler DeletePublicFileCompleted;
        
        public event DeleteAllPublicFilesCompletedEventHandler DeleteAllPublicFilesCompleted;
        
        public event RenamePublicFileCompletedEventHandler RenamePublicFileCompleted;
        
        public event SetPublicFileDmxCompletedEventHandler SetPublicFileDmxCompleted;
        
        public event AutoSetPublicFileDmxCompletedEventHandler AutoSetPublicFileDmxCompleted;
        
        public event AutoSetAllPublicFileDmxCompletedEventHandler AutoSetAllPublicFileDmxCompleted;
        
        /// <summary>
        /// Adding the same handler twice makes it run twice per raise, because multicast delegates
        /// keep duplicates.
        /// </summary>
        public event ResetPublicFileDmxCompletedEventHandler ResetPublicFileDmxCompleted;
    }
}
