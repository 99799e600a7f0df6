namespace Valvinix.DL2.Management.Services.Client.ContentService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ContentServiceSoap", Namespace="http://valvinix.com/Valvinix.DL2.Management.Services/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FileSystemEntryData))]
    public partial class ContentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback PingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFixtureDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback DoesPrivateFolderExistOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateFolderDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateFolderDataListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback DoesPublicFolderExistOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicFolderDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicFolderDataListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback TouchPublicFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePublicFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteAllPublicFoldersOperationCompleted;
        
        private System.Threading.SendOrPostCallback RenamePublicFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback AutoSetPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback AutoSetAllPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetAllPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNextPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsPublicFolderDmxAvailableOperationCompleted;
        
        private System.Threading.SendOrPostCallback ScrubAllPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearAllPublicFolderDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback DoesPrivateFileExistOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateFileDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateFileDataListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateFileIssuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeneratePrivateFileThumbnailOperationCompleted;
        
        private System.Threading.SendOrPostCallback DoesPublicFileExistOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicFileDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicFileDataListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeneratePublicFileThumbnailOperationCompleted;
        
        private System.Threading.SendOrPostCallback TouchPublicFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePublicFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteAllPublicFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RenamePublicFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPublicFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback AutoSetPublicFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback AutoSetAllPublicFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetPublicFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetAllPublicFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNextPublicFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsPublicFileDmxAvailableOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicFileIssuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DoesPrivateObjectExistOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateObjectDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateObjectDataListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeneratePrivateObjectThumbnailOperationCompleted;
        
        private System.Threading.SendOrPostCallback DoesPublicObjectExistOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicObjectDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicObjectDataListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeneratePublicObjectThumbnailOperationCompleted;
        
        private System.Threading.SendOrPostCallback TouchPublicObjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePublicObjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteAllPublicObjectsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RenamePublicObjectOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPublicObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback AutoSetPublicObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback AutoSetAllPublicObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetPublicObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetAllPublicObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNextPublicObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsPublicObjectDmxAvailableOperationCompleted;
        
        private System.Threading.SendOrPostCallback ScrubAllPublicObjectDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearAllPublicFileDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteAllPublicContentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ScrubAllPublicContentDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearAllPublicContentDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPublicContentDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetAllPublicContentDmxOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsAnyPublicContentLockedOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ContentService() {
            this.Url = "http://127.0.0.1:91/Valvinix.DL2.Management.Services/Services/ContentService.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public event PingCompletedEventHandler PingCompleted;

        /// <remarks/>
        public event GetFixtureDataCompletedEventHandler GetFixtureDataCompleted;
        
        /// <remarks/>
        public event DoesPrivateFolderExistCompletedEventHandler DoesPrivateFolderExistCompleted;
        
        /// <remarks/>
        public event GetPrivateFolderDataCompletedEventHandler GetPrivateFolderDataCompleted;
        
        /// <remarks/>
        public event GetPrivateFolderDataListCompletedEventHandler GetPrivateFolderDataListCompleted;
        
        /// <remarks/>
        public event GetPrivateFolderDmxCompletedEventHandler GetPrivateFolderDmxCompleted;
        
        /// <remarks/>
        public event DoesPublicFolderExistCompletedEventHandler DoesPublicFolderExistCompleted;
        
        /// <remarks/>
        public event GetPublicFolderDataCompletedEventHandler GetPublicFolderDataCompleted;
        
        /// <remarks/>
        public event GetPublicFolderDataListCompletedEventHandler GetPublicFolderDataListCompleted;
        
        /// <remarks/>
        public event GetPublicFolderDmxCompletedEventHandler GetPublicFolderDmxCompleted;
        
        /// <remarks/>
        public event TouchPublicFolderCompletedEventHandler TouchPublicFolderCompleted;
        
        /// <remarks/>
        public event DeletePublicFolderCompletedEventHandler DeletePublicFolderCompleted;
        
        /// <remarks/>
        public event DeleteAllPublicFoldersCompletedEventHandler DeleteAllPublicFoldersCompleted;
        
        /// <remarks/>
        public event RenamePublicFolderCompletedEventHandler RenamePublicFolderCompleted;
        
        /// <remarks/>
        public event SetPublicFolderDmxCompletedEventHandler SetPublicFolderDmxCompleted;
        
        /// <remarks/>
        public event AutoSetPublicFolderDmxCompletedEventHandler AutoSetPublicFolderDmxCompleted;
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
