/*
 * Exposes camera device operations for certificates, CA certificates, Dot1X configurations and
 * Dot11 capabilities and status as methods on a WCF client, each forwarding to the channel that
 * ClientBase<Device> opens. Most operations come in three forms: a blocking call, a Begin/End pair
 * that hands back an IAsyncResult, and an event-based Async method. The Async form goes through
 * ClientBase.InvokeAsync, which calls the private OnBegin method with the packed inputs and then
 * OnEnd with the IAsyncResult. It finally posts OnCompleted, which raises the public Completed
 * event. Some operations wrap their arguments in request and response message objects through
 * explicit Device members, while others pass parameters straight to the channel. Each Begin call
 * must be finished by the End call of the same operation, given the same IAsyncResult.
 */
namespace Ion.OnVif.Client.Services {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        /// <summary>
        /// Ends the asynchronous certificate load started by BeginLoadCertificateWithPrivateKey.
        /// The cast to Device dispatches to the interface member rather than back into this public
        /// overload. That member returns nothing this method keeps, so the caller gets no value.
        /// Any fault recorded for the call surfaces here as an exception.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLoadCertificateWithPrivateKey(System.IAsyncResult result) {
            ((Device)(this)).EndLoadCertificateWithPrivateKey(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync with the input array built in LoadCertificateWithPrivateKeyAsync.
        /// Element 0 must be the CertificateWithPrivateKey array placed there, because the cast
        /// depends on that position and type. The local shares its name with its type, which C#
        /// allows; later uses of that name in this method refer to the local.
        /// </summary>
        private System.IAsyncResult OnBeginLoadCertificateWithPrivateKey(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CertificateWithPrivateKey[] CertificateWithPrivateKey = ((CertificateWithPrivateKey[])(inValues[0]));
            return this.BeginLoadCertificateWithPrivateKey(CertificateWithPrivateKey, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the channel call so errors are raised inside InvokeAsync, which then reports
        /// them through the completion event. It returns null because the operation yields no
        /// output, and the completion handler never reads Results.
        /// </summary>
        private object[] OnEndLoadCertificateWithPrivateKey(System.IAsyncResult result) {
            this.EndLoadCertificateWithPrivateKey(result);
            return null;
        }
        
        /// <summary>
        /// Completion callback that ClientBase posts once the operation ends; state is the
        /// InvokeAsyncCompletedEventArgs it built. With no subscribers nothing is raised, so an
        /// error from the call is not reported anywhere. Results are dropped and only Error,
        /// Cancelled and UserState are copied into a plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnLoadCertificateWithPrivateKeyCompleted(object state) {
            if ((this.LoadCertificateWithPrivateKeyCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadCertificateWithPrivateKeyCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void LoadCertificateWithPrivateKeyAsync(CertificateWithPrivateKey[] CertificateWithPrivateKey) {
            // A null userState means handlers of LoadCertificateWithPrivateKeyCompleted see null
            // in UserState and cannot tell concurrent calls apart.
            this.LoadCertificateWithPrivateKeyAsync(CertificateWithPrivateKey, null);
        }
        
        /// <remarks/>
        public void LoadCertificateWithPrivateKeyAsync(CertificateWithPrivateKey[] CertificateWithPrivateKey, object userState) {
            // The three delegates are created on the first Async call only and cached in fields,
            // so later calls on the same client reuse those instances instead of allocating new
            // ones.
            if ((this.onBeginLoadCertificateWithPrivateKeyDelegate == null)) {
                this.onBeginLoadCertificateWithPrivateKeyDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginLoadCertificateWithPrivateKey);
            }
            if ((this.onEndLoadCertificateWithPrivateKeyDelegate == null)) {
                this.onEndLoadCertificateWithPrivateKeyDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndLoadCertificateWithPrivateKey);
            }
            if ((this.onLoadCertificateWithPrivateKeyCompletedDelegate == null)) {
                this.onLoadCertificateWithPrivateKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadCertificateWithPrivateKeyCompleted);
            }
            // The certificate array is boxed into a one-element object array, which
            // OnBeginLoadCertificateWithPrivateKey unpacks at index 0. The userState value passes
            // through untouched and comes back in the event arguments.
            base.InvokeAsync(this.onBeginLoadCertificateWithPrivateKeyDelegate, new object[] {
                        CertificateWithPrivateKey}, this.onEndLoadCertificateWithPrivateKeyDelegate, this.onLoadCertificateWithPrivateKeyCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the request message object unchanged over the channel and returns the response
        /// message. The public overloads build the request and unwrap the response around this
        /// member.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCertificateInformationResponse Device.GetCertificateInformation(GetCertificateInformationRequest request) {
            return base.Channel.GetCertificateInformation(request);
        }
        
        /// <summary>
        /// Builds a request holding just the certificate ID and sends it through the explicit
        /// Device member. It returns only the CertificateInformation field of the response. For
        /// example, passing "c1" sets request.CertificateID to "c1", and the caller receives
        /// response.CertificateInformation.
        /// </summary>
        public CertificateInformation GetCertificateInformation(string CertificateID) {
            GetCertificateInformationRequest inValue = new GetCertificateInformationRequest();
            inValue.CertificateID = CertificateID;
            GetCertificateInformationResponse retVal = ((Device)(this)).GetCertificateInformation(inValue);
            return retVal.CertificateInformation;
        }
        
        /// <summary>
        /// Starts the channel call with an already built request message, so the callback and
        /// asyncState reach the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetCertificateInformation(GetCertificateInformationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCertificateInformation(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the ID in a request the same way as the blocking GetCertificateInformation. The
        /// returned IAsyncResult must later be passed to EndGetCertificateInformation on this
        /// client.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCertificateInformation(string CertificateID, System.AsyncCallback callback, object asyncState) {
            GetCertificateInformationRequest inValue = new GetCertificateInformationRequest();
            inValue.CertificateID = CertificateID;
            return ((Device)(this)).BeginGetCertificateInformation(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the whole response message. Any fault the channel
        /// recorded is raised here.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCertificateInformationResponse Device.EndGetCertificateInformation(System.IAsyncResult result) {
            return base.Channel.EndGetCertificateInformation(result);
        }
        
        /// <summary>
        /// Unwraps the response from the interface End member so callers receive a
        /// CertificateInformation directly, matching what the blocking overload returns.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public CertificateInformation EndGetCertificateInformation(System.IAsyncResult result) {
            GetCertificateInformationResponse retVal = ((Device)(this)).EndGetCertificateInformation(result);
            return retVal.CertificateInformation;
        }
        
        /// <summary>
        /// Reads the certificate ID from index 0 of the array built in
        /// GetCertificateInformationAsync. It starts the call through the public Begin overload, so
        /// the request is wrapped in one place only.
        /// </summary>
        private System.IAsyncResult OnBeginGetCertificateInformation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string CertificateID = ((string)(inValues[0]));
            return this.BeginGetCertificateInformation(CertificateID, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the single result into a one-element array. ClientBase stores that array as
        /// Results in the completion state, and the typed event arguments read the result from it.
        /// </summary>
        private object[] OnEndGetCertificateInformation(System.IAsyncResult result) {
            CertificateInformation retVal = this.EndGetCertificateInformation(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetCertificateInformationCompletedEventArgs from e.Results, whose element 0 is
        /// the CertificateInformation packed by OnEndGetCertificateInformation. Without subscribers
        /// the result and any error are discarded.
        /// </summary>
        private void OnGetCertificateInformationCompleted(object state) {
            if ((this.GetCertificateInformationCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCertificateInformationCompleted(this, new GetCertificateInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetCertificateInformationAsync(string CertificateID) {
            // Overload without user state, forwarding null as userState.
            this.GetCertificateInformationAsync(CertificateID, null);
        }
        
        /// <remarks/>
        public void GetCertificateInformationAsync(string CertificateID, object userState) {
            // Delegates are cached per client on first use, exactly as for the other Async
            // operations.
            if ((this.onBeginGetCertificateInformationDelegate == null)) {
                this.onBeginGetCertificateInformationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetCertificateInformation);
            }
            if ((this.onEndGetCertificateInformationDelegate == null)) {
                this.onEndGetCertificateInformationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetCertificateInformation);
            }
            if ((this.onGetCertificateInformationCompletedDelegate == null)) {
                this.onGetCertificateInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCertificateInformationCompleted);
            }
            // The certificate ID travels as element 0 of the inputs array through InvokeAsync to
            // OnBeginGetCertificateInformation.
            base.InvokeAsync(this.onBeginGetCertificateInformationDelegate, new object[] {
                        CertificateID}, this.onEndGetCertificateInformationDelegate, this.onGetCertificateInformationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the CA certificate request message to the channel and returns its response
        /// message untouched.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadCACertificatesResponse Device.LoadCACertificates(LoadCACertificatesRequest request) {
            return base.Channel.LoadCACertificates(request);
        }
        
        /// <summary>
        /// Wraps the CA certificate array in a request and sends it. The response message is
        /// discarded because this operation returns nothing to the caller. A fault still arrives as
        /// an exception from the channel.
        /// </summary>
        public void LoadCACertificates(Certificate[] CACertificate) {
            LoadCACertificatesRequest inValue = new LoadCACertificatesRequest();
            inValue.CACertificate = CACertificate;
            ((Device)(this)).LoadCACertificates(inValue);
        }
        
        /// <summary>
        /// Starts the CA certificate upload with a ready request message, passing the callback and
        /// state on to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginLoadCACertificates(LoadCACertificatesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadCACertificates(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the CA certificate array before starting the call. The IAsyncResult must later go
        /// to EndLoadCACertificates.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoadCACertificates(Certificate[] CACertificate, System.AsyncCallback callback, object asyncState) {
            LoadCACertificatesRequest inValue = new LoadCACertificatesRequest();
            inValue.CACertificate = CACertificate;
            return ((Device)(this)).BeginLoadCACertificates(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and hands back the raw response message.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadCACertificatesResponse Device.EndLoadCACertificates(System.IAsyncResult result) {
            return base.Channel.EndLoadCACertificates(result);
        }
        
        /// <summary>
        /// The cast selects the interface End member, and the response it returns is dropped.
        /// Calling this is still required to observe faults and finish the operation.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLoadCACertificates(System.IAsyncResult result) {
            ((Device)(this)).EndLoadCACertificates(result);
        }
        
        /// <summary>
        /// Element 0 of the inputs must be the Certificate array that LoadCACertificatesAsync
        /// packed; a different type there fails the cast.
        /// </summary>
        private System.IAsyncResult OnBeginLoadCACertificates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Certificate[] CACertificate = ((Certificate[])(inValues[0]));
            return this.BeginLoadCACertificates(CACertificate, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null since there is no output; ending the call here lets InvokeAsync capture any
        /// fault for the completion event.
        /// </summary>
        private object[] OnEndLoadCACertificates(System.IAsyncResult result) {
            this.EndLoadCACertificates(result);
            return null;
        }
        
        /// <summary>
        /// Raises LoadCACertificatesCompleted with only the error, cancellation flag and user
        /// state, as there is no result to pass on.
        /// </summary>
        private void OnLoadCACertificatesCompleted(object state) {
            if ((this.LoadCACertificatesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadCACertificatesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void LoadCACertificatesAsync(Certificate[] CACertificate) {
            // Starts the upload with a null userState.
            this.LoadCACertificatesAsync(CACertificate, null);
        }
        
        /// <remarks/>
        public void LoadCACertificatesAsync(Certificate[] CACertificate, object userState) {
            // Delegates are created once and reused, so repeated uploads on one client share the
            // same callbacks.
            if ((this.onBeginLoadCACertificatesDelegate == null)) {
                this.onBeginLoadCACertificatesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginLoadCACertificates);
            }
            if ((this.onEndLoadCACertificatesDelegate == null)) {
                this.onEndLoadCACertificatesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndLoadCACertificates);
            }
            if ((this.onLoadCACertificatesCompletedDelegate == null)) {
                this.onLoadCACertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadCACertificatesCompleted);
            }
            // Passes the CA certificate array boxed in a one-element array, together with the
            // cached begin, end and completion delegates.
            base.InvokeAsync(this.onBeginLoadCACertificatesDelegate, new object[] {
                        CACertificate}, this.onEndLoadCACertificatesDelegate, this.onLoadCACertificatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike the wrapped operations above, this passes the Dot1X configuration straight to the
        /// channel with no request message object.
        /// </summary>
        public void CreateDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration) {
            base.Channel.CreateDot1XConfiguration(Dot1XConfiguration);
        }
        
        /// <summary>
        /// Starts creation of a Dot1X configuration directly on the channel. The result must be
        /// finished with EndCreateDot1XConfiguration.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateDot1XConfiguration(Dot1XConfiguration, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the creation call on the channel, raising any fault it recorded.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCreateDot1XConfiguration(System.IAsyncResult result) {
            base.Channel.EndCreateDot1XConfiguration(result);
        }
        
        /// <summary>
        /// Unpacks the Dot1XConfiguration from index 0 of the inputs built in
        /// CreateDot1XConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginCreateDot1XConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Dot1XConfiguration Dot1XConfiguration = ((Dot1XConfiguration)(inValues[0]));
            return this.BeginCreateDot1XConfiguration(Dot1XConfiguration, callback, asyncState);
        }
        
        /// <summary>
        /// No output exists, so null is returned once the channel call has been ended.
        /// </summary>
        private object[] OnEndCreateDot1XConfiguration(System.IAsyncResult result) {
            this.EndCreateDot1XConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Reports completion of the create call without results; if nothing is subscribed, an
        /// error from the call goes unseen.
        /// </summary>
        private void OnCreateDot1XConfigurationCompleted(object state) {
            if ((this.CreateDot1XConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateDot1XConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateDot1XConfigurationAsync(Dot1XConfiguration Dot1XConfiguration) {
            // Forwards to the full overload with a null userState.
            this.CreateDot1XConfigurationAsync(Dot1XConfiguration, null);
        }
        
        /// <remarks/>
        public void CreateDot1XConfigurationAsync(Dot1XConfiguration Dot1XConfiguration, object userState) {
            // Caches the begin, end and completion delegates on first use, like every other Async
            // method on this client.
            if ((this.onBeginCreateDot1XConfigurationDelegate == null)) {
                this.onBeginCreateDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginCreateDot1XConfiguration);
            }
            if ((this.onEndCreateDot1XConfigurationDelegate == null)) {
                this.onEndCreateDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndCreateDot1XConfiguration);
            }
            if ((this.onCreateDot1XConfigurationCompletedDelegate == null)) {
                this.onCreateDot1XConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateDot1XConfigurationCompleted);
            }
            // The configuration is carried as element 0 of the inputs array to
            // OnBeginCreateDot1XConfiguration.
            base.InvokeAsync(this.onBeginCreateDot1XConfigurationDelegate, new object[] {
                        Dot1XConfiguration}, this.onEndCreateDot1XConfigurationDelegate, this.onCreateDot1XConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the Dot1X configuration directly to the channel; nothing comes back to the caller.
        /// </summary>
        public void SetDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration) {
            base.Channel.SetDot1XConfiguration(Dot1XConfiguration);
        }
        
        /// <summary>
        /// Starts the update on the channel with the caller's callback and state, unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDot1XConfiguration(Dot1XConfiguration Dot1XConfiguration, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDot1XConfiguration(Dot1XConfiguration, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the update call on the channel, rethrowing any fault it recorded.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetDot1XConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetDot1XConfiguration(result);
        }
        
        /// <summary>
        /// Reads the configuration back from index 0 of the inputs array built in
        /// SetDot1XConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetDot1XConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Dot1XConfiguration Dot1XConfiguration = ((Dot1XConfiguration)(inValues[0]));
            return this.BeginSetDot1XConfiguration(Dot1XConfiguration, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null after ending the call because the update yields no data.
        /// </summary>
        private object[] OnEndSetDot1XConfiguration(System.IAsyncResult result) {
            this.EndSetDot1XConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Raises SetDot1XConfigurationCompleted with plain AsyncCompletedEventArgs, because there
        /// is no result to carry.
        /// </summary>
        private void OnSetDot1XConfigurationCompleted(object state) {
            if ((this.SetDot1XConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetDot1XConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetDot1XConfigurationAsync(Dot1XConfiguration Dot1XConfiguration) {
            // Same as the full overload with userState set to null.
            this.SetDot1XConfigurationAsync(Dot1XConfiguration, null);
        }
        
        /// <remarks/>
        public void SetDot1XConfigurationAsync(Dot1XConfiguration Dot1XConfiguration, object userState) {
            // Delegates are built lazily and stored so later updates reuse them.
            if ((this.onBeginSetDot1XConfigurationDelegate == null)) {
                this.onBeginSetDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDot1XConfiguration);
            }
            if ((this.onEndSetDot1XConfigurationDelegate == null)) {
                this.onEndSetDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDot1XConfiguration);
            }
            if ((this.onSetDot1XConfigurationCompletedDelegate == null)) {
                this.onSetDot1XConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDot1XConfigurationCompleted);
            }
            // The single configuration argument is boxed into the inputs array for InvokeAsync.
            base.InvokeAsync(this.onBeginSetDot1XConfigurationDelegate, new object[] {
                        Dot1XConfiguration}, this.onEndSetDot1XConfigurationDelegate, this.onSetDot1XConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the token straight to the channel and returns the configuration the channel
        /// produces, with no message wrapper to unpack.
        /// </summary>
        public Dot1XConfiguration GetDot1XConfiguration(string Dot1XConfigurationToken) {
            return base.Channel.GetDot1XConfiguration(Dot1XConfigurationToken);
        }
        
        /// <summary>
        /// Starts the lookup of one Dot1X configuration by token on the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDot1XConfiguration(string Dot1XConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDot1XConfiguration(Dot1XConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the configuration produced by the channel call that the given IAsyncResult
        /// belongs to.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Dot1XConfiguration EndGetDot1XConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetDot1XConfiguration(result);
        }
        
        /// <summary>
        /// The token is read from index 0 of the inputs array packed by GetDot1XConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetDot1XConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Dot1XConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetDot1XConfiguration(Dot1XConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned configuration in a one-element array so the typed event arguments can
        /// read it from Results.
        /// </summary>
        private object[] OnEndGetDot1XConfiguration(System.IAsyncResult result) {
            Dot1XConfiguration retVal = this.EndGetDot1XConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Creates GetDot1XConfigurationCompletedEventArgs over e.Results, whose first element is
        /// the configuration from OnEndGetDot1XConfiguration.
        /// </summary>
        private void OnGetDot1XConfigurationCompleted(object state) {
            if ((this.GetDot1XConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDot1XConfigurationCompleted(this, new GetDot1XConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetDot1XConfigurationAsync(string Dot1XConfigurationToken) {
            // Uses null as userState.
            this.GetDot1XConfigurationAsync(Dot1XConfigurationToken, null);
        }
        
        /// <remarks/>
        public void GetDot1XConfigurationAsync(string Dot1XConfigurationToken, object userState) {
            // Cached delegates are created only when their field is still null.
            if ((this.onBeginGetDot1XConfigurationDelegate == null)) {
                this.onBeginGetDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDot1XConfiguration);
            }
            if ((this.onEndGetDot1XConfigurationDelegate == null)) {
                this.onEndGetDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDot1XConfiguration);
            }
            if ((this.onGetDot1XConfigurationCompletedDelegate == null)) {
                this.onGetDot1XConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDot1XConfigurationCompleted);
            }
            // The token is the only input and travels as element 0 of the array.
            base.InvokeAsync(this.onBeginGetDot1XConfigurationDelegate, new object[] {
                        Dot1XConfigurationToken}, this.onEndGetDot1XConfigurationDelegate, this.onGetDot1XConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the empty list request to the channel and returns the full response message.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDot1XConfigurationsResponse Device.GetDot1XConfigurations(GetDot1XConfigurationsRequest request) {
            return base.Channel.GetDot1XConfigurations(request);
        }
        
        /// <summary>
        /// Builds a request with no fields set, because the list operation takes no arguments. It
        /// returns the Dot1XConfiguration array from the response, which may be null or empty
        /// depending on what the channel deserialized.
        /// </summary>
        public Dot1XConfiguration[] GetDot1XConfigurations() {
            GetDot1XConfigurationsRequest inValue = new GetDot1XConfigurationsRequest();
            GetDot1XConfigurationsResponse retVal = ((Device)(this)).GetDot1XConfigurations(inValue);
            return retVal.Dot1XConfiguration;
        }
        
        /// <summary>
        /// Starts listing with a prepared request message, passing the callback and state through.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetDot1XConfigurations(GetDot1XConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDot1XConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Creates the empty request itself, so callers only supply the callback and state.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDot1XConfigurations(System.AsyncCallback callback, object asyncState) {
            GetDot1XConfigurationsRequest inValue = new GetDot1XConfigurationsRequest();
            return ((Device)(this)).BeginGetDot1XConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the listing call and returns the response message.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDot1XConfigurationsResponse Device.EndGetDot1XConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetDot1XConfigurations(result);
        }
        
        /// <summary>
        /// Unwraps the response so callers receive the configuration array, matching the blocking
        /// overload.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Dot1XConfiguration[] EndGetDot1XConfigurations(System.IAsyncResult result) {
            GetDot1XConfigurationsResponse retVal = ((Device)(this)).EndGetDot1XConfigurations(result);
            return retVal.Dot1XConfiguration;
        }
        
        /// <summary>
        /// inValues is ignored because the operation has no inputs; GetDot1XConfigurationsAsync
        /// passes null for it.
        /// </summary>
        private System.IAsyncResult OnBeginGetDot1XConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDot1XConfigurations(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the returned array as the single element of Results, so the event arguments get
        /// the array itself, not its items.
        /// </summary>
        private object[] OnEndGetDot1XConfigurations(System.IAsyncResult result) {
            Dot1XConfiguration[] retVal = this.EndGetDot1XConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetDot1XConfigurationsCompleted with typed event arguments built from e.Results.
        /// </summary>
        private void OnGetDot1XConfigurationsCompleted(object state) {
            if ((this.GetDot1XConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDot1XConfigurationsCompleted(this, new GetDot1XConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetDot1XConfigurationsAsync() {
            // The argument here is userState, not an operation input, since the listing has no
            // parameters.
            this.GetDot1XConfigurationsAsync(null);
        }
        
        /// <remarks/>
        public void GetDot1XConfigurationsAsync(object userState) {
            // Delegates are cached per client instance on first call.
            if ((this.onBeginGetDot1XConfigurationsDelegate == null)) {
                this.onBeginGetDot1XConfigurationsDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDot1XConfigurations);
            }
            if ((this.onEndGetDot1XConfigurationsDelegate == null)) {
                this.onEndGetDot1XConfigurationsDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDot1XConfigurations);
            }
            if ((this.onGetDot1XConfigurationsCompletedDelegate == null)) {
                this.onGetDot1XConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDot1XConfigurationsCompleted);
            }
            // Passes null rather than an inputs array because there is nothing to pack;
            // OnBeginGetDot1XConfigurations never reads it.
            base.InvokeAsync(this.onBeginGetDot1XConfigurationsDelegate, null, this.onEndGetDot1XConfigurationsDelegate, this.onGetDot1XConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the delete request message to the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteDot1XConfigurationResponse Device.DeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request) {
            return base.Channel.DeleteDot1XConfiguration(request);
        }
        
        /// <summary>
        /// Accepts several tokens in one array and sends them in a single request, so one call can
        /// delete more than one configuration. The response is discarded, but a fault still arrives
        /// as an exception.
        /// </summary>
        public void DeleteDot1XConfiguration(string[] Dot1XConfigurationToken) {
            DeleteDot1XConfigurationRequest inValue = new DeleteDot1XConfigurationRequest();
            inValue.Dot1XConfigurationToken = Dot1XConfigurationToken;
            ((Device)(this)).DeleteDot1XConfiguration(inValue);
        }
        
        /// <summary>
        /// Starts the delete with a prepared request, passing the callback and state through.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginDeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteDot1XConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the token array in a request before starting the call. The IAsyncResult must then
        /// go to EndDeleteDot1XConfiguration.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteDot1XConfiguration(string[] Dot1XConfigurationToken, System.AsyncCallback callback, object asyncState) {
            DeleteDot1XConfigurationRequest inValue = new DeleteDot1XConfigurationRequest();
            inValue.Dot1XConfigurationToken = Dot1XConfigurationToken;
            return ((Device)(this)).BeginDeleteDot1XConfiguration(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the delete on the channel and returns the response message.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteDot1XConfigurationResponse Device.EndDeleteDot1XConfiguration(System.IAsyncResult result) {
            return base.Channel.EndDeleteDot1XConfiguration(result);
        }
        
        /// <summary>
        /// The cast reaches the interface End member, and its response is dropped because deletion
        /// returns no data.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteDot1XConfiguration(System.IAsyncResult result) {
            ((Device)(this)).EndDeleteDot1XConfiguration(result);
        }
        
        /// <summary>
        /// The whole string array is element 0 of the inputs, not one element per token.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteDot1XConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] Dot1XConfigurationToken = ((string[])(inValues[0]));
            return this.BeginDeleteDot1XConfiguration(Dot1XConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null after ending the delete, since there is no output to carry.
        /// </summary>
        private object[] OnEndDeleteDot1XConfiguration(System.IAsyncResult result) {
            this.EndDeleteDot1XConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Raises DeleteDot1XConfigurationCompleted without results; error and cancellation are
        /// still copied.
        /// </summary>
        private void OnDeleteDot1XConfigurationCompleted(object state) {
            if ((this.DeleteDot1XConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteDot1XConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteDot1XConfigurationAsync(string[] Dot1XConfigurationToken) {
            // Starts the delete with a null userState.
            this.DeleteDot1XConfigurationAsync(Dot1XConfigurationToken, null);
        }
        
        /// <remarks/>
        public void DeleteDot1XConfigurationAsync(string[] Dot1XConfigurationToken, object userState) {
            // Lazily built delegates are kept so repeated deletes reuse them.
            if ((this.onBeginDeleteDot1XConfigurationDelegate == null)) {
                this.onBeginDeleteDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginDeleteDot1XConfiguration);
            }
            if ((this.onEndDeleteDot1XConfigurationDelegate == null)) {
                this.onEndDeleteDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndDeleteDot1XConfiguration);
            }
            if ((this.onDeleteDot1XConfigurationCompletedDelegate == null)) {
                this.onDeleteDot1XConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDot1XConfigurationCompleted);
            }
            // Boxes the token array as the only input, so the array itself is not spread into the
            // inputs.
            base.InvokeAsync(this.onBeginDeleteDot1XConfigurationDelegate, new object[] {
                        Dot1XConfigurationToken}, this.onEndDeleteDot1XConfigurationDelegate, this.onDeleteDot1XConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the capabilities request message to the channel and returns the response message.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDot11CapabilitiesResponse Device.GetDot11Capabilities(GetDot11CapabilitiesRequest request) {
            return base.Channel.GetDot11Capabilities(request);
        }
        
        /// <summary>
        /// Copies the caller's XmlElement array into the request's Any field as given, then returns
        /// only the Capabilities part of the response.
        /// </summary>
        public Dot11Capabilities GetDot11Capabilities(System.Xml.XmlElement[] Any) {
            GetDot11CapabilitiesRequest inValue = new GetDot11CapabilitiesRequest();
            inValue.Any = Any;
            GetDot11CapabilitiesResponse retVal = ((Device)(this)).GetDot11Capabilities(inValue);
            return retVal.Capabilities;
        }
        
        /// <summary>
        /// Starts the capabilities query using a ready request message.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetDot11Capabilities(GetDot11CapabilitiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDot11Capabilities(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Any elements in a request before starting the asynchronous query.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDot11Capabilities(System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetDot11CapabilitiesRequest inValue = new GetDot11CapabilitiesRequest();
            inValue.Any = Any;
            return ((Device)(this)).BeginGetDot11Capabilities(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the capabilities query and returns the whole response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDot11CapabilitiesResponse Device.EndGetDot11Capabilities(System.IAsyncResult result) {
            return base.Channel.EndGetDot11Capabilities(result);
        }
        
        /// <summary>
        /// Returns just the Capabilities from the response, as the blocking overload does.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Dot11Capabilities EndGetDot11Capabilities(System.IAsyncResult result) {
            GetDot11CapabilitiesResponse retVal = ((Device)(this)).EndGetDot11Capabilities(result);
            return retVal.Capabilities;
        }
        
        /// <summary>
        /// Element 0 of the inputs is the XmlElement array passed to GetDot11CapabilitiesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetDot11Capabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[0]));
            return this.BeginGetDot11Capabilities(Any, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the capabilities into a one-element array for Results.
        /// </summary>
        private object[] OnEndGetDot11Capabilities(System.IAsyncResult result) {
            Dot11Capabilities retVal = this.EndGetDot11Capabilities(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetDot11CapabilitiesCompletedEventArgs from e.Results, whose element 0 holds the
        /// Dot11Capabilities.
        /// </summary>
        private void OnGetDot11CapabilitiesCompleted(object state) {
            if ((this.GetDot11CapabilitiesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDot11CapabilitiesCompleted(this, new GetDot11CapabilitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetDot11CapabilitiesAsync(System.Xml.XmlElement[] Any) {
            // Calls the full overload with a null userState.
            this.GetDot11CapabilitiesAsync(Any, null);
        }
        
        /// <remarks/>
        public void GetDot11CapabilitiesAsync(System.Xml.XmlElement[] Any, object userState) {
            // Delegates are created only on the first call and reused after that.
            if ((this.onBeginGetDot11CapabilitiesDelegate == null)) {
                this.onBeginGetDot11CapabilitiesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDot11Capabilities);
            }
            if ((this.onEndGetDot11CapabilitiesDelegate == null)) {
                this.onEndGetDot11CapabilitiesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDot11Capabilities);
            }
            if ((this.onGetDot11CapabilitiesCompletedDelegate == null)) {
                this.onGetDot11CapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDot11CapabilitiesCompleted);
            }
            // The XmlElement array is boxed as the single input for OnBeginGetDot11Capabilities.
            base.InvokeAsync(this.onBeginGetDot11CapabilitiesDelegate, new object[] {
                        Any}, this.onEndGetDot11CapabilitiesDelegate, this.onGetDot11CapabilitiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the interface token straight to the channel and returns the Dot11Status it
        /// yields, with no request message object.
        /// </summary>
        public Dot11Status GetDot11Status(string InterfaceToken) {
            return base.Channel.GetDot11Status(InterfaceToken);
        }
        
        /// <summary>
        /// Starts the status query directly on the channel; the IAsyncResult it returns must be
        /// completed by the matching End operation of the Device channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDot11Status(string InterfaceToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDot11Status(InterfaceToken, callback, asyncState);
        }
    }
}
