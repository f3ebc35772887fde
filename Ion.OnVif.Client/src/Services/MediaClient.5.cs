/*
 * Sends media configuration requests to the service behind the Media contract and reads back
 * compatible audio output configurations and video source and video encoder configuration options,
 * with each call offered in up to three styles that all go through the WCF channel held by
 * ClientBase. Synchronous methods call base.Channel and block. Begin/End pairs pass the APM
 * callback and state through to the channel. The event-based XxxAsync methods hand private
 * OnBegin, OnEnd and OnCompleted callbacks to ClientBase.InvokeAsync, which boxes the arguments
 * into an object array, runs Begin and then End, and finally raises the matching Completed event.
 * Each OnBegin must read that array in the same order its XxxAsync wrote it.
 */
namespace Ion.OnVif.Client.Services {
    public partial class MediaClient : System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>, Ion.OnVif.Client.Services.Media {
        #pragma warning disable 1591
        /// <summary>
        /// Starts the call from a bare profile token by wrapping it in a
        /// GetCompatibleAudioOutputConfigurationsRequest. The callback and asyncState go through
        /// untouched, so the callback later receives the IAsyncResult that must be passed to
        /// EndGetCompatibleAudioOutputConfigurations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompatibleAudioOutputConfigurations(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.GetCompatibleAudioOutputConfigurationsRequest inValue = new Ion.OnVif.Client.Services.GetCompatibleAudioOutputConfigurationsRequest();
            inValue.ProfileToken = ProfileToken;
            // An explicitly implemented interface member can only be reached through an
            // interface-typed reference, so casting this to Media is what lets this string
            // overload reach the Begin that takes the request object.
            return ((Ion.OnVif.Client.Services.Media)(this)).BeginGetCompatibleAudioOutputConfigurations(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Implemented explicitly because the public End below has the same name and parameter list
        /// and differs only in return type, which C# cannot overload. This one returns the whole
        /// response message as the channel produced it, and any exception from the call surfaces
        /// here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetCompatibleAudioOutputConfigurationsResponse Ion.OnVif.Client.Services.Media.EndGetCompatibleAudioOutputConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleAudioOutputConfigurations(result);
        }
        
        /// <summary>
        /// Public form of the End call that returns the bare array. Pass it the IAsyncResult from
        /// BeginGetCompatibleAudioOutputConfigurations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.AudioOutputConfiguration[] EndGetCompatibleAudioOutputConfigurations(System.IAsyncResult result) {
            // The cast selects the explicit interface End above, and the Configurations property
            // then strips the response wrapper, so callers of this overload never handle the
            // message type.
            return ((Media)(this)).EndGetCompatibleAudioOutputConfigurations(result).Configurations;
        }
        
        /// <summary>
        /// InvokeAsync calls this with the array built in
        /// GetCompatibleAudioOutputConfigurationsAsync. Slot 0 holds the profile token. A string
        /// cast accepts null, so a null token is passed on to the Begin call rather than rejected
        /// here.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleAudioOutputConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetCompatibleAudioOutputConfigurations(ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single result in a one-element array. InvokeAsync passes this array on as
        /// e.Results, and OnGetCompatibleAudioOutputConfigurationsCompleted hands it to the event
        /// args constructor, so index 0 is the configuration array.
        /// </summary>
        private object[] OnEndGetCompatibleAudioOutputConfigurations(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.AudioOutputConfiguration[] retVal = this.EndGetCompatibleAudioOutputConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Called through the SendOrPostCallback once InvokeAsync has finished. The state argument
        /// is the completion args that InvokeAsync built. When no handler is attached, no event is
        /// raised and the outcome, including any error, is not reported anywhere.
        /// </summary>
        private void OnGetCompatibleAudioOutputConfigurationsCompleted(object state) {
            if ((this.GetCompatibleAudioOutputConfigurationsCompleted != null)) {
                // The cast relies on state being the InvokeAsyncCompletedEventArgs that ClientBase
                // passes to this callback. Results, Error, Cancelled and UserState are copied into
                // the operation-specific event args.
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleAudioOutputConfigurationsCompleted(this, new Ion.OnVif.Client.Services.GetCompatibleAudioOutputConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state, so handlers of overlapping calls cannot tell them apart by
        /// UserState.
        /// </summary>
        public void GetCompatibleAudioOutputConfigurationsAsync(string ProfileToken) {
            this.GetCompatibleAudioOutputConfigurationsAsync(ProfileToken, null);
        }
        
        /// <summary>
        /// Returns at once and reports through GetCompatibleAudioOutputConfigurationsCompleted. The
        /// userState value comes back unchanged as the event's UserState, which lets a handler
        /// match each result to its call.
        /// </summary>
        public void GetCompatibleAudioOutputConfigurationsAsync(string ProfileToken, object userState) {
            // The three delegates are created on first use and cached in fields, so later calls
            // reuse the same instances instead of allocating new ones each time.
            if ((this.onBeginGetCompatibleAudioOutputConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleAudioOutputConfigurationsDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginGetCompatibleAudioOutputConfigurations);
            }
            if ((this.onEndGetCompatibleAudioOutputConfigurationsDelegate == null)) {
                this.onEndGetCompatibleAudioOutputConfigurationsDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndGetCompatibleAudioOutputConfigurations);
            }
            if ((this.onGetCompatibleAudioOutputConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleAudioOutputConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleAudioOutputConfigurationsCompleted);
            }
            // InvokeAsync calls the begin delegate with this array, the end delegate when the
            // channel completes, and then the completed delegate through the synchronization
            // context captured for the call. Example:
            // GetCompatibleAudioOutputConfigurationsAsync("p1", 7) builds { "p1" }, OnBegin reads
            // "p1" from slot 0, and the handler later sees UserState 7.
            base.InvokeAsync(this.onBeginGetCompatibleAudioOutputConfigurationsDelegate, new object[] {
                        ProfileToken}, this.onEndGetCompatibleAudioOutputConfigurationsDelegate, this.onGetCompatibleAudioOutputConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call: sends the configuration and the ForcePersistence flag over the channel
        /// and returns when the service replies. A fault from the service comes back as an
        /// exception from this call, since there is no return value to carry it.
        /// </summary>
        public void SetVideoSourceConfiguration(Ion.OnVif.Client.Services.VideoSourceConfiguration Configuration, bool ForcePersistence) {
            base.Channel.SetVideoSourceConfiguration(Configuration, ForcePersistence);
        }
        
        /// <summary>
        /// Non-blocking start of the same request. Nothing is wrapped, so the arguments reach the
        /// channel exactly as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVideoSourceConfiguration(Ion.OnVif.Client.Services.VideoSourceConfiguration Configuration, bool ForcePersistence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoSourceConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by BeginSetVideoSourceConfiguration. It completes
        /// the call and rethrows any failure, and it returns nothing because the operation has no
        /// result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVideoSourceConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetVideoSourceConfiguration(result);
        }
        
        /// <summary>
        /// Unpacks in the order SetVideoSourceConfigurationAsync packed: slot 0 is the
        /// configuration and slot 1 the boxed flag. Unboxing with (bool) throws
        /// InvalidCastException if slot 1 holds anything other than a bool, so the two array
        /// layouts have to stay in step.
        /// </summary>
        private System.IAsyncResult OnBeginSetVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.VideoSourceConfiguration Configuration = ((Ion.OnVif.Client.Services.VideoSourceConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            return this.BeginSetVideoSourceConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        /// <summary>
        /// Calls End so that failures are thrown into InvokeAsync, which reports them as the
        /// event's Error. Then it returns null because there is no result to carry.
        /// </summary>
        private object[] OnEndSetVideoSourceConfiguration(System.IAsyncResult result) {
            this.EndSetVideoSourceConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Raises SetVideoSourceConfigurationCompleted with plain AsyncCompletedEventArgs, which
        /// carry only Error, Cancelled and UserState. Handlers must check Error to learn whether
        /// the call succeeded.
        /// </summary>
        private void OnSetVideoSourceConfigurationCompleted(object state) {
            if ((this.SetVideoSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetVideoSourceConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVideoSourceConfigurationAsync(Ion.OnVif.Client.Services.VideoSourceConfiguration Configuration, bool ForcePersistence) {
            this.SetVideoSourceConfigurationAsync(Configuration, ForcePersistence, null);
        }
        
        /// <summary>
        /// Example trace: SetVideoSourceConfigurationAsync(cfg, true, "tag") packs { cfg, true }.
        /// OnBeginSetVideoSourceConfiguration reads cfg and unboxes true,
        /// EndSetVideoSourceConfiguration finishes the call, and the handler receives UserState
        /// "tag", with Error set if the channel failed.
        /// </summary>
        public void SetVideoSourceConfigurationAsync(Ion.OnVif.Client.Services.VideoSourceConfiguration Configuration, bool ForcePersistence, object userState) {
            if ((this.onBeginSetVideoSourceConfigurationDelegate == null)) {
                this.onBeginSetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginSetVideoSourceConfiguration);
            }
            if ((this.onEndSetVideoSourceConfigurationDelegate == null)) {
                this.onEndSetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndSetVideoSourceConfiguration);
            }
            if ((this.onSetVideoSourceConfigurationCompletedDelegate == null)) {
                this.onSetVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoSourceConfigurationCompleted);
            }
            // The order Configuration then ForcePersistence is what
            // OnBeginSetVideoSourceConfiguration relies on. Reordering one side without the other
            // makes its casts fail.
            base.InvokeAsync(this.onBeginSetVideoSourceConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence}, this.onEndSetVideoSourceConfigurationDelegate, this.onSetVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as SetVideoSourceConfiguration but for a VideoEncoderConfiguration. The
        /// calling thread waits until the reply or a fault arrives.
        /// </summary>
        public void SetVideoEncoderConfiguration(Ion.OnVif.Client.Services.VideoEncoderConfiguration Configuration, bool ForcePersistence) {
            base.Channel.SetVideoEncoderConfiguration(Configuration, ForcePersistence);
        }
        
        /// <summary>
        /// Hands the callback and asyncState straight to the channel. The callback fires when the
        /// request completes, and it must call EndSetVideoEncoderConfiguration with the
        /// IAsyncResult it is given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVideoEncoderConfiguration(Ion.OnVif.Client.Services.VideoEncoderConfiguration Configuration, bool ForcePersistence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoEncoderConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVideoEncoderConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetVideoEncoderConfiguration(result);
        }
        
        /// <summary>
        /// Slot 1 must be the boxed bool packed by SetVideoEncoderConfigurationAsync. A null there
        /// fails the unboxing cast with a NullReferenceException before any request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginSetVideoEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.VideoEncoderConfiguration Configuration = ((Ion.OnVif.Client.Services.VideoEncoderConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            return this.BeginSetVideoEncoderConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        /// <summary>
        /// The End call is kept even though there is no result, because it is where a failed
        /// request turns into the exception that InvokeAsync records.
        /// </summary>
        private object[] OnEndSetVideoEncoderConfiguration(System.IAsyncResult result) {
            this.EndSetVideoEncoderConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Raised only if a handler is attached. The event args carry no result, just the error,
        /// cancellation flag and user state of this call.
        /// </summary>
        private void OnSetVideoEncoderConfigurationCompleted(object state) {
            if ((this.SetVideoEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetVideoEncoderConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVideoEncoderConfigurationAsync(Ion.OnVif.Client.Services.VideoEncoderConfiguration Configuration, bool ForcePersistence) {
            this.SetVideoEncoderConfigurationAsync(Configuration, ForcePersistence, null);
        }
        
        /// <summary>
        /// InvokeAsync tracks each call separately, so several encoder updates can be in flight at
        /// once. They share only the cached delegates, and each call's own data travels in its
        /// array and userState.
        /// </summary>
        public void SetVideoEncoderConfigurationAsync(Ion.OnVif.Client.Services.VideoEncoderConfiguration Configuration, bool ForcePersistence, object userState) {
            if ((this.onBeginSetVideoEncoderConfigurationDelegate == null)) {
                this.onBeginSetVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginSetVideoEncoderConfiguration);
            }
            if ((this.onEndSetVideoEncoderConfigurationDelegate == null)) {
                this.onEndSetVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndSetVideoEncoderConfiguration);
            }
            if ((this.onSetVideoEncoderConfigurationCompletedDelegate == null)) {
                this.onSetVideoEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoEncoderConfigurationCompleted);
            }
            // Example: SetVideoEncoderConfigurationAsync(enc, false, null) packs { enc, false },
            // and OnBeginSetVideoEncoderConfiguration unboxes false from slot 1.
            base.InvokeAsync(this.onBeginSetVideoEncoderConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence}, this.onEndSetVideoEncoderConfigurationDelegate, this.onSetVideoEncoderConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking setter for an AudioSourceConfiguration. The ForcePersistence flag is forwarded
        /// unchanged, and this code gives it no meaning of its own.
        /// </summary>
        public void SetAudioSourceConfiguration(Ion.OnVif.Client.Services.AudioSourceConfiguration Configuration, bool ForcePersistence) {
            base.Channel.SetAudioSourceConfiguration(Configuration, ForcePersistence);
        }
        
        /// <summary>
        /// Same APM passthrough as the other setters. The returned IAsyncResult belongs to the
        /// channel and must go back to EndSetAudioSourceConfiguration.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAudioSourceConfiguration(Ion.OnVif.Client.Services.AudioSourceConfiguration Configuration, bool ForcePersistence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioSourceConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAudioSourceConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetAudioSourceConfiguration(result);
        }
        
        /// <summary>
        /// Reads the configuration from slot 0 and the flag from slot 1, mirroring the array built
        /// in SetAudioSourceConfigurationAsync. A wrong type in slot 0 throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginSetAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.AudioSourceConfiguration Configuration = ((Ion.OnVif.Client.Services.AudioSourceConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            return this.BeginSetAudioSourceConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the audio source update yields nothing. Failures are thrown by the
        /// End call and reach the handler as Error.
        /// </summary>
        private object[] OnEndSetAudioSourceConfiguration(System.IAsyncResult result) {
            this.EndSetAudioSourceConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// The plain AsyncCompletedEventArgs here means the handler gets no payload, only success
        /// or failure through Error and Cancelled.
        /// </summary>
        private void OnSetAudioSourceConfigurationCompleted(object state) {
            if ((this.SetAudioSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioSourceConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAudioSourceConfigurationAsync(Ion.OnVif.Client.Services.AudioSourceConfiguration Configuration, bool ForcePersistence) {
            this.SetAudioSourceConfigurationAsync(Configuration, ForcePersistence, null);
        }
        
        /// <summary>
        /// Event-based form of the audio source update. It returns before the request is sent, and
        /// the outcome is raised on SetAudioSourceConfigurationCompleted.
        /// </summary>
        public void SetAudioSourceConfigurationAsync(Ion.OnVif.Client.Services.AudioSourceConfiguration Configuration, bool ForcePersistence, object userState) {
            if ((this.onBeginSetAudioSourceConfigurationDelegate == null)) {
                this.onBeginSetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginSetAudioSourceConfiguration);
            }
            if ((this.onEndSetAudioSourceConfigurationDelegate == null)) {
                this.onEndSetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndSetAudioSourceConfiguration);
            }
            if ((this.onSetAudioSourceConfigurationCompletedDelegate == null)) {
                this.onSetAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioSourceConfigurationCompleted);
            }
            // The boxed ForcePersistence at index 1 must be unboxed as bool by
            // OnBeginSetAudioSourceConfiguration, so both places must keep the same index.
            base.InvokeAsync(this.onBeginSetAudioSourceConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence}, this.onEndSetAudioSourceConfigurationDelegate, this.onSetAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking setter for an AudioEncoderConfiguration that passes both arguments straight to
        /// the channel.
        /// </summary>
        public void SetAudioEncoderConfiguration(Ion.OnVif.Client.Services.AudioEncoderConfiguration Configuration, bool ForcePersistence) {
            base.Channel.SetAudioEncoderConfiguration(Configuration, ForcePersistence);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAudioEncoderConfiguration(Ion.OnVif.Client.Services.AudioEncoderConfiguration Configuration, bool ForcePersistence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioEncoderConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAudioEncoderConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetAudioEncoderConfiguration(result);
        }
        
        /// <summary>
        /// Same unpacking order as the other setters: configuration at index 0, flag at index 1, as
        /// written by SetAudioEncoderConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetAudioEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.AudioEncoderConfiguration Configuration = ((Ion.OnVif.Client.Services.AudioEncoderConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            return this.BeginSetAudioEncoderConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        /// <summary>
        /// No result to wrap, so null is returned after End has confirmed the call or thrown its
        /// failure.
        /// </summary>
        private object[] OnEndSetAudioEncoderConfiguration(System.IAsyncResult result) {
            this.EndSetAudioEncoderConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Builds AsyncCompletedEventArgs from the completion state, so the handler sees the error,
        /// cancellation flag and user state and no result.
        /// </summary>
        private void OnSetAudioEncoderConfigurationCompleted(object state) {
            if ((this.SetAudioEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioEncoderConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAudioEncoderConfigurationAsync(Ion.OnVif.Client.Services.AudioEncoderConfiguration Configuration, bool ForcePersistence) {
            this.SetAudioEncoderConfigurationAsync(Configuration, ForcePersistence, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the begin, end and completed delegates for the audio encoder
        /// update, then starts it through InvokeAsync.
        /// </summary>
        public void SetAudioEncoderConfigurationAsync(Ion.OnVif.Client.Services.AudioEncoderConfiguration Configuration, bool ForcePersistence, object userState) {
            if ((this.onBeginSetAudioEncoderConfigurationDelegate == null)) {
                this.onBeginSetAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginSetAudioEncoderConfiguration);
            }
            if ((this.onEndSetAudioEncoderConfigurationDelegate == null)) {
                this.onEndSetAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndSetAudioEncoderConfiguration);
            }
            if ((this.onSetAudioEncoderConfigurationCompletedDelegate == null)) {
                this.onSetAudioEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioEncoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetAudioEncoderConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence}, this.onEndSetAudioEncoderConfigurationDelegate, this.onSetAudioEncoderConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking setter for a VideoAnalyticsConfiguration. A service fault is raised here as an
        /// exception.
        /// </summary>
        public void SetVideoAnalyticsConfiguration(Ion.OnVif.Client.Services.VideoAnalyticsConfiguration Configuration, bool ForcePersistence) {
            base.Channel.SetVideoAnalyticsConfiguration(Configuration, ForcePersistence);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVideoAnalyticsConfiguration(Ion.OnVif.Client.Services.VideoAnalyticsConfiguration Configuration, bool ForcePersistence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoAnalyticsConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVideoAnalyticsConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetVideoAnalyticsConfiguration(result);
        }
        
        /// <summary>
        /// Unboxes the flag from slot 1 and casts slot 0 to VideoAnalyticsConfiguration. A null
        /// configuration passes the cast and is sent as is.
        /// </summary>
        private System.IAsyncResult OnBeginSetVideoAnalyticsConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.VideoAnalyticsConfiguration Configuration = ((Ion.OnVif.Client.Services.VideoAnalyticsConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            return this.BeginSetVideoAnalyticsConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }
        
        /// <summary>
        /// Calls End to complete the analytics update, then returns null because there is no result
        /// to pass on.
        /// </summary>
        private object[] OnEndSetVideoAnalyticsConfiguration(System.IAsyncResult result) {
            this.EndSetVideoAnalyticsConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Reports the analytics update to SetVideoAnalyticsConfigurationCompleted handlers, if any
        /// are attached.
        /// </summary>
        private void OnSetVideoAnalyticsConfigurationCompleted(object state) {
            if ((this.SetVideoAnalyticsConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetVideoAnalyticsConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVideoAnalyticsConfigurationAsync(Ion.OnVif.Client.Services.VideoAnalyticsConfiguration Configuration, bool ForcePersistence) {
            this.SetVideoAnalyticsConfigurationAsync(Configuration, ForcePersistence, null);
        }
        
        /// <summary>
        /// Example: SetVideoAnalyticsConfigurationAsync(a, true, 3) packs { a, true }, and the
        /// handler later receives UserState 3 with Error null on success.
        /// </summary>
        public void SetVideoAnalyticsConfigurationAsync(Ion.OnVif.Client.Services.VideoAnalyticsConfiguration Configuration, bool ForcePersistence, object userState) {
            if ((this.onBeginSetVideoAnalyticsConfigurationDelegate == null)) {
                this.onBeginSetVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginSetVideoAnalyticsConfiguration);
            }
            if ((this.onEndSetVideoAnalyticsConfigurationDelegate == null)) {
                this.onEndSetVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndSetVideoAnalyticsConfiguration);
            }
            if ((this.onSetVideoAnalyticsConfigurationCompletedDelegate == null)) {
                this.onSetVideoAnalyticsConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoAnalyticsConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetVideoAnalyticsConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence}, this.onEndSetVideoAnalyticsConfigurationDelegate, this.onSetVideoAnalyticsConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking setter for a MetadataConfiguration with the same argument pair as the other
        /// setters.
        /// </summary>
        public void SetMetadataConfiguration(Ion.OnVif.Client.Services.MetadataConfiguration Configuration, bool ForcePersistence) {
            base.Channel.SetMetadataConfiguration(Configuration, ForcePersistence);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetMetadataConfiguration(Ion.OnVif.Client.Services.MetadataConfiguration Configuration, bool ForcePersistence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetMetadataConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetMetadataConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetMetadataConfiguration(result);
        }
        
        /// <summary>
        /// Slot order matches SetMetadataConfigurationAsync: the configuration first, then the
        /// boxed flag.
        /// </summary>
        private System.IAsyncResult OnBeginSetMetadataConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.MetadataConfiguration Configuration = ((Ion.OnVif.Client.Services.MetadataConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            return this.BeginSetMetadataConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }

        /// <summary>
        /// Null is returned because the metadata update has no result. Any failure has already been
        /// thrown by the End call at this point.
        /// </summary>
        private object[] OnEndSetMetadataConfiguration(System.IAsyncResult result) {
            this.EndSetMetadataConfiguration(result);
            return null;
        }

        /// <summary>
        /// Completion for the metadata update. Without a handler, the Error from a failed request
        /// goes unobserved.
        /// </summary>
        private void OnSetMetadataConfigurationCompleted(object state) {
            if ((this.SetMetadataConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetMetadataConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetMetadataConfigurationAsync(Ion.OnVif.Client.Services.MetadataConfiguration Configuration, bool ForcePersistence) {
            this.SetMetadataConfigurationAsync(Configuration, ForcePersistence, null);
        }
        
        /// <summary>
        /// Starts the metadata update without blocking, using the same cached-delegate and
        /// InvokeAsync path as the other setters.
        /// </summary>
        public void SetMetadataConfigurationAsync(Ion.OnVif.Client.Services.MetadataConfiguration Configuration, bool ForcePersistence, object userState) {
            if ((this.onBeginSetMetadataConfigurationDelegate == null)) {
                this.onBeginSetMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginSetMetadataConfiguration);
            }
            if ((this.onEndSetMetadataConfigurationDelegate == null)) {
                this.onEndSetMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndSetMetadataConfiguration);
            }
            if ((this.onSetMetadataConfigurationCompletedDelegate == null)) {
                this.onSetMetadataConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetMetadataConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetMetadataConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence}, this.onEndSetMetadataConfigurationDelegate, this.onSetMetadataConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking setter for an AudioOutputConfiguration. It uses the same type that
        /// EndGetCompatibleAudioOutputConfigurations returns, so an entry from that array can be
        /// passed here.
        /// </summary>
        public void SetAudioOutputConfiguration(Ion.OnVif.Client.Services.AudioOutputConfiguration Configuration, bool ForcePersistence) {
            base.Channel.SetAudioOutputConfiguration(Configuration, ForcePersistence);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAudioOutputConfiguration(Ion.OnVif.Client.Services.AudioOutputConfiguration Configuration, bool ForcePersistence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioOutputConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAudioOutputConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetAudioOutputConfiguration(result);
        }
        
        /// <summary>
        /// Casts slot 0 to AudioOutputConfiguration and unboxes slot 1, following the packing in
        /// SetAudioOutputConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.AudioOutputConfiguration Configuration = ((Ion.OnVif.Client.Services.AudioOutputConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            return this.BeginSetAudioOutputConfiguration(Configuration, ForcePersistence, callback, asyncState);
        }

        /// <summary>
        /// Returns null after End completes, because the audio output update produces no value.
        /// </summary>
        private object[] OnEndSetAudioOutputConfiguration(System.IAsyncResult result) {
            this.EndSetAudioOutputConfiguration(result);
            return null;
        }

        /// <summary>
        /// Raises SetAudioOutputConfigurationCompleted with no result, only the error, cancellation
        /// flag and user state.
        /// </summary>
        private void OnSetAudioOutputConfigurationCompleted(object state) {
            if ((this.SetAudioOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioOutputConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAudioOutputConfigurationAsync(Ion.OnVif.Client.Services.AudioOutputConfiguration Configuration, bool ForcePersistence) {
            this.SetAudioOutputConfigurationAsync(Configuration, ForcePersistence, null);
        }
        
        /// <summary>
        /// Event-based audio output update: caches its three delegates, then packs { Configuration,
        /// ForcePersistence } for InvokeAsync.
        /// </summary>
        public void SetAudioOutputConfigurationAsync(Ion.OnVif.Client.Services.AudioOutputConfiguration Configuration, bool ForcePersistence, object userState) {
            if ((this.onBeginSetAudioOutputConfigurationDelegate == null)) {
                this.onBeginSetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginSetAudioOutputConfiguration);
            }
            if ((this.onEndSetAudioOutputConfigurationDelegate == null)) {
                this.onEndSetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndSetAudioOutputConfiguration);
            }
            if ((this.onSetAudioOutputConfigurationCompletedDelegate == null)) {
                this.onSetAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioOutputConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetAudioOutputConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence}, this.onEndSetAudioOutputConfigurationDelegate, this.onSetAudioOutputConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the configuration token and profile token straight to the channel and returns the
        /// options object that the channel produces, blocking until then.
        /// </summary>
        public Ion.OnVif.Client.Services.VideoSourceConfigurationOptions GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetVideoSourceConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        /// <summary>
        /// APM start of the options query. The channel receives both tokens in the same order as
        /// the synchronous call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSourceConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the options object directly from the channel. Unlike the compatible audio output
        /// End, there is no response wrapper to strip.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.VideoSourceConfigurationOptions EndGetVideoSourceConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSourceConfigurationOptions(result);
        }
        
        /// <summary>
        /// Both slots are strings, so a swapped packing order would not fail any cast here, and the
        /// tokens would quietly reach the service in each other's places. Slot 0 is the
        /// configuration token and slot 1 the profile token, matching
        /// GetVideoSourceConfigurationOptionsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoSourceConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            string ProfileToken = ((string)(inValues[1]));
            return this.BeginGetVideoSourceConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the options object in a one-element array, which InvokeAsync delivers to the
        /// completed callback as e.Results.
        /// </summary>
        private object[] OnEndGetVideoSourceConfigurationOptions(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.VideoSourceConfigurationOptions retVal = this.EndGetVideoSourceConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes e.Results, the one-element array from OnEndGetVideoSourceConfigurationOptions, to
        /// GetVideoSourceConfigurationOptionsCompletedEventArgs1 together with the error,
        /// cancellation flag and user state.
        /// </summary>
        private void OnGetVideoSourceConfigurationOptionsCompleted(object state) {
            if ((this.GetVideoSourceConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourceConfigurationOptionsCompleted(this, new Ion.OnVif.Client.Services.GetVideoSourceConfigurationOptionsCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVideoSourceConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            this.GetVideoSourceConfigurationOptionsAsync(ConfigurationToken, ProfileToken, null);
        }
        
        /// <summary>
        /// Example: GetVideoSourceConfigurationOptionsAsync("c1", "p1", null) packs { "c1", "p1" },
        /// OnBegin reads "c1" as ConfigurationToken and "p1" as ProfileToken, and the handler
        /// receives the resulting options.
        /// </summary>
        public void GetVideoSourceConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken, object userState) {
            if ((this.onBeginGetVideoSourceConfigurationOptionsDelegate == null)) {
                this.onBeginGetVideoSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.BeginOperationDelegate(this.OnBeginGetVideoSourceConfigurationOptions);
            }
            if ((this.onEndGetVideoSourceConfigurationOptionsDelegate == null)) {
                this.onEndGetVideoSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.EndOperationDelegate(this.OnEndGetVideoSourceConfigurationOptions);
            }
            if ((this.onGetVideoSourceConfigurationOptionsCompletedDelegate == null)) {
                this.onGetVideoSourceConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceConfigurationOptionsCompleted);
            }
            // Keep ConfigurationToken before ProfileToken here, because
            // OnBeginGetVideoSourceConfigurationOptions reads them by index with no type check
            // that could catch a swap.
            base.InvokeAsync(this.onBeginGetVideoSourceConfigurationOptionsDelegate, new object[] {
                        ConfigurationToken,
                        ProfileToken}, this.onEndGetVideoSourceConfigurationOptionsDelegate, this.onGetVideoSourceConfigurationOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query for video encoder configuration options, forwarding both tokens unchanged
        /// to the channel.
        /// </summary>
        public Ion.OnVif.Client.Services.VideoEncoderConfigurationOptions GetVideoEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetVideoEncoderConfigurationOptions(ConfigurationToken, ProfileToken);
        }
        
        /// <summary>
        /// APM start of the encoder options query. The callback must finish it with
        /// EndGetVideoEncoderConfigurationOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoEncoderConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.VideoEncoderConfigurationOptions EndGetVideoEncoderConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetVideoEncoderConfigurationOptions(result);
        }
        
        /// <summary>
        /// Reads the configuration token from slot 0 and the profile token from slot 1. Since both
        /// are strings, the order is only held by convention with the code that packs the array.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoEncoderConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            string ProfileToken = ((string)(inValues[1]));
            return this.BeginGetVideoEncoderConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }
        
        /// <summary>
        /// Places the encoder options in slot 0 of a new array, so the completion handler finds
        /// them in e.Results.
        /// </summary>
        private object[] OnEndGetVideoEncoderConfigurationOptions(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.VideoEncoderConfigurationOptions retVal = this.EndGetVideoEncoderConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetVideoEncoderConfigurationOptionsCompletedEventArgs from the completion state
        /// and raises the event when a handler is attached. Otherwise the options and any error are
        /// dropped.
        /// </summary>
        private void OnGetVideoEncoderConfigurationOptionsCompleted(object state) {
            if ((this.GetVideoEncoderConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Ion.OnVif.Client.Services.Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoEncoderConfigurationOptionsCompleted(this, new Ion.OnVif.Client.Services.GetVideoEncoderConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        #pragma warning restore 1591
    }
}
