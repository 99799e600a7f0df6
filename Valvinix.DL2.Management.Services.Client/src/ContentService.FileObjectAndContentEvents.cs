namespace Valvinix.DL2.Management.Services.Client.ContentService {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    public partial class ContentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event ResetAllPublicFileDmxCompletedEventHandler ResetAllPublicFileDmxCompleted;
        
        /// <remarks/>
        public event GetNextPublicFileDmxCompletedEventHandler GetNextPublicFileDmxCompleted;
        
        /// <remarks/>
        public event IsPublicFileDmxAvailableCompletedEventHandler IsPublicFileDmxAvailableCompleted;
        
        /// <remarks/>
        public event GetPublicFileIssuesCompletedEventHandler GetPublicFileIssuesCompleted;
        
        /// <remarks/>
        public event DoesPrivateObjectExistCompletedEventHandler DoesPrivateObjectExistCompleted;
        
        /// <remarks/>
        public event GetPrivateObjectDataCompletedEventHandler GetPrivateObjectDataCompleted;
        
        /// <remarks/>
        public event GetPrivateObjectDataListCompletedEventHandler GetPrivateObjectDataListCompleted;
        
        /// <remarks/>
        public event GetPrivateObjectDmxCompletedEventHandler GetPrivateObjectDmxCompleted;
        
        /// <remarks/>
        public event GeneratePrivateObjectThumbnailCompletedEventHandler GeneratePrivateObjectThumbnailCompleted;
        
        /// <remarks/>
        public event DoesPublicObjectExistCompletedEventHandler DoesPublicObjectExistCompleted;
        
        /// <remarks/>
        public event GetPublicObjectDataCompletedEventHandler GetPublicObjectDataCompleted;
        
        /// <remarks/>
        public event GetPublicObjectDataListCompletedEventHandler GetPublicObjectDataListCompleted;
        
        /// <remarks/>
        public event GetPublicObjectDmxCompletedEventHandler GetPublicObjectDmxCompleted;
        
        /// <remarks/>
        public event GeneratePublicObjectThumbnailCompletedEventHandler GeneratePublicObjectThumbnailCompleted;
        
        /// <remarks/>
        public event TouchPublicObjectCompletedEventHandler TouchPublicObjectCompleted;
        
        /// <remarks/>
        public event DeletePublicObjectCompletedEventHandler DeletePublicObjectCompleted;
        
        /// <remarks/>
        public event DeleteAllPublicObjectsCompletedEventHandler DeleteAllPublicObjectsCompleted;
        
        /// <remarks/>
        public event RenamePublicObjectCompletedEventHandler RenamePublicObjectCompleted;
        
        /// <remarks/>
        public event SetPublicObjectDmxCompletedEventHandler SetPublicObjectDmxCompleted;
        
        /// <remarks/>
        public event AutoSetPublicObjectDmxCompletedEventHandler AutoSetPublicObjectDmxCompleted;
        
        /// <remarks/>
        public event AutoSetAllPublicObjectDmxCompletedEventHandler AutoSetAllPublicObjectDmxCompleted;
        
        /// <remarks/>
        public event ResetPublicObjectDmxCompletedEventHandler ResetPublicObjectDmxCompleted;
        
        /// <remarks/>
        public event ResetAllPublicObjectDmxCompletedEventHandler ResetAllPublicObjectDmxCompleted;
        
        /// <remarks/>
        public event GetNextPublicObjectDmxCompletedEventHandler GetNextPublicObjectDmxCompleted;
        
        /// <remarks/>
        public event IsPublicObjectDmxAvailableCompletedEventHandler IsPublicObjectDmxAvailableCompleted;
        
        /// <remarks/>
        public event ScrubAllPublicObjectDmxCompletedEventHandler ScrubAllPublicObjectDmxCompleted;
            /// <remarks/>
        public event ClearAllPublicFileDmxCompletedEventHandler ClearAllPublicFileDmxCompleted;
        
        /// <remarks/>
        public event DeleteAllPublicContentCompletedEventHandler DeleteAllPublicContentCompleted;
        
        /// <remarks/>
        public event ScrubAllPublicContentDmxCompletedEventHandler ScrubAllPublicContentDmxCompleted;
        
        /// <remarks/>
        public event ClearAllPublicContentDmxCompletedEventHandler ClearAllPublicContentDmxCompleted;
        
        /// <remarks/>
        public event GetAllPublicContentDmxCompletedEventHandler GetAllPublicContentDmxCompleted;
        
        /// <remarks/>
        public event SetAllPublicContentDmxCompletedEventHandler SetAllPublicContentDmxCompleted;
        
        /// <remarks/>
        public event IsAnyPublicContentLockedCompletedEventHandler IsAnyPublicContentLockedCompleted;
        
    }
}
