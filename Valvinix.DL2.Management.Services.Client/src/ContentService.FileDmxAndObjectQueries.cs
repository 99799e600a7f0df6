/*
 * Client-side SOAP calls to a management service that assign, reset and query Dmx numbers for
 * public files in a folder, list a public file's MpegIssue entries, and check existence, data, Dmx
 * values and thumbnails for private and public objects. Each remote operation is offered in three
 * calling styles that send the same operation name and the same ordered argument array: a blocking
 * call through Invoke, a Begin/End pair through BeginInvoke and EndInvoke, and an event-based
 * XxxAsync call through InvokeAsync. In the event-based style, XxxAsync stores a
 * SendOrPostCallback in an XxxOperationCompleted field on first use, and the base class calls it
 * when the response arrives. That callback then raises the matching XxxCompleted event. A Begin
 * call must be paired with its own End call on the IAsyncResult it returned, because the result
 * and any fault are only delivered there.
 */
namespace Valvinix.DL2.Management.Services.Client.ContentService {
    public partial class ContentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void AutoSetAllPublicFileDmxAsync(string folder, bool force) {
            // Passes a null userState, so the UserState reported in the completion arguments is
            // null and calls started this way cannot be told apart by their state object.
            this.AutoSetAllPublicFileDmxAsync(folder, force, null);
        }
        
        /// <remarks/>
        public void AutoSetAllPublicFileDmxAsync(string folder, bool force, object userState) {
            // The callback delegate is built on the first event-based call and then kept in this
            // field, so every later AutoSetAllPublicFileDmxAsync call on the same instance reuses
            // one delegate bound to OnAutoSetAllPublicFileDmxOperationCompleted.
            if ((this.AutoSetAllPublicFileDmxOperationCompleted == null)) {
                this.AutoSetAllPublicFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutoSetAllPublicFileDmxOperationCompleted);
            }
            // InvokeAsync returns at once and sends the request in the background; the name picks
            // the SOAP method, and the array is matched to that method's parameters by position,
            // so folder must come before force. Completion is posted through the synchronization
            // context captured at this call, so in a UI application the handler runs on the thread
            // that started the call.
            this.InvokeAsync("AutoSetAllPublicFileDmx", new object[] {
                        folder,
                        force}, this.AutoSetAllPublicFileDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// The base class calls this when the call ends; arg is the InvokeCompletedEventArgs it
        /// built. When nothing is subscribed to AutoSetAllPublicFileDmxCompleted, the outcome,
        /// including any Error, is dropped and nothing is thrown.
        /// </summary>
        private void OnAutoSetAllPublicFileDmxOperationCompleted(object arg) {
            if ((this.AutoSetAllPublicFileDmxCompleted != null)) {
                // The cast matches what InvokeAsync passes to its completion callback, and it
                // gives access to Results, Error, Cancelled and UserState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The operation has no return value, so plain AsyncCompletedEventArgs is enough
                // and Results is not passed on. A handler must check Error and Cancelled before it
                // treats the call as a success.
                this.AutoSetAllPublicFileDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ResetPublicFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetPublicFileDmx(string folder, string file) {
            // Invoke blocks until the response arrives and throws on a SOAP fault or a transport
            // error. The attribute above selects document/literal wrapped encoding, so folder and
            // file are sent, in this order, as child elements of one request wrapper. The returned
            // array is ignored because the operation has no result.
            this.Invoke("ResetPublicFileDmx", new object[] {
                        folder,
                        file});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginResetPublicFileDmx(string folder, string file, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke starts the same request and returns without waiting. The IAsyncResult it
            // returns must later be handed to EndResetPublicFileDmx, and asyncState can be read
            // back from its AsyncState property in the callback.
            return this.BeginInvoke("ResetPublicFileDmx", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndResetPublicFileDmx(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running and rethrows any fault the request
            // produced. A failure in a Begin/End call is only seen here, so skipping this call
            // hides the error.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ResetPublicFileDmxAsync(string folder, string file) {
            // Convenience overload with a null userState; it behaves like the three-argument form.
            this.ResetPublicFileDmxAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void ResetPublicFileDmxAsync(string folder, string file, object userState) {
            // The completion delegate for this operation is created lazily and kept in its own
            // field, separate from the other operations' delegates, so each event-based operation
            // reports through its own handler.
            if ((this.ResetPublicFileDmxOperationCompleted == null)) {
                this.ResetPublicFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetPublicFileDmxOperationCompleted);
            }
            // The array order, folder then file, must match the method's parameter order, just as
            // in the blocking and Begin forms, because all three build the request from the same
            // positional array.
            this.InvokeAsync("ResetPublicFileDmx", new object[] {
                        folder,
                        file}, this.ResetPublicFileDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the finished call to ResetPublicFileDmxCompleted if anyone is subscribed;
        /// otherwise the outcome is dropped without notice.
        /// </summary>
        private void OnResetPublicFileDmxOperationCompleted(object arg) {
            if ((this.ResetPublicFileDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The void result means only Error, Cancelled and UserState reach the handler. A
                // server-side failure appears as a non-null Error rather than as an exception.
                this.ResetPublicFileDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ResetAllPublicFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetAllPublicFileDmx(string folder) {
            // The wrapped request carries a single folder element, and no file is named. The call
            // blocks until the reply arrives and throws on a fault.
            this.Invoke("ResetAllPublicFileDmx", new object[] {
                        folder});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginResetAllPublicFileDmx(string folder, System.AsyncCallback callback, object asyncState) {
            // One-element argument array, in the same shape as the blocking form. Pair the
            // returned IAsyncResult with EndResetAllPublicFileDmx.
            return this.BeginInvoke("ResetAllPublicFileDmx", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndResetAllPublicFileDmx(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows any fault. Nothing is returned because the remote
            // operation yields no value.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ResetAllPublicFileDmxAsync(string folder) {
            // Null userState overload; completion handlers will see UserState as null.
            this.ResetAllPublicFileDmxAsync(folder, null);
        }
        
        /// <remarks/>
        public void ResetAllPublicFileDmxAsync(string folder, object userState) {
            // Lazily creates and caches the completion delegate for this operation on first use.
            if ((this.ResetAllPublicFileDmxOperationCompleted == null)) {
                this.ResetAllPublicFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetAllPublicFileDmxOperationCompleted);
            }
            // Starts the call without blocking. The result is reported later through
            // OnResetAllPublicFileDmxOperationCompleted and the ResetAllPublicFileDmxCompleted
            // event.
            this.InvokeAsync("ResetAllPublicFileDmx", new object[] {
                        folder}, this.ResetAllPublicFileDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ResetAllPublicFileDmxCompleted only when a handler is attached.
        /// </summary>
        private void OnResetAllPublicFileDmxOperationCompleted(object arg) {
            if ((this.ResetAllPublicFileDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The result is wrapped in AsyncCompletedEventArgs because there is no return
                // value to carry.
                this.ResetAllPublicFileDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetNextPublicFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNextPublicFileDmx(string folder) {
            // Invoke returns the deserialized response values as an object array whose first
            // element is the operation's return value.
            object[] results = this.Invoke("GetNextPublicFileDmx", new object[] {
                        folder});
            // The first element is unboxed to int. For example, a reply whose value is 7 gives
            // results = {7}, and the method returns 7.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetNextPublicFileDmx(string folder, System.AsyncCallback callback, object asyncState) {
            // Starts the query without blocking. The number is only available after
            // EndGetNextPublicFileDmx is called with the returned IAsyncResult.
            return this.BeginInvoke("GetNextPublicFileDmx", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetNextPublicFileDmx(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the reply is in, rethrows any fault, and returns the same
            // response array that Invoke would return.
            object[] results = this.EndInvoke(asyncResult);
            // Same unboxing as the blocking form, so both styles return identical values for
            // identical replies.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetNextPublicFileDmxAsync(string folder) {
            // Null userState overload of the event-based call.
            this.GetNextPublicFileDmxAsync(folder, null);
        }
        
        /// <remarks/>
        public void GetNextPublicFileDmxAsync(string folder, object userState) {
            // Caches the completion delegate so repeated event-based calls do not allocate a new
            // one each time.
            if ((this.GetNextPublicFileDmxOperationCompleted == null)) {
                this.GetNextPublicFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNextPublicFileDmxOperationCompleted);
            }
            // Starts the call; the returned number is delivered later inside
            // GetNextPublicFileDmxCompletedEventArgs rather than as a return value.
            this.InvokeAsync("GetNextPublicFileDmx", new object[] {
                        folder}, this.GetNextPublicFileDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetNextPublicFileDmxCompleted when a handler is attached; otherwise the result
        /// and any error are dropped.
        /// </summary>
        private void OnGetNextPublicFileDmxOperationCompleted(object arg) {
            if ((this.GetNextPublicFileDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Unlike the void operations, this passes Results on so the handler can read the
                // returned number through the typed event arguments.
                this.GetNextPublicFileDmxCompleted(this, new GetNextPublicFileDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/IsPublicFileDmxAvailable", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsPublicFileDmxAvailable(string folder, int dmx) {
            // The argument array holds folder and then dmx; the int is boxed into the object array
            // and sent as the second child element of the request.
            object[] results = this.Invoke("IsPublicFileDmxAvailable", new object[] {
                        folder,
                        dmx});
            // Unboxes the first response value to bool, so the caller receives true or false
            // straight from the server's reply.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsPublicFileDmxAvailable(string folder, int dmx, System.AsyncCallback callback, object asyncState) {
            // Same two-value array as the blocking form. The answer is read later through
            // EndIsPublicFileDmxAvailable.
            return this.BeginInvoke("IsPublicFileDmxAvailable", new object[] {
                        folder,
                        dmx}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndIsPublicFileDmxAvailable(System.IAsyncResult asyncResult) {
            // Blocks until the reply arrives and rethrows any fault before the value is read.
            object[] results = this.EndInvoke(asyncResult);
            // Unboxes the reply to bool, in the same way as the blocking call.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void IsPublicFileDmxAvailableAsync(string folder, int dmx) {
            // Null userState overload of the event-based availability check.
            this.IsPublicFileDmxAvailableAsync(folder, dmx, null);
        }
        
        /// <remarks/>
        public void IsPublicFileDmxAvailableAsync(string folder, int dmx, object userState) {
            // Creates the completion delegate once and keeps it for later calls on this instance.
            if ((this.IsPublicFileDmxAvailableOperationCompleted == null)) {
                this.IsPublicFileDmxAvailableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsPublicFileDmxAvailableOperationCompleted);
            }
            // Sends folder and dmx in the same order as the other two styles, and returns without
            // waiting for the answer.
            this.InvokeAsync("IsPublicFileDmxAvailable", new object[] {
                        folder,
                        dmx}, this.IsPublicFileDmxAvailableOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises IsPublicFileDmxAvailableCompleted only when it has subscribers.
        /// </summary>
        private void OnIsPublicFileDmxAvailableOperationCompleted(object arg) {
            if ((this.IsPublicFileDmxAvailableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the handler can read the bool; Error must be checked
                // first, since a failed call has no meaningful answer.
                this.IsPublicFileDmxAvailableCompleted(this, new IsPublicFileDmxAvailableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicFileIssues", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MpegIssue[] GetPublicFileIssues(string folder, string file) {
            // Sends folder and file in order and blocks until the list of issues comes back.
            object[] results = this.Invoke("GetPublicFileIssues", new object[] {
                        folder,
                        file});
            // The cast to MpegIssue[] is a reference conversion, so a null value in the reply
            // comes back as null rather than throwing. Callers should treat null and an empty
            // array as separate cases.
            return ((MpegIssue[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicFileIssues(string folder, string file, System.AsyncCallback callback, object asyncState) {
            // Starts the issue query without blocking; the array is returned by
            // EndGetPublicFileIssues.
            return this.BeginInvoke("GetPublicFileIssues", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <remarks/>
        public MpegIssue[] EndGetPublicFileIssues(System.IAsyncResult asyncResult) {
            // Waits for the reply and rethrows any fault from the request.
            object[] results = this.EndInvoke(asyncResult);
            // Same reference cast as the blocking form, so a null list passes through unchanged.
            return ((MpegIssue[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicFileIssuesAsync(string folder, string file) {
            // Null userState overload of the event-based issue query.
            this.GetPublicFileIssuesAsync(folder, file, null);
        }
        
        /// <remarks/>
        public void GetPublicFileIssuesAsync(string folder, string file, object userState) {
            // Lazily creates the completion delegate for this operation.
            if ((this.GetPublicFileIssuesOperationCompleted == null)) {
                this.GetPublicFileIssuesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicFileIssuesOperationCompleted);
            }
            // Starts the query; the resulting array is delivered through
            // GetPublicFileIssuesCompletedEventArgs.
            this.InvokeAsync("GetPublicFileIssues", new object[] {
                        folder,
                        file}, this.GetPublicFileIssuesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetPublicFileIssuesCompleted only when a handler is attached.
        /// </summary>
        private void OnGetPublicFileIssuesOperationCompleted(object arg) {
            if ((this.GetPublicFileIssuesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the handler can read the returned issue array.
                this.GetPublicFileIssuesCompleted(this, new GetPublicFileIssuesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DoesPrivateObjectExist", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DoesPrivateObjectExist(string obj) {
            // Sends the single obj argument and blocks for the reply.
            object[] results = this.Invoke("DoesPrivateObjectExist", new object[] {
                        obj});
            // Unboxes the first reply value to bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDoesPrivateObjectExist(string obj, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of the private existence check. Pair the result with
            // EndDoesPrivateObjectExist.
            return this.BeginInvoke("DoesPrivateObjectExist", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndDoesPrivateObjectExist(System.IAsyncResult asyncResult) {
            // Blocks until done and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Unboxes the answer to bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DoesPrivateObjectExistAsync(string obj) {
            // Null userState overload.
            this.DoesPrivateObjectExistAsync(obj, null);
        }
        
        /// <remarks/>
        public void DoesPrivateObjectExistAsync(string obj, object userState) {
            // Caches the completion delegate for the private existence check.
            if ((this.DoesPrivateObjectExistOperationCompleted == null)) {
                this.DoesPrivateObjectExistOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDoesPrivateObjectExistOperationCompleted);
            }
            // Starts the check; the answer arrives through DoesPrivateObjectExistCompleted.
            this.InvokeAsync("DoesPrivateObjectExist", new object[] {
                        obj}, this.DoesPrivateObjectExistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards completion only when the event has subscribers.
        /// </summary>
        private void OnDoesPrivateObjectExistOperationCompleted(object arg) {
            if ((this.DoesPrivateObjectExistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed on so the handler can read the bool answer.
                this.DoesPrivateObjectExistCompleted(this, new DoesPrivateObjectExistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateObjectData", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ObjectData GetPrivateObjectData(string obj) {
            // Blocks while the server returns the data for obj.
            object[] results = this.Invoke("GetPrivateObjectData", new object[] {
                        obj});
            // Reference cast to ObjectData; a null value in the reply reaches the caller as null.
            return ((ObjectData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPrivateObjectData(string obj, System.AsyncCallback callback, object asyncState) {
            // Starts the fetch without blocking; the data is read later through
            // EndGetPrivateObjectData.
            return this.BeginInvoke("GetPrivateObjectData", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectData EndGetPrivateObjectData(System.IAsyncResult asyncResult) {
            // Waits for the reply and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Same cast as the blocking form, so null passes through here as well.
            return ((ObjectData)(results[0]));
        }
        
        /// <remarks/>
        public void GetPrivateObjectDataAsync(string obj) {
            // Null userState overload.
            this.GetPrivateObjectDataAsync(obj, null);
        }
        
        /// <remarks/>
        public void GetPrivateObjectDataAsync(string obj, object userState) {
            // Lazily creates and caches the completion delegate.
            if ((this.GetPrivateObjectDataOperationCompleted == null)) {
                this.GetPrivateObjectDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateObjectDataOperationCompleted);
            }
            // Starts the fetch; the ObjectData arrives in GetPrivateObjectDataCompletedEventArgs.
            this.InvokeAsync("GetPrivateObjectData", new object[] {
                        obj}, this.GetPrivateObjectDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetPrivateObjectDataCompleted only when subscribed.
        /// </summary>
        private void OnGetPrivateObjectDataOperationCompleted(object arg) {
            if ((this.GetPrivateObjectDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the handler can read the returned ObjectData.
                this.GetPrivateObjectDataCompleted(this, new GetPrivateObjectDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateObjectDataList", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ObjectData[] GetPrivateObjectDataList() {
            // The operation takes no parameters, so an empty array is passed and the request
            // wrapper has no child elements.
            object[] results = this.Invoke("GetPrivateObjectDataList", new object[0]);
            // Reference cast of the first reply value to ObjectData[]; null passes through.
            return ((ObjectData[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPrivateObjectDataList(System.AsyncCallback callback, object asyncState) {
            // Empty argument array, as in the blocking form; read the list through
            // EndGetPrivateObjectDataList.
            return this.BeginInvoke("GetPrivateObjectDataList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectData[] EndGetPrivateObjectDataList(System.IAsyncResult asyncResult) {
            // Blocks until complete and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // The same cast as the blocking form.
            return ((ObjectData[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPrivateObjectDataListAsync() {
            // Null userState overload of the parameterless list call.
            this.GetPrivateObjectDataListAsync(null);
        }
        
        /// <remarks/>
        public void GetPrivateObjectDataListAsync(object userState) {
            // Creates the completion delegate once per instance.
            if ((this.GetPrivateObjectDataListOperationCompleted == null)) {
                this.GetPrivateObjectDataListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateObjectDataListOperationCompleted);
            }
            // Starts the list call with no arguments; the array is delivered through the
            // completion event.
            this.InvokeAsync("GetPrivateObjectDataList", new object[0], this.GetPrivateObjectDataListOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetPrivateObjectDataListCompleted only when it has handlers.
        /// </summary>
        private void OnGetPrivateObjectDataListOperationCompleted(object arg) {
            if ((this.GetPrivateObjectDataListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the handler can read the returned ObjectData array.
                this.GetPrivateObjectDataListCompleted(this, new GetPrivateObjectDataListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPrivateObjectDmx(string obj) {
            // Sends obj and blocks until the Dmx value is returned.
            object[] results = this.Invoke("GetPrivateObjectDmx", new object[] {
                        obj});
            // Unboxes the first reply value to int.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPrivateObjectDmx(string obj, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of the Dmx query; finish it with EndGetPrivateObjectDmx.
            return this.BeginInvoke("GetPrivateObjectDmx", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetPrivateObjectDmx(System.IAsyncResult asyncResult) {
            // Waits and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Unboxes the reply to int, as the blocking form does.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetPrivateObjectDmxAsync(string obj) {
            // Null userState overload.
            this.GetPrivateObjectDmxAsync(obj, null);
        }
        
        /// <remarks/>
        public void GetPrivateObjectDmxAsync(string obj, object userState) {
            // Lazily creates the completion delegate.
            if ((this.GetPrivateObjectDmxOperationCompleted == null)) {
                this.GetPrivateObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateObjectDmxOperationCompleted);
            }
            // Starts the query; the number comes back through
            // GetPrivateObjectDmxCompletedEventArgs.
            this.InvokeAsync("GetPrivateObjectDmx", new object[] {
                        obj}, this.GetPrivateObjectDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetPrivateObjectDmxCompleted only when subscribed.
        /// </summary>
        private void OnGetPrivateObjectDmxOperationCompleted(object arg) {
            if ((this.GetPrivateObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the int can be read by the handler.
                this.GetPrivateObjectDmxCompleted(this, new GetPrivateObjectDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GeneratePrivateObjectThumbnail", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GeneratePrivateObjectThumbnail(string obj, int width, int height) {
            // Arguments go as obj, width and height in this order. No range check happens here, so
            // zero or negative sizes are sent to the server as given.
            object[] results = this.Invoke("GeneratePrivateObjectThumbnail", new object[] {
                        obj,
                        width,
                        height});
            // Reference cast of the reply to string; a null reply stays null.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGeneratePrivateObjectThumbnail(string obj, int width, int height, System.AsyncCallback callback, object asyncState) {
            // Same three-value array as the blocking form; read the string through
            // EndGeneratePrivateObjectThumbnail.
            return this.BeginInvoke("GeneratePrivateObjectThumbnail", new object[] {
                        obj,
                        width,
                        height}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGeneratePrivateObjectThumbnail(System.IAsyncResult asyncResult) {
            // Blocks until the reply arrives and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the reply to string, in the same way as the blocking call.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GeneratePrivateObjectThumbnailAsync(string obj, int width, int height) {
            // Null userState overload; width and height are passed through unchanged.
            this.GeneratePrivateObjectThumbnailAsync(obj, width, height, null);
        }
        
        /// <remarks/>
        public void GeneratePrivateObjectThumbnailAsync(string obj, int width, int height, object userState) {
            // Caches the completion delegate for thumbnail calls.
            if ((this.GeneratePrivateObjectThumbnailOperationCompleted == null)) {
                this.GeneratePrivateObjectThumbnailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeneratePrivateObjectThumbnailOperationCompleted);
            }
            // Starts the call with obj, width and height in order; the string comes back through
            // the completion event.
            this.InvokeAsync("GeneratePrivateObjectThumbnail", new object[] {
                        obj,
                        width,
                        height}, this.GeneratePrivateObjectThumbnailOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GeneratePrivateObjectThumbnailCompleted only when it has subscribers.
        /// </summary>
        private void OnGeneratePrivateObjectThumbnailOperationCompleted(object arg) {
            if ((this.GeneratePrivateObjectThumbnailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the handler can read the returned string.
                this.GeneratePrivateObjectThumbnailCompleted(this, new GeneratePrivateObjectThumbnailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DoesPublicObjectExist", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DoesPublicObjectExist(string obj) {
            // The public counterpart of the private existence check: it sends obj and blocks for
            // the reply.
            object[] results = this.Invoke("DoesPublicObjectExist", new object[] {
                        obj});
            // Unboxes the answer to bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDoesPublicObjectExist(string obj, System.AsyncCallback callback, object asyncState) {
            // Starts the public existence check; finish it with EndDoesPublicObjectExist.
            return this.BeginInvoke("DoesPublicObjectExist", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndDoesPublicObjectExist(System.IAsyncResult asyncResult) {
            // Waits and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Unboxes the reply to bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DoesPublicObjectExistAsync(string obj) {
            // Null userState overload.
            this.DoesPublicObjectExistAsync(obj, null);
        }
        
        /// <remarks/>
        public void DoesPublicObjectExistAsync(string obj, object userState) {
            // Creates the completion delegate on first use; it is separate from the private
            // check's delegate.
            if ((this.DoesPublicObjectExistOperationCompleted == null)) {
                this.DoesPublicObjectExistOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDoesPublicObjectExistOperationCompleted);
            }
            // Starts the public check without blocking.
            this.InvokeAsync("DoesPublicObjectExist", new object[] {
                        obj}, this.DoesPublicObjectExistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DoesPublicObjectExistCompleted only when subscribed.
        /// </summary>
        private void OnDoesPublicObjectExistOperationCompleted(object arg) {
            if ((this.DoesPublicObjectExistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the bool can be read.
                this.DoesPublicObjectExistCompleted(this, new DoesPublicObjectExistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicObjectData", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ObjectData GetPublicObjectData(string obj) {
            // Sends obj and blocks for the public object's data.
            object[] results = this.Invoke("GetPublicObjectData", new object[] {
                        obj});
            // Reference cast; a null value in the reply comes back as null.
            return ((ObjectData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicObjectData(string obj, System.AsyncCallback callback, object asyncState) {
            // Starts the public data fetch; read it through EndGetPublicObjectData.
            return this.BeginInvoke("GetPublicObjectData", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectData EndGetPublicObjectData(System.IAsyncResult asyncResult) {
            // Waits for the reply and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // The same cast as the blocking form.
            return ((ObjectData)(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicObjectDataAsync(string obj) {
            // Null userState overload.
            this.GetPublicObjectDataAsync(obj, null);
        }
        
        /// <remarks/>
        public void GetPublicObjectDataAsync(string obj, object userState) {
            // Lazily creates the completion delegate.
            if ((this.GetPublicObjectDataOperationCompleted == null)) {
                this.GetPublicObjectDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicObjectDataOperationCompleted);
            }
            // Starts the fetch; the ObjectData arrives in GetPublicObjectDataCompletedEventArgs.
            this.InvokeAsync("GetPublicObjectData", new object[] {
                        obj}, this.GetPublicObjectDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetPublicObjectDataCompleted only when subscribed.
        /// </summary>
        private void OnGetPublicObjectDataOperationCompleted(object arg) {
            if ((this.GetPublicObjectDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded to the typed event arguments.
                this.GetPublicObjectDataCompleted(this, new GetPublicObjectDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicObjectDataList", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ObjectData[] GetPublicObjectDataList() {
            // A parameterless call, so an empty argument array is sent and the call blocks until
            // the whole list arrives.
            object[] results = this.Invoke("GetPublicObjectDataList", new object[0]);
            // Reference cast of the reply to ObjectData[]; null passes through.
            return ((ObjectData[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicObjectDataList(System.AsyncCallback callback, object asyncState) {
            // Starts the public list call with an empty argument array.
            return this.BeginInvoke("GetPublicObjectDataList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectData[] EndGetPublicObjectDataList(System.IAsyncResult asyncResult) {
            // Waits for the reply and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the reply as the blocking form does.
            return ((ObjectData[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicObjectDataListAsync() {
            // Null userState overload.
            this.GetPublicObjectDataListAsync(null);
        }
        
        /// <remarks/>
        public void GetPublicObjectDataListAsync(object userState) {
            // Caches the completion delegate for the public list call.
            if ((this.GetPublicObjectDataListOperationCompleted == null)) {
                this.GetPublicObjectDataListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicObjectDataListOperationCompleted);
            }
            // Starts the list call without blocking.
            this.InvokeAsync("GetPublicObjectDataList", new object[0], this.GetPublicObjectDataListOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetPublicObjectDataListCompleted only when it has handlers.
        /// </summary>
        private void OnGetPublicObjectDataListOperationCompleted(object arg) {
            if ((this.GetPublicObjectDataListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the array can be read.
                this.GetPublicObjectDataListCompleted(this, new GetPublicObjectDataListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPublicObjectDmx(string obj) {
            // Sends obj and blocks until the public Dmx value is returned.
            object[] results = this.Invoke("GetPublicObjectDmx", new object[] {
                        obj});
            // Unboxes the first reply value to int.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicObjectDmx(string obj, System.AsyncCallback callback, object asyncState) {
            // Starts the query; pair the result with EndGetPublicObjectDmx.
            return this.BeginInvoke("GetPublicObjectDmx", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetPublicObjectDmx(System.IAsyncResult asyncResult) {
            // Waits and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Unboxes the reply to int.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicObjectDmxAsync(string obj) {
            // Null userState overload.
            this.GetPublicObjectDmxAsync(obj, null);
        }
        
        /// <remarks/>
        public void GetPublicObjectDmxAsync(string obj, object userState) {
            // Lazily creates the completion delegate.
            if ((this.GetPublicObjectDmxOperationCompleted == null)) {
                this.GetPublicObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicObjectDmxOperationCompleted);
            }
            // Starts the query; the number arrives through GetPublicObjectDmxCompletedEventArgs.
            this.InvokeAsync("GetPublicObjectDmx", new object[] {
                        obj}, this.GetPublicObjectDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetPublicObjectDmxCompleted only when subscribed; otherwise the result is
        /// dropped.
        /// </summary>
        private void OnGetPublicObjectDmxOperationCompleted(object arg) {
            if ((this.GetPublicObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is forwarded so the handler can read the int after checking Error.
                this.GetPublicObjectDmxCompleted(this, new GetPublicObjectDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
