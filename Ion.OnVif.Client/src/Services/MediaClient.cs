/*
 * Wraps a remote media service contract so callers can run each operation in three ways: a
 * blocking call, a Begin/End pair using the IAsyncResult pattern, or an XAsync method whose
 * outcome arrives through an XCompleted event. Where the contract uses request and response
 * message objects, an explicit interface member passes the message to the ClientBase channel. A
 * public member builds the request and unwraps the response field. The event-based path runs
 * through ClientBase.InvokeAsync. That calls a cached OnBegin delegate with packed arguments, then
 * an OnEnd delegate that packs the result into an object array, then an OnCompleted callback that
 * raises the event.
 */
namespace Ion.OnVif.Client.Services {
    
    
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        
        /// <summary>
        /// Events whose args use an operation-specific completed class carry a result object as
        /// well as Error, Cancelled and UserState. In the pattern used further down, a completed
        /// event is raised only when at least one handler is subscribed.
        /// </summary>
        public event System.EventHandler<GetCompatibleMetadataConfigurationsCompletedEventArgs> GetCompatibleMetadataConfigurationsCompleted;
        
        public event System.EventHandler<GetCompatibleAudioOutputConfigurationsCompletedEventArgs> GetCompatibleAudioOutputConfigurationsCompleted;
        
        /// <summary>
        /// These events use plain AsyncCompletedEventArgs, so handlers get no result value. Success
        /// shows only as Error being null and Cancelled being false. The same holds for the
        /// Set*Configuration events that follow.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVideoSourceConfigurationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVideoEncoderConfigurationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAudioSourceConfigurationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAudioEncoderConfigurationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVideoAnalyticsConfigurationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetMetadataConfigurationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAudioOutputConfigurationCompleted;
        
        public event System.EventHandler<GetVideoSourceConfigurationOptionsCompletedEventArgs1> GetVideoSourceConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetVideoEncoderConfigurationOptionsCompletedEventArgs> GetVideoEncoderConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetAudioSourceConfigurationOptionsCompletedEventArgs1> GetAudioSourceConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetAudioEncoderConfigurationOptionsCompletedEventArgs> GetAudioEncoderConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetMetadataConfigurationOptionsCompletedEventArgs> GetMetadataConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetAudioOutputConfigurationOptionsCompletedEventArgs1> GetAudioOutputConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetGuaranteedNumberOfVideoEncoderInstancesCompletedEventArgs> GetGuaranteedNumberOfVideoEncoderInstancesCompleted;
        
        public event System.EventHandler<GetStreamUriCompletedEventArgs> GetStreamUriCompleted;
        
        /// <summary>
        /// The start and stop multicast events, like SetSynchronizationPointCompleted below, use
        /// plain AsyncCompletedEventArgs and carry no result.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StartMulticastStreamingCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StopMulticastStreamingCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSynchronizationPointCompleted;
        
        public event System.EventHandler<GetSnapshotUriCompletedEventArgs> GetSnapshotUriCompleted;
        
        public event System.EventHandler<GetVideoSourceModesCompletedEventArgs> GetVideoSourceModesCompleted;
        
        /// <summary>
        /// Unlike the Set*Configuration events above, SetVideoSourceModeCompleted has its own args
        /// class, so its handlers receive a result object as well as the status fields.
        /// </summary>
        public event System.EventHandler<SetVideoSourceModeCompletedEventArgs> SetVideoSourceModeCompleted;
        
        public event System.EventHandler<GetOSDsCompletedEventArgs> GetOSDsCompleted;
        
        public event System.EventHandler<GetOSDCompletedEventArgs> GetOSDCompleted;
        
        public event System.EventHandler<GetOSDOptionsCompletedEventArgs> GetOSDOptionsCompleted;
        
        /// <summary>
        /// SetOSDCompleted, CreateOSDCompleted and DeleteOSDCompleted each use a dedicated args
        /// class, so unlike the configuration setters they deliver a result value to the handler.
        /// </summary>
        public event System.EventHandler<SetOSDCompletedEventArgs> SetOSDCompleted;
        
        public event System.EventHandler<CreateOSDCompletedEventArgs> CreateOSDCompleted;
        
        public event System.EventHandler<DeleteOSDCompletedEventArgs> DeleteOSDCompleted;
        
        /// <summary>
        /// Explicit implementation of the message-based contract member. It hands the wrapped
        /// request straight to the ClientBase channel, which sends it and blocks until the reply is
        /// turned into the response wrapper. The attribute hides it from default editor completion
        /// lists.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetServiceCapabilitiesResponse1 Services.Media.GetServiceCapabilities(Services.GetServiceCapabilitiesRequest request) {
            return base.Channel.GetServiceCapabilities(request);
        }
        
        /// <summary>
        /// Blocking public form. It puts the body object into a new request wrapper, calls the
        /// explicit member through an interface-typed reference, and returns only the body of the
        /// response wrapper. Any fault or communication exception from the channel propagates out
        /// of this call.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(Services.GetServiceCapabilities GetServiceCapabilities1) {
            Services.GetServiceCapabilitiesRequest inValue = new Services.GetServiceCapabilitiesRequest();
            inValue.GetServiceCapabilities = GetServiceCapabilities1;
            // The cast to Services.Media is needed because an explicitly implemented interface
            // member cannot be reached through a class-typed this. Without it the call would not
            // bind to the message-based member.
            Services.GetServiceCapabilitiesResponse1 retVal = ((Services.Media)(this)).GetServiceCapabilities(inValue);
            return retVal.GetServiceCapabilitiesResponse;
        }
        
        /// <summary>
        /// Starts the same request asynchronously on the channel, passing callback and asyncState
        /// through unchanged. The returned IAsyncResult must later go to the matching End member to
        /// get the reply or its exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Services.Media.BeginGetServiceCapabilities(Services.GetServiceCapabilitiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServiceCapabilities(request, callback, asyncState);
        }
        
        /// <summary>
        /// Public Begin form that wraps the body the same way as the blocking call. The caller
        /// keeps the returned IAsyncResult and passes it to EndGetServiceCapabilities.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceCapabilities(Services.GetServiceCapabilities GetServiceCapabilities, System.AsyncCallback callback, object asyncState) {
            Services.GetServiceCapabilitiesRequest inValue = new Services.GetServiceCapabilitiesRequest();
            inValue.GetServiceCapabilities = GetServiceCapabilities;
            return ((Services.Media)(this)).BeginGetServiceCapabilities(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call begun by the explicit Begin member. It blocks if the call has
        /// not finished and rethrows any error raised during it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetServiceCapabilitiesResponse1 Services.Media.EndGetServiceCapabilities(System.IAsyncResult result) {
            return base.Channel.EndGetServiceCapabilities(result);
        }
        
        /// <summary>
        /// Unwraps the response body from the finished call, as the blocking overload does, so both
        /// forms return the same GetServiceCapabilitiesResponse shape.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetServiceCapabilitiesResponse EndGetServiceCapabilities(System.IAsyncResult result) {
            Services.GetServiceCapabilitiesResponse1 retVal = ((Services.Media)(this)).EndGetServiceCapabilities(result);
            return retVal.GetServiceCapabilitiesResponse;
        }
        
        /// <summary>
        /// Adapter matching BeginOperationDelegate. InvokeAsync hands over the argument array built
        /// in GetServiceCapabilitiesAsync, and this method takes the single body object back out by
        /// position before starting the call.
        /// </summary>
        private System.IAsyncResult OnBeginGetServiceCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 must match the position used when the array is packed in
            // GetServiceCapabilitiesAsync. An element of the wrong type fails here with an
            // InvalidCastException.
            Services.GetServiceCapabilities GetServiceCapabilities = ((Services.GetServiceCapabilities)(inValues[0]));
            return this.BeginGetServiceCapabilities(GetServiceCapabilities, callback, asyncState);
        }
        
        /// <summary>
        /// Adapter matching EndOperationDelegate. It finishes the call and boxes the unwrapped
        /// result into a one-element array, which InvokeAsync later exposes as Results on the
        /// completed args, so Results[0] holds the response.
        /// </summary>
        private object[] OnEndGetServiceCapabilities(System.IAsyncResult result) {
            GetServiceCapabilitiesResponse retVal = this.EndGetServiceCapabilities(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once the operation ends. Its state
        /// is the InvokeAsyncCompletedEventArgs holding the call's results, error, cancellation
        /// flag and user state.
        /// </summary>
        private void OnGetServiceCapabilitiesCompleted(object state) {
            // With no subscribers, nothing is built or raised, so the outcome of the call,
            // including any Error, is not passed on to the caller.
            if ((this.GetServiceCapabilitiesCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Results, Error, Cancelled and UserState into the operation-specific args
                // type. Results is the one-element array produced by OnEndGetServiceCapabilities.
                this.GetServiceCapabilitiesCompleted(this, new GetServiceCapabilitiesCompletedEventArgs4(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes null as userState, so handlers see UserState as null
        /// and cannot tell concurrent calls apart by it.
        /// </summary>
        public void GetServiceCapabilitiesAsync(Services.GetServiceCapabilities GetServiceCapabilities) {
            this.GetServiceCapabilitiesAsync(GetServiceCapabilities, null);
        }
        
        /// <summary>
        /// Event-based entry point that returns at once and reports through the completed event.
        /// userState comes back unchanged in the event args, which lets one handler match replies
        /// to several outstanding calls.
        /// </summary>
        public void GetServiceCapabilitiesAsync(Services.GetServiceCapabilities GetServiceCapabilities, object userState) {
            // The three delegates are created on first use and kept in fields, so later calls
            // reuse the same instances instead of allocating new ones.
            if ((this.onBeginGetServiceCapabilitiesDelegate == null)) {
                this.onBeginGetServiceCapabilitiesDelegate = new BeginOperationDelegate(this.OnBeginGetServiceCapabilities);
            }
            if ((this.onEndGetServiceCapabilitiesDelegate == null)) {
                this.onEndGetServiceCapabilitiesDelegate = new EndOperationDelegate(this.OnEndGetServiceCapabilities);
            }
            if ((this.onGetServiceCapabilitiesCompletedDelegate == null)) {
                this.onGetServiceCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceCapabilitiesCompleted);
            }
            // InvokeAsync receives the begin delegate with its arguments, the end delegate and the
            // completion callback. It creates an AsyncOperation from userState, so the completion
            // callback is posted through the caller's synchronization context. The one-element
            // array carries the body object that OnBeginGetServiceCapabilities reads at index 0.
            base.InvokeAsync(this.onBeginGetServiceCapabilitiesDelegate, new object[] {
                        GetServiceCapabilities}, this.onEndGetServiceCapabilitiesDelegate, this.onGetServiceCapabilitiesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetVideoSourcesResponse1 Services.Media.GetVideoSources(Services.GetVideoSourcesRequest1 request) {
            return base.Channel.GetVideoSources(request);
        }
        
        /// <summary>
        /// Blocking call that sends an empty request and returns the VideoSources array from the
        /// reply, passing through whatever array or null the reply holds.
        /// </summary>
        public Ion.OnVif.Client.Services.VideoSource[] GetVideoSources() {
            Services.GetVideoSourcesRequest1 inValue = new Services.GetVideoSourcesRequest1();
            Services.GetVideoSourcesResponse1 retVal = ((Services.Media)(this)).GetVideoSources(inValue);
            return retVal.VideoSources;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Services.Media.BeginGetVideoSources(Services.GetVideoSourcesRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSources(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same empty request as the blocking form and starts it; pair it with
        /// EndGetVideoSources.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoSources(System.AsyncCallback callback, object asyncState) {
            Services.GetVideoSourcesRequest1 inValue = new Services.GetVideoSourcesRequest1();
            return ((Services.Media)(this)).BeginGetVideoSources(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetVideoSourcesResponse1 Services.Media.EndGetVideoSources(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSources(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.VideoSource[] EndGetVideoSources(System.IAsyncResult result) {
            Services.GetVideoSourcesResponse1 retVal = ((Services.Media)(this)).EndGetVideoSources(result);
            return retVal.VideoSources;
        }
        
        /// <summary>
        /// The operation takes no arguments, so inValues is never read; InvokeAsync receives it as
        /// null from GetVideoSourcesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetVideoSources(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the array into a one-element array so the completed args can expose it as
        /// Results[0].
        /// </summary>
        private object[] OnEndGetVideoSources(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.VideoSource[] retVal = this.EndGetVideoSources(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same dispatch as the capabilities callback: raises GetVideoSourcesCompleted only when a
        /// handler is attached, copying the four outcome fields into
        /// GetVideoSourcesCompletedEventArgs1.
        /// </summary>
        private void OnGetVideoSourcesCompleted(object state) {
            if ((this.GetVideoSourcesCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourcesCompleted(this, new GetVideoSourcesCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the video source query with no user state.
        /// </summary>
        public void GetVideoSourcesAsync() {
            this.GetVideoSourcesAsync(null);
        }
        
        public void GetVideoSourcesAsync(object userState) {
            if ((this.onBeginGetVideoSourcesDelegate == null)) {
                this.onBeginGetVideoSourcesDelegate = new BeginOperationDelegate(this.OnBeginGetVideoSources);
            }
            if ((this.onEndGetVideoSourcesDelegate == null)) {
                this.onEndGetVideoSourcesDelegate = new EndOperationDelegate(this.OnEndGetVideoSources);
            }
            if ((this.onGetVideoSourcesCompletedDelegate == null)) {
                this.onGetVideoSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourcesCompleted);
            }
            // Passes null as the argument array because OnBeginGetVideoSources takes no inputs.
            // The delegate fields above are filled lazily, as for capabilities.
            base.InvokeAsync(this.onBeginGetVideoSourcesDelegate, null, this.onEndGetVideoSourcesDelegate, this.onGetVideoSourcesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Audio sources follow the video sources pattern: an empty request wrapper, the
        /// AudioSources field read from the reply, and an event raised through
        /// OnGetAudioSourcesCompleted.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetAudioSourcesResponse1 Services.Media.GetAudioSources(Services.GetAudioSourcesRequest1 request) {
            return base.Channel.GetAudioSources(request);
        }
        
        /// <summary>
        /// Blocking form that returns the AudioSources array from the reply as delivered.
        /// </summary>
        public Ion.OnVif.Client.Services.AudioSource[] GetAudioSources() {
            Services.GetAudioSourcesRequest1 inValue = new Services.GetAudioSourcesRequest1();
            Services.GetAudioSourcesResponse1 retVal = ((Services.Media)(this)).GetAudioSources(inValue);
            return retVal.AudioSources;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Services.Media.BeginGetAudioSources(Services.GetAudioSourcesRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSources(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioSources(System.AsyncCallback callback, object asyncState) {
            Services.GetAudioSourcesRequest1 inValue = new Services.GetAudioSourcesRequest1();
            return ((Services.Media)(this)).BeginGetAudioSources(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetAudioSourcesResponse1 Services.Media.EndGetAudioSources(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSources(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.AudioSource[] EndGetAudioSources(System.IAsyncResult result) {
            Services.GetAudioSourcesResponse1 retVal = ((Services.Media)(this)).EndGetAudioSources(result);
            return retVal.AudioSources;
        }
        
        /// <summary>
        /// Ignores inValues, which GetAudioSourcesAsync sets to null.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAudioSources(callback, asyncState);
        }
        
        private object[] OnEndGetAudioSources(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.AudioSource[] retVal = this.EndGetAudioSources(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAudioSourcesCompleted, only if a handler is subscribed, with Results holding
        /// the one-element array built in OnEndGetAudioSources.
        /// </summary>
        private void OnGetAudioSourcesCompleted(object state) {
            if ((this.GetAudioSourcesCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioSourcesCompleted(this, new GetAudioSourcesCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAudioSourcesAsync() {
            this.GetAudioSourcesAsync(null);
        }
        
        /// <summary>
        /// Caches the three delegates lazily, then starts the call with no arguments; userState
        /// comes back in the completed event.
        /// </summary>
        public void GetAudioSourcesAsync(object userState) {
            if ((this.onBeginGetAudioSourcesDelegate == null)) {
                this.onBeginGetAudioSourcesDelegate = new BeginOperationDelegate(this.OnBeginGetAudioSources);
            }
            if ((this.onEndGetAudioSourcesDelegate == null)) {
                this.onEndGetAudioSourcesDelegate = new EndOperationDelegate(this.OnEndGetAudioSources);
            }
            if ((this.onGetAudioSourcesCompletedDelegate == null)) {
                this.onGetAudioSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourcesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioSourcesDelegate, null, this.onEndGetAudioSourcesDelegate, this.onGetAudioSourcesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Audio outputs use the same pattern as the audio and video source queries: an empty
        /// request, then one field unwrapped from the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetAudioOutputsResponse1 Services.Media.GetAudioOutputs(Services.GetAudioOutputsRequest1 request) {
            return base.Channel.GetAudioOutputs(request);
        }
        
        /// <summary>
        /// Blocking form that returns the AudioOutputs array from the reply.
        /// </summary>
        public Ion.OnVif.Client.Services.AudioOutput[] GetAudioOutputs() {
            Services.GetAudioOutputsRequest1 inValue = new Services.GetAudioOutputsRequest1();
            Services.GetAudioOutputsResponse1 retVal = ((Services.Media)(this)).GetAudioOutputs(inValue);
            return retVal.AudioOutputs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Services.Media.BeginGetAudioOutputs(Services.GetAudioOutputsRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputs(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioOutputs(System.AsyncCallback callback, object asyncState) {
            Services.GetAudioOutputsRequest1 inValue = new Services.GetAudioOutputsRequest1();
            return ((Services.Media)(this)).BeginGetAudioOutputs(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetAudioOutputsResponse1 Services.Media.EndGetAudioOutputs(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputs(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.AudioOutput[] EndGetAudioOutputs(System.IAsyncResult result) {
            Services.GetAudioOutputsResponse1 retVal = ((Services.Media)(this)).EndGetAudioOutputs(result);
            return retVal.AudioOutputs;
        }
        
        /// <summary>
        /// There are no inputs to unpack; inValues is null here.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioOutputs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAudioOutputs(callback, asyncState);
        }
        
        private object[] OnEndGetAudioOutputs(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.AudioOutput[] retVal = this.EndGetAudioOutputs(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAudioOutputsCompleted with the one-element result array, only when a handler
        /// is attached.
        /// </summary>
        private void OnGetAudioOutputsCompleted(object state) {
            if ((this.GetAudioOutputsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioOutputsCompleted(this, new GetAudioOutputsCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAudioOutputsAsync() {
            this.GetAudioOutputsAsync(null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other queries, then InvokeAsync with null arguments.
        /// </summary>
        public void GetAudioOutputsAsync(object userState) {
            if ((this.onBeginGetAudioOutputsDelegate == null)) {
                this.onBeginGetAudioOutputsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioOutputs);
            }
            if ((this.onEndGetAudioOutputsDelegate == null)) {
                this.onEndGetAudioOutputsDelegate = new EndOperationDelegate(this.OnEndGetAudioOutputs);
            }
            if ((this.onGetAudioOutputsCompletedDelegate == null)) {
                this.onGetAudioOutputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioOutputsDelegate, null, this.onEndGetAudioOutputsDelegate, this.onGetAudioOutputsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike the wrapped operations above, this contract member takes plain parameters and
        /// returns the Profile directly. The call therefore goes straight to the channel, with no
        /// request or response wrapper and no explicit interface member.
        /// </summary>
        public Ion.OnVif.Client.Services.Profile CreateProfile(string Name, string Token) {
            return base.Channel.CreateProfile(Name, Token);
        }
        
        /// <summary>
        /// Begin form that forwards both strings, the callback and the state unchanged to the
        /// channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateProfile(string Name, string Token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateProfile(Name, Token, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Profile from the finished call, or rethrows its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.Profile EndCreateProfile(System.IAsyncResult result) {
            return base.Channel.EndCreateProfile(result);
        }
        
        /// <summary>
        /// Reads the two strings by position, so the order must match the array built in
        /// CreateProfileAsync. For example, CreateProfileAsync("Main", "p1") packs {"Main", "p1"},
        /// giving Name "Main" and Token "p1". Swapping the array order would still compile and
        /// would silently swap the two values.
        /// </summary>
        private System.IAsyncResult OnBeginCreateProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Name = ((string)(inValues[0]));
            string Token = ((string)(inValues[1]));
            return this.BeginCreateProfile(Name, Token, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the created Profile so the completed args can return it as Results[0].
        /// </summary>
        private object[] OnEndCreateProfile(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.Profile retVal = this.EndCreateProfile(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateProfileCompleted with the profile result, only when a handler is
        /// subscribed.
        /// </summary>
        private void OnCreateProfileCompleted(object state) {
            if ((this.CreateProfileCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateProfileCompleted(this, new CreateProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void CreateProfileAsync(string Name, string Token) {
            this.CreateProfileAsync(Name, Token, null);
        }
        
        public void CreateProfileAsync(string Name, string Token, object userState) {
            if ((this.onBeginCreateProfileDelegate == null)) {
                this.onBeginCreateProfileDelegate = new BeginOperationDelegate(this.OnBeginCreateProfile);
            }
            if ((this.onEndCreateProfileDelegate == null)) {
                this.onEndCreateProfileDelegate = new EndOperationDelegate(this.OnEndCreateProfile);
            }
            if ((this.onCreateProfileCompletedDelegate == null)) {
                this.onCreateProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateProfileCompleted);
            }
            // Name goes at index 0 and Token at index 1, the positions OnBeginCreateProfile reads.
            base.InvokeAsync(this.onBeginCreateProfileDelegate, new object[] {
                        Name,
                        Token}, this.onEndCreateProfileDelegate, this.onCreateProfileCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Direct channel call with the token as a plain parameter; returns the deserialized
        /// Profile.
        /// </summary>
        public Ion.OnVif.Client.Services.Profile GetProfile(string ProfileToken) {
            return base.Channel.GetProfile(ProfileToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProfile(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProfile(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.Profile EndGetProfile(System.IAsyncResult result) {
            return base.Channel.EndGetProfile(result);
        }
        
        /// <summary>
        /// The single argument is at index 0, where GetProfileAsync packs it.
        /// </summary>
        private System.IAsyncResult OnBeginGetProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetProfile(ProfileToken, callback, asyncState);
        }
        
        private object[] OnEndGetProfile(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.Profile retVal = this.EndGetProfile(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetProfileCompleted with the one-element result array from OnEndGetProfile.
        /// </summary>
        private void OnGetProfileCompleted(object state) {
            if ((this.GetProfileCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProfileCompleted(this, new GetProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProfileAsync(string ProfileToken) {
            this.GetProfileAsync(ProfileToken, null);
        }
        
        /// <summary>
        /// Caches the delegates on first use and starts the call with ProfileToken as the only
        /// packed argument.
        /// </summary>
        public void GetProfileAsync(string ProfileToken, object userState) {
            if ((this.onBeginGetProfileDelegate == null)) {
                this.onBeginGetProfileDelegate = new BeginOperationDelegate(this.OnBeginGetProfile);
            }
            if ((this.onEndGetProfileDelegate == null)) {
                this.onEndGetProfileDelegate = new EndOperationDelegate(this.OnEndGetProfile);
            }
            if ((this.onGetProfileCompletedDelegate == null)) {
                this.onGetProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProfileCompleted);
            }
            base.InvokeAsync(this.onBeginGetProfileDelegate, new object[] {
                        ProfileToken}, this.onEndGetProfileDelegate, this.onGetProfileCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Profiles use the wrapped form again, with GetProfilesRequest and GetProfilesResponse as
        /// the message types.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetProfilesResponse Services.Media.GetProfiles(Services.GetProfilesRequest request) {
            return base.Channel.GetProfiles(request);
        }
        
        /// <summary>
        /// Sends an empty request and returns only the Profiles array from the reply.
        /// </summary>
        public Ion.OnVif.Client.Services.Profile[] GetProfiles() {
            Services.GetProfilesRequest inValue = new Services.GetProfilesRequest();
            Services.GetProfilesResponse retVal = ((Services.Media)(this)).GetProfiles(inValue);
            return retVal.Profiles;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Services.Media.BeginGetProfiles(Services.GetProfilesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProfiles(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProfiles(System.AsyncCallback callback, object asyncState) {
            Services.GetProfilesRequest inValue = new Services.GetProfilesRequest();
            return ((Services.Media)(this)).BeginGetProfiles(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Services.GetProfilesResponse Services.Media.EndGetProfiles(System.IAsyncResult result) {
            return base.Channel.EndGetProfiles(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.Profile[] EndGetProfiles(System.IAsyncResult result) {
            Services.GetProfilesResponse retVal = ((Services.Media)(this)).EndGetProfiles(result);
            return retVal.Profiles;
        }
        
        /// <summary>
        /// There are no arguments; inValues is null when it comes from GetProfilesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetProfiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetProfiles(callback, asyncState);
        }
        
        private object[] OnEndGetProfiles(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.Profile[] retVal = this.EndGetProfiles(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetProfilesCompleted with the profile array in Results[0], when a handler is
        /// subscribed.
        /// </summary>
        private void OnGetProfilesCompleted(object state) {
            if ((this.GetProfilesCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProfilesCompleted(this, new GetProfilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProfilesAsync() {
            this.GetProfilesAsync(null);
        }
        
        /// <summary>
        /// Same lazy delegate caching and null argument array as the other parameterless queries.
        /// </summary>
        public void GetProfilesAsync(object userState) {
            if ((this.onBeginGetProfilesDelegate == null)) {
                this.onBeginGetProfilesDelegate = new BeginOperationDelegate(this.OnBeginGetProfiles);
            }
            if ((this.onEndGetProfilesDelegate == null)) {
                this.onEndGetProfilesDelegate = new EndOperationDelegate(this.OnEndGetProfiles);
            }
            if ((this.onGetProfilesCompletedDelegate == null)) {
                this.onGetProfilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProfilesCompleted);
            }
            base.InvokeAsync(this.onBeginGetProfilesDelegate, null, this.onEndGetProfilesDelegate, this.onGetProfilesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// An operation with no return value that sends both tokens directly on the channel. The
        /// only sign of success is returning without an exception.
        /// </summary>
        public void AddVideoEncoderConfiguration(string ProfileToken, string ConfigurationToken) {
            base.Channel.AddVideoEncoderConfiguration(ProfileToken, ConfigurationToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddVideoEncoderConfiguration(string ProfileToken, string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddVideoEncoderConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddVideoEncoderConfiguration(System.IAsyncResult result) {
            base.Channel.EndAddVideoEncoderConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddVideoEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            string ConfigurationToken = ((string)(inValues[1]));
            return this.BeginAddVideoEncoderConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// There is nothing to return, so null is handed back as the result array. The completed
        /// callback therefore uses plain AsyncCompletedEventArgs and never reads Results.
        /// </summary>
        private object[] OnEndAddVideoEncoderConfiguration(System.IAsyncResult result) {
            this.EndAddVideoEncoderConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Builds AsyncCompletedEventArgs from Error, Cancelled and UserState only, because the
        /// operation yields no data.
        /// </summary>
        private void OnAddVideoEncoderConfigurationCompleted(object state) {
            if ((this.AddVideoEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.AddVideoEncoderConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddVideoEncoderConfigurationAsync(string ProfileToken, string ConfigurationToken) {
            this.AddVideoEncoderConfigurationAsync(ProfileToken, ConfigurationToken, null);
        }
        
        /// <summary>
        /// Event-based form of the add operation; completion comes through
        /// AddVideoEncoderConfigurationCompleted with status fields only.
        /// </summary>
        public void AddVideoEncoderConfigurationAsync(string ProfileToken, string ConfigurationToken, object userState) {
            if ((this.onBeginAddVideoEncoderConfigurationDelegate == null)) {
                this.onBeginAddVideoEncoderConfigurationDelegate = new BeginOperationDelegate(this.OnBeginAddVideoEncoderConfiguration);
            }
            if ((this.onEndAddVideoEncoderConfigurationDelegate == null)) {
                this.onEndAddVideoEncoderConfigurationDelegate = new EndOperationDelegate(this.OnEndAddVideoEncoderConfiguration);
            }
            if ((this.onAddVideoEncoderConfigurationCompletedDelegate == null)) {
                this.onAddVideoEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddVideoEncoderConfigurationCompleted);
            }
            // ProfileToken goes at index 0 and ConfigurationToken at index 1, matching what
            // OnBeginAddVideoEncoderConfiguration reads. Both are strings, so reversing them would
            // compile and send the tokens in swapped roles.
            base.InvokeAsync(this.onBeginAddVideoEncoderConfigurationDelegate, new object[] {
                        ProfileToken,
                        ConfigurationToken}, this.onEndAddVideoEncoderConfigurationDelegate, this.onAddVideoEncoderConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Removal takes only the profile token. Like the add operation, it returns nothing and
        /// signals failure through an exception from the channel.
        /// </summary>
        public void RemoveVideoEncoderConfiguration(string ProfileToken) {
            base.Channel.RemoveVideoEncoderConfiguration(ProfileToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveVideoEncoderConfiguration(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveVideoEncoderConfiguration(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveVideoEncoderConfiguration(System.IAsyncResult result) {
            base.Channel.EndRemoveVideoEncoderConfiguration(result);
        }
        
        /// <summary>
        /// Reads the profile token at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveVideoEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginRemoveVideoEncoderConfiguration(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is no result, as in the add variant, so the completed event
        /// carries no Results.
        /// </summary>
        private object[] OnEndRemoveVideoEncoderConfiguration(System.IAsyncResult result) {
            this.EndRemoveVideoEncoderConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Raises RemoveVideoEncoderConfigurationCompleted with status fields only, when a handler
        /// is attached.
        /// </summary>
        private void OnRemoveVideoEncoderConfigurationCompleted(object state) {
            if ((this.RemoveVideoEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveVideoEncoderConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that forwards to the two-argument form with a null userState.
        /// </summary>
        public void RemoveVideoEncoderConfigurationAsync(string ProfileToken) {
            this.RemoveVideoEncoderConfigurationAsync(ProfileToken, null);
        }
    }
}
