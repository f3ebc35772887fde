/*
 * Exposes the Media contract's list operations and single-configuration lookups on a WCF client in
 * three calling styles: blocking calls, Begin/End pairs over IAsyncResult, and event-based Async
 * methods that raise a Completed event. Single lookups and their Begin/End pairs pass a token
 * straight to base.Channel. The list operations instead go through explicit Media members that
 * send a request message and return a response message, and public overloads unwrap its
 * Configurations array. Each Async method hands three lazily created, per-instance cached
 * delegates to ClientBase.InvokeAsync. InvokeAsync runs the begin adapter, then the end adapter to
 * box the result into an object[], then posts the completed callback to the synchronization
 * context captured when the call started.
 */
namespace Ion.OnVif.Client.Services {
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        
        /// <summary>
        /// Starts the list call with a newly built request. The cast to Media selects the explicit
        /// overload that takes the request object. EditorBrowsable Advanced only hides this member
        /// from default editor listings; it stays callable.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoAnalyticsConfigurations(System.AsyncCallback callback, object asyncState) {
            GetVideoAnalyticsConfigurationsRequest inValue = new GetVideoAnalyticsConfigurationsRequest();
            return ((Media)(this)).BeginGetVideoAnalyticsConfigurations(inValue, callback, asyncState);
        }

        /// <summary>
        /// Explicit member that returns the whole response message. Because it is explicit, the
        /// public method below can share its name and parameter list while returning only the
        /// array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoAnalyticsConfigurationsResponse Media.EndGetVideoAnalyticsConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetVideoAnalyticsConfigurations(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoAnalyticsConfiguration[] EndGetVideoAnalyticsConfigurations(System.IAsyncResult result) {
            // The cast routes this to the explicit member. Without it, the call would bind to this
            // same public method and recurse until the stack overflows. Configurations is returned
            // as the response holds it, with no null check or copy.
            return ((Media)(this)).EndGetVideoAnalyticsConfigurations(result).Configurations;
        }

        /// <summary>
        /// Matches ClientBase's BeginOperationDelegate shape. inValues is ignored because
        /// GetVideoAnalyticsConfigurationsAsync passes null arguments to InvokeAsync for this
        /// parameterless operation.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoAnalyticsConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetVideoAnalyticsConfigurations(callback, asyncState);
        }

        /// <summary>
        /// Matches EndOperationDelegate. It boxes the array into a one-element object[], which
        /// InvokeAsync exposes as Results on the completion state given to the completed callback.
        /// </summary>
        private object[] OnEndGetVideoAnalyticsConfigurations(System.IAsyncResult result) {
            VideoAnalyticsConfiguration[] retVal2 = this.EndGetVideoAnalyticsConfigurations(result);
            return new object[] {
                    retVal2};
        }

        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts when the call finishes, so state
        /// is always an InvokeAsyncCompletedEventArgs. With no subscriber, the result and any error
        /// are discarded.
        /// </summary>
        private void OnGetVideoAnalyticsConfigurationsCompleted(object state) {
            if ((this.GetVideoAnalyticsConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Error and Cancelled are copied through unchanged. A fault raised while ending
                // the call therefore reaches handlers as e.Error instead of being thrown on the
                // calling thread.
                this.GetVideoAnalyticsConfigurationsCompleted(this, new GetVideoAnalyticsConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state, so handlers of overlapping calls cannot tell them apart by
        /// UserState.
        /// </summary>
        public void GetVideoAnalyticsConfigurationsAsync() {
            this.GetVideoAnalyticsConfigurationsAsync(null);
        }
        
        /// <summary>
        /// Each delegate is built only while its field is null, so later calls on this instance
        /// reuse the same three objects. The fields are per operation and per client instance.
        /// </summary>
        public void GetVideoAnalyticsConfigurationsAsync(object userState) {
            if ((this.onBeginGetVideoAnalyticsConfigurationsDelegate == null)) {
                this.onBeginGetVideoAnalyticsConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoAnalyticsConfigurations);
            }
            if ((this.onEndGetVideoAnalyticsConfigurationsDelegate == null)) {
                this.onEndGetVideoAnalyticsConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoAnalyticsConfigurations);
            }
            if ((this.onGetVideoAnalyticsConfigurationsCompletedDelegate == null)) {
                this.onGetVideoAnalyticsConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoAnalyticsConfigurationsCompleted);
            }
            // Null inValues because the request needs no arguments; userState comes back as
            // UserState on the event. InvokeAsync returns immediately, and the event fires later
            // on the synchronization context that was current here.
            base.InvokeAsync(this.onBeginGetVideoAnalyticsConfigurationsDelegate, null, this.onEndGetVideoAnalyticsConfigurationsDelegate, this.onGetVideoAnalyticsConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends the caller's request message over the channel and returns the full response. The
        /// public overload below calls it with a request that has no values set.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMetadataConfigurationsResponse Media.GetMetadataConfigurations(GetMetadataConfigurationsRequest request) {
            return base.Channel.GetMetadataConfigurations(request);
        }
        
        /// <summary>
        /// Blocking call: builds a request, sends it through the explicit member via the interface
        /// cast, and returns only the Configurations array, as received.
        /// </summary>
        public MetadataConfiguration[] GetMetadataConfigurations() {
            GetMetadataConfigurationsRequest inValue = new GetMetadataConfigurationsRequest();
            return ((Media)(this)).GetMetadataConfigurations(inValue).Configurations;
        }
        
        /// <summary>
        /// Starts the wrapped-message call on the channel. The returned IAsyncResult must later go
        /// to the matching End member to collect the response or its fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Media.BeginGetMetadataConfigurations(GetMetadataConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMetadataConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begin overload without a request parameter. The message wrapper is built here, so
        /// callers of the public surface never construct it themselves.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMetadataConfigurations(System.AsyncCallback callback, object asyncState) {
            GetMetadataConfigurationsRequest inValue = new GetMetadataConfigurationsRequest();
            return ((Media)(this)).BeginGetMetadataConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the whole response message. It throws here if the
        /// call faulted.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMetadataConfigurationsResponse Media.EndGetMetadataConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetMetadataConfigurations(result);
        }
        
        /// <summary>
        /// Pairs with BeginGetMetadataConfigurations. result must come from that begin call, and
        /// the interface cast keeps this method from calling itself.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MetadataConfiguration[] EndGetMetadataConfigurations(System.IAsyncResult result) {
            return ((Media)(this)).EndGetMetadataConfigurations(result).Configurations;
        }
        
        /// <summary>
        /// Begin adapter for InvokeAsync. inValues is unused because the metadata list takes no
        /// arguments.
        /// </summary>
        private System.IAsyncResult OnBeginGetMetadataConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetMetadataConfigurations(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the array as the only element of Results for the completed callback.
        /// </summary>
        private object[] OnEndGetMetadataConfigurations(System.IAsyncResult result) {
            MetadataConfiguration[] retVal = this.EndGetMetadataConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completed callback posted by InvokeAsync. It raises GetMetadataConfigurationsCompleted
        /// only when a handler is attached and passes Results, Error, Cancelled and UserState
        /// through.
        /// </summary>
        private void OnGetMetadataConfigurationsCompleted(object state) {
            if ((this.GetMetadataConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMetadataConfigurationsCompleted(this, new GetMetadataConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Equivalent to GetMetadataConfigurationsAsync(null).
        /// </summary>
        public void GetMetadataConfigurationsAsync() {
            this.GetMetadataConfigurationsAsync(null);
        }
        
        /// <summary>
        /// Lazily creates and caches the begin, end and completed delegates for this operation,
        /// then starts the call without blocking.
        /// </summary>
        public void GetMetadataConfigurationsAsync(object userState) {
            if ((this.onBeginGetMetadataConfigurationsDelegate == null)) {
                this.onBeginGetMetadataConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetMetadataConfigurations);
            }
            if ((this.onEndGetMetadataConfigurationsDelegate == null)) {
                this.onEndGetMetadataConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetMetadataConfigurations);
            }
            if ((this.onGetMetadataConfigurationsCompletedDelegate == null)) {
                this.onGetMetadataConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetadataConfigurationsCompleted);
            }
            // No argument array is needed. InvokeAsync drives the OnBegin, OnEnd and OnCompleted
            // adapters in that order.
            base.InvokeAsync(this.onBeginGetMetadataConfigurationsDelegate, null, this.onEndGetMetadataConfigurationsDelegate, this.onGetMetadataConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit member: sends the request message and returns the response message unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputConfigurationsResponse Media.GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request) {
            return base.Channel.GetAudioOutputConfigurations(request);
        }
        
        /// <summary>
        /// Blocking call that hides the message wrapper. It builds an empty request and returns the
        /// response's Configurations as they stand.
        /// </summary>
        public AudioOutputConfiguration[] GetAudioOutputConfigurations() {
            GetAudioOutputConfigurationsRequest inValue = new GetAudioOutputConfigurationsRequest();
            return ((Media)(this)).GetAudioOutputConfigurations(inValue).Configurations;
        }
        
        /// <summary>
        /// Starts the wrapped audio-output list call on the channel. The IAsyncResult is meant for
        /// EndGetAudioOutputConfigurations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Media.BeginGetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the request here so the public begin call needs only a callback and state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioOutputConfigurations(System.AsyncCallback callback, object asyncState) {
            GetAudioOutputConfigurationsRequest inValue = new GetAudioOutputConfigurationsRequest();
            return ((Media)(this)).BeginGetAudioOutputConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the full response message. A fault from the service surfaces as an exception
        /// from this call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputConfigurationsResponse Media.EndGetAudioOutputConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputConfigurations(result);
        }
        
        /// <summary>
        /// Unwraps Configurations through the interface cast. Calling the public name directly
        /// would recurse.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioOutputConfiguration[] EndGetAudioOutputConfigurations(System.IAsyncResult result) {
            return ((Media)(this)).EndGetAudioOutputConfigurations(result).Configurations;
        }
        
        /// <summary>
        /// Begin adapter for InvokeAsync; the null argument array is not read.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioOutputConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAudioOutputConfigurations(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the array so InvokeAsync can carry it as Results to the completed event.
        /// </summary>
        private object[] OnEndGetAudioOutputConfigurations(System.IAsyncResult result) {
            AudioOutputConfiguration[] retVal = this.EndGetAudioOutputConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAudioOutputConfigurationsCompleted from the posted completion state. Nothing
        /// is raised when no handler is attached.
        /// </summary>
        private void OnGetAudioOutputConfigurationsCompleted(object state) {
            if ((this.GetAudioOutputConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioOutputConfigurationsCompleted(this, new GetAudioOutputConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null user state.
        /// </summary>
        public void GetAudioOutputConfigurationsAsync() {
            this.GetAudioOutputConfigurationsAsync(null);
        }
        
        /// <summary>
        /// The delegate fields are assigned once and reused. Removing the null checks would still
        /// work, but would allocate three delegates per call.
        /// </summary>
        public void GetAudioOutputConfigurationsAsync(object userState) {
            if ((this.onBeginGetAudioOutputConfigurationsDelegate == null)) {
                this.onBeginGetAudioOutputConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioOutputConfigurations);
            }
            if ((this.onEndGetAudioOutputConfigurationsDelegate == null)) {
                this.onEndGetAudioOutputConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioOutputConfigurations);
            }
            if ((this.onGetAudioOutputConfigurationsCompletedDelegate == null)) {
                this.onGetAudioOutputConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputConfigurationsCompleted);
            }
            // Null inValues, since the request carries no arguments. userState flows back
            // unchanged on the event.
            base.InvokeAsync(this.onBeginGetAudioOutputConfigurationsDelegate, null, this.onEndGetAudioOutputConfigurationsDelegate, this.onGetAudioOutputConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Single lookup: the token is passed as a plain string straight to base.Channel with no
        /// request wrapper, and the configuration comes back unwrapped.
        /// </summary>
        public VideoSourceConfiguration GetVideoSourceConfiguration(string ConfigurationToken) {
            return base.Channel.GetVideoSourceConfiguration(ConfigurationToken);
        }
        
        /// <summary>
        /// Begin and End both go directly to the channel. The IAsyncResult from here is the one
        /// EndGetVideoSourceConfiguration expects.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoSourceConfiguration(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSourceConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoSourceConfiguration EndGetVideoSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSourceConfiguration(result);
        }
        
        /// <summary>
        /// Reads the single argument that GetVideoSourceConfigurationAsync puts in inValues. The
        /// cast holds because that method builds a one-element array holding the token string,
        /// which may itself be null.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetVideoSourceConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// For example, GetVideoSourceConfigurationAsync("t1", s) makes InvokeAsync call the begin
        /// adapter with {"t1"}. When the call finishes, this adapter returns {configuration}, and
        /// the completed callback receives Results holding that configuration with UserState s.
        /// </summary>
        private object[] OnEndGetVideoSourceConfiguration(System.IAsyncResult result) {
            VideoSourceConfiguration retVal1 = this.EndGetVideoSourceConfiguration(result);
            return new object[] {
                    retVal1};
        }
        
        /// <summary>
        /// Copies Results, Error, Cancelled and UserState from the InvokeAsync completion state
        /// into the event args. No event is raised without a subscriber.
        /// </summary>
        private void OnGetVideoSourceConfigurationCompleted(object state) {
            if ((this.GetVideoSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourceConfigurationCompleted(this, new GetVideoSourceConfigurationCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Token-only overload; the user state is null.
        /// </summary>
        public void GetVideoSourceConfigurationAsync(string ConfigurationToken) {
            this.GetVideoSourceConfigurationAsync(ConfigurationToken, null);
        }
        
        /// <summary>
        /// The three delegates are cached per instance after their first creation. The token is
        /// then packed into the argument array that InvokeAsync hands back to the begin adapter.
        /// </summary>
        public void GetVideoSourceConfigurationAsync(string ConfigurationToken, object userState) {
            if ((this.onBeginGetVideoSourceConfigurationDelegate == null)) {
                this.onBeginGetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoSourceConfiguration);
            }
            if ((this.onEndGetVideoSourceConfigurationDelegate == null)) {
                this.onEndGetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoSourceConfiguration);
            }
            if ((this.onGetVideoSourceConfigurationCompletedDelegate == null)) {
                this.onGetVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceConfigurationCompleted);
            }
            // Array order matters: OnBeginGetVideoSourceConfiguration reads the token from index
            // 0.
            base.InvokeAsync(this.onBeginGetVideoSourceConfigurationDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetVideoSourceConfigurationDelegate, this.onGetVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches one video encoder configuration by token directly through the channel.
        /// </summary>
        public VideoEncoderConfiguration GetVideoEncoderConfiguration(string ConfigurationToken) {
            return base.Channel.GetVideoEncoderConfiguration(ConfigurationToken);
        }
        
        /// <summary>
        /// Begin/End pair over the channel. Each End call must receive the IAsyncResult from the
        /// matching Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoEncoderConfiguration(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoEncoderConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoEncoderConfiguration EndGetVideoEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVideoEncoderConfiguration(result);
        }
        
        /// <summary>
        /// Recovers the token from index 0 of the array built in GetVideoEncoderConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetVideoEncoderConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the configuration as the single element of Results.
        /// </summary>
        private object[] OnEndGetVideoEncoderConfiguration(System.IAsyncResult result) {
            VideoEncoderConfiguration retVal = this.EndGetVideoEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted completion: raises GetVideoEncoderConfigurationCompleted with the call's outcome,
        /// or does nothing if no handler is attached.
        /// </summary>
        private void OnGetVideoEncoderConfigurationCompleted(object state) {
            if ((this.GetVideoEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoEncoderConfigurationCompleted(this, new GetVideoEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetVideoEncoderConfigurationAsync(string ConfigurationToken) {
            this.GetVideoEncoderConfigurationAsync(ConfigurationToken, null);
        }
        
        /// <summary>
        /// Caches the three delegates lazily. InvokeAsync returns at once, and the outcome arrives
        /// only through GetVideoEncoderConfigurationCompleted.
        /// </summary>
        public void GetVideoEncoderConfigurationAsync(string ConfigurationToken, object userState) {
            if ((this.onBeginGetVideoEncoderConfigurationDelegate == null)) {
                this.onBeginGetVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoEncoderConfiguration);
            }
            if ((this.onEndGetVideoEncoderConfigurationDelegate == null)) {
                this.onEndGetVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoEncoderConfiguration);
            }
            if ((this.onGetVideoEncoderConfigurationCompletedDelegate == null)) {
                this.onGetVideoEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoEncoderConfigurationCompleted);
            }
            // Wraps the token in a one-element array for the begin adapter.
            base.InvokeAsync(this.onBeginGetVideoEncoderConfigurationDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetVideoEncoderConfigurationDelegate, this.onGetVideoEncoderConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches one audio source configuration by token straight from the channel, with no
        /// request wrapper.
        /// </summary>
        public AudioSourceConfiguration GetAudioSourceConfiguration(string ConfigurationToken) {
            return base.Channel.GetAudioSourceConfiguration(ConfigurationToken);
        }
        
        /// <summary>
        /// Asynchronous pair over the channel; End returns the configuration or throws the call's
        /// fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioSourceConfiguration(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSourceConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioSourceConfiguration EndGetAudioSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSourceConfiguration(result);
        }
        
        /// <summary>
        /// Takes the token from index 0 of the argument array that InvokeAsync supplies.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetAudioSourceConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the result into a one-element array for Results.
        /// </summary>
        private object[] OnEndGetAudioSourceConfiguration(System.IAsyncResult result) {
            AudioSourceConfiguration retVal1 = this.EndGetAudioSourceConfiguration(result);
            return new object[] {
                    retVal1};
        }
        
        /// <summary>
        /// Raises GetAudioSourceConfigurationCompleted from the completion state posted by
        /// InvokeAsync. It is skipped with no handler.
        /// </summary>
        private void OnGetAudioSourceConfigurationCompleted(object state) {
            if ((this.GetAudioSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioSourceConfigurationCompleted(this, new GetAudioSourceConfigurationCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetAudioSourceConfigurationAsync(string ConfigurationToken) {
            this.GetAudioSourceConfigurationAsync(ConfigurationToken, null);
        }
        
        /// <summary>
        /// Same lazily built, per-instance delegate trio as the other lookups, keyed to the audio
        /// source adapters.
        /// </summary>
        public void GetAudioSourceConfigurationAsync(string ConfigurationToken, object userState) {
            if ((this.onBeginGetAudioSourceConfigurationDelegate == null)) {
                this.onBeginGetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioSourceConfiguration);
            }
            if ((this.onEndGetAudioSourceConfigurationDelegate == null)) {
                this.onEndGetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioSourceConfiguration);
            }
            if ((this.onGetAudioSourceConfigurationCompletedDelegate == null)) {
                this.onGetAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourceConfigurationCompleted);
            }
            // The token goes in as the only argument, read back by the begin adapter at index 0.
            base.InvokeAsync(this.onBeginGetAudioSourceConfigurationDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetAudioSourceConfigurationDelegate, this.onGetAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches one audio encoder configuration by token directly through the channel.
        /// </summary>
        public AudioEncoderConfiguration GetAudioEncoderConfiguration(string ConfigurationToken) {
            return base.Channel.GetAudioEncoderConfiguration(ConfigurationToken);
        }
        
        /// <summary>
        /// Begin/End over the channel. End either returns the configuration or throws the call's
        /// fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioEncoderConfiguration(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioEncoderConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioEncoderConfiguration EndGetAudioEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioEncoderConfiguration(result);
        }
        
        /// <summary>
        /// Unpacks the token that GetAudioEncoderConfigurationAsync stored at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetAudioEncoderConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the configuration as the sole element of Results.
        /// </summary>
        private object[] OnEndGetAudioEncoderConfiguration(System.IAsyncResult result) {
            AudioEncoderConfiguration retVal = this.EndGetAudioEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback: raises GetAudioEncoderConfigurationCompleted if a handler is
        /// attached, passing Error instead of throwing it.
        /// </summary>
        private void OnGetAudioEncoderConfigurationCompleted(object state) {
            if ((this.GetAudioEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioEncoderConfigurationCompleted(this, new GetAudioEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetAudioEncoderConfigurationAsync(string ConfigurationToken) {
            this.GetAudioEncoderConfigurationAsync(ConfigurationToken, null);
        }
        
        /// <summary>
        /// Reuses the cached delegates once they exist, then starts the call, which returns without
        /// waiting.
        /// </summary>
        public void GetAudioEncoderConfigurationAsync(string ConfigurationToken, object userState) {
            if ((this.onBeginGetAudioEncoderConfigurationDelegate == null)) {
                this.onBeginGetAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioEncoderConfiguration);
            }
            if ((this.onEndGetAudioEncoderConfigurationDelegate == null)) {
                this.onEndGetAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioEncoderConfiguration);
            }
            if ((this.onGetAudioEncoderConfigurationCompletedDelegate == null)) {
                this.onGetAudioEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioEncoderConfigurationCompleted);
            }
            // One-element argument array consumed by OnBeginGetAudioEncoderConfiguration.
            base.InvokeAsync(this.onBeginGetAudioEncoderConfigurationDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetAudioEncoderConfigurationDelegate, this.onGetAudioEncoderConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches one video analytics configuration by token through the channel. This is distinct
        /// from the list call at the top, which uses wrapped messages.
        /// </summary>
        public VideoAnalyticsConfiguration GetVideoAnalyticsConfiguration(string ConfigurationToken) {
            return base.Channel.GetVideoAnalyticsConfiguration(ConfigurationToken);
        }
        
        /// <summary>
        /// Begin/End pair straight to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoAnalyticsConfiguration(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoAnalyticsConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoAnalyticsConfiguration EndGetVideoAnalyticsConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVideoAnalyticsConfiguration(result);
        }
        
        /// <summary>
        /// Reads the token from index 0 of the array built by GetVideoAnalyticsConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoAnalyticsConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetVideoAnalyticsConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the single configuration into Results.
        /// </summary>
        private object[] OnEndGetVideoAnalyticsConfiguration(System.IAsyncResult result) {
            VideoAnalyticsConfiguration retVal = this.EndGetVideoAnalyticsConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetVideoAnalyticsConfigurationCompleted with the copied completion fields, or
        /// drops the outcome if nobody is subscribed.
        /// </summary>
        private void OnGetVideoAnalyticsConfigurationCompleted(object state) {
            if ((this.GetVideoAnalyticsConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoAnalyticsConfigurationCompleted(this, new GetVideoAnalyticsConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetVideoAnalyticsConfigurationAsync(string ConfigurationToken) {
            this.GetVideoAnalyticsConfigurationAsync(ConfigurationToken, null);
        }
        
        /// <summary>
        /// These delegate fields are separate from the list operation's fields, so the two calls
        /// never share adapters.
        /// </summary>
        public void GetVideoAnalyticsConfigurationAsync(string ConfigurationToken, object userState) {
            if ((this.onBeginGetVideoAnalyticsConfigurationDelegate == null)) {
                this.onBeginGetVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoAnalyticsConfiguration);
            }
            if ((this.onEndGetVideoAnalyticsConfigurationDelegate == null)) {
                this.onEndGetVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoAnalyticsConfiguration);
            }
            if ((this.onGetVideoAnalyticsConfigurationCompletedDelegate == null)) {
                this.onGetVideoAnalyticsConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoAnalyticsConfigurationCompleted);
            }
            // Passes the token as the single InvokeAsync argument.
            base.InvokeAsync(this.onBeginGetVideoAnalyticsConfigurationDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetVideoAnalyticsConfigurationDelegate, this.onGetVideoAnalyticsConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches one metadata configuration by token through the channel.
        /// </summary>
        public MetadataConfiguration GetMetadataConfiguration(string ConfigurationToken) {
            return base.Channel.GetMetadataConfiguration(ConfigurationToken);
        }
        
        /// <summary>
        /// Begin/End over the channel; End throws if the call faulted.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMetadataConfiguration(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMetadataConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MetadataConfiguration EndGetMetadataConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetMetadataConfiguration(result);
        }
        
        /// <summary>
        /// Recovers the token stored at index 0 by GetMetadataConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetMetadataConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetMetadataConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the configuration as Results[0].
        /// </summary>
        private object[] OnEndGetMetadataConfiguration(System.IAsyncResult result) {
            MetadataConfiguration retVal = this.EndGetMetadataConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetMetadataConfigurationCompleted when a handler is attached; an error arrives in
        /// e.Error rather than as an exception.
        /// </summary>
        private void OnGetMetadataConfigurationCompleted(object state) {
            if ((this.GetMetadataConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMetadataConfigurationCompleted(this, new GetMetadataConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetMetadataConfigurationAsync(string ConfigurationToken) {
            this.GetMetadataConfigurationAsync(ConfigurationToken, null);
        }
        
        /// <summary>
        /// Builds the begin, end and completed delegates on first use only, then starts the
        /// asynchronous call.
        /// </summary>
        public void GetMetadataConfigurationAsync(string ConfigurationToken, object userState) {
            if ((this.onBeginGetMetadataConfigurationDelegate == null)) {
                this.onBeginGetMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetMetadataConfiguration);
            }
            if ((this.onEndGetMetadataConfigurationDelegate == null)) {
                this.onEndGetMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetMetadataConfiguration);
            }
            if ((this.onGetMetadataConfigurationCompletedDelegate == null)) {
                this.onGetMetadataConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetadataConfigurationCompleted);
            }
            // The token is the only element of the argument array handed back to the begin
            // adapter.
            base.InvokeAsync(this.onBeginGetMetadataConfigurationDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetMetadataConfigurationDelegate, this.onGetMetadataConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches one audio output configuration by token through the channel, without a request
        /// wrapper.
        /// </summary>
        public AudioOutputConfiguration GetAudioOutputConfiguration(string ConfigurationToken) {
            return base.Channel.GetAudioOutputConfiguration(ConfigurationToken);
        }
        
        /// <summary>
        /// Begin/End pair passed straight to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioOutputConfiguration(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioOutputConfiguration EndGetAudioOutputConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputConfiguration(result);
        }
        
        /// <summary>
        /// Reads the token from index 0 of the argument array that InvokeAsync supplies.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetAudioOutputConfiguration(ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the configuration as the single Results element.
        /// </summary>
        private object[] OnEndGetAudioOutputConfiguration(System.IAsyncResult result) {
            AudioOutputConfiguration retVal1 = this.EndGetAudioOutputConfiguration(result);
            return new object[] {
                    retVal1};
        }
        
        /// <summary>
        /// Raises GetAudioOutputConfigurationCompleted from the posted completion state. It does
        /// nothing with no subscriber.
        /// </summary>
        private void OnGetAudioOutputConfigurationCompleted(object state) {
            if ((this.GetAudioOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioOutputConfigurationCompleted(this, new GetAudioOutputConfigurationCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Token-only overload that forwards with a null user state.
        /// </summary>
        public void GetAudioOutputConfigurationAsync(string ConfigurationToken) {
            this.GetAudioOutputConfigurationAsync(ConfigurationToken, null);
        }
    }
}
