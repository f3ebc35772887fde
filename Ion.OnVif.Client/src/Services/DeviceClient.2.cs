/*
 * Forwards device-service operations to a remote endpoint through the WCF channel that
 * ClientBase<Device> exposes as base.Channel. Each operation is offered in up to three calling
 * styles: a blocking call, a Begin/End pair built on IAsyncResult, and an event-based XxxAsync
 * method paired with an XxxCompleted event. For the operations whose contract uses request and
 * response wrapper types, an explicit Device member passes the wrapper to the channel unchanged,
 * while a public overload builds the wrapper from plain arguments and unwraps the response. The
 * event style runs through ClientBase.InvokeAsync: a private OnBegin method unpacks the object[]
 * arguments and calls the public Begin method. OnEnd calls End and packs the result into an
 * object[], and OnCompleted turns the InvokeAsyncCompletedEventArgs into typed event arguments.
 */
namespace Ion.OnVif.Client.Services {
    
    
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        /// <summary>
        /// Starts RestoreSystem in the event-based style and returns at once; the outcome arrives
        /// later through the completion callback. BackupFiles becomes the single element of the
        /// object[] that InvokeAsync hands to the begin delegate, so the begin handler has to read
        /// it back from index 0. userState travels unchanged to the completed event's UserState,
        /// which lets a caller tell several concurrent calls apart.
        /// </summary>
        public void RestoreSystemAsync(BackupFile[] BackupFiles, object userState) {
            // Each of the three delegates is created only while its field is still null, so later
            // calls reuse the same instances instead of allocating new ones every time.
            if ((this.onBeginRestoreSystemDelegate == null)) {
                this.onBeginRestoreSystemDelegate = new BeginOperationDelegate(this.OnBeginRestoreSystem);
            }
            if ((this.onEndRestoreSystemDelegate == null)) {
                this.onEndRestoreSystemDelegate = new EndOperationDelegate(this.OnEndRestoreSystem);
            }
            // The completion handler is a SendOrPostCallback because InvokeAsync posts it through
            // the AsyncOperation captured at call time. When the caller has a synchronization
            // context, such as a UI thread, the handler runs there.
            if ((this.onRestoreSystemCompletedDelegate == null)) {
                this.onRestoreSystemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreSystemCompleted);
            }
            // InvokeAsync calls the begin delegate now and calls the end delegate when the channel
            // finishes. It then posts the completed callback, carrying the end delegate's object[]
            // as Results and any exception thrown by End as Error.
            base.InvokeAsync(this.onBeginRestoreSystemDelegate, new object[] {
                        BackupFiles}, this.onEndRestoreSystemDelegate, this.onRestoreSystemCompletedDelegate, userState);
        }

        /// <summary>
        /// Message-based form of the contract: the request wrapper goes to the channel as is and
        /// the whole response wrapper comes back. Being an explicit interface member, it is
        /// reachable only through a Device-typed reference.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemBackupResponse Device.GetSystemBackup(GetSystemBackupRequest request) {
            return base.Channel.GetSystemBackup(request);
        }
        
        /// <summary>
        /// Sends an empty request because the operation takes no inputs, and hands back only the
        /// BackupFiles array from the response. The cast to Device is needed because the
        /// wrapper-based overload is an explicit interface member and is not visible on the class
        /// itself.
        /// </summary>
        public BackupFile[] GetSystemBackup() {
            GetSystemBackupRequest inValue = new GetSystemBackupRequest();
            GetSystemBackupResponse retVal = ((Device)(this)).GetSystemBackup(inValue);
            return retVal.BackupFiles;
        }
        
        /// <summary>
        /// Starts the wrapper-based call on the channel, passing callback and asyncState through
        /// untouched. The returned IAsyncResult must later be given to EndGetSystemBackup to obtain
        /// the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetSystemBackup(GetSystemBackupRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemBackup(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same empty request as the blocking overload and starts the call through the
        /// explicit member. EditorBrowsableState.Advanced keeps this overload out of editors'
        /// default member lists.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemBackup(System.AsyncCallback callback, object asyncState) {
            GetSystemBackupRequest inValue = new GetSystemBackupRequest();
            return ((Device)(this)).BeginGetSystemBackup(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetSystemBackup. An error from the channel is raised
        /// here rather than in Begin, so callers must be ready for exceptions at this step.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemBackupResponse Device.EndGetSystemBackup(System.IAsyncResult result) {
            return base.Channel.EndGetSystemBackup(result);
        }
        
        /// <summary>
        /// Finishes the call and extracts BackupFiles, mirroring what the blocking GetSystemBackup
        /// returns.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public BackupFile[] EndGetSystemBackup(System.IAsyncResult result) {
            GetSystemBackupResponse retVal = ((Device)(this)).EndGetSystemBackup(result);
            return retVal.BackupFiles;
        }
        
        /// <summary>
        /// inValues is ignored because GetSystemBackupAsync passes null as the argument array; the
        /// operation has no inputs to unpack.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystemBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSystemBackup(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single result in a one-element array, because InvokeAsync stores whatever this
        /// returns as Results and the typed event args read the value from there.
        /// </summary>
        private object[] OnEndGetSystemBackup(System.IAsyncResult result) {
            BackupFile[] retVal = this.EndGetSystemBackup(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs when InvokeAsync posts completion. If no handler is attached, the result and any
        /// error are dropped without notice. The event args receive e.Results, the one-element
        /// array built by OnEndGetSystemBackup, together with Error, Cancelled and UserState.
        /// </summary>
        private void OnGetSystemBackupCompleted(object state) {
            if ((this.GetSystemBackupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemBackupCompleted(this, new GetSystemBackupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that sends null as userState, so a handler cannot tell this call
        /// apart from other calls made this way.
        /// </summary>
        public void GetSystemBackupAsync() {
            this.GetSystemBackupAsync(null);
        }
        
        /// <summary>
        /// Uses the same lazy delegate setup as the other Async methods. The argument array is null
        /// here because OnBeginGetSystemBackup reads nothing from it.
        /// </summary>
        public void GetSystemBackupAsync(object userState) {
            if ((this.onBeginGetSystemBackupDelegate == null)) {
                this.onBeginGetSystemBackupDelegate = new BeginOperationDelegate(this.OnBeginGetSystemBackup);
            }
            if ((this.onEndGetSystemBackupDelegate == null)) {
                this.onEndGetSystemBackupDelegate = new EndOperationDelegate(this.OnEndGetSystemBackup);
            }
            if ((this.onGetSystemBackupCompletedDelegate == null)) {
                this.onGetSystemBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemBackupCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemBackupDelegate, null, this.onEndGetSystemBackupDelegate, this.onGetSystemBackupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This operation's contract method takes and returns plain values rather than wrappers.
        /// LogType therefore goes straight to the channel, and the SystemLog comes back as is.
        /// </summary>
        public SystemLog GetSystemLog(SystemLogType LogType) {
            return base.Channel.GetSystemLog(LogType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemLog(SystemLogType LogType, System.AsyncCallback callback, object asyncState) {
            // Passes LogType, callback and asyncState straight to the channel's Begin method; the
            // result is obtained through EndGetSystemLog with the returned IAsyncResult.
            return base.Channel.BeginGetSystemLog(LogType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SystemLog EndGetSystemLog(System.IAsyncResult result) {
            return base.Channel.EndGetSystemLog(result);
        }
        
        /// <summary>
        /// Relies on GetSystemLogAsync having placed LogType at index 0. As an enum it was boxed
        /// when stored in the object[] and is unboxed by this cast.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystemLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SystemLogType LogType = ((SystemLogType)(inValues[0]));
            return this.BeginGetSystemLog(LogType, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the SystemLog into a one-element array that becomes e.Results for
        /// OnGetSystemLogCompleted.
        /// </summary>
        private object[] OnEndGetSystemLog(System.IAsyncResult result) {
            SystemLog retVal = this.EndGetSystemLog(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Reports only when the event has subscribers, passing the results array and the error,
        /// cancellation and user-state values on to GetSystemLogCompletedEventArgs.
        /// </summary>
        private void OnGetSystemLogCompleted(object state) {
            if ((this.GetSystemLogCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemLogCompleted(this, new GetSystemLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetSystemLogAsync(SystemLogType LogType) {
            this.GetSystemLogAsync(LogType, null);
        }
        
        /// <summary>
        /// LogType is the only element of the argument array, which matches the index
        /// OnBeginGetSystemLog reads.
        /// </summary>
        public void GetSystemLogAsync(SystemLogType LogType, object userState) {
            if ((this.onBeginGetSystemLogDelegate == null)) {
                this.onBeginGetSystemLogDelegate = new BeginOperationDelegate(this.OnBeginGetSystemLog);
            }
            if ((this.onEndGetSystemLogDelegate == null)) {
                this.onEndGetSystemLogDelegate = new EndOperationDelegate(this.OnEndGetSystemLog);
            }
            if ((this.onGetSystemLogCompletedDelegate == null)) {
                this.onGetSystemLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemLogCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemLogDelegate, new object[] {
                        LogType}, this.onEndGetSystemLogDelegate, this.onGetSystemLogCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A direct pass-through: no request wrapper is built, since the contract method takes no
        /// parameters and returns SupportInformation itself.
        /// </summary>
        public SupportInformation GetSystemSupportInformation() {
            return base.Channel.GetSystemSupportInformation();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemSupportInformation(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemSupportInformation(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SupportInformation EndGetSystemSupportInformation(System.IAsyncResult result) {
            return base.Channel.EndGetSystemSupportInformation(result);
        }
        
        /// <summary>
        /// inValues goes unread because GetSystemSupportInformationAsync supplies null for it.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystemSupportInformation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSystemSupportInformation(callback, asyncState);
        }
        
        /// <summary>
        /// The SupportInformation result goes into a one-element array so the completion handler
        /// receives it in Results.
        /// </summary>
        private object[] OnEndGetSystemSupportInformation(System.IAsyncResult result) {
            SupportInformation retVal = this.EndGetSystemSupportInformation(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Fires the event only when it has subscribers; otherwise the outcome of the call is
        /// discarded.
        /// </summary>
        private void OnGetSystemSupportInformationCompleted(object state) {
            if ((this.GetSystemSupportInformationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemSupportInformationCompleted(this, new GetSystemSupportInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSystemSupportInformationAsync() {
            this.GetSystemSupportInformationAsync(null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, with a null argument array because
        /// the operation has no inputs.
        /// </summary>
        public void GetSystemSupportInformationAsync(object userState) {
            if ((this.onBeginGetSystemSupportInformationDelegate == null)) {
                this.onBeginGetSystemSupportInformationDelegate = new BeginOperationDelegate(this.OnBeginGetSystemSupportInformation);
            }
            if ((this.onEndGetSystemSupportInformationDelegate == null)) {
                this.onEndGetSystemSupportInformationDelegate = new EndOperationDelegate(this.OnEndGetSystemSupportInformation);
            }
            if ((this.onGetSystemSupportInformationCompletedDelegate == null)) {
                this.onGetSystemSupportInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemSupportInformationCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemSupportInformationDelegate, null, this.onEndGetSystemSupportInformationDelegate, this.onGetSystemSupportInformationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Wrapper-based form of GetScopes. The request passes to the channel unchanged and the
        /// full response is returned to callers that hold a Device reference.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetScopesResponse Device.GetScopes(GetScopesRequest request) {
            return base.Channel.GetScopes(request);
        }
        
        /// <summary>
        /// Sends an empty request and returns the Scope array from the response. Any null or empty
        /// array the response carries reaches the caller as it is.
        /// </summary>
        public Scope[] GetScopes() {
            GetScopesRequest inValue = new GetScopesRequest();
            GetScopesResponse retVal = ((Device)(this)).GetScopes(inValue);
            return retVal.Scopes;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetScopes(GetScopesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetScopes(request, callback, asyncState);
        }
        
        /// <summary>
        /// Creates the empty request here so callers of the asynchronous pattern do not have to
        /// build the wrapper themselves.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetScopes(System.AsyncCallback callback, object asyncState) {
            GetScopesRequest inValue = new GetScopesRequest();
            return ((Device)(this)).BeginGetScopes(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetScopesResponse Device.EndGetScopes(System.IAsyncResult result) {
            return base.Channel.EndGetScopes(result);
        }
        
        /// <summary>
        /// Completes the call and unwraps Scopes, giving the same result shape as the blocking
        /// GetScopes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Scope[] EndGetScopes(System.IAsyncResult result) {
            GetScopesResponse retVal = ((Device)(this)).EndGetScopes(result);
            return retVal.Scopes;
        }
        
        /// <summary>
        /// No arguments are unpacked, because GetScopesAsync passes a null argument array.
        /// </summary>
        private System.IAsyncResult OnBeginGetScopes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetScopes(callback, asyncState);
        }
        
        /// <summary>
        /// The Scope array becomes the single element of Results, and GetScopesCompletedEventArgs
        /// reads it from there.
        /// </summary>
        private object[] OnEndGetScopes(System.IAsyncResult result) {
            Scope[] retVal = this.EndGetScopes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs when InvokeAsync posts completion. If no handler is attached, the scopes fetched
        /// are lost.
        /// </summary>
        private void OnGetScopesCompleted(object state) {
            if ((this.GetScopesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetScopesCompleted(this, new GetScopesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetScopesAsync() {
            this.GetScopesAsync(null);
        }
        
        /// <summary>
        /// Delegates are created once per client instance and reused; the argument array is null
        /// because the operation has no inputs.
        /// </summary>
        public void GetScopesAsync(object userState) {
            if ((this.onBeginGetScopesDelegate == null)) {
                this.onBeginGetScopesDelegate = new BeginOperationDelegate(this.OnBeginGetScopes);
            }
            if ((this.onEndGetScopesDelegate == null)) {
                this.onEndGetScopesDelegate = new EndOperationDelegate(this.OnEndGetScopes);
            }
            if ((this.onGetScopesCompletedDelegate == null)) {
                this.onGetScopesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetScopesCompleted);
            }
            base.InvokeAsync(this.onBeginGetScopesDelegate, null, this.onEndGetScopesDelegate, this.onGetScopesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Wrapper-based SetScopes; the request goes to the channel exactly as the caller built it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetScopesResponse Device.SetScopes(SetScopesRequest request) {
            return base.Channel.SetScopes(request);
        }
        
        /// <summary>
        /// Places the caller's array reference into a new request and sends it. No field of the
        /// response is read, so the method returns nothing, yet it still blocks until the channel
        /// call returns or throws.
        /// </summary>
        public void SetScopes(string[] Scopes) {
            SetScopesRequest inValue = new SetScopesRequest();
            inValue.Scopes = Scopes;
            SetScopesResponse retVal = ((Device)(this)).SetScopes(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetScopes(SetScopesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetScopes(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetScopes(string[] Scopes, System.AsyncCallback callback, object asyncState) {
            SetScopesRequest inValue = new SetScopesRequest();
            inValue.Scopes = Scopes;
            return ((Device)(this)).BeginSetScopes(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetScopesResponse Device.EndSetScopes(System.IAsyncResult result) {
            return base.Channel.EndSetScopes(result);
        }
        
        /// <summary>
        /// Waits for or collects the response and ignores its contents. Calling it is still needed
        /// because any error from the call is raised here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetScopes(System.IAsyncResult result) {
            SetScopesResponse retVal = ((Device)(this)).EndSetScopes(result);
        }
        
        /// <summary>
        /// Reads Scopes from index 0, where SetScopesAsync placed it; the cast to string[] requires
        /// that slot to hold a string array or null.
        /// </summary>
        private System.IAsyncResult OnBeginSetScopes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] Scopes = ((string[])(inValues[0]));
            return this.BeginSetScopes(Scopes, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation produces no value, which is why OnSetScopesCompleted
        /// builds args without Results.
        /// </summary>
        private object[] OnEndSetScopes(System.IAsyncResult result) {
            this.EndSetScopes(result);
            return null;
        }
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs, since there is no result to expose, only Error,
        /// Cancelled and UserState.
        /// </summary>
        private void OnSetScopesCompleted(object state) {
            if ((this.SetScopesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetScopesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetScopesAsync(string[] Scopes) {
            this.SetScopesAsync(Scopes, null);
        }
        
        /// <summary>
        /// Scopes is wrapped as the single argument element, the same index OnBeginSetScopes reads
        /// back.
        /// </summary>
        public void SetScopesAsync(string[] Scopes, object userState) {
            if ((this.onBeginSetScopesDelegate == null)) {
                this.onBeginSetScopesDelegate = new BeginOperationDelegate(this.OnBeginSetScopes);
            }
            if ((this.onEndSetScopesDelegate == null)) {
                this.onEndSetScopesDelegate = new EndOperationDelegate(this.OnEndSetScopes);
            }
            if ((this.onSetScopesCompletedDelegate == null)) {
                this.onSetScopesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetScopesCompleted);
            }
            base.InvokeAsync(this.onBeginSetScopesDelegate, new object[] {
                        Scopes}, this.onEndSetScopesDelegate, this.onSetScopesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Wrapper-based AddScopes; the request and response pass through unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddScopesResponse Device.AddScopes(AddScopesRequest request) {
            return base.Channel.AddScopes(request);
        }
        
        /// <summary>
        /// Wraps ScopeItem in a request and sends it. The response is received but none of its
        /// fields are returned.
        /// </summary>
        public void AddScopes(string[] ScopeItem) {
            AddScopesRequest inValue = new AddScopesRequest();
            inValue.ScopeItem = ScopeItem;
            AddScopesResponse retVal = ((Device)(this)).AddScopes(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginAddScopes(AddScopesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddScopes(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddScopes(string[] ScopeItem, System.AsyncCallback callback, object asyncState) {
            AddScopesRequest inValue = new AddScopesRequest();
            inValue.ScopeItem = ScopeItem;
            return ((Device)(this)).BeginAddScopes(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddScopesResponse Device.EndAddScopes(System.IAsyncResult result) {
            return base.Channel.EndAddScopes(result);
        }
        
        /// <summary>
        /// Completes the call and discards the response, but any error from the call still surfaces
        /// here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddScopes(System.IAsyncResult result) {
            AddScopesResponse retVal = ((Device)(this)).EndAddScopes(result);
        }
        
        /// <summary>
        /// Unpacks ScopeItem from index 0, as placed there by AddScopesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginAddScopes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] ScopeItem = ((string[])(inValues[0]));
            return this.BeginAddScopes(ScopeItem, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null since there is no result value for the completed event to carry.
        /// </summary>
        private object[] OnEndAddScopes(System.IAsyncResult result) {
            this.EndAddScopes(result);
            return null;
        }
        
        /// <summary>
        /// Raises AddScopesCompleted with plain completion args; a handler must check Error to
        /// learn whether the call failed.
        /// </summary>
        private void OnAddScopesCompleted(object state) {
            if ((this.AddScopesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddScopesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddScopesAsync(string[] ScopeItem) {
            this.AddScopesAsync(ScopeItem, null);
        }
        
        /// <summary>
        /// ScopeItem is the only element of the argument array passed to InvokeAsync.
        /// </summary>
        public void AddScopesAsync(string[] ScopeItem, object userState) {
            if ((this.onBeginAddScopesDelegate == null)) {
                this.onBeginAddScopesDelegate = new BeginOperationDelegate(this.OnBeginAddScopes);
            }
            if ((this.onEndAddScopesDelegate == null)) {
                this.onEndAddScopesDelegate = new EndOperationDelegate(this.OnEndAddScopes);
            }
            if ((this.onAddScopesCompletedDelegate == null)) {
                this.onAddScopesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddScopesCompleted);
            }
            base.InvokeAsync(this.onBeginAddScopesDelegate, new object[] {
                        ScopeItem}, this.onEndAddScopesDelegate, this.onAddScopesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Wrapper-based RemoveScopes; unlike the other scope operations, its response also carries
        /// a ScopeItem value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveScopesResponse Device.RemoveScopes(RemoveScopesRequest request) {
            return base.Channel.RemoveScopes(request);
        }
        
        /// <summary>
        /// ScopeItem is both input and output. The array is sent in the request, and afterward the
        /// caller's variable is replaced with the response's ScopeItem. For example, a caller
        /// passing {"a","b"} ends up holding whatever array the response returned, which may differ
        /// or be null.
        /// </summary>
        public void RemoveScopes(ref string[] ScopeItem) {
            RemoveScopesRequest inValue = new RemoveScopesRequest();
            inValue.ScopeItem = ScopeItem;
            RemoveScopesResponse retVal = ((Device)(this)).RemoveScopes(inValue);
            ScopeItem = retVal.ScopeItem;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginRemoveScopes(RemoveScopesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveScopes(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveScopes(string[] ScopeItem, System.AsyncCallback callback, object asyncState) {
            RemoveScopesRequest inValue = new RemoveScopesRequest();
            inValue.ScopeItem = ScopeItem;
            return ((Device)(this)).BeginRemoveScopes(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveScopesResponse Device.EndRemoveScopes(System.IAsyncResult result) {
            return base.Channel.EndRemoveScopes(result);
        }
        
        /// <summary>
        /// Returns the response's ScopeItem, the value the blocking overload writes back through
        /// its ref parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndRemoveScopes(System.IAsyncResult result) {
            RemoveScopesResponse retVal = ((Device)(this)).EndRemoveScopes(result);
            return retVal.ScopeItem;
        }
        
        /// <summary>
        /// Unpacks ScopeItem from index 0 to start the call.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveScopes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] ScopeItem = ((string[])(inValues[0]));
            return this.BeginRemoveScopes(ScopeItem, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned array so RemoveScopesCompletedEventArgs can expose it from Results.
        /// </summary>
        private object[] OnEndRemoveScopes(System.IAsyncResult result) {
            string[] retVal = this.EndRemoveScopes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike SetScopes and AddScopes, this handler uses typed event args, because the
        /// operation returns data.
        /// </summary>
        private void OnRemoveScopesCompleted(object state) {
            if ((this.RemoveScopesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveScopesCompleted(this, new RemoveScopesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveScopesAsync(string[] ScopeItem) {
            this.RemoveScopesAsync(ScopeItem, null);
        }
        
        /// <summary>
        /// ScopeItem goes in the argument array, and the returned array comes back through the
        /// completed event rather than through a ref parameter.
        /// </summary>
        public void RemoveScopesAsync(string[] ScopeItem, object userState) {
            if ((this.onBeginRemoveScopesDelegate == null)) {
                this.onBeginRemoveScopesDelegate = new BeginOperationDelegate(this.OnBeginRemoveScopes);
            }
            if ((this.onEndRemoveScopesDelegate == null)) {
                this.onEndRemoveScopesDelegate = new EndOperationDelegate(this.OnEndRemoveScopes);
            }
            if ((this.onRemoveScopesCompletedDelegate == null)) {
                this.onRemoveScopesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveScopesCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveScopesDelegate, new object[] {
                        ScopeItem}, this.onEndRemoveScopesDelegate, this.onRemoveScopesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Direct pass-through returning the DiscoveryMode value from the channel with no wrapper.
        /// </summary>
        public DiscoveryMode GetDiscoveryMode() {
            return base.Channel.GetDiscoveryMode();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDiscoveryMode(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDiscoveryMode(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DiscoveryMode EndGetDiscoveryMode(System.IAsyncResult result) {
            return base.Channel.EndGetDiscoveryMode(result);
        }
        
        /// <summary>
        /// inValues goes unread because GetDiscoveryModeAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginGetDiscoveryMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDiscoveryMode(callback, asyncState);
        }
        
        /// <summary>
        /// The DiscoveryMode enum value is boxed into a one-element array so it can travel as
        /// Results.
        /// </summary>
        private object[] OnEndGetDiscoveryMode(System.IAsyncResult result) {
            DiscoveryMode retVal = this.EndGetDiscoveryMode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Publishes the result only if a handler is attached.
        /// </summary>
        private void OnGetDiscoveryModeCompleted(object state) {
            if ((this.GetDiscoveryModeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDiscoveryModeCompleted(this, new GetDiscoveryModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDiscoveryModeAsync() {
            this.GetDiscoveryModeAsync(null);
        }
        
        /// <summary>
        /// Same lazy delegate setup, with no arguments to send.
        /// </summary>
        public void GetDiscoveryModeAsync(object userState) {
            if ((this.onBeginGetDiscoveryModeDelegate == null)) {
                this.onBeginGetDiscoveryModeDelegate = new BeginOperationDelegate(this.OnBeginGetDiscoveryMode);
            }
            if ((this.onEndGetDiscoveryModeDelegate == null)) {
                this.onEndGetDiscoveryModeDelegate = new EndOperationDelegate(this.OnEndGetDiscoveryMode);
            }
            if ((this.onGetDiscoveryModeCompletedDelegate == null)) {
                this.onGetDiscoveryModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDiscoveryModeCompleted);
            }
            base.InvokeAsync(this.onBeginGetDiscoveryModeDelegate, null, this.onEndGetDiscoveryModeDelegate, this.onGetDiscoveryModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the requested mode directly through the channel; the call blocks until the channel
        /// returns or throws.
        /// </summary>
        public void SetDiscoveryMode(DiscoveryMode DiscoveryMode) {
            base.Channel.SetDiscoveryMode(DiscoveryMode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDiscoveryMode(DiscoveryMode DiscoveryMode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDiscoveryMode(DiscoveryMode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetDiscoveryMode(System.IAsyncResult result) {
            base.Channel.EndSetDiscoveryMode(result);
        }
        
        /// <summary>
        /// Unboxes the DiscoveryMode from index 0; that slot must hold a DiscoveryMode, which
        /// SetDiscoveryModeAsync guarantees.
        /// </summary>
        private System.IAsyncResult OnBeginSetDiscoveryMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DiscoveryMode DiscoveryMode = ((DiscoveryMode)(inValues[0]));
            return this.BeginSetDiscoveryMode(DiscoveryMode, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because setting the mode yields no result.
        /// </summary>
        private object[] OnEndSetDiscoveryMode(System.IAsyncResult result) {
            this.EndSetDiscoveryMode(result);
            return null;
        }
        
        /// <summary>
        /// Reports completion with plain AsyncCompletedEventArgs, so handlers learn only about an
        /// error, a cancellation and the user state.
        /// </summary>
        private void OnSetDiscoveryModeCompleted(object state) {
            if ((this.SetDiscoveryModeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetDiscoveryModeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetDiscoveryModeAsync(DiscoveryMode DiscoveryMode) {
            this.SetDiscoveryModeAsync(DiscoveryMode, null);
        }
        
        /// <summary>
        /// The mode is boxed as the single element of the argument array read by
        /// OnBeginSetDiscoveryMode.
        /// </summary>
        public void SetDiscoveryModeAsync(DiscoveryMode DiscoveryMode, object userState) {
            if ((this.onBeginSetDiscoveryModeDelegate == null)) {
                this.onBeginSetDiscoveryModeDelegate = new BeginOperationDelegate(this.OnBeginSetDiscoveryMode);
            }
            if ((this.onEndSetDiscoveryModeDelegate == null)) {
                this.onEndSetDiscoveryModeDelegate = new EndOperationDelegate(this.OnEndSetDiscoveryMode);
            }
            if ((this.onSetDiscoveryModeCompletedDelegate == null)) {
                this.onSetDiscoveryModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDiscoveryModeCompleted);
            }
            base.InvokeAsync(this.onBeginSetDiscoveryModeDelegate, new object[] {
                        DiscoveryMode}, this.onEndSetDiscoveryModeDelegate, this.onSetDiscoveryModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A separate contract operation from GetDiscoveryMode, though it returns the same
        /// DiscoveryMode type; it passes straight through the channel.
        /// </summary>
        public DiscoveryMode GetRemoteDiscoveryMode() {
            return base.Channel.GetRemoteDiscoveryMode();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRemoteDiscoveryMode(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRemoteDiscoveryMode(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DiscoveryMode EndGetRemoteDiscoveryMode(System.IAsyncResult result) {
            return base.Channel.EndGetRemoteDiscoveryMode(result);
        }
        
        /// <summary>
        /// No inputs are unpacked; GetRemoteDiscoveryModeAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginGetRemoteDiscoveryMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetRemoteDiscoveryMode(callback, asyncState);
        }
        
        /// <summary>
        /// The returned mode goes into a one-element Results array for the typed completed event.
        /// </summary>
        private object[] OnEndGetRemoteDiscoveryMode(System.IAsyncResult result) {
            DiscoveryMode retVal = this.EndGetRemoteDiscoveryMode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetRemoteDiscoveryModeCompleted only when a handler is attached.
        /// </summary>
        private void OnGetRemoteDiscoveryModeCompleted(object state) {
            if ((this.GetRemoteDiscoveryModeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRemoteDiscoveryModeCompleted(this, new GetRemoteDiscoveryModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRemoteDiscoveryModeAsync() {
            this.GetRemoteDiscoveryModeAsync(null);
        }
        
        /// <summary>
        /// Same lazy delegate setup with a null argument array.
        /// </summary>
        public void GetRemoteDiscoveryModeAsync(object userState) {
            if ((this.onBeginGetRemoteDiscoveryModeDelegate == null)) {
                this.onBeginGetRemoteDiscoveryModeDelegate = new BeginOperationDelegate(this.OnBeginGetRemoteDiscoveryMode);
            }
            if ((this.onEndGetRemoteDiscoveryModeDelegate == null)) {
                this.onEndGetRemoteDiscoveryModeDelegate = new EndOperationDelegate(this.OnEndGetRemoteDiscoveryMode);
            }
            if ((this.onGetRemoteDiscoveryModeCompletedDelegate == null)) {
                this.onGetRemoteDiscoveryModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRemoteDiscoveryModeCompleted);
            }
            base.InvokeAsync(this.onBeginGetRemoteDiscoveryModeDelegate, null, this.onEndGetRemoteDiscoveryModeDelegate, this.onGetRemoteDiscoveryModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends RemoteDiscoveryMode straight to the channel; the method returns nothing and blocks
        /// until the call finishes or throws.
        /// </summary>
        public void SetRemoteDiscoveryMode(DiscoveryMode RemoteDiscoveryMode) {
            base.Channel.SetRemoteDiscoveryMode(RemoteDiscoveryMode);
        }
        
        /// <summary>
        /// Starts the set operation on the channel with callback and asyncState passed through
        /// unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRemoteDiscoveryMode(DiscoveryMode RemoteDiscoveryMode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRemoteDiscoveryMode(RemoteDiscoveryMode, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call begun by BeginSetRemoteDiscoveryMode; an error from the channel is
        /// raised here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRemoteDiscoveryMode(System.IAsyncResult result) {
            base.Channel.EndSetRemoteDiscoveryMode(result);
        }
    }
}
