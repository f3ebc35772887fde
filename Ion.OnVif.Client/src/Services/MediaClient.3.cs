/*
 * Forwards the calls of the Media service contract to the channel held by ClientBase, and offers
 * each operation in three styles: a blocking call, a Begin/End pair built on IAsyncResult, and an
 * event-based Async method whose outcome arrives through a matching Completed event. The event
 * style runs through ClientBase.InvokeAsync, which takes a begin delegate, an end delegate and a
 * completion callback. This class creates those three on first use and caches them in
 * per-operation fields. Arguments travel into the begin delegate packed in an object[], and
 * results come back out of the end delegate packed the same way. The configuration queries hide
 * their request and response wrapper types behind explicit interface members, so the public
 * versions build an empty request and hand back only the Configurations array of the reply.
 */
namespace Ion.OnVif.Client.Services {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        
        /// <summary>
        /// Advanced browsability keeps this out of the default IntelliSense list. The returned
        /// IAsyncResult must later go to EndAddMetadataConfiguration, because that is where the
        /// call finishes and where any service fault is rethrown.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddMetadataConfiguration(string ProfileToken, string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            // callback and asyncState pass to the channel unchanged; the channel invokes callback
            // when the reply arrives, and the same asyncState is available from the IAsyncResult.
            return base.Channel.BeginAddMetadataConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddMetadataConfiguration(System.IAsyncResult result) {
            // Blocks if the call is still running, then completes it; an exception from the
            // service surfaces here rather than in Begin.
            base.Channel.EndAddMetadataConfiguration(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the object[] built in AddMetadataConfigurationAsync. Index 0
        /// is the profile token and index 1 the configuration token. Both are strings, so if the
        /// packing order there changed, this would still compile and would silently send the tokens
        /// swapped.
        /// </summary>
        private System.IAsyncResult OnBeginAddMetadataConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            string ConfigurationToken = ((string)(inValues[1]));
            return this.BeginAddMetadataConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no output, so null stands for an empty result set. InvokeAsync catches
        /// an exception thrown by End here and reports it as Error in the completed event instead
        /// of letting it escape.
        /// </summary>
        private object[] OnEndAddMetadataConfiguration(System.IAsyncResult result) {
            this.EndAddMetadataConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// InvokeAsync posts this as the SendOrPostCallback when the call ends, on the
        /// synchronization context captured when the call started, such as a UI thread. Results are
        /// not copied because the operation returns nothing; only Error, Cancelled and UserState
        /// are carried into a plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnAddMetadataConfigurationCompleted(object state) {
            // With no handler subscribed, the outcome of the call, including any Error, is dropped
            // without notice.
            if ((this.AddMetadataConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.AddMetadataConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddMetadataConfigurationAsync(string ProfileToken, string ConfigurationToken) {
            // With null as userState, a handler cannot use UserState to tell overlapping calls
            // apart.
            this.AddMetadataConfigurationAsync(ProfileToken, ConfigurationToken, null);
        }
        
        /// <remarks/>
        public void AddMetadataConfigurationAsync(string ProfileToken, string ConfigurationToken, object userState) {
            // The three delegates are created on the first call and kept in fields, so every later
            // call reuses the same instances instead of allocating new ones.
            if ((this.onBeginAddMetadataConfigurationDelegate == null)) {
                this.onBeginAddMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddMetadataConfiguration);
            }
            if ((this.onEndAddMetadataConfigurationDelegate == null)) {
                this.onEndAddMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddMetadataConfiguration);
            }
            if ((this.onAddMetadataConfigurationCompletedDelegate == null)) {
                this.onAddMetadataConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddMetadataConfigurationCompleted);
            }
            // The element order here fixes the indices that OnBeginAddMetadataConfiguration reads.
            // userState travels with the call and returns as UserState in the event; for example,
            // a caller passing the number 7 gets 7 back and can match the result to that request.
            base.InvokeAsync(this.onBeginAddMetadataConfigurationDelegate, new object[] {
                        ProfileToken,
                        ConfigurationToken}, this.onEndAddMetadataConfigurationDelegate, this.onAddMetadataConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void RemoveMetadataConfiguration(string ProfileToken) {
            // Blocks the calling thread until the device replies; a service fault is thrown from
            // here as an exception by the channel.
            base.Channel.RemoveMetadataConfiguration(ProfileToken);
        }
        
        /// <summary>
        /// Starts the removal without blocking; finish it with EndRemoveMetadataConfiguration using
        /// the returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveMetadataConfiguration(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveMetadataConfiguration(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveMetadataConfiguration(System.IAsyncResult result) {
            // Completes the call begun above and rethrows any fault it produced.
            base.Channel.EndRemoveMetadataConfiguration(result);
        }
        
        /// <summary>
        /// Reads only index 0, which matches the one-element array packed in
        /// RemoveMetadataConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveMetadataConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginRemoveMetadataConfiguration(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// No output exists, so no result array is built; failures reach the event through Error.
        /// </summary>
        private object[] OnEndRemoveMetadataConfiguration(System.IAsyncResult result) {
            this.EndRemoveMetadataConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Raises the event on the captured context with Error, Cancelled and UserState copied; no
        /// handler means the outcome is discarded.
        /// </summary>
        private void OnRemoveMetadataConfigurationCompleted(object state) {
            if ((this.RemoveMetadataConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveMetadataConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemoveMetadataConfigurationAsync(string ProfileToken) {
            // Forwards with a null userState.
            this.RemoveMetadataConfigurationAsync(ProfileToken, null);
        }
        
        /// <remarks/>
        public void RemoveMetadataConfigurationAsync(string ProfileToken, object userState) {
            // Delegates are cached on first use, in the same way as for the other operations.
            if ((this.onBeginRemoveMetadataConfigurationDelegate == null)) {
                this.onBeginRemoveMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveMetadataConfiguration);
            }
            if ((this.onEndRemoveMetadataConfigurationDelegate == null)) {
                this.onEndRemoveMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveMetadataConfiguration);
            }
            if ((this.onRemoveMetadataConfigurationCompletedDelegate == null)) {
                this.onRemoveMetadataConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveMetadataConfigurationCompleted);
            }
            // A single-element array, since the operation takes only the profile token.
            base.InvokeAsync(this.onBeginRemoveMetadataConfigurationDelegate, new object[] {
                        ProfileToken}, this.onEndRemoveMetadataConfigurationDelegate, this.onRemoveMetadataConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void AddAudioOutputConfiguration(string ProfileToken, string ConfigurationToken) {
            // Blocking call that sends both tokens straight to the channel; it returns once the
            // device has answered or a fault has been thrown.
            base.Channel.AddAudioOutputConfiguration(ProfileToken, ConfigurationToken);
        }
        
        /// <summary>
        /// Asynchronous start of the call; the caller owns the returned IAsyncResult and must pass
        /// it to EndAddAudioOutputConfiguration.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddAudioOutputConfiguration(string ProfileToken, string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddAudioOutputConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddAudioOutputConfiguration(System.IAsyncResult result) {
            // Waits for completion if needed and surfaces any service exception.
            base.Channel.EndAddAudioOutputConfiguration(result);
        }
        
        /// <summary>
        /// Unpacks in the order AddAudioOutputConfigurationAsync packs: profile token at 0,
        /// configuration token at 1.
        /// </summary>
        private System.IAsyncResult OnBeginAddAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            string ConfigurationToken = ((string)(inValues[1]));
            return this.BeginAddAudioOutputConfiguration(ProfileToken, ConfigurationToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the call yields no value; InvokeAsync turns any exception thrown by
        /// End into the event's Error.
        /// </summary>
        private object[] OnEndAddAudioOutputConfiguration(System.IAsyncResult result) {
            this.EndAddAudioOutputConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Copies only Error, Cancelled and UserState into the event args; the Results slot is not
        /// used for this void operation.
        /// </summary>
        private void OnAddAudioOutputConfigurationCompleted(object state) {
            if ((this.AddAudioOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.AddAudioOutputConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddAudioOutputConfigurationAsync(string ProfileToken, string ConfigurationToken) {
            // userState defaults to null.
            this.AddAudioOutputConfigurationAsync(ProfileToken, ConfigurationToken, null);
        }
        
        /// <remarks/>
        public void AddAudioOutputConfigurationAsync(string ProfileToken, string ConfigurationToken, object userState) {
            // Reuses the cached begin, end and completion delegates once they exist.
            if ((this.onBeginAddAudioOutputConfigurationDelegate == null)) {
                this.onBeginAddAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddAudioOutputConfiguration);
            }
            if ((this.onEndAddAudioOutputConfigurationDelegate == null)) {
                this.onEndAddAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddAudioOutputConfiguration);
            }
            if ((this.onAddAudioOutputConfigurationCompletedDelegate == null)) {
                this.onAddAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAudioOutputConfigurationCompleted);
            }
            // The two-element array feeds OnBeginAddAudioOutputConfiguration, and its order must
            // match the indices read there.
            base.InvokeAsync(this.onBeginAddAudioOutputConfigurationDelegate, new object[] {
                        ProfileToken,
                        ConfigurationToken}, this.onEndAddAudioOutputConfigurationDelegate, this.onAddAudioOutputConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void RemoveAudioOutputConfiguration(string ProfileToken) {
            // Synchronous removal through the channel; it blocks until the reply or a fault.
            base.Channel.RemoveAudioOutputConfiguration(ProfileToken);
        }
        
        /// <summary>
        /// Starts the removal; completion is observed through callback or by calling
        /// EndRemoveAudioOutputConfiguration.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveAudioOutputConfiguration(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveAudioOutputConfiguration(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveAudioOutputConfiguration(System.IAsyncResult result) {
            // Finishes the call and rethrows any service fault.
            base.Channel.EndRemoveAudioOutputConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The only argument, matching the one-element array from
            // RemoveAudioOutputConfigurationAsync.
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginRemoveAudioOutputConfiguration(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so a null result is returned to InvokeAsync.
        /// </summary>
        private object[] OnEndRemoveAudioOutputConfiguration(System.IAsyncResult result) {
            this.EndRemoveAudioOutputConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Delivers the outcome on the captured context, and only when a handler is subscribed.
        /// </summary>
        private void OnRemoveAudioOutputConfigurationCompleted(object state) {
            if ((this.RemoveAudioOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveAudioOutputConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemoveAudioOutputConfigurationAsync(string ProfileToken) {
            // No userState is attached to this call.
            this.RemoveAudioOutputConfigurationAsync(ProfileToken, null);
        }
        
        /// <remarks/>
        public void RemoveAudioOutputConfigurationAsync(string ProfileToken, object userState) {
            // The delegate fields are filled lazily, once per client instance.
            if ((this.onBeginRemoveAudioOutputConfigurationDelegate == null)) {
                this.onBeginRemoveAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveAudioOutputConfiguration);
            }
            if ((this.onEndRemoveAudioOutputConfigurationDelegate == null)) {
                this.onEndRemoveAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveAudioOutputConfiguration);
            }
            if ((this.onRemoveAudioOutputConfigurationCompletedDelegate == null)) {
                this.onRemoveAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveAudioOutputConfigurationCompleted);
            }
            // Packs the profile token alone for OnBeginRemoveAudioOutputConfiguration.
            base.InvokeAsync(this.onBeginRemoveAudioOutputConfigurationDelegate, new object[] {
                        ProfileToken}, this.onEndRemoveAudioOutputConfigurationDelegate, this.onRemoveAudioOutputConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DeleteProfile(string ProfileToken) {
            // Blocking call; the profile token goes to the channel unchanged and any fault is
            // thrown here.
            base.Channel.DeleteProfile(ProfileToken);
        }
        
        /// <summary>
        /// Non-blocking start of the deletion; pair it with EndDeleteProfile.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteProfile(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteProfile(ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteProfile(System.IAsyncResult result) {
            // Completes the deletion and surfaces a fault if the service returned one.
            base.Channel.EndDeleteProfile(result);
        }
        
        /// <summary>
        /// Index 0 holds the profile token packed by DeleteProfileAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginDeleteProfile(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// No output, so null; exceptions from End reach the event as Error.
        /// </summary>
        private object[] OnEndDeleteProfile(System.IAsyncResult result) {
            this.EndDeleteProfile(result);
            return null;
        }
        
        /// <summary>
        /// Wraps Error, Cancelled and UserState for DeleteProfileCompleted handlers; with no
        /// handler the result is discarded.
        /// </summary>
        private void OnDeleteProfileCompleted(object state) {
            if ((this.DeleteProfileCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteProfileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteProfileAsync(string ProfileToken) {
            // userState is left null.
            this.DeleteProfileAsync(ProfileToken, null);
        }
        
        /// <remarks/>
        public void DeleteProfileAsync(string ProfileToken, object userState) {
            // Lazily builds and caches the three delegates, then reuses them on every later call.
            if ((this.onBeginDeleteProfileDelegate == null)) {
                this.onBeginDeleteProfileDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginDeleteProfile);
            }
            if ((this.onEndDeleteProfileDelegate == null)) {
                this.onEndDeleteProfileDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndDeleteProfile);
            }
            if ((this.onDeleteProfileCompletedDelegate == null)) {
                this.onDeleteProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteProfileCompleted);
            }
            // One-element argument array read back by OnBeginDeleteProfile.
            base.InvokeAsync(this.onBeginDeleteProfileDelegate, new object[] {
                        ProfileToken}, this.onEndDeleteProfileDelegate, this.onDeleteProfileCompletedDelegate, userState);
        }

        /// <summary>
        /// Explicit implementation of the contract member, reachable only through a Media
        /// reference. It is the point where the wrapped request actually goes to the channel, and
        /// the parameterless public method below reaches it through a cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetVideoSourceConfigurationsResponse Ion.OnVif.Client.Services.Media.GetVideoSourceConfigurations(Ion.OnVif.Client.Services.GetVideoSourceConfigurationsRequest request) {
            return base.Channel.GetVideoSourceConfigurations(request);
        }
        
        /// <remarks/>
        public Ion.OnVif.Client.Services.VideoSourceConfiguration[] GetVideoSourceConfigurations() {
            // A freshly constructed request with nothing set is sent, since the query takes no
            // caller arguments.
            Ion.OnVif.Client.Services.GetVideoSourceConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetVideoSourceConfigurationsRequest();
            // The cast to Media is what routes this to the explicit member above. A plain this
            // call would not resolve, because the class exposes no public overload that takes the
            // request.
            Ion.OnVif.Client.Services.GetVideoSourceConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetVideoSourceConfigurations(inValue);
            // Only the Configurations array is handed back; the response wrapper itself is not
            // returned to the caller.
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Explicit contract member for the wrapped asynchronous start; callers reach it only
        /// through a Media reference or the public overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetVideoSourceConfigurations(Ion.OnVif.Client.Services.GetVideoSourceConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSourceConfigurations(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoSourceConfigurations(System.AsyncCallback callback, object asyncState) {
            // Builds the empty request here so callers of the Begin/End pair never handle the
            // wrapper type.
            Ion.OnVif.Client.Services.GetVideoSourceConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetVideoSourceConfigurationsRequest();
            // Cast needed to reach the explicit Begin member; callback and asyncState pass through
            // unchanged.
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetVideoSourceConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the full response wrapper; only reachable through the contract type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetVideoSourceConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetVideoSourceConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSourceConfigurations(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.VideoSourceConfiguration[] EndGetVideoSourceConfigurations(System.IAsyncResult result) {
            // Routes through the explicit End member, which completes the call and rethrows any
            // fault, then unwraps the result.
            Ion.OnVif.Client.Services.GetVideoSourceConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndGetVideoSourceConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// inValues is null, since GetVideoSourceConfigurationsAsync passes null, and it is never
        /// read because the query has no arguments.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoSourceConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetVideoSourceConfigurations(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the array as the single element of the results, so it sits at Results[0] of the
        /// completion args. If End throws, InvokeAsync reports the exception as Error instead.
        /// </summary>
        private object[] OnEndGetVideoSourceConfigurations(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.VideoSourceConfiguration[] retVal = this.EndGetVideoSourceConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike the void operations, this passes e.Results into typed event args, so a handler
        /// can read the returned configurations alongside Error, Cancelled and UserState.
        /// </summary>
        private void OnGetVideoSourceConfigurationsCompleted(object state) {
            if ((this.GetVideoSourceConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourceConfigurationsCompleted(this, new GetVideoSourceConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVideoSourceConfigurationsAsync() {
            // Forwards with a null userState.
            this.GetVideoSourceConfigurationsAsync(null);
        }
        
        /// <remarks/>
        public void GetVideoSourceConfigurationsAsync(object userState) {
            // Delegates are created once and cached in fields for reuse.
            if ((this.onBeginGetVideoSourceConfigurationsDelegate == null)) {
                this.onBeginGetVideoSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoSourceConfigurations);
            }
            if ((this.onEndGetVideoSourceConfigurationsDelegate == null)) {
                this.onEndGetVideoSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoSourceConfigurations);
            }
            if ((this.onGetVideoSourceConfigurationsCompletedDelegate == null)) {
                this.onGetVideoSourceConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceConfigurationsCompleted);
            }
            // null takes the place of the argument array because
            // OnBeginGetVideoSourceConfigurations ignores it.
            base.InvokeAsync(this.onBeginGetVideoSourceConfigurationsDelegate, null, this.onEndGetVideoSourceConfigurationsDelegate, this.onGetVideoSourceConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member that sends the wrapped encoder-configuration request to the
        /// channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsResponse Ion.OnVif.Client.Services.Media.GetVideoEncoderConfigurations(Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetVideoEncoderConfigurations(request);
        }
        
        /// <remarks/>
        public Ion.OnVif.Client.Services.VideoEncoderConfiguration[] GetVideoEncoderConfigurations() {
            // An empty request is enough for this query.
            Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsRequest();
            // The cast reaches the explicit member; the response wrapper stays internal to this
            // method.
            Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetVideoEncoderConfigurations(inValue);
            // Returns just the Configurations array from the reply.
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Explicit asynchronous start that takes the wrapper request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetVideoEncoderConfigurations(Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoEncoderConfigurations(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoEncoderConfigurations(System.AsyncCallback callback, object asyncState) {
            // Creates the request so callers of the public Begin need no wrapper.
            Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsRequest();
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetVideoEncoderConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End returning the whole response wrapper.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetVideoEncoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetVideoEncoderConfigurations(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.VideoEncoderConfiguration[] EndGetVideoEncoderConfigurations(System.IAsyncResult result) {
            // Completes the call through the contract cast, which rethrows any fault, and unwraps
            // the array.
            Ion.OnVif.Client.Services.GetVideoEncoderConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndGetVideoEncoderConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Ignores inValues, which GetVideoEncoderConfigurationsAsync passes as null.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoEncoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetVideoEncoderConfigurations(callback, asyncState);
        }
        
        /// <summary>
        /// The array becomes element 0 of the results handed to the completion callback.
        /// </summary>
        private object[] OnEndGetVideoEncoderConfigurations(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.VideoEncoderConfiguration[] retVal = this.EndGetVideoEncoderConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds typed args from e.Results so handlers receive the encoder configurations; nothing
        /// is raised without a subscriber.
        /// </summary>
        private void OnGetVideoEncoderConfigurationsCompleted(object state) {
            if ((this.GetVideoEncoderConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoEncoderConfigurationsCompleted(this, new GetVideoEncoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVideoEncoderConfigurationsAsync() {
            // userState defaults to null.
            this.GetVideoEncoderConfigurationsAsync(null);
        }
        
        /// <remarks/>
        public void GetVideoEncoderConfigurationsAsync(object userState) {
            // The same lazy caching of delegates is used here.
            if ((this.onBeginGetVideoEncoderConfigurationsDelegate == null)) {
                this.onBeginGetVideoEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoEncoderConfigurations);
            }
            if ((this.onEndGetVideoEncoderConfigurationsDelegate == null)) {
                this.onEndGetVideoEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoEncoderConfigurations);
            }
            if ((this.onGetVideoEncoderConfigurationsCompletedDelegate == null)) {
                this.onGetVideoEncoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoEncoderConfigurationsCompleted);
            }
            // No argument array is needed for this query.
            base.InvokeAsync(this.onBeginGetVideoEncoderConfigurationsDelegate, null, this.onEndGetVideoEncoderConfigurationsDelegate, this.onGetVideoEncoderConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member forwarding the wrapped audio-source request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetAudioSourceConfigurationsResponse Ion.OnVif.Client.Services.Media.GetAudioSourceConfigurations(Ion.OnVif.Client.Services.GetAudioSourceConfigurationsRequest request) {
            return base.Channel.GetAudioSourceConfigurations(request);
        }
        
        /// <remarks/>
        public Ion.OnVif.Client.Services.AudioSourceConfiguration[] GetAudioSourceConfigurations() {
            // Sends a request with nothing set.
            Ion.OnVif.Client.Services.GetAudioSourceConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetAudioSourceConfigurationsRequest();
            // The cast to Media selects the explicit member above.
            Ion.OnVif.Client.Services.GetAudioSourceConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetAudioSourceConfigurations(inValue);
            // Unwraps the Configurations array for the caller.
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Explicit Begin that accepts the wrapper request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetAudioSourceConfigurations(Ion.OnVif.Client.Services.GetAudioSourceConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSourceConfigurations(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioSourceConfigurations(System.AsyncCallback callback, object asyncState) {
            // The empty wrapper is built here on the caller's behalf.
            Ion.OnVif.Client.Services.GetAudioSourceConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetAudioSourceConfigurationsRequest();
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetAudioSourceConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End that yields the response wrapper.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetAudioSourceConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetAudioSourceConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSourceConfigurations(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.AudioSourceConfiguration[] EndGetAudioSourceConfigurations(System.IAsyncResult result) {
            // Finishes through the explicit End, where faults are rethrown, and returns only the
            // array.
            Ion.OnVif.Client.Services.GetAudioSourceConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndGetAudioSourceConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// inValues is unused and null for this query.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioSourceConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAudioSourceConfigurations(callback, asyncState);
        }
        
        /// <summary>
        /// Places the array at index 0 of the results passed on to the completed event.
        /// </summary>
        private object[] OnEndGetAudioSourceConfigurations(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.AudioSourceConfiguration[] retVal = this.EndGetAudioSourceConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes e.Results into typed event args alongside Error, Cancelled and UserState.
        /// </summary>
        private void OnGetAudioSourceConfigurationsCompleted(object state) {
            if ((this.GetAudioSourceConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioSourceConfigurationsCompleted(this, new GetAudioSourceConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAudioSourceConfigurationsAsync() {
            // Calls the overload with no userState.
            this.GetAudioSourceConfigurationsAsync(null);
        }
        
        /// <remarks/>
        public void GetAudioSourceConfigurationsAsync(object userState) {
            // Delegates are built on first use and kept for later calls.
            if ((this.onBeginGetAudioSourceConfigurationsDelegate == null)) {
                this.onBeginGetAudioSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioSourceConfigurations);
            }
            if ((this.onEndGetAudioSourceConfigurationsDelegate == null)) {
                this.onEndGetAudioSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioSourceConfigurations);
            }
            if ((this.onGetAudioSourceConfigurationsCompletedDelegate == null)) {
                this.onGetAudioSourceConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourceConfigurationsCompleted);
            }
            // null for the arguments, because the begin delegate reads none.
            base.InvokeAsync(this.onBeginGetAudioSourceConfigurationsDelegate, null, this.onEndGetAudioSourceConfigurationsDelegate, this.onGetAudioSourceConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member for the wrapped audio-encoder request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsResponse Ion.OnVif.Client.Services.Media.GetAudioEncoderConfigurations(Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetAudioEncoderConfigurations(request);
        }
        
        /// <remarks/>
        public Ion.OnVif.Client.Services.AudioEncoderConfiguration[] GetAudioEncoderConfigurations() {
            // The query needs no input, so the request is left as constructed.
            Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsRequest();
            // The cast is required to reach the explicitly implemented member.
            Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetAudioEncoderConfigurations(inValue);
            // Only the array leaves this method.
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Explicit Begin taking the request wrapper.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetAudioEncoderConfigurations(Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioEncoderConfigurations(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioEncoderConfigurations(System.AsyncCallback callback, object asyncState) {
            // Builds the wrapper so the public Begin takes only callback and state.
            Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsRequest();
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetAudioEncoderConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End returning the wrapper.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetAudioEncoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetAudioEncoderConfigurations(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.AudioEncoderConfiguration[] EndGetAudioEncoderConfigurations(System.IAsyncResult result) {
            // Completes the call via the contract cast and unwraps the array; any fault is
            // rethrown here.
            Ion.OnVif.Client.Services.GetAudioEncoderConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).EndGetAudioEncoderConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// inValues is null and never read.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioEncoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAudioEncoderConfigurations(callback, asyncState);
        }
        
        /// <summary>
        /// The single result slot holds the array that the completed event later exposes.
        /// </summary>
        private object[] OnEndGetAudioEncoderConfigurations(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.AudioEncoderConfiguration[] retVal = this.EndGetAudioEncoderConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Typed args carry the encoder configurations from e.Results; the event fires only when a
        /// handler is attached.
        /// </summary>
        private void OnGetAudioEncoderConfigurationsCompleted(object state) {
            if ((this.GetAudioEncoderConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioEncoderConfigurationsCompleted(this, new GetAudioEncoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAudioEncoderConfigurationsAsync() {
            // No userState is attached.
            this.GetAudioEncoderConfigurationsAsync(null);
        }
        
        /// <remarks/>
        public void GetAudioEncoderConfigurationsAsync(object userState) {
            // The delegate fields are filled once per client instance and then reused.
            if ((this.onBeginGetAudioEncoderConfigurationsDelegate == null)) {
                this.onBeginGetAudioEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioEncoderConfigurations);
            }
            if ((this.onEndGetAudioEncoderConfigurationsDelegate == null)) {
                this.onEndGetAudioEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioEncoderConfigurations);
            }
            if ((this.onGetAudioEncoderConfigurationsCompletedDelegate == null)) {
                this.onGetAudioEncoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioEncoderConfigurationsCompleted);
            }
            // Passes null as the argument array, since this query takes none.
            base.InvokeAsync(this.onBeginGetAudioEncoderConfigurationsDelegate, null, this.onEndGetAudioEncoderConfigurationsDelegate, this.onGetAudioEncoderConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member that sends the wrapped analytics request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetVideoAnalyticsConfigurationsResponse Ion.OnVif.Client.Services.Media.GetVideoAnalyticsConfigurations(Ion.OnVif.Client.Services.GetVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetVideoAnalyticsConfigurations(request);
        }
        
        /// <remarks/>
        public Ion.OnVif.Client.Services.VideoAnalyticsConfiguration[] GetVideoAnalyticsConfigurations() {
            // A request with nothing set is sent.
            Ion.OnVif.Client.Services.GetVideoAnalyticsConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetVideoAnalyticsConfigurationsRequest();
            // The cast to Media reaches the explicit member; calling through this alone would not
            // resolve.
            Ion.OnVif.Client.Services.GetVideoAnalyticsConfigurationsResponse retVal = ((Ion.OnVif.Client.Services.Media)(this)).GetVideoAnalyticsConfigurations(inValue);
            // Returns the analytics Configurations array and drops the wrapper.
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Explicit Begin for the wrapped analytics request; callback and asyncState go to the
        /// channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetVideoAnalyticsConfigurations(Ion.OnVif.Client.Services.GetVideoAnalyticsConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoAnalyticsConfigurations(request, callback, asyncState);
        }
    }
}
