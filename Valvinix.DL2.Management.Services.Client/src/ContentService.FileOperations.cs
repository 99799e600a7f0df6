/*
 * Exposes remote folder and file operations to callers as SOAP client calls. Each operation can be
 * called in up to three forms: a blocking method, a Begin/End pair on the IAsyncResult pattern,
 * and an ...Async method that reports through a completion event. Every form packs its arguments
 * into an object array in parameter order and passes the operation name to the base protocol
 * class. That class serialises the request, sends it over HTTP and hands back the response values,
 * with any return value at index 0. The event-based forms share one SendOrPostCallback per
 * operation, created on first use and kept in a field; its handler turns the base class's
 * InvokeCompletedEventArgs into operation-specific arguments and raises the matching ...Completed
 * event.
 */
namespace Valvinix.DL2.Management.Services.Client.ContentService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class ContentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void GetPrivateFileDmxAsync(string folder, string file) {
            // Forwards with a null token. Callers that run several of these calls at once and need
            // to match each completion to its request, or cancel one through CancelAsync, should
            // use the overload that takes userState.
            this.GetPrivateFileDmxAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void GetPrivateFileDmxAsync(string folder, string file, object userState) {
            // The callback is built only on the first event-based call for this operation and
            // stored in the field, so later calls reuse the same delegate instead of allocating
            // one each time.
            if ((this.GetPrivateFileDmxOperationCompleted == null)) {
                this.GetPrivateFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateFileDmxOperationCompleted);
            }
            // InvokeAsync returns at once. The base class captures the caller's synchronisation
            // context, so the completion handler is posted back to that context, such as a UI
            // thread, rather than run on the network thread. Request errors are not thrown here;
            // they arrive in the Error property of the completion arguments.
            this.InvokeAsync("GetPrivateFileDmx", new object[] {
                        folder,
                        file}, this.GetPrivateFileDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished call, with the base class's InvokeCompletedEventArgs passed in as
        /// object. It only forwards the outcome and adds no logic of its own.
        /// </summary>
        private void OnGetPrivateFileDmxOperationCompleted(object arg) {
            // With no subscriber, the outcome, including any error, is dropped without notice.
            // Subscribe before starting the call to be sure of seeing it.
            if ((this.GetPrivateFileDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied unchanged into the typed
                // arguments, so a subscriber gets the reply, any exception and its own token from
                // one object.
                this.GetPrivateFileDmxCompleted(this, new GetPrivateFileDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateFileIssues", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MpegIssue[] GetPrivateFileIssues(string folder, string file) {
            // Invoke blocks until the response arrives. The name string must equal this method's
            // name, because the base class finds the SOAP action and parameter layout through the
            // attribute on the method of that name. The array must follow the parameter list:
            // folder, then file.
            object[] results = this.Invoke("GetPrivateFileIssues", new object[] {
                        folder,
                        file});
            // Element 0 holds the deserialised return value, and a server fault throws from Invoke
            // before this cast is reached. A null element passes through this reference cast as
            // null, so callers should check before iterating the array.
            return ((MpegIssue[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPrivateFileIssues(string folder, string file, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking and returns the handle that
            // EndGetPrivateFileIssues needs. The callback runs on the thread that completes the
            // request, not on the caller's context, and asyncState comes back through the handle's
            // AsyncState.
            return this.BeginInvoke("GetPrivateFileIssues", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public MpegIssue[] EndGetPrivateFileIssues(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call has not finished yet and rethrows any transport or SOAP
            // fault. Errors from the Begin call therefore surface here, not in the callback.
            object[] results = this.EndInvoke(asyncResult);
            return ((MpegIssue[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPrivateFileIssuesAsync(string folder, string file) {
            // Same as the other null-token overloads: the completion arguments will carry null in
            // UserState.
            this.GetPrivateFileIssuesAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void GetPrivateFileIssuesAsync(string folder, string file, object userState) {
            if ((this.GetPrivateFileIssuesOperationCompleted == null)) {
                this.GetPrivateFileIssuesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateFileIssuesOperationCompleted);
            }
            // Uses the same argument order as the blocking call. Completion reaches
            // OnGetPrivateFileIssuesOperationCompleted through the stored callback.
            this.InvokeAsync("GetPrivateFileIssues", new object[] {
                        folder,
                        file}, this.GetPrivateFileIssuesOperationCompleted, userState);
        }
        
        private void OnGetPrivateFileIssuesOperationCompleted(object arg) {
            // The event is checked only at completion time, so a handler attached after the call
            // started but before it finished still receives the result.
            if ((this.GetPrivateFileIssuesCompleted != null)) {
                // The cast holds because the base class passes InvokeCompletedEventArgs to
                // callbacks registered through InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPrivateFileIssuesCompleted(this, new GetPrivateFileIssuesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GeneratePrivateFileThumbnail", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GeneratePrivateFileThumbnail(string folder, string file, int width, int height) {
            // Width and height go third and fourth as boxed ints. Nothing on this side checks
            // their range, so zero or negative sizes reach the server unchanged.
            object[] results = this.Invoke("GeneratePrivateFileThumbnail", new object[] {
                        folder,
                        file,
                        width,
                        height});
            // The reply is returned as a plain string; its content is set by the server and is not
            // parsed or checked here.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGeneratePrivateFileThumbnail(string folder, string file, int width, int height, System.AsyncCallback callback, object asyncState) {
            // The array keeps the blocking call's order, because the base class binds array
            // positions to the parameters of GeneratePrivateFileThumbnail.
            return this.BeginInvoke("GeneratePrivateFileThumbnail", new object[] {
                        folder,
                        file,
                        width,
                        height}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGeneratePrivateFileThumbnail(System.IAsyncResult asyncResult) {
            // Pass the handle from BeginGeneratePrivateFileThumbnail, since the array returned
            // here is read as this operation's string reply.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GeneratePrivateFileThumbnailAsync(string folder, string file, int width, int height) {
            // The five-argument overload is the one that sets up the completion callback; this one
            // only supplies a null token.
            this.GeneratePrivateFileThumbnailAsync(folder, file, width, height, null);
        }
        
        /// <remarks/>
        public void GeneratePrivateFileThumbnailAsync(string folder, string file, int width, int height, object userState) {
            if ((this.GeneratePrivateFileThumbnailOperationCompleted == null)) {
                this.GeneratePrivateFileThumbnailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeneratePrivateFileThumbnailOperationCompleted);
            }
            // If userState is given, it is the value a caller passes to CancelAsync to abort this
            // request. A cancelled call still completes, with Cancelled set to true in the event
            // arguments.
            this.InvokeAsync("GeneratePrivateFileThumbnail", new object[] {
                        folder,
                        file,
                        width,
                        height}, this.GeneratePrivateFileThumbnailOperationCompleted, userState);
        }
        
        private void OnGeneratePrivateFileThumbnailOperationCompleted(object arg) {
            if ((this.GeneratePrivateFileThumbnailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole Results array is handed on as it is; no value is taken out of it at
                // this point.
                this.GeneratePrivateFileThumbnailCompleted(this, new GeneratePrivateFileThumbnailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DoesPublicFileExist", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DoesPublicFileExist(string folder, string file) {
            // Sends folder and file, in that order; the existence check itself runs on the server.
            object[] results = this.Invoke("DoesPublicFileExist", new object[] {
                        folder,
                        file});
            // Unboxing element 0 to bool throws NullReferenceException if the value is null,
            // unlike the reference casts used for string and array replies. A missing element
            // fails here rather than reading as false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDoesPublicFileExist(string folder, string file, System.AsyncCallback callback, object asyncState) {
            // Works like the other Begin methods: it does not block, and the returned handle goes
            // to EndDoesPublicFileExist.
            return this.BeginInvoke("DoesPublicFileExist", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndDoesPublicFileExist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The same unboxing rule applies: a null element throws instead of reading as false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DoesPublicFileExistAsync(string folder, string file) {
            this.DoesPublicFileExistAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void DoesPublicFileExistAsync(string folder, string file, object userState) {
            if ((this.DoesPublicFileExistOperationCompleted == null)) {
                this.DoesPublicFileExistOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDoesPublicFileExistOperationCompleted);
            }
            // Only the folder and file travel to the server; the boolean answer comes back inside
            // the Results of the completion arguments.
            this.InvokeAsync("DoesPublicFileExist", new object[] {
                        folder,
                        file}, this.DoesPublicFileExistOperationCompleted, userState);
        }
        
        private void OnDoesPublicFileExistOperationCompleted(object arg) {
            // Without a subscriber, a failed existence check goes unnoticed, just like a
            // successful one.
            if ((this.DoesPublicFileExistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DoesPublicFileExistCompleted(this, new DoesPublicFileExistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicFileData", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FileData GetPublicFileData(string folder, string file) {
            object[] results = this.Invoke("GetPublicFileData", new object[] {
                        folder,
                        file});
            // FileData is built by the base class's XML deserialiser from the response element. If
            // the server returns no element, null is returned as is.
            return ((FileData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicFileData(string folder, string file, System.AsyncCallback callback, object asyncState) {
            // The returned handle must later go to EndGetPublicFileData, which blocks until the
            // reply arrives.
            return this.BeginInvoke("GetPublicFileData", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public FileData EndGetPublicFileData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // A fault raised by the server surfaces from EndInvoke above, so this cast only sees
            // completed replies.
            return ((FileData)(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicFileDataAsync(string folder, string file) {
            this.GetPublicFileDataAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void GetPublicFileDataAsync(string folder, string file, object userState) {
            if ((this.GetPublicFileDataOperationCompleted == null)) {
                this.GetPublicFileDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicFileDataOperationCompleted);
            }
            // This uses the same lazy callback pattern as the other operations, with its own
            // field, so completions of different operations never share a handler.
            this.InvokeAsync("GetPublicFileData", new object[] {
                        folder,
                        file}, this.GetPublicFileDataOperationCompleted, userState);
        }
        
        private void OnGetPublicFileDataOperationCompleted(object arg) {
            if ((this.GetPublicFileDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The FileData reply stays inside Results until a subscriber reads it from the
                // typed arguments.
                this.GetPublicFileDataCompleted(this, new GetPublicFileDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicFileDataList", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FileData[] GetPublicFileDataList(string folder) {
            // Only the folder is sent, in a one-element array; the server decides which records
            // the reply contains.
            object[] results = this.Invoke("GetPublicFileDataList", new object[] {
                        folder});
            // The cast accepts both an empty array and null, so an empty result and a missing one
            // can look different to callers.
            return ((FileData[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicFileDataList(string folder, System.AsyncCallback callback, object asyncState) {
            // The one-element array must match the single folder parameter; adding or dropping
            // entries breaks the positional binding.
            return this.BeginInvoke("GetPublicFileDataList", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public FileData[] EndGetPublicFileDataList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // As with the blocking call, callers should allow for a null array.
            return ((FileData[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicFileDataListAsync(string folder) {
            this.GetPublicFileDataListAsync(folder, null);
        }
        
        /// <remarks/>
        public void GetPublicFileDataListAsync(string folder, object userState) {
            if ((this.GetPublicFileDataListOperationCompleted == null)) {
                this.GetPublicFileDataListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicFileDataListOperationCompleted);
            }
            this.InvokeAsync("GetPublicFileDataList", new object[] {
                        folder}, this.GetPublicFileDataListOperationCompleted, userState);
        }
        
        private void OnGetPublicFileDataListOperationCompleted(object arg) {
            if ((this.GetPublicFileDataListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Each completion raises GetPublicFileDataListCompleted once, with the same token
                // the caller supplied.
                this.GetPublicFileDataListCompleted(this, new GetPublicFileDataListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPublicFileDmx(string folder, string file) {
            // Sends folder and file; the reply is a single int.
            object[] results = this.Invoke("GetPublicFileDmx", new object[] {
                        folder,
                        file});
            // Unboxing to int requires element 0 to be a boxed int; a null value throws
            // NullReferenceException here instead of giving 0.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicFileDmx(string folder, string file, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPublicFileDmx", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetPublicFileDmx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The same unboxing rule as the blocking call applies after EndInvoke returns.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicFileDmxAsync(string folder, string file) {
            this.GetPublicFileDmxAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void GetPublicFileDmxAsync(string folder, string file, object userState) {
            if ((this.GetPublicFileDmxOperationCompleted == null)) {
                this.GetPublicFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicFileDmxOperationCompleted);
            }
            // Starting several of these calls at once is allowed, but each completion raises the
            // same event, so UserState is the only way to tell them apart.
            this.InvokeAsync("GetPublicFileDmx", new object[] {
                        folder,
                        file}, this.GetPublicFileDmxOperationCompleted, userState);
        }
        
        private void OnGetPublicFileDmxOperationCompleted(object arg) {
            if ((this.GetPublicFileDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPublicFileDmxCompleted(this, new GetPublicFileDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GeneratePublicFileThumbnail", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GeneratePublicFileThumbnail(string folder, string file, int width, int height) {
            // This has the same layout as the private-file thumbnail call: folder, file, width and
            // height, with no range checks on this side.
            object[] results = this.Invoke("GeneratePublicFileThumbnail", new object[] {
                        folder,
                        file,
                        width,
                        height});
            // The string reply is passed back without interpretation.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGeneratePublicFileThumbnail(string folder, string file, int width, int height, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GeneratePublicFileThumbnail", new object[] {
                        folder,
                        file,
                        width,
                        height}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGeneratePublicFileThumbnail(System.IAsyncResult asyncResult) {
            // EndInvoke blocks the calling thread if the request is still running, so calling it
            // on a UI thread can freeze that thread until the reply arrives.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GeneratePublicFileThumbnailAsync(string folder, string file, int width, int height) {
            this.GeneratePublicFileThumbnailAsync(folder, file, width, height, null);
        }
        
        /// <remarks/>
        public void GeneratePublicFileThumbnailAsync(string folder, string file, int width, int height, object userState) {
            if ((this.GeneratePublicFileThumbnailOperationCompleted == null)) {
                this.GeneratePublicFileThumbnailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeneratePublicFileThumbnailOperationCompleted);
            }
            // Width and height are boxed into the array at call time, so changing the caller's
            // variables afterwards does not affect the request.
            this.InvokeAsync("GeneratePublicFileThumbnail", new object[] {
                        folder,
                        file,
                        width,
                        height}, this.GeneratePublicFileThumbnailOperationCompleted, userState);
        }
        
        private void OnGeneratePublicFileThumbnailOperationCompleted(object arg) {
            if ((this.GeneratePublicFileThumbnailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // GeneratePublicFileThumbnailCompleted is raised on the context captured when the
                // call started, so UI handlers can update controls directly.
                this.GeneratePublicFileThumbnailCompleted(this, new GeneratePublicFileThumbnailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/TouchPublicFile", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TouchPublicFile(string folder, string file) {
            // The operation has no return value, so the array from Invoke is ignored. Faults still
            // throw from Invoke.
            this.Invoke("TouchPublicFile", new object[] {
                        folder,
                        file});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTouchPublicFile(string folder, string file, System.AsyncCallback callback, object asyncState) {
            // Only the handle matters here; EndTouchPublicFile gives no value back.
            return this.BeginInvoke("TouchPublicFile", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndTouchPublicFile(System.IAsyncResult asyncResult) {
            // Called only to wait for completion and to rethrow any fault; skipping it leaves
            // errors unobserved.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void TouchPublicFileAsync(string folder, string file) {
            this.TouchPublicFileAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void TouchPublicFileAsync(string folder, string file, object userState) {
            if ((this.TouchPublicFileOperationCompleted == null)) {
                this.TouchPublicFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTouchPublicFileOperationCompleted);
            }
            // The completion reaches OnTouchPublicFileOperationCompleted through the stored
            // callback, as in the other operations.
            this.InvokeAsync("TouchPublicFile", new object[] {
                        folder,
                        file}, this.TouchPublicFileOperationCompleted, userState);
        }
        
        private void OnTouchPublicFileOperationCompleted(object arg) {
            if ((this.TouchPublicFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // With no reply value, plain AsyncCompletedEventArgs is used and Results is
                // dropped; subscribers read only Error, Cancelled and UserState.
                this.TouchPublicFileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DeletePublicFile", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeletePublicFile(string folder, string file) {
            // Sends folder and file; the server answers with a string.
            object[] results = this.Invoke("DeletePublicFile", new object[] {
                        folder,
                        file});
            // The string is returned unchecked, so any success or failure text in it must be read
            // by the caller. A server fault still throws from Invoke instead.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeletePublicFile(string folder, string file, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeletePublicFile", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDeletePublicFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // A null string element passes through this cast as null.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeletePublicFileAsync(string folder, string file) {
            this.DeletePublicFileAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void DeletePublicFileAsync(string folder, string file, object userState) {
            if ((this.DeletePublicFileOperationCompleted == null)) {
                this.DeletePublicFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePublicFileOperationCompleted);
            }
            // The two-element array mirrors the blocking call: folder first, then file.
            this.InvokeAsync("DeletePublicFile", new object[] {
                        folder,
                        file}, this.DeletePublicFileOperationCompleted, userState);
        }
        
        private void OnDeletePublicFileOperationCompleted(object arg) {
            if ((this.DeletePublicFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The string reply stays in Results for the typed arguments; nothing is read from
                // it here.
                this.DeletePublicFileCompleted(this, new DeletePublicFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DeleteAllPublicFiles", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteAllPublicFiles(string folder) {
            // Only the folder is sent; which files are removed is decided by the server.
            object[] results = this.Invoke("DeleteAllPublicFiles", new object[] {
                        folder});
            // The string reply is returned as is.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeleteAllPublicFiles(string folder, System.AsyncCallback callback, object asyncState) {
            // Begin and End must be paired. The returned handle identifies this request when
            // EndDeleteAllPublicFiles is called.
            return this.BeginInvoke("DeleteAllPublicFiles", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDeleteAllPublicFiles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteAllPublicFilesAsync(string folder) {
            this.DeleteAllPublicFilesAsync(folder, null);
        }
        
        /// <remarks/>
        public void DeleteAllPublicFilesAsync(string folder, object userState) {
            if ((this.DeleteAllPublicFilesOperationCompleted == null)) {
                this.DeleteAllPublicFilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteAllPublicFilesOperationCompleted);
            }
            // If userState is given, it should differ from that of any other call still running,
            // since it is the key for matching completions and for CancelAsync.
            this.InvokeAsync("DeleteAllPublicFiles", new object[] {
                        folder}, this.DeleteAllPublicFilesOperationCompleted, userState);
        }
        
        private void OnDeleteAllPublicFilesOperationCompleted(object arg) {
            if ((this.DeleteAllPublicFilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteAllPublicFilesCompleted(this, new DeleteAllPublicFilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/RenamePublicFile", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RenamePublicFile(string folder, string file, string newFile) {
            // newFile follows file in the array. Swapping them would send the names to the wrong
            // parameters, because the base class binds values by position against the method
            // signature.
            object[] results = this.Invoke("RenamePublicFile", new object[] {
                        folder,
                        file,
                        newFile});
            // The string reply is returned unchanged.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenamePublicFile(string folder, string file, string newFile, System.AsyncCallback callback, object asyncState) {
            // Three values in the blocking call's order; the callback and state are kept separate
            // from the SOAP arguments.
            return this.BeginInvoke("RenamePublicFile", new object[] {
                        folder,
                        file,
                        newFile}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRenamePublicFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The cast reads the same string reply as the blocking call.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RenamePublicFileAsync(string folder, string file, string newFile) {
            this.RenamePublicFileAsync(folder, file, newFile, null);
        }
        
        /// <remarks/>
        public void RenamePublicFileAsync(string folder, string file, string newFile, object userState) {
            if ((this.RenamePublicFileOperationCompleted == null)) {
                this.RenamePublicFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRenamePublicFileOperationCompleted);
            }
            // The order is folder, file, newFile, as in the blocking and Begin forms.
            this.InvokeAsync("RenamePublicFile", new object[] {
                        folder,
                        file,
                        newFile}, this.RenamePublicFileOperationCompleted, userState);
        }
        
        private void OnRenamePublicFileOperationCompleted(object arg) {
            if ((this.RenamePublicFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // RenamePublicFileCompleted receives the raw Results array together with the
                // error, cancel flag and token.
                this.RenamePublicFileCompleted(this, new RenamePublicFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/SetPublicFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetPublicFileDmx(string folder, string file, int dmx) {
            // dmx is sent as an int exactly as passed; no bounds are applied on this side. No
            // reply value is read.
            this.Invoke("SetPublicFileDmx", new object[] {
                        folder,
                        file,
                        dmx});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetPublicFileDmx(string folder, string file, int dmx, System.AsyncCallback callback, object asyncState) {
            // The third array slot carries dmx, matching the method's third parameter.
            return this.BeginInvoke("SetPublicFileDmx", new object[] {
                        folder,
                        file,
                        dmx}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetPublicFileDmx(System.IAsyncResult asyncResult) {
            // Waits for the call to end and rethrows any fault; there is no value to return.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SetPublicFileDmxAsync(string folder, string file, int dmx) {
            this.SetPublicFileDmxAsync(folder, file, dmx, null);
        }
        
        /// <remarks/>
        public void SetPublicFileDmxAsync(string folder, string file, int dmx, object userState) {
            if ((this.SetPublicFileDmxOperationCompleted == null)) {
                this.SetPublicFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPublicFileDmxOperationCompleted);
            }
            // This is one of three operations whose completion event carries plain
            // AsyncCompletedEventArgs, because none of them returns a value.
            this.InvokeAsync("SetPublicFileDmx", new object[] {
                        folder,
                        file,
                        dmx}, this.SetPublicFileDmxOperationCompleted, userState);
        }
        
        private void OnSetPublicFileDmxOperationCompleted(object arg) {
            if ((this.SetPublicFileDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers learn only whether the set succeeded, failed or was cancelled.
                this.SetPublicFileDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/AutoSetPublicFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AutoSetPublicFileDmx(string folder, string file, bool force) {
            // force is sent as a boolean in the third position; its effect is decided by the
            // server. The array from Invoke is ignored because there is no return value.
            this.Invoke("AutoSetPublicFileDmx", new object[] {
                        folder,
                        file,
                        force});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAutoSetPublicFileDmx(string folder, string file, bool force, System.AsyncCallback callback, object asyncState) {
            // Begins the request with the same three values; the handle goes to
            // EndAutoSetPublicFileDmx.
            return this.BeginInvoke("AutoSetPublicFileDmx", new object[] {
                        folder,
                        file,
                        force}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAutoSetPublicFileDmx(System.IAsyncResult asyncResult) {
            // EndInvoke is needed only for completion and error propagation.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void AutoSetPublicFileDmxAsync(string folder, string file, bool force) {
            this.AutoSetPublicFileDmxAsync(folder, file, force, null);
        }
        
        /// <remarks/>
        public void AutoSetPublicFileDmxAsync(string folder, string file, bool force, object userState) {
            if ((this.AutoSetPublicFileDmxOperationCompleted == null)) {
                this.AutoSetPublicFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutoSetPublicFileDmxOperationCompleted);
            }
            // The order is folder, file, force, matching the other forms of this operation.
            this.InvokeAsync("AutoSetPublicFileDmx", new object[] {
                        folder,
                        file,
                        force}, this.AutoSetPublicFileDmxOperationCompleted, userState);
        }
        
        private void OnAutoSetPublicFileDmxOperationCompleted(object arg) {
            if ((this.AutoSetPublicFileDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is dropped, as for the other operations that return no value.
                this.AutoSetPublicFileDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/AutoSetAllPublicFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AutoSetAllPublicFileDmx(string folder, bool force) {
            // The array holds folder and then force, two values, with no file name. Any fault
            // throws from this Invoke.
            this.Invoke("AutoSetAllPublicFileDmx", new object[] {
                        folder,
                        force});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAutoSetAllPublicFileDmx(string folder, bool force, System.AsyncCallback callback, object asyncState) {
            // Returns at once. The callback runs when the server has answered, and
            // EndAutoSetAllPublicFileDmx must then be called with the handle.
            return this.BeginInvoke("AutoSetAllPublicFileDmx", new object[] {
                        folder,
                        force}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAutoSetAllPublicFileDmx(System.IAsyncResult asyncResult) {
            // Blocks until the operation ends if it is still running, and rethrows any fault
            // raised during the call.
            this.EndInvoke(asyncResult);
        }
    }
}
