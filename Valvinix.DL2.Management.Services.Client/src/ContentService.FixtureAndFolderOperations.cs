/*
 * Wraps the remote fixture, folder and file operations of a SOAP service as client methods, each
 * offered as a blocking call, a Begin/End pair, and an event-based Async call with an optional
 * user state. Every form passes the operation name and a positional argument array to the
 * SoapHttpClientProtocol base. The base sends a document-literal wrapped request and returns the
 * reply as an object array, whose first slot holds the return value when there is one. The Async
 * forms build one SendOrPostCallback per operation on first use and keep it in a field. Completion
 * then runs through a private handler that raises the matching Completed event. A Begin call must
 * be paired with its own End call on the returned IAsyncResult to get the result or see the
 * failure.
 */
namespace Valvinix.DL2.Management.Services.Client.ContentService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;


    public partial class ContentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/Ping", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Ping() {
            // Invoke looks the operation up by this string among the class's methods that carry a
            // SoapDocumentMethod attribute, so the string must equal the C# method name; renaming
            // one without the other breaks the call. The empty array matches the method having no
            // parameters. The result array is discarded because the only outcome is success or an
            // exception: a SoapException for a server fault, or a WebException for a transport
            // failure.
            this.Invoke("Ping", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState) {
            // Starts the same request and returns at once without waiting for the reply. The
            // callback, if given, runs when the call completes, and asyncState comes back through
            // IAsyncResult.AsyncState; it is never sent to the server. Failures are not raised
            // here but held until EndPing is called.
            return this.BeginInvoke("Ping", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndPing(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult returned by BeginPing. EndInvoke blocks until the
            // reply has arrived, then rethrows any fault or transport error captured during the
            // call, so leaving this call out hides failures from the caller.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void PingAsync() {
            // Forwards with a null user state. With a null state, two overlapping PingAsync calls
            // can't be told apart inside a PingCompleted handler, so pass a distinct object when
            // several may run at once.
            this.PingAsync(null);
        }
        
        /// <remarks/>
        public void PingAsync(object userState) {
            // The completion delegate is built only on the first call and kept in the field, so
            // later calls reuse the same instance. The check takes no lock: two first calls on
            // different threads could each build one, but both would point at
            // OnPingOperationCompleted.
            if ((this.PingOperationCompleted == null)) {
                this.PingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPingOperationCompleted);
            }
            // InvokeAsync creates an AsyncOperation that captures the caller's synchronization
            // context, so the completion handler is posted back to the thread that started the
            // call when that thread has a context, such as a UI thread. Without a context, the
            // handler runs on whichever thread finishes the request.
            this.InvokeAsync("Ping", new object[0], this.PingOperationCompleted, userState);
        }
        
        /// <summary>
        /// Takes an object because SendOrPostCallback requires that signature; the base class
        /// always passes its InvokeCompletedEventArgs here. Since Ping returns nothing, the results
        /// array is not copied into the outgoing args.
        /// </summary>
        private void OnPingOperationCompleted(object arg) {
            // With no subscriber the outcome, errors included, is dropped with no trace, so
            // handlers must be attached to PingCompleted before PingAsync is called to learn
            // whether the call failed.
            if ((this.PingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are copied across so a handler can check Error
                // and Cancelled before trusting the call, and can match UserState to the PingAsync
                // call that started it.
                this.PingCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetFixtureData", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FixtureData GetFixtureData() {
            // Slot zero holds the deserialized response value. The reference cast passes a null
            // slot through as a null FixtureData, so callers should check before reading members;
            // a slot holding any other type throws InvalidCastException.
            object[] results = this.Invoke("GetFixtureData", new object[0]);
            return ((FixtureData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetFixtureData(System.AsyncCallback callback, object asyncState) {
            // Same operation name and empty argument array as the blocking form, so both reach the
            // server as identical requests; only the waiting differs.
            return this.BeginInvoke("GetFixtureData", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public FixtureData EndGetFixtureData(System.IAsyncResult asyncResult) {
            // EndInvoke returns the same array layout as Invoke, so the value is read from slot
            // zero exactly as in GetFixtureData. If the response type ever changes, both casts
            // must change together.
            object[] results = this.EndInvoke(asyncResult);
            return ((FixtureData)(results[0]));
        }
        
        /// <remarks/>
        public void GetFixtureDataAsync() {
            this.GetFixtureDataAsync(null);
        }
        
        /// <remarks/>
        public void GetFixtureDataAsync(object userState) {
            // Same lazy, reusable delegate as for Ping, kept in a field of its own so that each
            // operation's completions go to its own handler.
            if ((this.GetFixtureDataOperationCompleted == null)) {
                this.GetFixtureDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFixtureDataOperationCompleted);
            }
            this.InvokeAsync("GetFixtureData", new object[0], this.GetFixtureDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished GetFixtureDataAsync call, on the context captured when the call
        /// started.
        /// </summary>
        private void OnGetFixtureDataOperationCompleted(object arg) {
            if ((this.GetFixtureDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole Results array, not just the FixtureData value, is handed to
                // GetFixtureDataCompletedEventArgs. An async caller reaches the response only
                // through that args object, and should read it only after checking Error.
                this.GetFixtureDataCompleted(this, new GetFixtureDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DoesPrivateFolderExist", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DoesPrivateFolderExist(string folder) {
            // The folder string is the single entry of the argument array. In the wrapped
            // parameter style the parameter's name becomes the XML element name in the request, so
            // renaming the C# parameter changes the message the server receives even though
            // callers compile unchanged.
            object[] results = this.Invoke("DoesPrivateFolderExist", new object[] {
                        folder});
            // This is an unboxing conversion, so slot zero must hold a boxed bool. A null there
            // throws NullReferenceException rather than reading as false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDoesPrivateFolderExist(string folder, System.AsyncCallback callback, object asyncState) {
            // Only folder goes into the request; callback and asyncState stay on the client and
            // ride along with the returned IAsyncResult.
            return this.BeginInvoke("DoesPrivateFolderExist", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndDoesPrivateFolderExist(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any captured failure before the unboxing runs, so the bool is
            // read only from a completed reply.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DoesPrivateFolderExistAsync(string folder) {
            // Forwards with a null user state, the same way the other single-argument Async
            // shortcuts do.
            this.DoesPrivateFolderExistAsync(folder, null);
        }
        
        /// <remarks/>
        public void DoesPrivateFolderExistAsync(string folder, object userState) {
            // The field is filled only when still null, so subscribing, unsubscribing and
            // resubscribing to the Completed event never creates a new delegate.
            if ((this.DoesPrivateFolderExistOperationCompleted == null)) {
                this.DoesPrivateFolderExistOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDoesPrivateFolderExistOperationCompleted);
            }
            this.InvokeAsync("DoesPrivateFolderExist", new object[] {
                        folder}, this.DoesPrivateFolderExistOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base class's args into DoesPrivateFolderExistCompletedEventArgs, carrying
        /// the raw Results array unchanged.
        /// </summary>
        private void OnDoesPrivateFolderExistOperationCompleted(object arg) {
            if ((this.DoesPrivateFolderExistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised only when at least one handler is attached; otherwise the answer and any
                // error are dropped.
                this.DoesPrivateFolderExistCompleted(this, new DoesPrivateFolderExistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateFolderData", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FolderData GetPrivateFolderData(string folder) {
            // Sends folder alone and returns the FolderData found in slot zero. The reference cast
            // turns a null slot into a null result rather than an error.
            object[] results = this.Invoke("GetPrivateFolderData", new object[] {
                        folder});
            return ((FolderData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPrivateFolderData(string folder, System.AsyncCallback callback, object asyncState) {
            // Mirrors GetPrivateFolderData with the same one-element array, so the request on the
            // wire is identical to the blocking form.
            return this.BeginInvoke("GetPrivateFolderData", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public FolderData EndGetPrivateFolderData(System.IAsyncResult asyncResult) {
            // Pairs only with an IAsyncResult from BeginGetPrivateFolderData; the cast assumes
            // slot zero holds a FolderData.
            object[] results = this.EndInvoke(asyncResult);
            return ((FolderData)(results[0]));
        }
        
        /// <remarks/>
        public void GetPrivateFolderDataAsync(string folder) {
            this.GetPrivateFolderDataAsync(folder, null);
        }
        
        /// <remarks/>
        public void GetPrivateFolderDataAsync(string folder, object userState) {
            // The lazily built delegate for this operation; the request carries folder, while
            // userState stays on the client.
            if ((this.GetPrivateFolderDataOperationCompleted == null)) {
                this.GetPrivateFolderDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateFolderDataOperationCompleted);
            }
            this.InvokeAsync("GetPrivateFolderData", new object[] {
                        folder}, this.GetPrivateFolderDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completed call in GetPrivateFolderDataCompletedEventArgs, passing Results,
        /// Error, Cancelled and UserState through as received.
        /// </summary>
        private void OnGetPrivateFolderDataOperationCompleted(object arg) {
            if ((this.GetPrivateFolderDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPrivateFolderDataCompleted(this, new GetPrivateFolderDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateFolderDataList", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FolderData[] GetPrivateFolderDataList() {
            // Sends no arguments, and the array cast succeeds only if slot zero holds an actual
            // FolderData[]. A null slot reaches the caller as null rather than as an empty array,
            // so callers should check it before iterating.
            object[] results = this.Invoke("GetPrivateFolderDataList", new object[0]);
            return ((FolderData[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPrivateFolderDataList(System.AsyncCallback callback, object asyncState) {
            // Builds the same empty-argument request as GetPrivateFolderDataList, without
            // blocking.
            return this.BeginInvoke("GetPrivateFolderDataList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public FolderData[] EndGetPrivateFolderDataList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The cast here must stay in step with the blocking form's FolderData[] cast.
            return ((FolderData[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPrivateFolderDataListAsync() {
            this.GetPrivateFolderDataListAsync(null);
        }
        
        /// <remarks/>
        public void GetPrivateFolderDataListAsync(object userState) {
            // Lazily creates the delegate that routes list completions to
            // OnGetPrivateFolderDataListOperationCompleted.
            if ((this.GetPrivateFolderDataListOperationCompleted == null)) {
                this.GetPrivateFolderDataListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateFolderDataListOperationCompleted);
            }
            this.InvokeAsync("GetPrivateFolderDataList", new object[0], this.GetPrivateFolderDataListOperationCompleted, userState);
        }
        
        private void OnGetPrivateFolderDataListOperationCompleted(object arg) {
            if ((this.GetPrivateFolderDataListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers receive the list only through
                // GetPrivateFolderDataListCompletedEventArgs, which is built from the raw Results
                // array.
                this.GetPrivateFolderDataListCompleted(this, new GetPrivateFolderDataListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPrivateFolderDmx(string folder) {
            // Sends folder and unboxes an int from slot zero. Unboxing requires the exact boxed
            // type, so a boxed long would throw InvalidCastException even when its value fits; the
            // declared return type must therefore match what the serializer produces.
            object[] results = this.Invoke("GetPrivateFolderDmx", new object[] {
                        folder});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPrivateFolderDmx(string folder, System.AsyncCallback callback, object asyncState) {
            // Same one-argument request as GetPrivateFolderDmx; asyncState is not part of it.
            return this.BeginInvoke("GetPrivateFolderDmx", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetPrivateFolderDmx(System.IAsyncResult asyncResult) {
            // Unboxes the same way as the blocking form, after EndInvoke has rethrown any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetPrivateFolderDmxAsync(string folder) {
            this.GetPrivateFolderDmxAsync(folder, null);
        }
        
        /// <remarks/>
        public void GetPrivateFolderDmxAsync(string folder, object userState) {
            // Keeps this operation's completion delegate separate, so its events never mix with
            // the other folder calls.
            if ((this.GetPrivateFolderDmxOperationCompleted == null)) {
                this.GetPrivateFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateFolderDmxOperationCompleted);
            }
            this.InvokeAsync("GetPrivateFolderDmx", new object[] {
                        folder}, this.GetPrivateFolderDmxOperationCompleted, userState);
        }
        
        private void OnGetPrivateFolderDmxOperationCompleted(object arg) {
            if ((this.GetPrivateFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // GetPrivateFolderDmxCompletedEventArgs receives the Results array as the base
                // class produced it.
                this.GetPrivateFolderDmxCompleted(this, new GetPrivateFolderDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DoesPublicFolderExist", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DoesPublicFolderExist(string folder) {
            // Has the same request shape as DoesPrivateFolderExist, but a different operation name
            // and SOAPAction in its attribute, so the server dispatches it to a separate
            // operation; swapping the two strings would silently call the other one.
            object[] results = this.Invoke("DoesPublicFolderExist", new object[] {
                        folder});
            // Unboxes a bool as in the private-folder check; a null slot throws instead of reading
            // as false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDoesPublicFolderExist(string folder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoesPublicFolderExist", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndDoesPublicFolderExist(System.IAsyncResult asyncResult) {
            // Reads the answer after EndInvoke has completed the call and rethrown any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DoesPublicFolderExistAsync(string folder) {
            this.DoesPublicFolderExistAsync(folder, null);
        }
        
        /// <remarks/>
        public void DoesPublicFolderExistAsync(string folder, object userState) {
            // Lazily creates and stores the completion delegate for the public-folder existence
            // check.
            if ((this.DoesPublicFolderExistOperationCompleted == null)) {
                this.DoesPublicFolderExistOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDoesPublicFolderExistOperationCompleted);
            }
            this.InvokeAsync("DoesPublicFolderExist", new object[] {
                        folder}, this.DoesPublicFolderExistOperationCompleted, userState);
        }
        
        private void OnDoesPublicFolderExistOperationCompleted(object arg) {
            if ((this.DoesPublicFolderExistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The answer is delivered only through DoesPublicFolderExistCompletedEventArgs,
                // and only when a handler is attached.
                this.DoesPublicFolderExistCompleted(this, new DoesPublicFolderExistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicFolderData", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FolderData GetPublicFolderData(string folder) {
            // Returns the public folder's FolderData from slot zero; a null slot becomes a null
            // result.
            object[] results = this.Invoke("GetPublicFolderData", new object[] {
                        folder});
            return ((FolderData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicFolderData(string folder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPublicFolderData", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public FolderData EndGetPublicFolderData(System.IAsyncResult asyncResult) {
            // Pairs with BeginGetPublicFolderData; the reference cast behaves as in the blocking
            // form.
            object[] results = this.EndInvoke(asyncResult);
            return ((FolderData)(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicFolderDataAsync(string folder) {
            this.GetPublicFolderDataAsync(folder, null);
        }
        
        /// <remarks/>
        public void GetPublicFolderDataAsync(string folder, object userState) {
            // Builds this operation's completion delegate once and reuses it on every later call.
            if ((this.GetPublicFolderDataOperationCompleted == null)) {
                this.GetPublicFolderDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicFolderDataOperationCompleted);
            }
            this.InvokeAsync("GetPublicFolderData", new object[] {
                        folder}, this.GetPublicFolderDataOperationCompleted, userState);
        }
        
        private void OnGetPublicFolderDataOperationCompleted(object arg) {
            if ((this.GetPublicFolderDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies Results, Error, Cancelled and UserState into
                // GetPublicFolderDataCompletedEventArgs for the handler.
                this.GetPublicFolderDataCompleted(this, new GetPublicFolderDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicFolderDataList", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FolderData[] GetPublicFolderDataList() {
            // Sends an empty argument array; a null slot is passed through as a null FolderData[]
            // rather than converted to an empty array.
            object[] results = this.Invoke("GetPublicFolderDataList", new object[0]);
            return ((FolderData[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicFolderDataList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPublicFolderDataList", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public FolderData[] EndGetPublicFolderDataList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // EndInvoke's array has the same layout as Invoke's, so slot zero holds the list here
            // as well.
            return ((FolderData[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicFolderDataListAsync() {
            this.GetPublicFolderDataListAsync(null);
        }
        
        /// <remarks/>
        public void GetPublicFolderDataListAsync(object userState) {
            // The completion delegate for the public list, created on first use.
            if ((this.GetPublicFolderDataListOperationCompleted == null)) {
                this.GetPublicFolderDataListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicFolderDataListOperationCompleted);
            }
            this.InvokeAsync("GetPublicFolderDataList", new object[0], this.GetPublicFolderDataListOperationCompleted, userState);
        }
        
        private void OnGetPublicFolderDataListOperationCompleted(object arg) {
            if ((this.GetPublicFolderDataListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPublicFolderDataListCompleted(this, new GetPublicFolderDataListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPublicFolderDmx(string folder) {
            // Sends folder and unboxes an int. Because unboxing needs an exact match, the return
            // type must stay int on both the client and the server for this cast to succeed.
            object[] results = this.Invoke("GetPublicFolderDmx", new object[] {
                        folder});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPublicFolderDmx(string folder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPublicFolderDmx", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetPublicFolderDmx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Unboxes only after EndInvoke has finished and rethrown any captured failure.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetPublicFolderDmxAsync(string folder) {
            this.GetPublicFolderDmxAsync(folder, null);
        }
        
        /// <remarks/>
        public void GetPublicFolderDmxAsync(string folder, object userState) {
            // Lazily creates the completion delegate for the public folder's value.
            if ((this.GetPublicFolderDmxOperationCompleted == null)) {
                this.GetPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("GetPublicFolderDmx", new object[] {
                        folder}, this.GetPublicFolderDmxOperationCompleted, userState);
        }
        
        private void OnGetPublicFolderDmxOperationCompleted(object arg) {
            if ((this.GetPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The int reaches the handler inside GetPublicFolderDmxCompletedEventArgs, built
                // from the raw Results array.
                this.GetPublicFolderDmxCompleted(this, new GetPublicFolderDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/TouchPublicFolder", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TouchPublicFolder(string folder) {
            // Sends folder and ignores the results, since the operation returns nothing. Success
            // is known only by the absence of an exception.
            this.Invoke("TouchPublicFolder", new object[] {
                        folder});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTouchPublicFolder(string folder, System.AsyncCallback callback, object asyncState) {
            // Same request as TouchPublicFolder, started without blocking.
            return this.BeginInvoke("TouchPublicFolder", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndTouchPublicFolder(System.IAsyncResult asyncResult) {
            // Returns nothing, but it must still be called to complete the request and surface any
            // failure.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void TouchPublicFolderAsync(string folder) {
            this.TouchPublicFolderAsync(folder, null);
        }
        
        /// <remarks/>
        public void TouchPublicFolderAsync(string folder, object userState) {
            // The Touch completion delegate, built once and reused.
            if ((this.TouchPublicFolderOperationCompleted == null)) {
                this.TouchPublicFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTouchPublicFolderOperationCompleted);
            }
            this.InvokeAsync("TouchPublicFolder", new object[] {
                        folder}, this.TouchPublicFolderOperationCompleted, userState);
        }
        
        private void OnTouchPublicFolderOperationCompleted(object arg) {
            if ((this.TouchPublicFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Because Touch returns no value, the plain AsyncCompletedEventArgs is used and
                // Results is not passed on.
                this.TouchPublicFolderCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DeletePublicFolder", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeletePublicFolder(string folder) {
            // Returns the string found in slot zero, and a null slot becomes a null string. The
            // client passes the text on without interpreting it; its meaning is set by the
            // service.
            object[] results = this.Invoke("DeletePublicFolder", new object[] {
                        folder});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeletePublicFolder(string folder, System.AsyncCallback callback, object asyncState) {
            // Queues the same single-argument delete request as the blocking form.
            return this.BeginInvoke("DeletePublicFolder", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDeletePublicFolder(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Reads the string reply after EndInvoke has rethrown any failure from the request.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state, like the other shortcuts.
        /// </summary>
        public void DeletePublicFolderAsync(string folder) {
            this.DeletePublicFolderAsync(folder, null);
        }
        
        /// <summary>
        /// The delete completion delegate is created on first use and then reused.
        /// </summary>
        public void DeletePublicFolderAsync(string folder, object userState) {
            if ((this.DeletePublicFolderOperationCompleted == null)) {
                this.DeletePublicFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePublicFolderOperationCompleted);
            }
            this.InvokeAsync("DeletePublicFolder", new object[] {
                        folder}, this.DeletePublicFolderOperationCompleted, userState);
        }
        
        private void OnDeletePublicFolderOperationCompleted(object arg) {
            // The @ prefix only marks a verbatim identifier and does not change the name; this is
            // the same DeletePublicFolderCompleted event that callers subscribe to.
            if ((this.@DeletePublicFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers get the returned string only through
                // DeletePublicFolderCompletedEventArgs.
                this.@DeletePublicFolderCompleted(this, new DeletePublicFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds the operation to its SOAPAction, its request and response
        /// namespaces, the literal encoding and the wrapped style. Invoke reads it by reflection
        /// from the method whose name matches the string below, so changing any of its values
        /// changes what the server receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DeleteAllPublicFolders", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteAllPublicFolders() {
            // No arguments are sent, and the whole operation is a single request: the client
            // learns only the returned string or one exception.
            object[] results = this.Invoke("DeleteAllPublicFolders", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same no-argument request without blocking.
        /// </summary>
        public System.IAsyncResult BeginDeleteAllPublicFolders(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteAllPublicFolders", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Slot zero holds the string reply, read once EndInvoke has completed the call.
        /// </summary>
        public string EndDeleteAllPublicFolders(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void DeleteAllPublicFoldersAsync() {
            this.DeleteAllPublicFoldersAsync(null);
        }
        
        /// <summary>
        /// Lazily builds the completion delegate for deleting all public folders.
        /// </summary>
        public void DeleteAllPublicFoldersAsync(object userState) {
            if ((this.DeleteAllPublicFoldersOperationCompleted == null)) {
                this.DeleteAllPublicFoldersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteAllPublicFoldersOperationCompleted);
            }
            this.InvokeAsync("DeleteAllPublicFolders", new object[0], this.DeleteAllPublicFoldersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DeleteAllPublicFoldersCompleted with the raw results, but only when a handler is
        /// attached.
        /// </summary>
        private void OnDeleteAllPublicFoldersOperationCompleted(object arg) {
            if ((this.@DeleteAllPublicFoldersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@DeleteAllPublicFoldersCompleted(this, new DeleteAllPublicFoldersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute ties RenamePublicFolder to its own SOAPAction; the wrapped style turns
        /// folder and newFolder into child elements named after the parameters.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/RenamePublicFolder", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RenamePublicFolder(string folder, string newFolder) {
            // Invoke maps the array to the method's parameters by position, so the order must be
            // folder, then newFolder. For example, RenamePublicFolder("A", "B") builds { "A", "B"
            // } and sends A as folder and B as newFolder; swapping the entries would send the
            // names the other way round.
            object[] results = this.Invoke("RenamePublicFolder", new object[] {
                        folder,
                        newFolder});
            // The string reply is read from slot zero; a null slot yields null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Keeps the same folder, newFolder order as the blocking form.
        /// </summary>
        public System.IAsyncResult BeginRenamePublicFolder(string folder, string newFolder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenamePublicFolder", new object[] {
                        folder,
                        newFolder}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginRenamePublicFolder and reads the string reply from slot zero.
        /// </summary>
        public string EndRenamePublicFolder(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards both names with a null user state.
        /// </summary>
        public void RenamePublicFolderAsync(string folder, string newFolder) {
            this.RenamePublicFolderAsync(folder, newFolder, null);
        }
        
        /// <summary>
        /// The rename completion delegate, created once.
        /// </summary>
        public void RenamePublicFolderAsync(string folder, string newFolder, object userState) {
            if ((this.RenamePublicFolderOperationCompleted == null)) {
                this.RenamePublicFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRenamePublicFolderOperationCompleted);
            }
            // Argument order matches the blocking and Begin forms, so all three send identical
            // requests.
            this.InvokeAsync("RenamePublicFolder", new object[] {
                        folder,
                        newFolder}, this.RenamePublicFolderOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the string reply through RenamePublicFolderCompletedEventArgs.
        /// </summary>
        private void OnRenamePublicFolderOperationCompleted(object arg) {
            if ((this.@RenamePublicFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@RenamePublicFolderCompleted(this, new RenamePublicFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds SetPublicFolderDmx to its SOAPAction and namespaces, in the same
        /// style as the other operations.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/SetPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetPublicFolderDmx(string folder, int dmx) {
            // dmx is boxed into the object array and written as an int element named dmx. The
            // client does no range check, so any int value, negative ones included, is sent as
            // given; for example, SetPublicFolderDmx("A", 5) sends { "A", 5 }.
            this.Invoke("SetPublicFolderDmx", new object[] {
                        folder,
                        dmx});
        }
        
        /// <summary>
        /// Same two-element request, in the same order, without blocking.
        /// </summary>
        public System.IAsyncResult BeginSetPublicFolderDmx(string folder, int dmx, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetPublicFolderDmx", new object[] {
                        folder,
                        dmx}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be called to complete the request and rethrow any failure, even though nothing is
        /// returned.
        /// </summary>
        public void EndSetPublicFolderDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards folder and dmx with a null user state.
        /// </summary>
        public void SetPublicFolderDmxAsync(string folder, int dmx) {
            this.SetPublicFolderDmxAsync(folder, dmx, null);
        }
        
        /// <summary>
        /// Lazily builds the completion delegate for setting a public folder's value.
        /// </summary>
        public void SetPublicFolderDmxAsync(string folder, int dmx, object userState) {
            if ((this.SetPublicFolderDmxOperationCompleted == null)) {
                this.SetPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("SetPublicFolderDmx", new object[] {
                        folder,
                        dmx}, this.SetPublicFolderDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Since the operation returns nothing, the handler receives a plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private void OnSetPublicFolderDmxOperationCompleted(object arg) {
            if ((this.@SetPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@SetPublicFolderDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds AutoSetPublicFolderDmx to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/AutoSetPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AutoSetPublicFolderDmx(string folder, bool force) {
            // folder and force are sent in that order, with force as a boolean element. The client
            // does not interpret force, and nothing comes back, so the outcome shows only as the
            // absence of an exception.
            this.Invoke("AutoSetPublicFolderDmx", new object[] {
                        folder,
                        force});
        }
        
        /// <summary>
        /// Builds the same two-element request as the blocking form.
        /// </summary>
        public System.IAsyncResult BeginAutoSetPublicFolderDmx(string folder, bool force, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AutoSetPublicFolderDmx", new object[] {
                        folder,
                        force}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and rethrows any failure; there is no value to return.
        /// </summary>
        public void EndAutoSetPublicFolderDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void AutoSetPublicFolderDmxAsync(string folder, bool force) {
            this.AutoSetPublicFolderDmxAsync(folder, force, null);
        }
        
        /// <summary>
        /// The completion delegate for this operation, created on first use.
        /// </summary>
        public void AutoSetPublicFolderDmxAsync(string folder, bool force, object userState) {
            if ((this.AutoSetPublicFolderDmxOperationCompleted == null)) {
                this.AutoSetPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutoSetPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("AutoSetPublicFolderDmx", new object[] {
                        folder,
                        force}, this.AutoSetPublicFolderDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises AutoSetPublicFolderDmxCompleted with only Error, Cancelled and UserState.
        /// </summary>
        private void OnAutoSetPublicFolderDmxOperationCompleted(object arg) {
            if ((this.@AutoSetPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@AutoSetPublicFolderDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds AutoSetAllPublicFolderDmx to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/AutoSetAllPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AutoSetAllPublicFolderDmx(bool force) {
            // The one-element array holds force alone and must match the method's single
            // parameter; no folder is sent.
            this.Invoke("AutoSetAllPublicFolderDmx", new object[] {
                        force});
        }
        
        /// <summary>
        /// Same single-argument request, without blocking.
        /// </summary>
        public System.IAsyncResult BeginAutoSetAllPublicFolderDmx(bool force, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AutoSetAllPublicFolderDmx", new object[] {
                        force}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and rethrows any captured failure.
        /// </summary>
        public void EndAutoSetAllPublicFolderDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards force with a null user state.
        /// </summary>
        public void AutoSetAllPublicFolderDmxAsync(bool force) {
            this.AutoSetAllPublicFolderDmxAsync(force, null);
        }
        
        /// <summary>
        /// Lazily creates and stores this operation's completion delegate.
        /// </summary>
        public void AutoSetAllPublicFolderDmxAsync(bool force, object userState) {
            if ((this.AutoSetAllPublicFolderDmxOperationCompleted == null)) {
                this.AutoSetAllPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutoSetAllPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("AutoSetAllPublicFolderDmx", new object[] {
                        force}, this.AutoSetAllPublicFolderDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs because the operation returns nothing.
        /// </summary>
        private void OnAutoSetAllPublicFolderDmxOperationCompleted(object arg) {
            if ((this.@AutoSetAllPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@AutoSetAllPublicFolderDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds ResetPublicFolderDmx to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ResetPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetPublicFolderDmx(string folder) {
            // Sends folder alone and discards the empty result; failures surface as exceptions
            // from Invoke.
            this.Invoke("ResetPublicFolderDmx", new object[] {
                        folder});
        }
        
        /// <summary>
        /// Same one-argument request as the blocking form.
        /// </summary>
        public System.IAsyncResult BeginResetPublicFolderDmx(string folder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ResetPublicFolderDmx", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <summary>
        /// Must be called to finish the request and see any failure.
        /// </summary>
        public void EndResetPublicFolderDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards folder with a null user state.
        /// </summary>
        public void ResetPublicFolderDmxAsync(string folder) {
            this.ResetPublicFolderDmxAsync(folder, null);
        }
        
        /// <summary>
        /// The reset completion delegate, built once.
        /// </summary>
        public void ResetPublicFolderDmxAsync(string folder, object userState) {
            if ((this.ResetPublicFolderDmxOperationCompleted == null)) {
                this.ResetPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("ResetPublicFolderDmx", new object[] {
                        folder}, this.ResetPublicFolderDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ResetPublicFolderDmxCompleted with no result payload.
        /// </summary>
        private void OnResetPublicFolderDmxOperationCompleted(object arg) {
            if ((this.@ResetPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@ResetPublicFolderDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds ResetAllPublicFolderDmx to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ResetAllPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetAllPublicFolderDmx() {
            // Sends no arguments and returns nothing; the whole reset is a single request.
            this.Invoke("ResetAllPublicFolderDmx", new object[0]);
        }
        
        /// <summary>
        /// Starts the same empty request without blocking.
        /// </summary>
        public System.IAsyncResult BeginResetAllPublicFolderDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ResetAllPublicFolderDmx", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and rethrows any failure.
        /// </summary>
        public void EndResetAllPublicFolderDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void ResetAllPublicFolderDmxAsync() {
            this.ResetAllPublicFolderDmxAsync(null);
        }
        
        /// <summary>
        /// Lazily builds the completion delegate for the reset-all operation.
        /// </summary>
        public void ResetAllPublicFolderDmxAsync(object userState) {
            if ((this.ResetAllPublicFolderDmxOperationCompleted == null)) {
                this.ResetAllPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetAllPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("ResetAllPublicFolderDmx", new object[0], this.ResetAllPublicFolderDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes only Error, Cancelled and UserState to the handler.
        /// </summary>
        private void OnResetAllPublicFolderDmxOperationCompleted(object arg) {
            if ((this.@ResetAllPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@ResetAllPublicFolderDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds GetNextPublicFolderDmx to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetNextPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNextPublicFolderDmx() {
            // Sends no arguments and unboxes an int from slot zero. Each call is a separate
            // request and the client caches nothing, so two calls may return different values.
            object[] results = this.Invoke("GetNextPublicFolderDmx", new object[0]);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same empty request, started without blocking.
        /// </summary>
        public System.IAsyncResult BeginGetNextPublicFolderDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetNextPublicFolderDmx", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the int once EndInvoke has completed and rethrown any failure.
        /// </summary>
        public int EndGetNextPublicFolderDmx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetNextPublicFolderDmxAsync() {
            this.GetNextPublicFolderDmxAsync(null);
        }
        
        /// <summary>
        /// The completion delegate for this operation, created on first use.
        /// </summary>
        public void GetNextPublicFolderDmxAsync(object userState) {
            if ((this.GetNextPublicFolderDmxOperationCompleted == null)) {
                this.GetNextPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNextPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("GetNextPublicFolderDmx", new object[0], this.GetNextPublicFolderDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the raw Results array to GetNextPublicFolderDmxCompletedEventArgs.
        /// </summary>
        private void OnGetNextPublicFolderDmxOperationCompleted(object arg) {
            if ((this.@GetNextPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@GetNextPublicFolderDmxCompleted(this, new GetNextPublicFolderDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds IsPublicFolderDmxAvailable to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/IsPublicFolderDmxAvailable", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsPublicFolderDmxAvailable(int dmx) {
            // For example, IsPublicFolderDmxAvailable(7) sends { 7 } as an int element named dmx
            // and returns the bool unboxed from slot zero. As with the other bool replies, a null
            // slot throws rather than reading as false.
            object[] results = this.Invoke("IsPublicFolderDmxAvailable", new object[] {
                        dmx});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same one-int request as the blocking form.
        /// </summary>
        public System.IAsyncResult BeginIsPublicFolderDmxAvailable(int dmx, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsPublicFolderDmxAvailable", new object[] {
                        dmx}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the bool after EndInvoke has rethrown any failure.
        /// </summary>
        public bool EndIsPublicFolderDmxAvailable(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Forwards dmx with a null user state.
        /// </summary>
        public void IsPublicFolderDmxAvailableAsync(int dmx) {
            this.IsPublicFolderDmxAvailableAsync(dmx, null);
        }
        
        /// <summary>
        /// Lazily creates the completion delegate for the availability check.
        /// </summary>
        public void IsPublicFolderDmxAvailableAsync(int dmx, object userState) {
            if ((this.IsPublicFolderDmxAvailableOperationCompleted == null)) {
                this.IsPublicFolderDmxAvailableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsPublicFolderDmxAvailableOperationCompleted);
            }
            this.InvokeAsync("IsPublicFolderDmxAvailable", new object[] {
                        dmx}, this.IsPublicFolderDmxAvailableOperationCompleted, userState);
        }
        
        /// <summary>
        /// The answer reaches handlers only inside IsPublicFolderDmxAvailableCompletedEventArgs.
        /// </summary>
        private void OnIsPublicFolderDmxAvailableOperationCompleted(object arg) {
            if ((this.@IsPublicFolderDmxAvailableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@IsPublicFolderDmxAvailableCompleted(this, new IsPublicFolderDmxAvailableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds ScrubAllPublicFolderDmx to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ScrubAllPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ScrubAllPublicFolderDmx() {
            // Sends no arguments and returns nothing; success is known only because no exception
            // is thrown.
            this.Invoke("ScrubAllPublicFolderDmx", new object[0]);
        }
        
        /// <summary>
        /// Same empty request, started without blocking.
        /// </summary>
        public System.IAsyncResult BeginScrubAllPublicFolderDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ScrubAllPublicFolderDmx", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and rethrows any captured failure.
        /// </summary>
        public void EndScrubAllPublicFolderDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void ScrubAllPublicFolderDmxAsync() {
            this.ScrubAllPublicFolderDmxAsync(null);
        }
        
        /// <summary>
        /// The scrub completion delegate, built once and reused.
        /// </summary>
        public void ScrubAllPublicFolderDmxAsync(object userState) {
            if ((this.ScrubAllPublicFolderDmxOperationCompleted == null)) {
                this.ScrubAllPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnScrubAllPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("ScrubAllPublicFolderDmx", new object[0], this.ScrubAllPublicFolderDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ScrubAllPublicFolderDmxCompleted with no result payload.
        /// </summary>
        private void OnScrubAllPublicFolderDmxOperationCompleted(object arg) {
            if ((this.@ScrubAllPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@ScrubAllPublicFolderDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds ClearAllPublicFolderDmx to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ClearAllPublicFolderDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ClearAllPublicFolderDmx() {
            // Sends no arguments and discards the empty result array.
            this.Invoke("ClearAllPublicFolderDmx", new object[0]);
        }
        
        /// <summary>
        /// Same empty request, started without blocking.
        /// </summary>
        public System.IAsyncResult BeginClearAllPublicFolderDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ClearAllPublicFolderDmx", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Must be called to finish the request and surface any failure.
        /// </summary>
        public void EndClearAllPublicFolderDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void ClearAllPublicFolderDmxAsync() {
            this.ClearAllPublicFolderDmxAsync(null);
        }
        
        /// <summary>
        /// Lazily creates the completion delegate for the clear operation.
        /// </summary>
        public void ClearAllPublicFolderDmxAsync(object userState) {
            if ((this.ClearAllPublicFolderDmxOperationCompleted == null)) {
                this.ClearAllPublicFolderDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearAllPublicFolderDmxOperationCompleted);
            }
            this.InvokeAsync("ClearAllPublicFolderDmx", new object[0], this.ClearAllPublicFolderDmxOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes only Error, Cancelled and UserState to the handler.
        /// </summary>
        private void OnClearAllPublicFolderDmxOperationCompleted(object arg) {
            if ((this.@ClearAllPublicFolderDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@ClearAllPublicFolderDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds DoesPrivateFileExist to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DoesPrivateFileExist", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DoesPrivateFileExist(string folder, string file) {
            // The array order folder, then file must match the parameter order, because Invoke
            // maps the entries by position. The bool is unboxed from slot zero, so a null slot
            // throws.
            object[] results = this.Invoke("DoesPrivateFileExist", new object[] {
                        folder,
                        file});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Builds the same two-element request, in the same order, without blocking.
        /// </summary>
        public System.IAsyncResult BeginDoesPrivateFileExist(string folder, string file, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoesPrivateFileExist", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the bool after EndInvoke has completed the call.
        /// </summary>
        public bool EndDoesPrivateFileExist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Forwards folder and file with a null user state.
        /// </summary>
        public void DoesPrivateFileExistAsync(string folder, string file) {
            this.DoesPrivateFileExistAsync(folder, file, null);
        }
        
        /// <summary>
        /// The completion delegate for the file existence check, created on first use.
        /// </summary>
        public void DoesPrivateFileExistAsync(string folder, string file, object userState) {
            if ((this.DoesPrivateFileExistOperationCompleted == null)) {
                this.DoesPrivateFileExistOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDoesPrivateFileExistOperationCompleted);
            }
            this.InvokeAsync("DoesPrivateFileExist", new object[] {
                        folder,
                        file}, this.DoesPrivateFileExistOperationCompleted, userState);
        }
        
        /// <summary>
        /// The answer reaches handlers through DoesPrivateFileExistCompletedEventArgs, and only
        /// when a handler is attached.
        /// </summary>
        private void OnDoesPrivateFileExistOperationCompleted(object arg) {
            if ((this.@DoesPrivateFileExistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@DoesPrivateFileExistCompleted(this, new DoesPrivateFileExistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds GetPrivateFileData to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateFileData", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FileData GetPrivateFileData(string folder, string file) {
            // Sends folder and file in order and returns the FileData from slot zero; a null slot
            // becomes a null result.
            object[] results = this.Invoke("GetPrivateFileData", new object[] {
                        folder,
                        file});
            return ((FileData)(results[0]));
        }
        
        /// <summary>
        /// Same two-argument request as the blocking form.
        /// </summary>
        public System.IAsyncResult BeginGetPrivateFileData(string folder, string file, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPrivateFileData", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginGetPrivateFileData; the reference cast behaves as in the blocking form.
        /// </summary>
        public FileData EndGetPrivateFileData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((FileData)(results[0]));
        }
        
        /// <summary>
        /// Forwards both names with a null user state.
        /// </summary>
        public void GetPrivateFileDataAsync(string folder, string file) {
            this.GetPrivateFileDataAsync(folder, file, null);
        }
        
        /// <summary>
        /// Lazily builds the completion delegate for file data.
        /// </summary>
        public void GetPrivateFileDataAsync(string folder, string file, object userState) {
            if ((this.GetPrivateFileDataOperationCompleted == null)) {
                this.GetPrivateFileDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateFileDataOperationCompleted);
            }
            this.InvokeAsync("GetPrivateFileData", new object[] {
                        folder,
                        file}, this.GetPrivateFileDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Copies the raw results into GetPrivateFileDataCompletedEventArgs.
        /// </summary>
        private void OnGetPrivateFileDataOperationCompleted(object arg) {
            if ((this.@GetPrivateFileDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@GetPrivateFileDataCompleted(this, new GetPrivateFileDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds GetPrivateFileDataList to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateFileDataList", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FileData[] GetPrivateFileDataList(string folder) {
            // Sends folder alone; a null slot comes back as a null FileData[] rather than an empty
            // array, so callers should check before iterating.
            object[] results = this.Invoke("GetPrivateFileDataList", new object[] {
                        folder});
            return ((FileData[])(results[0]));
        }
        
        /// <summary>
        /// Same one-argument request, started without blocking.
        /// </summary>
        public System.IAsyncResult BeginGetPrivateFileDataList(string folder, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPrivateFileDataList", new object[] {
                        folder}, callback, asyncState);
        }
        
        /// <summary>
        /// Reads the FileData[] from slot zero after EndInvoke has completed the call.
        /// </summary>
        public FileData[] EndGetPrivateFileDataList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((FileData[])(results[0]));
        }
        
        /// <summary>
        /// Forwards folder with a null user state.
        /// </summary>
        public void GetPrivateFileDataListAsync(string folder) {
            this.GetPrivateFileDataListAsync(folder, null);
        }
        
        /// <summary>
        /// The completion delegate for the file list, created once.
        /// </summary>
        public void GetPrivateFileDataListAsync(string folder, object userState) {
            if ((this.GetPrivateFileDataListOperationCompleted == null)) {
                this.GetPrivateFileDataListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrivateFileDataListOperationCompleted);
            }
            this.InvokeAsync("GetPrivateFileDataList", new object[] {
                        folder}, this.GetPrivateFileDataListOperationCompleted, userState);
        }
        
        /// <summary>
        /// The list reaches handlers only through GetPrivateFileDataListCompletedEventArgs.
        /// </summary>
        private void OnGetPrivateFileDataListOperationCompleted(object arg) {
            if ((this.@GetPrivateFileDataListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.@GetPrivateFileDataListCompleted(this, new GetPrivateFileDataListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The attribute binds GetPrivateFileDmx to its SOAPAction and namespaces.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetPrivateFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPrivateFileDmx(string folder, string file) {
            // Sends folder and file, in that order, and unboxes an int from slot zero; the boxed
            // value must be exactly an int for the unboxing to succeed.
            object[] results = this.Invoke("GetPrivateFileDmx", new object[] {
                        folder,
                        file});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same two-argument request as the blocking form, started without blocking.
        /// </summary>
        public System.IAsyncResult BeginGetPrivateFileDmx(string folder, string file, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPrivateFileDmx", new object[] {
                        folder,
                        file}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetPrivateFileDmx.
        /// </summary>
        public int EndGetPrivateFileDmx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // EndInvoke throws first if the request failed, so this unboxing runs only on a
            // completed reply.
            return ((int)(results[0]));
        }
    }
}
