/*
 * Exposes a client for a remote Media contract, offering each operation in three calling styles: a
 * blocking call, a Begin/End pair, and an event-based ...Async method that later raises a
 * ...Completed event. Each profile-token overload wraps the token into a request message and
 * reaches the explicit interface member through a cast to Media. That member forwards the message
 * to base.Channel, and the typed array is then read from the response's Configurations field. The
 * event-based path runs through ClientBase.InvokeAsync, which calls an OnBegin adapter, then an
 * OnEnd adapter that boxes the result into an object array, and then posts an On...Completed
 * handler that turns that array into typed event arguments. Warning 1591, about public members
 * lacking XML documentation, is switched off here until the matching restore at the end.
 */
#pragma warning disable 1591

namespace Ion.OnVif.Client.Services {
    
    /// <summary>Media</summary>
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        
        /// <summary>
        /// Starts a non-blocking fetch of one audio output configuration by its token and returns
        /// at once. The outcome is handed to the completion callback together with userState,
        /// unchanged, so a caller can tell overlapping requests apart.
        /// </summary>
        public void GetAudioOutputConfigurationAsync(string ConfigurationToken, object userState) {
            // Each of the three delegates is built only while its field is still null, so repeated
            // calls reuse the same instances rather than allocating new ones every time.
            if ((this.onBeginGetAudioOutputConfigurationDelegate == null)) {
                this.onBeginGetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioOutputConfiguration);
            }
            if ((this.onEndGetAudioOutputConfigurationDelegate == null)) {
                this.onEndGetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioOutputConfiguration);
            }
            if ((this.onGetAudioOutputConfigurationCompletedDelegate == null)) {
                this.onGetAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputConfigurationCompleted);
            }
            // InvokeAsync starts the call with the begin delegate and the token packed into an
            // object array. It collects the reply with the end delegate and then posts the
            // completion callback with userState attached.
            base.InvokeAsync(this.onBeginGetAudioOutputConfigurationDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetAudioOutputConfigurationDelegate, this.onGetAudioOutputConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Media implementation that passes the request message straight to the channel,
        /// which performs the blocking remote call. Because it is explicit, it can be reached only
        /// through a Media-typed reference, which is how the string overload below calls it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleVideoEncoderConfigurationsResponse Ion.OnVif.Client.Services.Media.GetCompatibleVideoEncoderConfigurations(GetCompatibleVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoEncoderConfigurations(request);
        }
        
        /// <summary>
        /// Blocking call that wraps ProfileToken into a fresh request, sends it, and returns only
        /// the reply's Configurations array. Whatever the reply holds there, including null or an
        /// empty array, is passed through unchanged.
        /// </summary>
        public VideoEncoderConfiguration[] GetCompatibleVideoEncoderConfigurations(string ProfileToken) {
            GetCompatibleVideoEncoderConfigurationsRequest inValue = new GetCompatibleVideoEncoderConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            // The cast to Media is required. The request-message overload exists only as an
            // explicit interface member, so without the cast this call would not resolve to it.
            GetCompatibleVideoEncoderConfigurationsResponse retVal = ((Media)(this)).GetCompatibleVideoEncoderConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Explicit Begin member that starts the remote call on the channel. The callback and
        /// asyncState are handed on untouched, and the returned IAsyncResult must later be given to
        /// the matching End member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetCompatibleVideoEncoderConfigurations(GetCompatibleVideoEncoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleVideoEncoderConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts the same call from a bare profile token. The Advanced attribute makes editors
        /// hide it by default, in favour of the blocking and ...Async forms.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompatibleVideoEncoderConfigurations(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            GetCompatibleVideoEncoderConfigurationsRequest inValue = new GetCompatibleVideoEncoderConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            // Goes through the Media cast so the request reaches the explicit Begin member and,
            // from there, the channel.
            return ((Media)(this)).BeginGetCompatibleVideoEncoderConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member that waits until the call tied to result finishes and returns the
        /// whole response message. An error raised while the call ran is rethrown here rather than
        /// at Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleVideoEncoderConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetCompatibleVideoEncoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleVideoEncoderConfigurations(result);
        }
        
        /// <summary>
        /// Finishes a call started by either Begin overload, since both return the channel's own
        /// IAsyncResult, and then unwraps Configurations from the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoEncoderConfiguration[] EndGetCompatibleVideoEncoderConfigurations(System.IAsyncResult result) {
            GetCompatibleVideoEncoderConfigurationsResponse retVal = ((Media)(this)).EndGetCompatibleVideoEncoderConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Adapter matching ClientBase's BeginOperationDelegate. InvokeAsync passes the arguments
        /// as an object array, so index 0 must hold the profile token that the ...Async method
        /// packed there; a non-string in that slot would make the cast throw.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleVideoEncoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetCompatibleVideoEncoderConfigurations(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Adapter matching EndOperationDelegate. It wraps the typed array as the single element of
        /// an object array, which InvokeAsync then exposes as Results on the completion arguments.
        /// </summary>
        private object[] OnEndGetCompatibleVideoEncoderConfigurations(System.IAsyncResult result) {
            VideoEncoderConfiguration[] retVal = this.EndGetCompatibleVideoEncoderConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs when InvokeAsync posts completion, and state is the InvokeAsyncCompletedEventArgs
        /// that InvokeAsync built. If nothing has subscribed to the event, the result is dropped
        /// without notice.
        /// </summary>
        private void OnGetCompatibleVideoEncoderConfigurationsCompleted(object state) {
            if ((this.GetCompatibleVideoEncoderConfigurationsCompleted != null)) {
                // Copies Results, Error, Cancelled and UserState into this operation's own
                // event-argument type. Subscribers therefore see the reply, or the failure,
                // together with the state they passed in.
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleVideoEncoderConfigurationsCompleted(this, new GetCompatibleVideoEncoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience form that passes null as userState, so handlers cannot tell concurrent calls
        /// of this operation apart by their state.
        /// </summary>
        public void GetCompatibleVideoEncoderConfigurationsAsync(string ProfileToken) {
            this.GetCompatibleVideoEncoderConfigurationsAsync(ProfileToken, null);
        }
        
        /// <summary>
        /// Event-based entry point that returns immediately; the outcome arrives through
        /// GetCompatibleVideoEncoderConfigurationsCompleted. The chain runs OnBegin, then the
        /// public Begin, then the channel; after that, OnEnd and End; and finally the Completed
        /// handler, which raises the event.
        /// </summary>
        public void GetCompatibleVideoEncoderConfigurationsAsync(string ProfileToken, object userState) {
            if ((this.onBeginGetCompatibleVideoEncoderConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleVideoEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleVideoEncoderConfigurations);
            }
            if ((this.onEndGetCompatibleVideoEncoderConfigurationsDelegate == null)) {
                this.onEndGetCompatibleVideoEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleVideoEncoderConfigurations);
            }
            if ((this.onGetCompatibleVideoEncoderConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleVideoEncoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleVideoEncoderConfigurationsCompleted);
            }
            // The token goes into index 0 of the argument array, the slot that
            // OnBeginGetCompatibleVideoEncoderConfigurations reads it back from. Both sides must
            // change together if parameters are ever added.
            base.InvokeAsync(this.onBeginGetCompatibleVideoEncoderConfigurationsDelegate, new object[] {
                        ProfileToken}, this.onEndGetCompatibleVideoEncoderConfigurationsDelegate, this.onGetCompatibleVideoEncoderConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the video-source request message through the channel and blocks for the reply. It
        /// is reachable only through a Media reference.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleVideoSourceConfigurationsResponse Ion.OnVif.Client.Services.Media.GetCompatibleVideoSourceConfigurations(GetCompatibleVideoSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoSourceConfigurations(request);
        }
        
        /// <summary>
        /// Returns the VideoSourceConfiguration array carried in the reply's Configurations field
        /// for the given profile token, with no filtering or copying of its own.
        /// </summary>
        public VideoSourceConfiguration[] GetCompatibleVideoSourceConfigurations(string ProfileToken) {
            GetCompatibleVideoSourceConfigurationsRequest inValue = new GetCompatibleVideoSourceConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            // The cast to Media selects the explicit request-message member, since the class
            // itself exposes only this string overload for the operation.
            GetCompatibleVideoSourceConfigurationsResponse retVal = ((Media)(this)).GetCompatibleVideoSourceConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Channel-level Begin for video sources. The caller keeps the returned IAsyncResult and
        /// hands it to the End member to obtain the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetCompatibleVideoSourceConfigurations(GetCompatibleVideoSourceConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleVideoSourceConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the request from the token and starts the call without waiting. Pair it with
        /// EndGetCompatibleVideoSourceConfigurations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompatibleVideoSourceConfigurations(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            GetCompatibleVideoSourceConfigurationsRequest inValue = new GetCompatibleVideoSourceConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            return ((Media)(this)).BeginGetCompatibleVideoSourceConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the response message for result from the channel, waiting if it has not yet
        /// arrived.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleVideoSourceConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetCompatibleVideoSourceConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleVideoSourceConfigurations(result);
        }
        
        /// <summary>
        /// Unwraps the VideoSourceConfiguration array from the finished response. A null
        /// Configurations value comes back as null.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoSourceConfiguration[] EndGetCompatibleVideoSourceConfigurations(System.IAsyncResult result) {
            GetCompatibleVideoSourceConfigurationsResponse retVal = ((Media)(this)).EndGetCompatibleVideoSourceConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Reads the token back from slot 0 of the array that InvokeAsync received from
        /// GetCompatibleVideoSourceConfigurationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleVideoSourceConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetCompatibleVideoSourceConfigurations(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the typed array into a one-element object array, which is the shape ClientBase
        /// expects from an end operation.
        /// </summary>
        private object[] OnEndGetCompatibleVideoSourceConfigurations(System.IAsyncResult result) {
            VideoSourceConfiguration[] retVal = this.EndGetCompatibleVideoSourceConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCompatibleVideoSourceConfigurationsCompleted with typed arguments when there
        /// are subscribers; otherwise the finished call has no visible effect.
        /// </summary>
        private void OnGetCompatibleVideoSourceConfigurationsCompleted(object state) {
            if ((this.GetCompatibleVideoSourceConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleVideoSourceConfigurationsCompleted(this, new GetCompatibleVideoSourceConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Shorthand for the two-argument form with a null userState.
        /// </summary>
        public void GetCompatibleVideoSourceConfigurationsAsync(string ProfileToken) {
            this.GetCompatibleVideoSourceConfigurationsAsync(ProfileToken, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completion delegates for video sources on first use, then
        /// hands the call to InvokeAsync and returns without waiting for the reply.
        /// </summary>
        public void GetCompatibleVideoSourceConfigurationsAsync(string ProfileToken, object userState) {
            if ((this.onBeginGetCompatibleVideoSourceConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleVideoSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleVideoSourceConfigurations);
            }
            if ((this.onEndGetCompatibleVideoSourceConfigurationsDelegate == null)) {
                this.onEndGetCompatibleVideoSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleVideoSourceConfigurations);
            }
            if ((this.onGetCompatibleVideoSourceConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleVideoSourceConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleVideoSourceConfigurationsCompleted);
            }
            // The argument array holds only ProfileToken, matching the single read in
            // OnBeginGetCompatibleVideoSourceConfigurations.
            base.InvokeAsync(this.onBeginGetCompatibleVideoSourceConfigurationsDelegate, new object[] {
                        ProfileToken}, this.onEndGetCompatibleVideoSourceConfigurationsDelegate, this.onGetCompatibleVideoSourceConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the audio-encoder request message to the channel and returns its response as
        /// is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleAudioEncoderConfigurationsResponse Ion.OnVif.Client.Services.Media.GetCompatibleAudioEncoderConfigurations(GetCompatibleAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioEncoderConfigurations(request);
        }
        
        /// <summary>
        /// Blocking audio-encoder lookup. It wraps the token, sends it, and hands back the reply's
        /// Configurations array.
        /// </summary>
        public AudioEncoderConfiguration[] GetCompatibleAudioEncoderConfigurations(string ProfileToken) {
            GetCompatibleAudioEncoderConfigurationsRequest inValue = new GetCompatibleAudioEncoderConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            // This is routed through the explicit member via the Media cast, and that member then
            // calls the channel.
            GetCompatibleAudioEncoderConfigurationsResponse retVal = ((Media)(this)).GetCompatibleAudioEncoderConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Starts the audio-encoder call on the channel and returns the IAsyncResult that the End
        /// member needs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetCompatibleAudioEncoderConfigurations(GetCompatibleAudioEncoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleAudioEncoderConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Token-based Begin for audio encoders; callback and asyncState reach the channel
        /// unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompatibleAudioEncoderConfigurations(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            GetCompatibleAudioEncoderConfigurationsRequest inValue = new GetCompatibleAudioEncoderConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            return ((Media)(this)).BeginGetCompatibleAudioEncoderConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the audio-encoder response for result, waiting on the channel if needed and
        /// rethrowing any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleAudioEncoderConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetCompatibleAudioEncoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleAudioEncoderConfigurations(result);
        }
        
        /// <summary>
        /// Completes an audio-encoder call and returns just its Configurations array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioEncoderConfiguration[] EndGetCompatibleAudioEncoderConfigurations(System.IAsyncResult result) {
            GetCompatibleAudioEncoderConfigurationsResponse retVal = ((Media)(this)).EndGetCompatibleAudioEncoderConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Unpacks the token that GetCompatibleAudioEncoderConfigurationsAsync stored at index 0
        /// and starts the call.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleAudioEncoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetCompatibleAudioEncoderConfigurations(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the typed result so that it becomes element 0 of Results on the completion
        /// arguments.
        /// </summary>
        private object[] OnEndGetCompatibleAudioEncoderConfigurations(System.IAsyncResult result) {
            AudioEncoderConfiguration[] retVal = this.EndGetCompatibleAudioEncoderConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the posted InvokeAsyncCompletedEventArgs into
        /// GetCompatibleAudioEncoderConfigurationsCompletedEventArgs, but only when the event has
        /// handlers.
        /// </summary>
        private void OnGetCompatibleAudioEncoderConfigurationsCompleted(object state) {
            if ((this.GetCompatibleAudioEncoderConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleAudioEncoderConfigurationsCompleted(this, new GetCompatibleAudioEncoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the audio-encoder call with no user state attached.
        /// </summary>
        public void GetCompatibleAudioEncoderConfigurationsAsync(string ProfileToken) {
            this.GetCompatibleAudioEncoderConfigurationsAsync(ProfileToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other operations, using the three audio-encoder fields,
        /// followed by InvokeAsync.
        /// </summary>
        public void GetCompatibleAudioEncoderConfigurationsAsync(string ProfileToken, object userState) {
            if ((this.onBeginGetCompatibleAudioEncoderConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleAudioEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleAudioEncoderConfigurations);
            }
            if ((this.onEndGetCompatibleAudioEncoderConfigurationsDelegate == null)) {
                this.onEndGetCompatibleAudioEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleAudioEncoderConfigurations);
            }
            if ((this.onGetCompatibleAudioEncoderConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleAudioEncoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleAudioEncoderConfigurationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompatibleAudioEncoderConfigurationsDelegate, new object[] {
                        ProfileToken}, this.onEndGetCompatibleAudioEncoderConfigurationsDelegate, this.onGetCompatibleAudioEncoderConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the audio-source request message over the channel and blocks until the response
        /// comes back.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleAudioSourceConfigurationsResponse Ion.OnVif.Client.Services.Media.GetCompatibleAudioSourceConfigurations(GetCompatibleAudioSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioSourceConfigurations(request);
        }
        
        /// <summary>
        /// Blocking audio-source lookup that returns the reply's Configurations array for the given
        /// profile token.
        /// </summary>
        public AudioSourceConfiguration[] GetCompatibleAudioSourceConfigurations(string ProfileToken) {
            GetCompatibleAudioSourceConfigurationsRequest inValue = new GetCompatibleAudioSourceConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            GetCompatibleAudioSourceConfigurationsResponse retVal = ((Media)(this)).GetCompatibleAudioSourceConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Channel Begin for audio sources. It returns at once, with the work continuing until End
        /// is called.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetCompatibleAudioSourceConfigurations(GetCompatibleAudioSourceConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleAudioSourceConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the token into an audio-source request and begins the call through the Media cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompatibleAudioSourceConfigurations(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            GetCompatibleAudioSourceConfigurationsRequest inValue = new GetCompatibleAudioSourceConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            return ((Media)(this)).BeginGetCompatibleAudioSourceConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Retrieves the audio-source response tied to result from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleAudioSourceConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetCompatibleAudioSourceConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleAudioSourceConfigurations(result);
        }
        
        /// <summary>
        /// Ends an audio-source call and unwraps its Configurations array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioSourceConfiguration[] EndGetCompatibleAudioSourceConfigurations(System.IAsyncResult result) {
            GetCompatibleAudioSourceConfigurationsResponse retVal = ((Media)(this)).EndGetCompatibleAudioSourceConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Begin adapter for InvokeAsync that takes the audio-source token from slot 0 of inValues.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleAudioSourceConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetCompatibleAudioSourceConfigurations(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter that returns the audio-source array inside a one-element object array.
        /// </summary>
        private object[] OnEndGetCompatibleAudioSourceConfigurations(System.IAsyncResult result) {
            AudioSourceConfiguration[] retVal = this.EndGetCompatibleAudioSourceConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted completion for audio sources, which raises the event with the reply, error,
        /// cancellation flag and user state.
        /// </summary>
        private void OnGetCompatibleAudioSourceConfigurationsCompleted(object state) {
            if ((this.GetCompatibleAudioSourceConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleAudioSourceConfigurationsCompleted(this, new GetCompatibleAudioSourceConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null-userState overload for the audio-source event path.
        /// </summary>
        public void GetCompatibleAudioSourceConfigurationsAsync(string ProfileToken) {
            this.GetCompatibleAudioSourceConfigurationsAsync(ProfileToken, null);
        }
        
        /// <summary>
        /// Builds the audio-source delegates on first call only, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void GetCompatibleAudioSourceConfigurationsAsync(string ProfileToken, object userState) {
            if ((this.onBeginGetCompatibleAudioSourceConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleAudioSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleAudioSourceConfigurations);
            }
            if ((this.onEndGetCompatibleAudioSourceConfigurationsDelegate == null)) {
                this.onEndGetCompatibleAudioSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleAudioSourceConfigurations);
            }
            if ((this.onGetCompatibleAudioSourceConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleAudioSourceConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleAudioSourceConfigurationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompatibleAudioSourceConfigurationsDelegate, new object[] {
                        ProfileToken}, this.onEndGetCompatibleAudioSourceConfigurationsDelegate, this.onGetCompatibleAudioSourceConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the video-analytics request message to the channel and returns the response
        /// message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleVideoAnalyticsConfigurationsResponse Ion.OnVif.Client.Services.Media.GetCompatibleVideoAnalyticsConfigurations(GetCompatibleVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoAnalyticsConfigurations(request);
        }
        
        /// <summary>
        /// Blocking video-analytics lookup by profile token that yields the reply's Configurations
        /// array.
        /// </summary>
        public VideoAnalyticsConfiguration[] GetCompatibleVideoAnalyticsConfigurations(string ProfileToken) {
            GetCompatibleVideoAnalyticsConfigurationsRequest inValue = new GetCompatibleVideoAnalyticsConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            GetCompatibleVideoAnalyticsConfigurationsResponse retVal = ((Media)(this)).GetCompatibleVideoAnalyticsConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Begins the video-analytics call on the channel with the caller's callback and state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetCompatibleVideoAnalyticsConfigurations(GetCompatibleVideoAnalyticsConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleVideoAnalyticsConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Token-based Begin for video analytics, which builds the request and delegates through
        /// the Media cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompatibleVideoAnalyticsConfigurations(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            GetCompatibleVideoAnalyticsConfigurationsRequest inValue = new GetCompatibleVideoAnalyticsConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            return ((Media)(this)).BeginGetCompatibleVideoAnalyticsConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for and returns the video-analytics response belonging to result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleVideoAnalyticsConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetCompatibleVideoAnalyticsConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleVideoAnalyticsConfigurations(result);
        }
        
        /// <summary>
        /// Completes a video-analytics call and returns only the VideoAnalyticsConfiguration array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoAnalyticsConfiguration[] EndGetCompatibleVideoAnalyticsConfigurations(System.IAsyncResult result) {
            GetCompatibleVideoAnalyticsConfigurationsResponse retVal = ((Media)(this)).EndGetCompatibleVideoAnalyticsConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Recovers the profile token packed by GetCompatibleVideoAnalyticsConfigurationsAsync and
        /// begins the call.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleVideoAnalyticsConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetCompatibleVideoAnalyticsConfigurations(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the analytics result so that InvokeAsync can carry it through to the event
        /// arguments.
        /// </summary>
        private object[] OnEndGetCompatibleVideoAnalyticsConfigurations(System.IAsyncResult result) {
            VideoAnalyticsConfiguration[] retVal = this.EndGetCompatibleVideoAnalyticsConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCompatibleVideoAnalyticsConfigurationsCompleted only when it has handlers,
        /// built from the state that InvokeAsync posted.
        /// </summary>
        private void OnGetCompatibleVideoAnalyticsConfigurationsCompleted(object state) {
            if ((this.GetCompatibleVideoAnalyticsConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleVideoAnalyticsConfigurationsCompleted(this, new GetCompatibleVideoAnalyticsConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Video-analytics event call without user state.
        /// </summary>
        public void GetCompatibleVideoAnalyticsConfigurationsAsync(string ProfileToken) {
            this.GetCompatibleVideoAnalyticsConfigurationsAsync(ProfileToken, null);
        }
        
        /// <summary>
        /// Creates the analytics delegates lazily and queues the call; the result arrives only
        /// through the Completed event.
        /// </summary>
        public void GetCompatibleVideoAnalyticsConfigurationsAsync(string ProfileToken, object userState) {
            if ((this.onBeginGetCompatibleVideoAnalyticsConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleVideoAnalyticsConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleVideoAnalyticsConfigurations);
            }
            if ((this.onEndGetCompatibleVideoAnalyticsConfigurationsDelegate == null)) {
                this.onEndGetCompatibleVideoAnalyticsConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleVideoAnalyticsConfigurations);
            }
            if ((this.onGetCompatibleVideoAnalyticsConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleVideoAnalyticsConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleVideoAnalyticsConfigurationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompatibleVideoAnalyticsConfigurationsDelegate, new object[] {
                        ProfileToken}, this.onEndGetCompatibleVideoAnalyticsConfigurationsDelegate, this.onGetCompatibleVideoAnalyticsConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the metadata request message to the channel as a blocking call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleMetadataConfigurationsResponse Ion.OnVif.Client.Services.Media.GetCompatibleMetadataConfigurations(GetCompatibleMetadataConfigurationsRequest request) {
            return base.Channel.GetCompatibleMetadataConfigurations(request);
        }
        
        /// <summary>
        /// Blocking metadata lookup that returns the MetadataConfiguration array from the reply.
        /// </summary>
        public MetadataConfiguration[] GetCompatibleMetadataConfigurations(string ProfileToken) {
            GetCompatibleMetadataConfigurationsRequest inValue = new GetCompatibleMetadataConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            GetCompatibleMetadataConfigurationsResponse retVal = ((Media)(this)).GetCompatibleMetadataConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Starts the metadata call on the channel. The returned IAsyncResult must be given to the
        /// End member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetCompatibleMetadataConfigurations(GetCompatibleMetadataConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleMetadataConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds a metadata request from the token and begins it through the explicit member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompatibleMetadataConfigurations(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            GetCompatibleMetadataConfigurationsRequest inValue = new GetCompatibleMetadataConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            return ((Media)(this)).BeginGetCompatibleMetadataConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the metadata response for result, rethrowing any error the call produced.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleMetadataConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetCompatibleMetadataConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleMetadataConfigurations(result);
        }
        
        /// <summary>
        /// Ends a metadata call and unwraps its Configurations field.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MetadataConfiguration[] EndGetCompatibleMetadataConfigurations(System.IAsyncResult result) {
            GetCompatibleMetadataConfigurationsResponse retVal = ((Media)(this)).EndGetCompatibleMetadataConfigurations(result);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Takes the metadata token from inValues[0] and starts the call for InvokeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleMetadataConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetCompatibleMetadataConfigurations(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the metadata result as the single element of an object array.
        /// </summary>
        private object[] OnEndGetCompatibleMetadataConfigurations(System.IAsyncResult result) {
            MetadataConfiguration[] retVal = this.EndGetCompatibleMetadataConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Turns the posted completion state into metadata event arguments and raises the event
        /// when there are subscribers.
        /// </summary>
        private void OnGetCompatibleMetadataConfigurationsCompleted(object state) {
            if ((this.GetCompatibleMetadataConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleMetadataConfigurationsCompleted(this, new GetCompatibleMetadataConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Metadata event call with userState set to null.
        /// </summary>
        public void GetCompatibleMetadataConfigurationsAsync(string ProfileToken) {
            this.GetCompatibleMetadataConfigurationsAsync(ProfileToken, null);
        }
        
        /// <summary>
        /// Reuses or creates the three metadata delegates, then hands the call to InvokeAsync.
        /// </summary>
        public void GetCompatibleMetadataConfigurationsAsync(string ProfileToken, object userState) {
            if ((this.onBeginGetCompatibleMetadataConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleMetadataConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleMetadataConfigurations);
            }
            if ((this.onEndGetCompatibleMetadataConfigurationsDelegate == null)) {
                this.onEndGetCompatibleMetadataConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleMetadataConfigurations);
            }
            if ((this.onGetCompatibleMetadataConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleMetadataConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleMetadataConfigurationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompatibleMetadataConfigurationsDelegate, new object[] {
                        ProfileToken}, this.onEndGetCompatibleMetadataConfigurationsDelegate, this.onGetCompatibleMetadataConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the audio-output request message to the channel and blocks for the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompatibleAudioOutputConfigurationsResponse Ion.OnVif.Client.Services.Media.GetCompatibleAudioOutputConfigurations(GetCompatibleAudioOutputConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioOutputConfigurations(request);
        }
        
        /// <summary>
        /// Blocking audio-output lookup that returns the AudioOutputConfiguration array carried in
        /// the reply.
        /// </summary>
        public AudioOutputConfiguration[] GetCompatibleAudioOutputConfigurations(string ProfileToken) {
            GetCompatibleAudioOutputConfigurationsRequest inValue = new GetCompatibleAudioOutputConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            // The Media cast reaches the explicit request-message member, because the class
            // exposes only this token-based overload.
            GetCompatibleAudioOutputConfigurationsResponse retVal = ((Media)(this)).GetCompatibleAudioOutputConfigurations(inValue);
            return retVal.Configurations;
        }
        
        /// <summary>
        /// Begins the audio-output call on the channel. Callback and asyncState pass through, and
        /// the IAsyncResult returned identifies the call to its End member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.Media.BeginGetCompatibleAudioOutputConfigurations(GetCompatibleAudioOutputConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleAudioOutputConfigurations(request, callback, asyncState);
        }
    }
}

#pragma warning restore 1591
