/*
 * Gives callers of the Media service blocking, Begin/End and event-based access to its operations:
 * the snapshot URI, video source modes, and reading, creating, changing and deleting on-screen
 * display (OSD) entries. Most operations are built in layers. An explicit Media member hands a
 * request message object to base.Channel. A public method with flat parameters builds that request
 * and unwraps the response. A Begin/End pair does the same over IAsyncResult. An Async method runs
 * that Begin/End pair through ClientBase.InvokeAsync using private OnBegin, OnEnd and OnCompleted
 * adapters, so the result arrives as a Completed event. The lazily filled delegate fields are
 * per-instance state shared by every async call of the same operation.
 */
namespace Ion.OnVif.Client.Services {
    public partial class MediaClient : System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>, Ion.OnVif.Client.Services.Media {
        /// <summary>
        /// Starts the snapshot URI request without blocking. Each of the three delegates is created
        /// only while its field is still null and is then kept, so later calls on the same client
        /// reuse the stored instances.
        /// </summary>
        public void GetSnapshotUriAsync(string ProfileToken, object userState) {
            if ((this.onBeginGetSnapshotUriDelegate == null)) {
                this.onBeginGetSnapshotUriDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetSnapshotUri);
            }
            if ((this.onEndGetSnapshotUriDelegate == null)) {
                this.onEndGetSnapshotUriDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetSnapshotUri);
            }
            if ((this.onGetSnapshotUriCompletedDelegate == null)) {
                this.onGetSnapshotUriCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSnapshotUriCompleted);
            }
            // InvokeAsync calls the begin delegate with this one-element array and callback
            // plumbing. When the call finishes it runs the end delegate and hands the completed
            // callback an InvokeAsyncCompletedEventArgs that carries userState back.
            this.InvokeAsync(this.onBeginGetSnapshotUriDelegate, new object[] {
                        ProfileToken}, this.onEndGetSnapshotUriDelegate, this.onGetSnapshotUriCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetVideoSourceModesResponse Media.GetVideoSourceModes(Ion.OnVif.Client.Services.GetVideoSourceModesRequest request) {
            // Explicit interface member, reachable only through a Media-typed reference; it passes
            // the wrapped request to the channel and returns the whole wrapped response.
            return base.Channel.GetVideoSourceModes(request);
        }
        
        /// <summary>
        /// Blocking form: wraps the token in a request object, sends it, and returns only the
        /// VideoSourceModes array, so callers never handle the response wrapper. Channel exceptions
        /// propagate unchanged.
        /// </summary>
        public Ion.OnVif.Client.Services.VideoSourceMode[] GetVideoSourceModes(string VideoSourceToken) {
            Ion.OnVif.Client.Services.GetVideoSourceModesRequest inValue = new Ion.OnVif.Client.Services.GetVideoSourceModesRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            // The cast to Media is required because explicit interface members cannot be called
            // through the class type.
            Ion.OnVif.Client.Services.GetVideoSourceModesResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetVideoSourceModes(inValue);
            return retVal.VideoSourceModes;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetVideoSourceModes(Ion.OnVif.Client.Services.GetVideoSourceModesRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the wrapped request on the channel; callback and asyncState go through
            // unchanged.
            return base.Channel.BeginGetVideoSourceModes(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoSourceModes(string VideoSourceToken, System.AsyncCallback callback, object asyncState) {
            // Builds the same request as the blocking overload but returns at once. The caller
            // must hand the returned IAsyncResult to EndGetVideoSourceModes to receive the modes.
            Ion.OnVif.Client.Services.GetVideoSourceModesRequest inValue = new Ion.OnVif.Client.Services.GetVideoSourceModesRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetVideoSourceModes(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetVideoSourceModesResponse Ion.OnVif.Client.Services.Media.EndGetVideoSourceModes(System.IAsyncResult result) {
            // Completes the channel call and returns the full response wrapper.
            return base.Channel.EndGetVideoSourceModes(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.VideoSourceMode[] EndGetVideoSourceModes(System.IAsyncResult result) {
            // Waits for the operation started by BeginGetVideoSourceModes if needed, then unwraps
            // the modes. With the asynchronous channel pattern, a failure of the call surfaces
            // here rather than in Begin.
            Ion.OnVif.Client.Services.GetVideoSourceModesResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndGetVideoSourceModes(result);
            return retVal.VideoSourceModes;
        }
        
        /// <summary>
        /// Matches BeginOperationDelegate. InvokeAsync passes the array built in
        /// GetVideoSourceModesAsync, so index 0 must hold the token string, or the cast throws.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoSourceModes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string VideoSourceToken = ((string)(inValues[0]));
            return this.BeginGetVideoSourceModes(VideoSourceToken, callback, asyncState);
        }
        
        /// <summary>
        /// Matches EndOperationDelegate. Wraps the single result in a one-element array, which
        /// InvokeAsync hands to the completed callback as Results.
        /// </summary>
        private object[] OnEndGetVideoSourceModes(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.VideoSourceMode[] retVal = this.EndGetVideoSourceModes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetVideoSourceModesCompleted only when a handler is attached; with no handler,
        /// the results and any error from the call are discarded.
        /// </summary>
        private void OnGetVideoSourceModesCompleted(object state) {
            if ((this.GetVideoSourceModesCompleted != null)) {
                // InvokeAsync posts its completed args as state; their Results, Error, Cancelled
                // and UserState are copied into the typed args below.
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourceModesCompleted(this, new GetVideoSourceModesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVideoSourceModesAsync(string VideoSourceToken) {
            // Passes null as user state, so handlers of overlapping calls cannot tell them apart
            // by UserState.
            this.GetVideoSourceModesAsync(VideoSourceToken, null);
        }
        
        /// <remarks/>
        public void GetVideoSourceModesAsync(string VideoSourceToken, object userState) {
            // The delegates are built only while their fields are still null, which ties them to
            // this instance's OnBegin, OnEnd and OnCompleted methods.
            if ((this.onBeginGetVideoSourceModesDelegate == null)) {
                this.onBeginGetVideoSourceModesDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoSourceModes);
            }
            if ((this.onEndGetVideoSourceModesDelegate == null)) {
                this.onEndGetVideoSourceModesDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoSourceModes);
            }
            if ((this.onGetVideoSourceModesCompletedDelegate == null)) {
                this.onGetVideoSourceModesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceModesCompleted);
            }
            // The array layout here must match what OnBeginGetVideoSourceModes unpacks: one
            // element, the token.
            this.InvokeAsync(this.onBeginGetVideoSourceModesDelegate, new object[] {
                        VideoSourceToken}, this.onEndGetVideoSourceModesDelegate, this.onGetVideoSourceModesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken) {
            // Unlike the other operations here, sends both tokens straight to the channel with no
            // request wrapper and returns its bool unchanged.
            return base.Channel.SetVideoSourceMode(VideoSourceToken, VideoSourceModeToken);
        }

        /// <summary>
        /// Starts the mode change without blocking; the result is read later through
        /// EndSetVideoSourceMode with the returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoSourceMode(VideoSourceToken, VideoSourceModeToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call started by BeginSetVideoSourceMode and returns the channel's bool.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetVideoSourceMode(System.IAsyncResult result) {
            return base.Channel.EndSetVideoSourceMode(result);
        }
        
        /// <summary>
        /// Index order matters: element 0 is the video source token and element 1 the mode token,
        /// as packed in SetVideoSourceModeAsync. Swapping them would pass each token in the other's
        /// role with no cast error, since both are strings.
        /// </summary>
        private System.IAsyncResult OnBeginSetVideoSourceMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string VideoSourceToken = ((string)(inValues[0]));
            string VideoSourceModeToken = ((string)(inValues[1]));
            return this.BeginSetVideoSourceMode(VideoSourceToken, VideoSourceModeToken, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into a one-element array that becomes Results in the completed
        /// callback.
        /// </summary>
        private object[] OnEndSetVideoSourceMode(System.IAsyncResult result) {
            bool retVal = this.EndSetVideoSourceMode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Fires SetVideoSourceModeCompleted only if someone is subscribed; the typed args receive
        /// Results, Error, Cancelled and UserState as InvokeAsync delivered them.
        /// </summary>
        private void OnSetVideoSourceModeCompleted(object state) {
            if ((this.SetVideoSourceModeCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetVideoSourceModeCompleted(this, new SetVideoSourceModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetVideoSourceModeAsync(string VideoSourceToken, string VideoSourceModeToken) {
            // Shorthand that forwards with a null user state.
            this.SetVideoSourceModeAsync(VideoSourceToken, VideoSourceModeToken, null);
        }
        
        /// <remarks/>
        public void SetVideoSourceModeAsync(string VideoSourceToken, string VideoSourceModeToken, object userState) {
            // The delegate fields are filled lazily, once per client instance, and reused by later
            // calls.
            if ((this.onBeginSetVideoSourceModeDelegate == null)) {
                this.onBeginSetVideoSourceModeDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetVideoSourceMode);
            }
            if ((this.onEndSetVideoSourceModeDelegate == null)) {
                this.onEndSetVideoSourceModeDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetVideoSourceMode);
            }
            if ((this.onSetVideoSourceModeCompletedDelegate == null)) {
                this.onSetVideoSourceModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoSourceModeCompleted);
            }
            // Two-element input array: video source token first, mode token second, matching
            // OnBeginSetVideoSourceMode.
            this.InvokeAsync(this.onBeginSetVideoSourceModeDelegate, new object[] {
                        VideoSourceToken,
                        VideoSourceModeToken}, this.onEndSetVideoSourceModeDelegate, this.onSetVideoSourceModeCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetOSDsResponse Media.GetOSDs(Ion.OnVif.Client.Services.GetOSDsRequest request) {
            // Explicit member taking the GetOSDs request message and returning the response
            // message as the channel produced it.
            return base.Channel.GetOSDs(request);
        }
        
        /// <summary>
        /// Wraps the configuration token, sends it synchronously and returns only the OSDs array
        /// from the response.
        /// </summary>
        public Ion.OnVif.Client.Services.OSDConfiguration[] GetOSDs(string ConfigurationToken) {
            Ion.OnVif.Client.Services.GetOSDsRequest inValue = new Ion.OnVif.Client.Services.GetOSDsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            // Calls through the Media interface so the explicit member above is selected.
            Ion.OnVif.Client.Services.GetOSDsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetOSDs(inValue);
            return retVal.OSDs;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetOSDs(Ion.OnVif.Client.Services.GetOSDsRequest request, System.AsyncCallback callback, object asyncState) {
            // Forwards the prepared request and the caller's callback and state to the channel.
            return base.Channel.BeginGetOSDs(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOSDs(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            // Flat-parameter Begin: builds the GetOSDs request and starts it without waiting for
            // the reply.
            Ion.OnVif.Client.Services.GetOSDsRequest inValue = new Ion.OnVif.Client.Services.GetOSDsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetOSDs(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetOSDsResponse Ion.OnVif.Client.Services.Media.EndGetOSDs(System.IAsyncResult result) {
            // Finishes the channel call and returns the response wrapper.
            return base.Channel.EndGetOSDs(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.OSDConfiguration[] EndGetOSDs(System.IAsyncResult result) {
            // Unwraps the OSDs array; errors from the call are thrown from this End call.
            Ion.OnVif.Client.Services.GetOSDsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndGetOSDs(result);
            return retVal.OSDs;
        }
        
        /// <summary>
        /// Unpacks the single token placed at index 0 by GetOSDsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetOSDs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetOSDs(ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Places the OSD array into a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetOSDs(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.OSDConfiguration[] retVal = this.EndGetOSDs(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetOSDsCompleted with typed args when a handler is attached; otherwise the
        /// outcome is dropped.
        /// </summary>
        private void OnGetOSDsCompleted(object state) {
            if ((this.GetOSDsCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOSDsCompleted(this, new GetOSDsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetOSDsAsync(string ConfigurationToken) {
            // Starts the call with no user state.
            this.GetOSDsAsync(ConfigurationToken, null);
        }
        
        /// <remarks/>
        public void GetOSDsAsync(string ConfigurationToken, object userState) {
            // Each delegate is created on first use and cached in its field for this client.
            if ((this.onBeginGetOSDsDelegate == null)) {
                this.onBeginGetOSDsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetOSDs);
            }
            if ((this.onEndGetOSDsDelegate == null)) {
                this.onEndGetOSDsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetOSDs);
            }
            if ((this.onGetOSDsCompletedDelegate == null)) {
                this.onGetOSDsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOSDsCompleted);
            }
            // The input array holds only the configuration token, the layout OnBeginGetOSDs
            // expects.
            this.InvokeAsync(this.onBeginGetOSDsDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetOSDsDelegate, this.onGetOSDsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetOSDResponse Media.GetOSD(Ion.OnVif.Client.Services.GetOSDRequest request) {
            // Explicit member for the GetOSD message pair; it does no unwrapping.
            return base.Channel.GetOSD(request);
        }
        
        /// <summary>
        /// Any is both sent and received: the caller's array goes into the request, and after the
        /// reply the variable is overwritten with the response's Any. For example, passing a
        /// two-element array leaves Any holding whatever the reply carried.
        /// </summary>
        public Ion.OnVif.Client.Services.OSDConfiguration GetOSD(string OSDToken, ref System.Xml.XmlElement[] Any) {
            Ion.OnVif.Client.Services.GetOSDRequest inValue = new Ion.OnVif.Client.Services.GetOSDRequest();
            inValue.OSDToken = OSDToken;
            inValue.Any = Any;
            Ion.OnVif.Client.Services.GetOSDResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetOSD(inValue);
            // Overwriting happens even when the response's Any is null, so the caller's variable
            // no longer refers to the array it passed in.
            Any = retVal.Any;
            return retVal.OSD;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetOSD(Ion.OnVif.Client.Services.GetOSDRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the wrapped GetOSD request on the channel.
            return base.Channel.BeginGetOSD(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOSD(string OSDToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            // Asynchronous form of GetOSD; Any is passed by value here, and the returned elements
            // come back through the out parameter of EndGetOSD.
            Ion.OnVif.Client.Services.GetOSDRequest inValue = new Ion.OnVif.Client.Services.GetOSDRequest();
            inValue.OSDToken = OSDToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetOSD(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetOSDResponse Ion.OnVif.Client.Services.Media.EndGetOSD(System.IAsyncResult result) {
            // Completes the channel call and returns the full response wrapper.
            return base.Channel.EndGetOSD(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.OSDConfiguration EndGetOSD(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            // Unwraps the response into two outputs: Any through out and the OSD configuration as
            // the return value.
            Ion.OnVif.Client.Services.GetOSDResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndGetOSD(result);
            Any = retVal.Any;
            return retVal.OSD;
        }
        
        /// <summary>
        /// Expects the array packed by GetOSDAsync: index 0 the OSD token, index 1 the XmlElement
        /// array, which may be null.
        /// </summary>
        private System.IAsyncResult OnBeginGetOSD(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string OSDToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetOSD(OSDToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetOSD(System.IAsyncResult result) {
            // The initial value is the default for the array type, null; EndGetOSD always assigns
            // Any through out before it is read.
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            Ion.OnVif.Client.Services.OSDConfiguration retVal = this.EndGetOSD(result, out Any);
            // Results order is fixed here: Any at index 0, then the OSD configuration at index 1.
            // The completed event args receive the array in this order.
            return new object[] {
                    Any,
                    retVal};
        }
        
        /// <summary>
        /// Hands the two-element Results to GetOSDCompletedEventArgs when a handler is attached.
        /// </summary>
        private void OnGetOSDCompleted(object state) {
            if ((this.GetOSDCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOSDCompleted(this, new GetOSDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetOSDAsync(string OSDToken, System.Xml.XmlElement[] Any) {
            // Overload without user state; forwards null.
            this.GetOSDAsync(OSDToken, Any, null);
        }
        
        /// <remarks/>
        public void GetOSDAsync(string OSDToken, System.Xml.XmlElement[] Any, object userState) {
            // The delegates are created lazily and kept in fields for reuse by later calls on this
            // client.
            if ((this.onBeginGetOSDDelegate == null)) {
                this.onBeginGetOSDDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetOSD);
            }
            if ((this.onEndGetOSDDelegate == null)) {
                this.onEndGetOSDDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetOSD);
            }
            if ((this.onGetOSDCompletedDelegate == null)) {
                this.onGetOSDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOSDCompleted);
            }
            // Packs the OSD token at index 0 and Any at index 1 for OnBeginGetOSD.
            this.InvokeAsync(this.onBeginGetOSDDelegate, new object[] {
                        OSDToken,
                        Any}, this.onEndGetOSDDelegate, this.onGetOSDCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetOSDOptionsResponse Media.GetOSDOptions(Ion.OnVif.Client.Services.GetOSDOptionsRequest request) {
            // Explicit member passing the GetOSDOptions request straight to the channel.
            return base.Channel.GetOSDOptions(request);
        }

        /// <summary>
        /// Same in-and-out handling of Any as GetOSD: the caller's elements are sent, then Any is
        /// overwritten with the response's elements, and the OSDOptions part is returned.
        /// </summary>
        public Ion.OnVif.Client.Services.OSDConfigurationOptions GetOSDOptions(string ConfigurationToken, ref System.Xml.XmlElement[] Any) {
            Ion.OnVif.Client.Services.GetOSDOptionsRequest inValue = new Ion.OnVif.Client.Services.GetOSDOptionsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.Any = Any;
            // The response is read only after the blocking call returns; if the channel throws,
            // Any keeps the caller's original array.
            Ion.OnVif.Client.Services.GetOSDOptionsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetOSDOptions(inValue);
            Any = retVal.Any;
            return retVal.OSDOptions;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetOSDOptions(Ion.OnVif.Client.Services.GetOSDOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the wrapped options request without blocking.
            return base.Channel.BeginGetOSDOptions(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOSDOptions(string ConfigurationToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            // Builds the request from the token and Any, then starts it; the reply is read with
            // EndGetOSDOptions.
            Ion.OnVif.Client.Services.GetOSDOptionsRequest inValue = new Ion.OnVif.Client.Services.GetOSDOptionsRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetOSDOptions(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetOSDOptionsResponse Ion.OnVif.Client.Services.Media.EndGetOSDOptions(System.IAsyncResult result) {
            // Completes the asynchronous channel call and returns the response wrapper.
            return base.Channel.EndGetOSDOptions(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.OSDConfigurationOptions EndGetOSDOptions(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            // Splits the response: the extension elements go to the out parameter and the options
            // are returned.
            Ion.OnVif.Client.Services.GetOSDOptionsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndGetOSDOptions(result);
            Any = retVal.Any;
            return retVal.OSDOptions;
        }

        /// <summary>
        /// Index 0 is the configuration token and index 1 the XmlElement array, as packed by
        /// GetOSDOptionsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetOSDOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetOSDOptions(ConfigurationToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetOSDOptions(System.IAsyncResult result) {
            // Starts at the array type's default, null, and is assigned through out on the next
            // line.
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            Ion.OnVif.Client.Services.OSDConfigurationOptions retVal = this.EndGetOSDOptions(result, out Any);
            // Results carry Any first and the options second, so the typed completed args see that
            // order.
            return new object[] {
                    Any,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetOSDOptionsCompleted only with a subscriber; otherwise the results and any
        /// error are not surfaced.
        /// </summary>
        private void OnGetOSDOptionsCompleted(object state) {
            if ((this.GetOSDOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOSDOptionsCompleted(this, new GetOSDOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetOSDOptionsAsync(string ConfigurationToken, System.Xml.XmlElement[] Any) {
            // Forwards with a null user state.
            this.GetOSDOptionsAsync(ConfigurationToken, Any, null);
        }
        
        /// <remarks/>
        public void GetOSDOptionsAsync(string ConfigurationToken, System.Xml.XmlElement[] Any, object userState) {
            // The delegates are cached per instance after their first creation.
            if ((this.onBeginGetOSDOptionsDelegate == null)) {
                this.onBeginGetOSDOptionsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetOSDOptions);
            }
            if ((this.onEndGetOSDOptionsDelegate == null)) {
                this.onEndGetOSDOptionsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetOSDOptions);
            }
            if ((this.onGetOSDOptionsCompletedDelegate == null)) {
                this.onGetOSDOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOSDOptionsCompleted);
            }
            // Input order is the configuration token, then Any, matching OnBeginGetOSDOptions.
            this.InvokeAsync(this.onBeginGetOSDOptionsDelegate, new object[] {
                        ConfigurationToken,
                        Any}, this.onEndGetOSDOptionsDelegate, this.onGetOSDOptionsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetOSDResponse Media.SetOSD(Ion.OnVif.Client.Services.SetOSDRequest request) {
            // Explicit member sending the SetOSD request message to the channel.
            return base.Channel.SetOSD(request);
        }
        
        /// <summary>
        /// Sends the OSD configuration with Any and returns nothing else; the only output is Any,
        /// which is replaced by the response's extension elements.
        /// </summary>
        public void SetOSD(Ion.OnVif.Client.Services.OSDConfiguration OSD, ref System.Xml.XmlElement[] Any) {
            Ion.OnVif.Client.Services.SetOSDRequest inValue = new Ion.OnVif.Client.Services.SetOSDRequest();
            inValue.OSD = OSD;
            inValue.Any = Any;
            Ion.OnVif.Client.Services.SetOSDResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).SetOSD(inValue);
            // The response contributes nothing besides Any, so this assignment is the whole result
            // of the call.
            Any = retVal.Any;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginSetOSD(Ion.OnVif.Client.Services.SetOSDRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the wrapped SetOSD request on the channel.
            return base.Channel.BeginSetOSD(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetOSD(Ion.OnVif.Client.Services.OSDConfiguration OSD, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            // Begins the update without blocking; EndSetOSD gives back the response's Any.
            Ion.OnVif.Client.Services.SetOSDRequest inValue = new Ion.OnVif.Client.Services.SetOSDRequest();
            inValue.OSD = OSD;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginSetOSD(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetOSDResponse Ion.OnVif.Client.Services.Media.EndSetOSD(System.IAsyncResult result) {
            // Completes the channel call and returns the response message.
            return base.Channel.EndSetOSD(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Xml.XmlElement[] EndSetOSD(System.IAsyncResult result) {
            // Because SetOSD has no other output, the response's Any becomes the return value here
            // instead of an out parameter.
            Ion.OnVif.Client.Services.SetOSDResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndSetOSD(result);
            return retVal.Any;
        }
        
        /// <summary>
        /// Index 0 must be an OSDConfiguration and index 1 the XmlElement array, as SetOSDAsync
        /// packs them.
        /// </summary>
        private System.IAsyncResult OnBeginSetOSD(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.OSDConfiguration OSD = ((Ion.OnVif.Client.Services.OSDConfiguration)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginSetOSD(OSD, Any, callback, asyncState);
        }
        
        /// <summary>
        /// Results holds just the returned Any at index 0.
        /// </summary>
        private object[] OnEndSetOSD(System.IAsyncResult result) {
            System.Xml.XmlElement[] retVal = this.EndSetOSD(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes Results, Error, Cancelled and UserState to SetOSDCompleted subscribers, if any.
        /// </summary>
        private void OnSetOSDCompleted(object state) {
            if ((this.SetOSDCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetOSDCompleted(this, new SetOSDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetOSDAsync(Ion.OnVif.Client.Services.OSDConfiguration OSD, System.Xml.XmlElement[] Any) {
            // Shorthand that starts the update with null user state.
            this.SetOSDAsync(OSD, Any, null);
        }
        
        /// <remarks/>
        public void SetOSDAsync(Ion.OnVif.Client.Services.OSDConfiguration OSD, System.Xml.XmlElement[] Any, object userState) {
            // Delegates are built lazily on first use and reused by later SetOSDAsync calls.
            if ((this.onBeginSetOSDDelegate == null)) {
                this.onBeginSetOSDDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetOSD);
            }
            if ((this.onEndSetOSDDelegate == null)) {
                this.onEndSetOSDDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetOSD);
            }
            if ((this.onSetOSDCompletedDelegate == null)) {
                this.onSetOSDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetOSDCompleted);
            }
            // The configuration goes at index 0 and Any at index 1, the layout OnBeginSetOSD
            // unpacks.
            this.InvokeAsync(this.onBeginSetOSDDelegate, new object[] {
                        OSD,
                        Any}, this.onEndSetOSDDelegate, this.onSetOSDCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.CreateOSDResponse Media.CreateOSD(Ion.OnVif.Client.Services.CreateOSDRequest request) {
            // Explicit member passing the CreateOSD request message to the channel.
            return base.Channel.CreateOSD(request);
        }
        
        /// <summary>
        /// Sends the new OSD configuration and Any, replaces Any with the response's elements, and
        /// returns the OSDToken from the response.
        /// </summary>
        public string CreateOSD(Ion.OnVif.Client.Services.OSDConfiguration OSD, ref System.Xml.XmlElement[] Any) {
            Ion.OnVif.Client.Services.CreateOSDRequest inValue = new Ion.OnVif.Client.Services.CreateOSDRequest();
            inValue.OSD = OSD;
            inValue.Any = Any;
            Ion.OnVif.Client.Services.CreateOSDResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).CreateOSD(inValue);
            Any = retVal.Any;
            // The token is taken from the reply, so callers must keep this value to later read,
            // change or delete the new entry through the token-based operations here.
            return retVal.OSDToken;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginCreateOSD(Ion.OnVif.Client.Services.CreateOSDRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the wrapped CreateOSD request on the channel.
            return base.Channel.BeginCreateOSD(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateOSD(Ion.OnVif.Client.Services.OSDConfiguration OSD, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            // Builds the CreateOSD request and starts it; EndCreateOSD yields the token and the
            // returned Any.
            Ion.OnVif.Client.Services.CreateOSDRequest inValue = new Ion.OnVif.Client.Services.CreateOSDRequest();
            inValue.OSD = OSD;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginCreateOSD(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.CreateOSDResponse Ion.OnVif.Client.Services.Media.EndCreateOSD(System.IAsyncResult result) {
            // Finishes the asynchronous channel call and returns the response wrapper.
            return base.Channel.EndCreateOSD(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateOSD(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            // Splits the response: Any through out, the OSD token as the return value.
            Ion.OnVif.Client.Services.CreateOSDResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndCreateOSD(result);
            Any = retVal.Any;
            return retVal.OSDToken;
        }
        
        /// <summary>
        /// Reads the configuration from index 0 and the XmlElement array from index 1.
        /// </summary>
        private System.IAsyncResult OnBeginCreateOSD(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.OSDConfiguration OSD = ((Ion.OnVif.Client.Services.OSDConfiguration)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginCreateOSD(OSD, Any, callback, asyncState);
        }
        
        private object[] OnEndCreateOSD(System.IAsyncResult result) {
            // Initialised to the array type's default, null, before EndCreateOSD assigns it
            // through out.
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            string retVal = this.EndCreateOSD(result, out Any);
            // Results order: Any at index 0, the OSD token at index 1, the order
            // CreateOSDCompletedEventArgs receives.
            return new object[] {
                    Any,
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateOSDCompleted only when a handler is attached; otherwise the new token is
        /// not delivered to any caller.
        /// </summary>
        private void OnCreateOSDCompleted(object state) {
            if ((this.CreateOSDCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateOSDCompleted(this, new CreateOSDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateOSDAsync(Ion.OnVif.Client.Services.OSDConfiguration OSD, System.Xml.XmlElement[] Any) {
            // Starts creation with a null user state.
            this.CreateOSDAsync(OSD, Any, null);
        }
        
        /// <remarks/>
        public void CreateOSDAsync(Ion.OnVif.Client.Services.OSDConfiguration OSD, System.Xml.XmlElement[] Any, object userState) {
            // The three delegates are created once per client instance and reused afterwards.
            if ((this.onBeginCreateOSDDelegate == null)) {
                this.onBeginCreateOSDDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginCreateOSD);
            }
            if ((this.onEndCreateOSDDelegate == null)) {
                this.onEndCreateOSDDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndCreateOSD);
            }
            if ((this.onCreateOSDCompletedDelegate == null)) {
                this.onCreateOSDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateOSDCompleted);
            }
            // Packs the configuration then Any, matching OnBeginCreateOSD's index reads.
            this.InvokeAsync(this.onBeginCreateOSDDelegate, new object[] {
                        OSD,
                        Any}, this.onEndCreateOSDDelegate, this.onCreateOSDCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.DeleteOSDResponse Media.DeleteOSD(Ion.OnVif.Client.Services.DeleteOSDRequest request) {
            // Explicit member for the DeleteOSD message pair.
            return base.Channel.DeleteOSD(request);
        }
        
        /// <summary>
        /// Sends the OSD token with Any; the only output is Any, overwritten by the response's
        /// extension elements.
        /// </summary>
        public void DeleteOSD(string OSDToken, ref System.Xml.XmlElement[] Any) {
            Ion.OnVif.Client.Services.DeleteOSDRequest inValue = new Ion.OnVif.Client.Services.DeleteOSDRequest();
            inValue.OSDToken = OSDToken;
            inValue.Any = Any;
            Ion.OnVif.Client.Services.DeleteOSDResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).DeleteOSD(inValue);
            // If the channel call throws, this assignment is skipped and Any keeps the caller's
            // array.
            Any = retVal.Any;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginDeleteOSD(Ion.OnVif.Client.Services.DeleteOSDRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the wrapped delete request on the channel.
            return base.Channel.BeginDeleteOSD(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteOSD(string OSDToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            // Begins the delete without blocking; the returned IAsyncResult must go to
            // EndDeleteOSD.
            Ion.OnVif.Client.Services.DeleteOSDRequest inValue = new Ion.OnVif.Client.Services.DeleteOSDRequest();
            inValue.OSDToken = OSDToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginDeleteOSD(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.DeleteOSDResponse Ion.OnVif.Client.Services.Media.EndDeleteOSD(System.IAsyncResult result) {
            // Completes the channel call and returns the response wrapper.
            return base.Channel.EndDeleteOSD(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Xml.XmlElement[] EndDeleteOSD(System.IAsyncResult result) {
            // As with SetOSD, the response's Any is the sole output and so becomes the return
            // value.
            Ion.OnVif.Client.Services.DeleteOSDResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndDeleteOSD(result);
            return retVal.Any;
        }
        
        /// <summary>
        /// Index 0 is the OSD token string and index 1 the XmlElement array, as packed by
        /// DeleteOSDAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteOSD(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string OSDToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginDeleteOSD(OSDToken, Any, callback, asyncState);
        }
        
        /// <summary>
        /// Results holds the returned Any as its only element.
        /// </summary>
        private object[] OnEndDeleteOSD(System.IAsyncResult result) {
            System.Xml.XmlElement[] retVal = this.EndDeleteOSD(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the outcome to DeleteOSDCompleted subscribers; with none attached, errors from
        /// the delete are not reported.
        /// </summary>
        private void OnDeleteOSDCompleted(object state) {
            if ((this.DeleteOSDCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteOSDCompleted(this, new DeleteOSDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteOSDAsync(string OSDToken, System.Xml.XmlElement[] Any) {
            // Forwards with null user state.
            this.DeleteOSDAsync(OSDToken, Any, null);
        }
        
        /// <remarks/>
        public void DeleteOSDAsync(string OSDToken, System.Xml.XmlElement[] Any, object userState) {
            // Lazily creates and caches the delegates that tie InvokeAsync to this client's delete
            // adapters.
            if ((this.onBeginDeleteOSDDelegate == null)) {
                this.onBeginDeleteOSDDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginDeleteOSD);
            }
            if ((this.onEndDeleteOSDDelegate == null)) {
                this.onEndDeleteOSDDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndDeleteOSD);
            }
            if ((this.onDeleteOSDCompletedDelegate == null)) {
                this.onDeleteOSDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteOSDCompleted);
            }
            // Input array: OSD token first, then Any, the layout OnBeginDeleteOSD relies on.
            this.InvokeAsync(this.onBeginDeleteOSDDelegate, new object[] {
                        OSDToken,
                        Any}, this.onEndDeleteOSDDelegate, this.onDeleteOSDCompletedDelegate, userState);
        }
    }
}
