namespace Valvinix.DL2.Management.Services.Client.ContentService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ContentService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GeneratePublicObjectThumbnail", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GeneratePublicObjectThumbnail(string obj, int width, int height) {
            // Invoke looks this method up by the name string to read the SOAP action and
            // namespaces from its attribute, so the string must match the method's name exactly. A
            // mismatch still compiles but fails when called. The argument array must follow the
            // parameter order. In the wrapped style each value becomes a child element named after
            // its parameter, so renaming obj, width or height changes the request the server
            // receives. No bounds are checked: zero or negative sizes are sent as given.
            object[] results = this.Invoke("GeneratePublicObjectThumbnail", new object[] {
                        obj,
                        width,
                        height});
            // The first slot of the results array holds the return value. A string result is null
            // when the response carries no value, so callers should not assume text comes back.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGeneratePublicObjectThumbnail(string obj, int width, int height, System.AsyncCallback callback, object asyncState) {
            // Begin sends the request and returns at once. The IAsyncResult it returns must later
            // go to EndGeneratePublicObjectThumbnail, which is where the result or any fault
            // appears. The argument order must stay the same as in the synchronous method, or the
            // values land in the wrong elements.
            return this.BeginInvoke("GeneratePublicObjectThumbnail", new object[] {
                        obj,
                        width,
                        height}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGeneratePublicObjectThumbnail(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the call finishes, if it has not already. It rethrows any
            // SOAP fault or transport error, so failures of a Begin call surface here and not in
            // the callback passed to Begin.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GeneratePublicObjectThumbnailAsync(string obj, int width, int height) {
            // Forwarding a null user state leaves the caller no token to tell this call apart in
            // the completion event. It also leaves no token to cancel this call alone through
            // CancelAsync.
            this.GeneratePublicObjectThumbnailAsync(obj, width, height, null);
        }
        
        /// <remarks/>
        public void GeneratePublicObjectThumbnailAsync(string obj, int width, int height, object userState) {
            // The completion delegate is built on first use and then reused for every later call
            // on this instance. Repeated async calls therefore share one delegate.
            if ((this.GeneratePublicObjectThumbnailOperationCompleted == null)) {
                this.GeneratePublicObjectThumbnailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeneratePublicObjectThumbnailOperationCompleted);
            }
            // InvokeAsync captures the caller's synchronization context. The completion callback
            // and the event it raises then run on that context, such as a UI thread, and not on a
            // pool thread.
            this.InvokeAsync("GeneratePublicObjectThumbnail", new object[] {
                        obj,
                        width,
                        height}, this.GeneratePublicObjectThumbnailOperationCompleted, userState);
        }
        
        private void OnGeneratePublicObjectThumbnailOperationCompleted(object arg) {
            // If no handler is attached when the call completes, the result and any error are
            // dropped without notice. Attach the handler before starting the call.
            if ((this.GeneratePublicObjectThumbnailCompleted != null)) {
                // The base class always hands this callback an InvokeCompletedEventArgs for calls
                // started through InvokeAsync, so the cast holds.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, error, cancellation flag and user state are passed on unchanged, and
                // the typed argument class exposes the string result to the handler.
                this.GeneratePublicObjectThumbnailCompleted(this, new GeneratePublicObjectThumbnailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/TouchPublicObject", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void TouchPublicObject(string obj) {
            // The operation returns nothing, so the results array is discarded. A server fault
            // still surfaces as an exception thrown from Invoke.
            this.Invoke("TouchPublicObject", new object[] {
                        obj});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTouchPublicObject(string obj, System.AsyncCallback callback, object asyncState) {
            // The single obj value is wrapped in an array because BeginInvoke always takes its
            // arguments as an object array, even for one parameter.
            return this.BeginInvoke("TouchPublicObject", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndTouchPublicObject(System.IAsyncResult asyncResult) {
            // There is no result to read. The call only completes the operation and rethrows any
            // fault raised while it ran.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void TouchPublicObjectAsync(string obj) {
            // The shorter overload exists so callers who do not track their own calls can skip the
            // user state.
            this.TouchPublicObjectAsync(obj, null);
        }
        
        /// <remarks/>
        public void TouchPublicObjectAsync(string obj, object userState) {
            if ((this.TouchPublicObjectOperationCompleted == null)) {
                this.TouchPublicObjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTouchPublicObjectOperationCompleted);
            }
            // Each call made here gets its own pending operation. Several may run at once, and
            // their completions arrive in whatever order the server answers.
            this.InvokeAsync("TouchPublicObject", new object[] {
                        obj}, this.TouchPublicObjectOperationCompleted, userState);
        }
        
        private void OnTouchPublicObjectOperationCompleted(object arg) {
            if ((this.TouchPublicObjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A void operation has nothing to deliver beyond error, cancellation and user
                // state. The general AsyncCompletedEventArgs is therefore used in place of a typed
                // class.
                this.TouchPublicObjectCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DeletePublicObject", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeletePublicObject(string obj) {
            // The delete goes out as one request with no confirmation on the client side. The
            // string reply is the only report the caller gets of what the server did.
            object[] results = this.Invoke("DeletePublicObject", new object[] {
                        obj});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeletePublicObject(string obj, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeletePublicObject", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDeletePublicObject(System.IAsyncResult asyncResult) {
            // The cast reads the reply text. If the request failed, EndInvoke throws before this
            // line is reached.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeletePublicObjectAsync(string obj) {
            this.DeletePublicObjectAsync(obj, null);
        }
        
        /// <remarks/>
        public void DeletePublicObjectAsync(string obj, object userState) {
            // The delegate is created lazily here, as in the other async methods, so an instance
            // that never uses this operation never allocates it.
            if ((this.DeletePublicObjectOperationCompleted == null)) {
                this.DeletePublicObjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePublicObjectOperationCompleted);
            }
            this.InvokeAsync("DeletePublicObject", new object[] {
                        obj}, this.DeletePublicObjectOperationCompleted, userState);
        }
        
        private void OnDeletePublicObjectOperationCompleted(object arg) {
            if ((this.DeletePublicObjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers read the server's string reply through the typed argument class, not
                // through the raw results array.
                this.DeletePublicObjectCompleted(this, new DeletePublicObjectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DeleteAllPublicObjects", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteAllPublicObjects() {
            // An empty array, not null, is passed for an operation with no parameters. The request
            // body is then only the wrapper element in the request namespace.
            object[] results = this.Invoke("DeleteAllPublicObjects", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeleteAllPublicObjects(System.AsyncCallback callback, object asyncState) {
            // This request names no single object. Whatever the server removes is decided entirely
            // on its side.
            return this.BeginInvoke("DeleteAllPublicObjects", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDeleteAllPublicObjects(System.IAsyncResult asyncResult) {
            // As with the synchronous form, the reply comes back as text, and a fault is thrown
            // before the cast.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteAllPublicObjectsAsync() {
            this.DeleteAllPublicObjectsAsync(null);
        }
        
        /// <remarks/>
        public void DeleteAllPublicObjectsAsync(object userState) {
            if ((this.DeleteAllPublicObjectsOperationCompleted == null)) {
                this.DeleteAllPublicObjectsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteAllPublicObjectsOperationCompleted);
            }
            // An empty argument array is still required on the async path, because InvokeAsync
            // serializes whatever array it is given.
            this.InvokeAsync("DeleteAllPublicObjects", new object[0], this.DeleteAllPublicObjectsOperationCompleted, userState);
        }
        
        private void OnDeleteAllPublicObjectsOperationCompleted(object arg) {
            if ((this.DeleteAllPublicObjectsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteAllPublicObjectsCompleted(this, new DeleteAllPublicObjectsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/RenamePublicObject", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RenamePublicObject(string obj, string newObj) {
            // obj and newObj are sent by position, each under the element named for its parameter.
            // Swapping them in this array would send each value under the other's element, with no
            // error on the client.
            object[] results = this.Invoke("RenamePublicObject", new object[] {
                        obj,
                        newObj});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenamePublicObject(string obj, string newObj, System.AsyncCallback callback, object asyncState) {
            // The Begin form must keep the same order as the synchronous call: current value
            // first, new value second.
            return this.BeginInvoke("RenamePublicObject", new object[] {
                        obj,
                        newObj}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRenamePublicObject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RenamePublicObjectAsync(string obj, string newObj) {
            this.RenamePublicObjectAsync(obj, newObj, null);
        }
        
        /// <remarks/>
        public void RenamePublicObjectAsync(string obj, string newObj, object userState) {
            if ((this.RenamePublicObjectOperationCompleted == null)) {
                this.RenamePublicObjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRenamePublicObjectOperationCompleted);
            }
            this.InvokeAsync("RenamePublicObject", new object[] {
                        obj,
                        newObj}, this.RenamePublicObjectOperationCompleted, userState);
        }
        
        private void OnRenamePublicObjectOperationCompleted(object arg) {
            if ((this.RenamePublicObjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler receives the rename reply through the typed argument class, together
                // with any error raised on the async path.
                this.RenamePublicObjectCompleted(this, new RenamePublicObjectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/SetPublicObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetPublicObjectDmx(string obj, int dmx) {
            // dmx is sent as an int with no range check on the client. Any value the caller
            // passes, including zero or a negative number, reaches the server.
            this.Invoke("SetPublicObjectDmx", new object[] {
                        obj,
                        dmx});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetPublicObjectDmx(string obj, int dmx, System.AsyncCallback callback, object asyncState) {
            // The int is boxed into the argument array, and the serializer writes it as an xsd int
            // element.
            return this.BeginInvoke("SetPublicObjectDmx", new object[] {
                        obj,
                        dmx}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetPublicObjectDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SetPublicObjectDmxAsync(string obj, int dmx) {
            this.SetPublicObjectDmxAsync(obj, dmx, null);
        }
        
        /// <remarks/>
        public void SetPublicObjectDmxAsync(string obj, int dmx, object userState) {
            if ((this.SetPublicObjectDmxOperationCompleted == null)) {
                this.SetPublicObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPublicObjectDmxOperationCompleted);
            }
            this.InvokeAsync("SetPublicObjectDmx", new object[] {
                        obj,
                        dmx}, this.SetPublicObjectDmxOperationCompleted, userState);
        }
        
        private void OnSetPublicObjectDmxOperationCompleted(object arg) {
            if ((this.SetPublicObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetPublicObjectDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/AutoSetPublicObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AutoSetPublicObjectDmx(string obj, bool force) {
            // force is written as an xsd boolean. Both the object name and the flag travel in the
            // same request.
            this.Invoke("AutoSetPublicObjectDmx", new object[] {
                        obj,
                        force});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAutoSetPublicObjectDmx(string obj, bool force, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AutoSetPublicObjectDmx", new object[] {
                        obj,
                        force}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAutoSetPublicObjectDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void AutoSetPublicObjectDmxAsync(string obj, bool force) {
            this.AutoSetPublicObjectDmxAsync(obj, force, null);
        }
        
        /// <remarks/>
        public void AutoSetPublicObjectDmxAsync(string obj, bool force, object userState) {
            if ((this.AutoSetPublicObjectDmxOperationCompleted == null)) {
                this.AutoSetPublicObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutoSetPublicObjectDmxOperationCompleted);
            }
            this.InvokeAsync("AutoSetPublicObjectDmx", new object[] {
                        obj,
                        force}, this.AutoSetPublicObjectDmxOperationCompleted, userState);
        }
        
        private void OnAutoSetPublicObjectDmxOperationCompleted(object arg) {
            if ((this.AutoSetPublicObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AutoSetPublicObjectDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/AutoSetAllPublicObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AutoSetAllPublicObjectDmx(bool force) {
            // Only force is sent. The call names no object, so which objects it affects is decided
            // on the server.
            this.Invoke("AutoSetAllPublicObjectDmx", new object[] {
                        force});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAutoSetAllPublicObjectDmx(bool force, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AutoSetAllPublicObjectDmx", new object[] {
                        force}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAutoSetAllPublicObjectDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void AutoSetAllPublicObjectDmxAsync(bool force) {
            this.AutoSetAllPublicObjectDmxAsync(force, null);
        }
        
        /// <remarks/>
        public void AutoSetAllPublicObjectDmxAsync(bool force, object userState) {
            if ((this.AutoSetAllPublicObjectDmxOperationCompleted == null)) {
                this.AutoSetAllPublicObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutoSetAllPublicObjectDmxOperationCompleted);
            }
            this.InvokeAsync("AutoSetAllPublicObjectDmx", new object[] {
                        force}, this.AutoSetAllPublicObjectDmxOperationCompleted, userState);
        }
        
        private void OnAutoSetAllPublicObjectDmxOperationCompleted(object arg) {
            if ((this.AutoSetAllPublicObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AutoSetAllPublicObjectDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ResetPublicObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetPublicObjectDmx(string obj) {
            // Only the object name is sent. There is no reply, so success is known only by the
            // absence of an exception.
            this.Invoke("ResetPublicObjectDmx", new object[] {
                        obj});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginResetPublicObjectDmx(string obj, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ResetPublicObjectDmx", new object[] {
                        obj}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndResetPublicObjectDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ResetPublicObjectDmxAsync(string obj) {
            this.ResetPublicObjectDmxAsync(obj, null);
        }
        
        /// <remarks/>
        public void ResetPublicObjectDmxAsync(string obj, object userState) {
            if ((this.ResetPublicObjectDmxOperationCompleted == null)) {
                this.ResetPublicObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetPublicObjectDmxOperationCompleted);
            }
            this.InvokeAsync("ResetPublicObjectDmx", new object[] {
                        obj}, this.ResetPublicObjectDmxOperationCompleted, userState);
        }
        
        private void OnResetPublicObjectDmxOperationCompleted(object arg) {
            if ((this.ResetPublicObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ResetPublicObjectDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ResetAllPublicObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetAllPublicObjectDmx() {
            // This call takes no arguments and returns nothing. A failure is reported only as an
            // exception from Invoke.
            this.Invoke("ResetAllPublicObjectDmx", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginResetAllPublicObjectDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ResetAllPublicObjectDmx", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndResetAllPublicObjectDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ResetAllPublicObjectDmxAsync() {
            this.ResetAllPublicObjectDmxAsync(null);
        }
        
        /// <remarks/>
        public void ResetAllPublicObjectDmxAsync(object userState) {
            if ((this.ResetAllPublicObjectDmxOperationCompleted == null)) {
                this.ResetAllPublicObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetAllPublicObjectDmxOperationCompleted);
            }
            this.InvokeAsync("ResetAllPublicObjectDmx", new object[0], this.ResetAllPublicObjectDmxOperationCompleted, userState);
        }
        
        private void OnResetAllPublicObjectDmxOperationCompleted(object arg) {
            if ((this.ResetAllPublicObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ResetAllPublicObjectDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetNextPublicObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetNextPublicObjectDmx() {
            // No arguments go out. The server alone decides which value is next.
            object[] results = this.Invoke("GetNextPublicObjectDmx", new object[0]);
            // The unboxing cast needs an int in the first slot. The value comes straight from the
            // response, and no default is substituted.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetNextPublicObjectDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetNextPublicObjectDmx", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetNextPublicObjectDmx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // This cast has the same rule as the synchronous form: the first result must hold an
            // int.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetNextPublicObjectDmxAsync() {
            this.GetNextPublicObjectDmxAsync(null);
        }
        
        /// <remarks/>
        public void GetNextPublicObjectDmxAsync(object userState) {
            if ((this.GetNextPublicObjectDmxOperationCompleted == null)) {
                this.GetNextPublicObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNextPublicObjectDmxOperationCompleted);
            }
            this.InvokeAsync("GetNextPublicObjectDmx", new object[0], this.GetNextPublicObjectDmxOperationCompleted, userState);
        }
        
        private void OnGetNextPublicObjectDmxOperationCompleted(object arg) {
            if ((this.GetNextPublicObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed argument class carries the int result to the handler together with the
                // error and cancellation state.
                this.GetNextPublicObjectDmxCompleted(this, new GetNextPublicObjectDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/IsPublicObjectDmxAvailable", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsPublicObjectDmxAvailable(int dmx) {
            // The candidate value is sent as is. The answer reflects the server's state only at
            // the moment it replies, and may be out of date once the caller acts on it.
            object[] results = this.Invoke("IsPublicObjectDmxAvailable", new object[] {
                        dmx});
            // The unboxing cast needs a bool in the first slot of the response.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsPublicObjectDmxAvailable(int dmx, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsPublicObjectDmxAvailable", new object[] {
                        dmx}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndIsPublicObjectDmxAvailable(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void IsPublicObjectDmxAvailableAsync(int dmx) {
            this.IsPublicObjectDmxAvailableAsync(dmx, null);
        }
        
        /// <remarks/>
        public void IsPublicObjectDmxAvailableAsync(int dmx, object userState) {
            if ((this.IsPublicObjectDmxAvailableOperationCompleted == null)) {
                this.IsPublicObjectDmxAvailableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsPublicObjectDmxAvailableOperationCompleted);
            }
            this.InvokeAsync("IsPublicObjectDmxAvailable", new object[] {
                        dmx}, this.IsPublicObjectDmxAvailableOperationCompleted, userState);
        }
        
        private void OnIsPublicObjectDmxAvailableOperationCompleted(object arg) {
            if ((this.IsPublicObjectDmxAvailableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsPublicObjectDmxAvailableCompleted(this, new IsPublicObjectDmxAvailableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ScrubAllPublicObjectDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ScrubAllPublicObjectDmx() {
            // No arguments and no result are exchanged. Completion without an exception is the
            // only signal the caller gets.
            this.Invoke("ScrubAllPublicObjectDmx", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginScrubAllPublicObjectDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ScrubAllPublicObjectDmx", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndScrubAllPublicObjectDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ScrubAllPublicObjectDmxAsync() {
            this.ScrubAllPublicObjectDmxAsync(null);
        }
        
        /// <remarks/>
        public void ScrubAllPublicObjectDmxAsync(object userState) {
            if ((this.ScrubAllPublicObjectDmxOperationCompleted == null)) {
                this.ScrubAllPublicObjectDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnScrubAllPublicObjectDmxOperationCompleted);
            }
            this.InvokeAsync("ScrubAllPublicObjectDmx", new object[0], this.ScrubAllPublicObjectDmxOperationCompleted, userState);
        }
        
        private void OnScrubAllPublicObjectDmxOperationCompleted(object arg) {
            if ((this.ScrubAllPublicObjectDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ScrubAllPublicObjectDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ClearAllPublicFileDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ClearAllPublicFileDmx() {
            // This is a separate operation from ClearAllPublicContentDmx. Each name maps to its
            // own SOAP action, so one cannot stand in for the other.
            this.Invoke("ClearAllPublicFileDmx", new object[0]);
        }

        /// <remarks/>
        public System.IAsyncResult BeginClearAllPublicFileDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ClearAllPublicFileDmx", new object[0], callback, asyncState);
        }

        /// <remarks/>
        public void EndClearAllPublicFileDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        /// <remarks/>
        public void ClearAllPublicFileDmxAsync() {
            this.ClearAllPublicFileDmxAsync(null);
        }

        /// <remarks/>
        public void ClearAllPublicFileDmxAsync(object userState) {
            if ((this.ClearAllPublicFileDmxOperationCompleted == null)) {
                this.ClearAllPublicFileDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearAllPublicFileDmxOperationCompleted);
            }
            this.InvokeAsync("ClearAllPublicFileDmx", new object[0], this.ClearAllPublicFileDmxOperationCompleted, userState);
        }

        private void OnClearAllPublicFileDmxOperationCompleted(object arg) {
            if ((this.ClearAllPublicFileDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearAllPublicFileDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/DeleteAllPublicContent", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteAllPublicContent() {
            // The reply is a string, and the call carries no parameters to narrow what it affects.
            object[] results = this.Invoke("DeleteAllPublicContent", new object[0]);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginDeleteAllPublicContent(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteAllPublicContent", new object[0], callback, asyncState);
        }

        /// <remarks/>
        public string EndDeleteAllPublicContent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void DeleteAllPublicContentAsync() {
            this.DeleteAllPublicContentAsync(null);
        }

        /// <remarks/>
        public void DeleteAllPublicContentAsync(object userState) {
            if ((this.DeleteAllPublicContentOperationCompleted == null)) {
                this.DeleteAllPublicContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteAllPublicContentOperationCompleted);
            }
            this.InvokeAsync("DeleteAllPublicContent", new object[0], this.DeleteAllPublicContentOperationCompleted, userState);
        }

        private void OnDeleteAllPublicContentOperationCompleted(object arg) {
            if ((this.DeleteAllPublicContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteAllPublicContentCompleted(this, new DeleteAllPublicContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ScrubAllPublicContentDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ScrubAllPublicContentDmx() {
            // This operation is distinct from ScrubAllPublicObjectDmx. Its own action and method
            // name must stay paired.
            this.Invoke("ScrubAllPublicContentDmx", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginScrubAllPublicContentDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ScrubAllPublicContentDmx", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndScrubAllPublicContentDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ScrubAllPublicContentDmxAsync() {
            this.ScrubAllPublicContentDmxAsync(null);
        }
        
        /// <remarks/>
        public void ScrubAllPublicContentDmxAsync(object userState) {
            if ((this.ScrubAllPublicContentDmxOperationCompleted == null)) {
                this.ScrubAllPublicContentDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnScrubAllPublicContentDmxOperationCompleted);
            }
            this.InvokeAsync("ScrubAllPublicContentDmx", new object[0], this.ScrubAllPublicContentDmxOperationCompleted, userState);
        }
        
        private void OnScrubAllPublicContentDmxOperationCompleted(object arg) {
            if ((this.ScrubAllPublicContentDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ScrubAllPublicContentDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/ClearAllPublicContentDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ClearAllPublicContentDmx() {
            // This call sends nothing and returns nothing. Errors arrive only as exceptions.
            this.Invoke("ClearAllPublicContentDmx", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginClearAllPublicContentDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ClearAllPublicContentDmx", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndClearAllPublicContentDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ClearAllPublicContentDmxAsync() {
            this.ClearAllPublicContentDmxAsync(null);
        }
        
        /// <remarks/>
        public void ClearAllPublicContentDmxAsync(object userState) {
            if ((this.ClearAllPublicContentDmxOperationCompleted == null)) {
                this.ClearAllPublicContentDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearAllPublicContentDmxOperationCompleted);
            }
            this.InvokeAsync("ClearAllPublicContentDmx", new object[0], this.ClearAllPublicContentDmxOperationCompleted, userState);
        }
        
        private void OnClearAllPublicContentDmxOperationCompleted(object arg) {
            if ((this.ClearAllPublicContentDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearAllPublicContentDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetAllPublicContentDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllPublicContentDmx() {
            // The result is typed as a string, so any structure in it has to be parsed by the
            // caller.
            object[] results = this.Invoke("GetAllPublicContentDmx", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAllPublicContentDmx(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllPublicContentDmx", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetAllPublicContentDmx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllPublicContentDmxAsync() {
            this.GetAllPublicContentDmxAsync(null);
        }
        
        /// <remarks/>
        public void GetAllPublicContentDmxAsync(object userState) {
            if ((this.GetAllPublicContentDmxOperationCompleted == null)) {
                this.GetAllPublicContentDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllPublicContentDmxOperationCompleted);
            }
            this.InvokeAsync("GetAllPublicContentDmx", new object[0], this.GetAllPublicContentDmxOperationCompleted, userState);
        }
        
        private void OnGetAllPublicContentDmxOperationCompleted(object arg) {
            if ((this.GetAllPublicContentDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The string result reaches the handler through the typed argument class, not as
                // parsed data.
                this.GetAllPublicContentDmxCompleted(this, new GetAllPublicContentDmxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/SetAllPublicContentDmx", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetAllPublicContentDmx(string xml) {
            // The XML is passed as a string parameter. The serializer escapes it as text inside
            // the xml element and does not insert it as child elements, so the server receives the
            // characters exactly as given.
            this.Invoke("SetAllPublicContentDmx", new object[] {
                        xml});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetAllPublicContentDmx(string xml, System.AsyncCallback callback, object asyncState) {
            // The same escaping applies on the Begin path. A null string is sent as an absent or
            // empty element, not as markup.
            return this.BeginInvoke("SetAllPublicContentDmx", new object[] {
                        xml}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetAllPublicContentDmx(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SetAllPublicContentDmxAsync(string xml) {
            this.SetAllPublicContentDmxAsync(xml, null);
        }
        
        /// <remarks/>
        public void SetAllPublicContentDmxAsync(string xml, object userState) {
            if ((this.SetAllPublicContentDmxOperationCompleted == null)) {
                this.SetAllPublicContentDmxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetAllPublicContentDmxOperationCompleted);
            }
            // The XML text is captured in the argument array when the call starts. Later changes
            // to the caller's variable do not affect the request already queued.
            this.InvokeAsync("SetAllPublicContentDmx", new object[] {
                        xml}, this.SetAllPublicContentDmxOperationCompleted, userState);
        }
        
        private void OnSetAllPublicContentDmxOperationCompleted(object arg) {
            if ((this.SetAllPublicContentDmxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetAllPublicContentDmxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/IsAnyPublicContentLocked", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string IsAnyPublicContentLocked() {
            // The result is typed as a string, not a bool. Callers must interpret the returned
            // text themselves rather than test it as a flag.
            object[] results = this.Invoke("IsAnyPublicContentLocked", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsAnyPublicContentLocked(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsAnyPublicContentLocked", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndIsAnyPublicContentLocked(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The value is passed through as the raw string from the response, with no conversion.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void IsAnyPublicContentLockedAsync() {
            this.IsAnyPublicContentLockedAsync(null);
        }
        
        /// <remarks/>
        public void IsAnyPublicContentLockedAsync(object userState) {
            if ((this.IsAnyPublicContentLockedOperationCompleted == null)) {
                this.IsAnyPublicContentLockedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsAnyPublicContentLockedOperationCompleted);
            }
            this.InvokeAsync("IsAnyPublicContentLocked", new object[0], this.IsAnyPublicContentLockedOperationCompleted, userState);
        }
        
        private void OnIsAnyPublicContentLockedOperationCompleted(object arg) {
            if ((this.IsAnyPublicContentLockedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Handlers get the same raw string through the typed argument class and must read
                // it the same way as the synchronous result.
                this.IsAnyPublicContentLockedCompleted(this, new IsAnyPublicContentLockedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
    }
}
