/*
 * Exposes calls of a Media service contract in three styles, all of which end at the channel that
 * ClientBase provides: a blocking method, a Begin/End pair, and an event-based ...Async method
 * with a matching Completed event. An ...Async method builds an object array of arguments and
 * passes it to ClientBase.InvokeAsync along with three delegates that are created on first use.
 * InvokeAsync calls the private OnBegin... adapter, which unpacks the array into the Begin call.
 * It then calls the OnEnd... adapter, which gathers the End call's results into a new array, and
 * finally posts the On...Completed handler to the synchronization context captured at the call.
 * That handler wraps the results, error, cancel flag and user state in event args and raises the
 * Completed event only when something is subscribed. GetGuaranteedNumberOfVideoEncoderInstances
 * differs by returning three out values plus a return value, and the start, stop and
 * synchronization-point operations carry no results at all.
 */
namespace Ion.OnVif.Client.Services {
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {

        /// <summary>
        /// Passes a null user state, so the UserState on the Completed event is null and
        /// overlapping calls cannot be told apart by it.
        /// </summary>
        public void GetVideoEncoderConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            this.GetVideoEncoderConfigurationOptionsAsync(ConfigurationToken, ProfileToken, null);
        }

        /// <summary>
        /// Returns at once without a value; the outcome arrives later through the completed handler
        /// wired below.
        /// </summary>
        public void GetVideoEncoderConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken, object userState) {
            // Each of the three delegates is built on the first call and kept in a field, so later
            // calls reuse it instead of allocating a new one; each field is checked on its own.
            if ((this.onBeginGetVideoEncoderConfigurationOptionsDelegate == null)) {
                this.onBeginGetVideoEncoderConfigurationOptionsDelegate = new BeginOperationDelegate(this.OnBeginGetVideoEncoderConfigurationOptions);
            }
            if ((this.onEndGetVideoEncoderConfigurationOptionsDelegate == null)) {
                this.onEndGetVideoEncoderConfigurationOptionsDelegate = new EndOperationDelegate(this.OnEndGetVideoEncoderConfigurationOptions);
            }
            // InvokeAsync posts this callback to the synchronization context captured when the
            // call started, after the End step has run, so the Completed event is raised there,
            // for example on a UI thread when called from one.
            if ((this.onGetVideoEncoderConfigurationOptionsCompletedDelegate == null)) {
                this.onGetVideoEncoderConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoEncoderConfigurationOptionsCompleted);
            }
            // The array order must match the indexes the OnBegin adapter reads: ConfigurationToken
            // at 0 and ProfileToken at 1. Both are strings, so swapping them here would not fail a
            // cast; each token would simply be sent in the other's place.
            base.InvokeAsync(this.onBeginGetVideoEncoderConfigurationOptionsDelegate, new object[] {
                        ConfigurationToken,
                        ProfileToken}, this.onEndGetVideoEncoderConfigurationOptionsDelegate, this.onGetVideoEncoderConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks until the channel call returns; any exception the channel throws reaches the
        /// caller directly.
        /// </summary>
        public AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioSourceConfigurationOptions(ConfigurationToken, ProfileToken);
        }

        /// <summary>
        /// Begin half of the IAsyncResult pattern: callback and asyncState go straight to the
        /// channel, and the returned IAsyncResult must later be handed to
        /// EndGetAudioSourceConfigurationOptions to obtain the result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSourceConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Takes the IAsyncResult from the matching Begin call; errors from the remote call are
        /// rethrown here when the result is collected.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioSourceConfigurationOptions EndGetAudioSourceConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSourceConfigurationOptions(result);
        }

        /// <summary>
        /// Used by InvokeAsync to unpack, by position, the array built in
        /// GetAudioSourceConfigurationOptionsAsync. For a call with ("cfg", "prof"), index 0 gives
        /// "cfg" and index 1 gives "prof"; a null element casts to a null string without error.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioSourceConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            string ProfileToken = ((string)(inValues[1]));
            return this.BeginGetAudioSourceConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Wraps the single result in a one-element array, which InvokeAsync passes on as the
        /// Results of the state it posts to the completed handler.
        /// </summary>
        private object[] OnEndGetAudioSourceConfigurationOptions(System.IAsyncResult result) {
            AudioSourceConfigurationOptions retVal = this.EndGetAudioSourceConfigurationOptions(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Runs on the context captured by InvokeAsync. With no subscriber, the outcome, including
        /// any error, is dropped without notice.
        /// </summary>
        private void OnGetAudioSourceConfigurationOptionsCompleted(object state) {
            if ((this.GetAudioSourceConfigurationOptionsCompleted != null)) {
                // The state posted by InvokeAsync is an InvokeAsyncCompletedEventArgs; its
                // Results, Error, Cancelled and UserState are handed to this operation's own event
                // args type.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioSourceConfigurationOptionsCompleted(this, new GetAudioSourceConfigurationOptionsCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Same as the three-argument overload with a null user state.
        /// </summary>
        public void GetAudioSourceConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            this.GetAudioSourceConfigurationOptionsAsync(ConfigurationToken, ProfileToken, null);
        }

        /// <summary>
        /// Follows the same lazy setup as the video encoder method above, but with its own fields,
        /// so audio source calls never reuse another operation's adapters.
        /// </summary>
        public void GetAudioSourceConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken, object userState) {
            if ((this.onBeginGetAudioSourceConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioSourceConfigurationOptionsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioSourceConfigurationOptions);
            }
            if ((this.onEndGetAudioSourceConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioSourceConfigurationOptionsDelegate = new EndOperationDelegate(this.OnEndGetAudioSourceConfigurationOptions);
            }
            if ((this.onGetAudioSourceConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioSourceConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourceConfigurationOptionsCompleted);
            }
            // ConfigurationToken comes first and ProfileToken second, matching the reads in
            // OnBeginGetAudioSourceConfigurationOptions.
            base.InvokeAsync(this.onBeginGetAudioSourceConfigurationOptionsDelegate, new object[] {
                        ConfigurationToken,
                        ProfileToken}, this.onEndGetAudioSourceConfigurationOptionsDelegate, this.onGetAudioSourceConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking variant; exceptions from the channel propagate to the caller.
        /// </summary>
        public AudioEncoderConfigurationOptions GetAudioEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioEncoderConfigurationOptions(ConfigurationToken, ProfileToken);
        }

        /// <summary>
        /// The returned IAsyncResult must be passed to EndGetAudioEncoderConfigurationOptions to
        /// collect the options.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioEncoderConfigurationOptions(string ConfigurationToken, string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioEncoderConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Needs the IAsyncResult from the matching Begin call; remote errors are rethrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioEncoderConfigurationOptions EndGetAudioEncoderConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioEncoderConfigurationOptions(result);
        }

        /// <summary>
        /// Reads the tokens from positions 0 and 1, the order
        /// GetAudioEncoderConfigurationOptionsAsync stores them in.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioEncoderConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            string ProfileToken = ((string)(inValues[1]));
            return this.BeginGetAudioEncoderConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// The result sits at position 0 of a one-element array, which becomes the Results of the
        /// posted completion state.
        /// </summary>
        private object[] OnEndGetAudioEncoderConfigurationOptions(System.IAsyncResult result) {
            AudioEncoderConfigurationOptions retVal = this.EndGetAudioEncoderConfigurationOptions(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Builds GetAudioEncoderConfigurationOptionsCompletedEventArgs from the posted state; if
        /// nothing is subscribed, the result and any error are discarded.
        /// </summary>
        private void OnGetAudioEncoderConfigurationOptionsCompleted(object state) {
            if ((this.GetAudioEncoderConfigurationOptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioEncoderConfigurationOptionsCompleted(this, new GetAudioEncoderConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetAudioEncoderConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            this.GetAudioEncoderConfigurationOptionsAsync(ConfigurationToken, ProfileToken, null);
        }

        /// <summary>
        /// Creates the begin, end and completion delegates once per client instance and then reuses
        /// them.
        /// </summary>
        public void GetAudioEncoderConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken, object userState) {
            if ((this.onBeginGetAudioEncoderConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioEncoderConfigurationOptionsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioEncoderConfigurationOptions);
            }
            if ((this.onEndGetAudioEncoderConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioEncoderConfigurationOptionsDelegate = new EndOperationDelegate(this.OnEndGetAudioEncoderConfigurationOptions);
            }
            if ((this.onGetAudioEncoderConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioEncoderConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioEncoderConfigurationOptionsCompleted);
            }
            // The array holds ConfigurationToken then ProfileToken;
            // OnBeginGetAudioEncoderConfigurationOptions depends on that order.
            base.InvokeAsync(this.onBeginGetAudioEncoderConfigurationOptionsDelegate, new object[] {
                        ConfigurationToken,
                        ProfileToken}, this.onEndGetAudioEncoderConfigurationOptionsDelegate, this.onGetAudioEncoderConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call for metadata configuration options; exceptions from the channel reach the
        /// caller.
        /// </summary>
        public MetadataConfigurationOptions GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetMetadataConfigurationOptions(ConfigurationToken, ProfileToken);
        }

        /// <summary>
        /// Begin half of the IAsyncResult pair; the result must be collected through
        /// EndGetMetadataConfigurationOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMetadataConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Rethrows any error from the remote call when the result is collected.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MetadataConfigurationOptions EndGetMetadataConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetMetadataConfigurationOptions(result);
        }

        /// <summary>
        /// Unpacks the two string tokens from the fixed positions set by
        /// GetMetadataConfigurationOptionsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetMetadataConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            string ProfileToken = ((string)(inValues[1]));
            return this.BeginGetMetadataConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// One-element result array; position 0 holds the MetadataConfigurationOptions.
        /// </summary>
        private object[] OnEndGetMetadataConfigurationOptions(System.IAsyncResult result) {
            MetadataConfigurationOptions retVal = this.EndGetMetadataConfigurationOptions(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetMetadataConfigurationOptionsCompleted only when it has a subscriber.
        /// </summary>
        private void OnGetMetadataConfigurationOptionsCompleted(object state) {
            if ((this.GetMetadataConfigurationOptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMetadataConfigurationOptionsCompleted(this, new GetMetadataConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetMetadataConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            this.GetMetadataConfigurationOptionsAsync(ConfigurationToken, ProfileToken, null);
        }

        /// <summary>
        /// Lazily creates and caches the three delegates, as in the other Async methods.
        /// </summary>
        public void GetMetadataConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken, object userState) {
            if ((this.onBeginGetMetadataConfigurationOptionsDelegate == null)) {
                this.onBeginGetMetadataConfigurationOptionsDelegate = new BeginOperationDelegate(this.OnBeginGetMetadataConfigurationOptions);
            }
            if ((this.onEndGetMetadataConfigurationOptionsDelegate == null)) {
                this.onEndGetMetadataConfigurationOptionsDelegate = new EndOperationDelegate(this.OnEndGetMetadataConfigurationOptions);
            }
            if ((this.onGetMetadataConfigurationOptionsCompletedDelegate == null)) {
                this.onGetMetadataConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetadataConfigurationOptionsCompleted);
            }
            // Argument order must stay ConfigurationToken, ProfileToken to match the indexes read
            // in OnBeginGetMetadataConfigurationOptions.
            base.InvokeAsync(this.onBeginGetMetadataConfigurationOptionsDelegate, new object[] {
                        ConfigurationToken,
                        ProfileToken}, this.onEndGetMetadataConfigurationOptionsDelegate, this.onGetMetadataConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call for audio output configuration options.
        /// </summary>
        public AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken) {
            return base.Channel.GetAudioOutputConfigurationOptions(ConfigurationToken, ProfileToken);
        }

        /// <summary>
        /// Begin half; pair it with EndGetAudioOutputConfigurationOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Remote errors are rethrown here when the result is collected.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioOutputConfigurationOptions EndGetAudioOutputConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputConfigurationOptions(result);
        }

        /// <summary>
        /// Reads ConfigurationToken from index 0 and ProfileToken from index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioOutputConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            string ProfileToken = ((string)(inValues[1]));
            return this.BeginGetAudioOutputConfigurationOptions(ConfigurationToken, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Places the result at position 0 of the array that InvokeAsync carries to the completed
        /// handler.
        /// </summary>
        private object[] OnEndGetAudioOutputConfigurationOptions(System.IAsyncResult result) {
            AudioOutputConfigurationOptions retVal = this.EndGetAudioOutputConfigurationOptions(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Uses GetAudioOutputConfigurationOptionsCompletedEventArgs1, the type named here, and
        /// does nothing if no handler is attached.
        /// </summary>
        private void OnGetAudioOutputConfigurationOptionsCompleted(object state) {
            if ((this.GetAudioOutputConfigurationOptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioOutputConfigurationOptionsCompleted(this, new GetAudioOutputConfigurationOptionsCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetAudioOutputConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken) {
            this.GetAudioOutputConfigurationOptionsAsync(ConfigurationToken, ProfileToken, null);
        }

        /// <summary>
        /// Lazily creates the delegates, each in its own field, for this operation.
        /// </summary>
        public void GetAudioOutputConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken, object userState) {
            if ((this.onBeginGetAudioOutputConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioOutputConfigurationOptionsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioOutputConfigurationOptions);
            }
            if ((this.onEndGetAudioOutputConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioOutputConfigurationOptionsDelegate = new EndOperationDelegate(this.OnEndGetAudioOutputConfigurationOptions);
            }
            if ((this.onGetAudioOutputConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioOutputConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputConfigurationOptionsCompleted);
            }
            // ConfigurationToken, then ProfileToken, in the order
            // OnBeginGetAudioOutputConfigurationOptions reads them.
            base.InvokeAsync(this.onBeginGetAudioOutputConfigurationOptionsDelegate, new object[] {
                        ConfigurationToken,
                        ProfileToken}, this.onEndGetAudioOutputConfigurationOptionsDelegate, this.onGetAudioOutputConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns one int directly and three more through out parameters, all filled by the single
        /// channel call; ConfigurationToken is the only input and comes last.
        /// </summary>
        public int GetGuaranteedNumberOfVideoEncoderInstances(out int JPEG, out int H264, out int MPEG4, string ConfigurationToken) {
            return base.Channel.GetGuaranteedNumberOfVideoEncoderInstances(out JPEG, out H264, out MPEG4, ConfigurationToken);
        }

        /// <summary>
        /// Only ConfigurationToken is sent: the out values have no input side, so Begin takes just
        /// the token, and the three counts come back from End.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGuaranteedNumberOfVideoEncoderInstances(string ConfigurationToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGuaranteedNumberOfVideoEncoderInstances(ConfigurationToken, callback, asyncState);
        }

        /// <summary>
        /// Fills JPEG, H264 and MPEG4 from the finished call along with the return value; the
        /// IAsyncResult comes after the out parameters.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetGuaranteedNumberOfVideoEncoderInstances(out int JPEG, out int H264, out int MPEG4, System.IAsyncResult result) {
            return base.Channel.EndGetGuaranteedNumberOfVideoEncoderInstances(out JPEG, out H264, out MPEG4, result);
        }

        /// <summary>
        /// The argument array has a single element, so only index 0 is read.
        /// </summary>
        private System.IAsyncResult OnBeginGetGuaranteedNumberOfVideoEncoderInstances(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ConfigurationToken = ((string)(inValues[0]));
            return this.BeginGetGuaranteedNumberOfVideoEncoderInstances(ConfigurationToken, callback, asyncState);
        }

        /// <summary>
        /// Packs the three out values and the return value into one array so InvokeAsync can carry
        /// them to the completed handler. The order is JPEG, H264, MPEG4, then the return value;
        /// for example, outs 2, 1, 0 with a return of 3 give {2, 1, 0, 3}. Any reader of Results by
        /// index depends on this order.
        /// </summary>
        private object[] OnEndGetGuaranteedNumberOfVideoEncoderInstances(System.IAsyncResult result) {
            // The locals start from ClientBase's default int value, but the End call must assign
            // every out argument before returning normally, so those starting values never reach
            // the array; if End throws, no array is built.
            int JPEG = this.GetDefaultValueForInitialization<int>();
            int H264 = this.GetDefaultValueForInitialization<int>();
            int MPEG4 = this.GetDefaultValueForInitialization<int>();
            int retVal = this.EndGetGuaranteedNumberOfVideoEncoderInstances(out JPEG, out H264, out MPEG4, result);
            return new object[] {
                    JPEG,
                    H264,
                    MPEG4,
                    retVal};
        }

        /// <summary>
        /// Wraps the four-element Results in
        /// GetGuaranteedNumberOfVideoEncoderInstancesCompletedEventArgs and raises the event only
        /// when it has a subscriber.
        /// </summary>
        private void OnGetGuaranteedNumberOfVideoEncoderInstancesCompleted(object state) {
            if ((this.GetGuaranteedNumberOfVideoEncoderInstancesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetGuaranteedNumberOfVideoEncoderInstancesCompleted(this, new GetGuaranteedNumberOfVideoEncoderInstancesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetGuaranteedNumberOfVideoEncoderInstancesAsync(string ConfigurationToken) {
            this.GetGuaranteedNumberOfVideoEncoderInstancesAsync(ConfigurationToken, null);
        }

        /// <summary>
        /// Same lazy delegate caching as the two-token operations, with a one-element argument
        /// array.
        /// </summary>
        public void GetGuaranteedNumberOfVideoEncoderInstancesAsync(string ConfigurationToken, object userState) {
            if ((this.onBeginGetGuaranteedNumberOfVideoEncoderInstancesDelegate == null)) {
                this.onBeginGetGuaranteedNumberOfVideoEncoderInstancesDelegate = new BeginOperationDelegate(this.OnBeginGetGuaranteedNumberOfVideoEncoderInstances);
            }
            if ((this.onEndGetGuaranteedNumberOfVideoEncoderInstancesDelegate == null)) {
                this.onEndGetGuaranteedNumberOfVideoEncoderInstancesDelegate = new EndOperationDelegate(this.OnEndGetGuaranteedNumberOfVideoEncoderInstances);
            }
            if ((this.onGetGuaranteedNumberOfVideoEncoderInstancesCompletedDelegate == null)) {
                this.onGetGuaranteedNumberOfVideoEncoderInstancesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGuaranteedNumberOfVideoEncoderInstancesCompleted);
            }
            // Only ConfigurationToken is sent; the out values come back through
            // OnEndGetGuaranteedNumberOfVideoEncoderInstances.
            base.InvokeAsync(this.onBeginGetGuaranteedNumberOfVideoEncoderInstancesDelegate, new object[] {
                        ConfigurationToken}, this.onEndGetGuaranteedNumberOfVideoEncoderInstancesDelegate, this.onGetGuaranteedNumberOfVideoEncoderInstancesCompletedDelegate, userState);
        }

        /// <summary>
        /// StreamSetup comes first and ProfileToken second, and the async argument array uses the
        /// same order.
        /// </summary>
        public MediaUri GetStreamUri(StreamSetup StreamSetup, string ProfileToken) {
            return base.Channel.GetStreamUri(StreamSetup, ProfileToken);
        }

        /// <summary>
        /// Begin half; the MediaUri is obtained from EndGetStreamUri.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetStreamUri(StreamSetup StreamSetup, string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetStreamUri(StreamSetup, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Returns the MediaUri of the completed call or rethrows its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MediaUri EndGetStreamUri(System.IAsyncResult result) {
            return base.Channel.EndGetStreamUri(result);
        }

        /// <summary>
        /// Index 0 holds a StreamSetup rather than a string, so reversing the array in
        /// GetStreamUriAsync would fail this cast with an InvalidCastException, unless the element
        /// were null, instead of silently swapping values.
        /// </summary>
        private System.IAsyncResult OnBeginGetStreamUri(object[] inValues, System.AsyncCallback callback, object asyncState) {
            StreamSetup StreamSetup = ((StreamSetup)(inValues[0]));
            string ProfileToken = ((string)(inValues[1]));
            return this.BeginGetStreamUri(StreamSetup, ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// The MediaUri sits at position 0 of the one-element result array.
        /// </summary>
        private object[] OnEndGetStreamUri(System.IAsyncResult result) {
            MediaUri retVal = this.EndGetStreamUri(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetStreamUriCompleted with GetStreamUriCompletedEventArgs built from the posted
        /// state, if anyone subscribed.
        /// </summary>
        private void OnGetStreamUriCompleted(object state) {
            if ((this.GetStreamUriCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetStreamUriCompleted(this, new GetStreamUriCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetStreamUriAsync(StreamSetup StreamSetup, string ProfileToken) {
            this.GetStreamUriAsync(StreamSetup, ProfileToken, null);
        }

        /// <summary>
        /// Caches the three delegates on first use, as the other Async methods do.
        /// </summary>
        public void GetStreamUriAsync(StreamSetup StreamSetup, string ProfileToken, object userState) {
            if ((this.onBeginGetStreamUriDelegate == null)) {
                this.onBeginGetStreamUriDelegate = new BeginOperationDelegate(this.OnBeginGetStreamUri);
            }
            if ((this.onEndGetStreamUriDelegate == null)) {
                this.onEndGetStreamUriDelegate = new EndOperationDelegate(this.OnEndGetStreamUri);
            }
            if ((this.onGetStreamUriCompletedDelegate == null)) {
                this.onGetStreamUriCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStreamUriCompleted);
            }
            // The array holds StreamSetup then ProfileToken, matching the casts in
            // OnBeginGetStreamUri.
            base.InvokeAsync(this.onBeginGetStreamUriDelegate, new object[] {
                        StreamSetup,
                        ProfileToken}, this.onEndGetStreamUriDelegate, this.onGetStreamUriCompletedDelegate, userState);
        }

        /// <summary>
        /// Nothing is returned; the call waits for the channel and lets its exceptions reach the
        /// caller.
        /// </summary>
        public void StartMulticastStreaming(string ProfileToken) {
            base.Channel.StartMulticastStreaming(ProfileToken);
        }

        /// <summary>
        /// Begin half of the pair; EndStartMulticastStreaming must still be called to complete it
        /// and observe errors.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartMulticastStreaming(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartMulticastStreaming(ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Has no result; its only role is to finish the call and rethrow a remote error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndStartMulticastStreaming(System.IAsyncResult result) {
            base.Channel.EndStartMulticastStreaming(result);
        }

        /// <summary>
        /// Takes ProfileToken from the single-element array.
        /// </summary>
        private System.IAsyncResult OnBeginStartMulticastStreaming(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginStartMulticastStreaming(ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// With no result to carry, null is returned in place of an array; the completed handler
        /// for this operation never reads Results.
        /// </summary>
        private object[] OnEndStartMulticastStreaming(System.IAsyncResult result) {
            this.EndStartMulticastStreaming(result);
            return null;
        }

        /// <summary>
        /// Uses plain AsyncCompletedEventArgs with only the error, cancel flag and user state,
        /// because there are no results to expose.
        /// </summary>
        private void OnStartMulticastStreamingCompleted(object state) {
            if ((this.StartMulticastStreamingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StartMulticastStreamingCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void StartMulticastStreamingAsync(string ProfileToken) {
            this.StartMulticastStreamingAsync(ProfileToken, null);
        }

        /// <summary>
        /// Lazily builds the delegates; the end adapter here yields null results.
        /// </summary>
        public void StartMulticastStreamingAsync(string ProfileToken, object userState) {
            if ((this.onBeginStartMulticastStreamingDelegate == null)) {
                this.onBeginStartMulticastStreamingDelegate = new BeginOperationDelegate(this.OnBeginStartMulticastStreaming);
            }
            if ((this.onEndStartMulticastStreamingDelegate == null)) {
                this.onEndStartMulticastStreamingDelegate = new EndOperationDelegate(this.OnEndStartMulticastStreaming);
            }
            if ((this.onStartMulticastStreamingCompletedDelegate == null)) {
                this.onStartMulticastStreamingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartMulticastStreamingCompleted);
            }
            base.InvokeAsync(this.onBeginStartMulticastStreamingDelegate, new object[] {
                        ProfileToken}, this.onEndStartMulticastStreamingDelegate, this.onStartMulticastStreamingCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call with no return value; channel exceptions propagate.
        /// </summary>
        public void StopMulticastStreaming(string ProfileToken) {
            base.Channel.StopMulticastStreaming(ProfileToken);
        }

        /// <summary>
        /// Begin half; pair it with EndStopMulticastStreaming.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStopMulticastStreaming(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopMulticastStreaming(ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Completes the call and rethrows any remote error; there is nothing to return.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndStopMulticastStreaming(System.IAsyncResult result) {
            base.Channel.EndStopMulticastStreaming(result);
        }

        /// <summary>
        /// Unpacks ProfileToken from index 0.
        /// </summary>
        private System.IAsyncResult OnBeginStopMulticastStreaming(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginStopMulticastStreaming(ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Returns null because the operation produces no values.
        /// </summary>
        private object[] OnEndStopMulticastStreaming(System.IAsyncResult result) {
            this.EndStopMulticastStreaming(result);
            return null;
        }

        /// <summary>
        /// Raises StopMulticastStreamingCompleted with AsyncCompletedEventArgs, so handlers see
        /// only Error, Cancelled and UserState.
        /// </summary>
        private void OnStopMulticastStreamingCompleted(object state) {
            if ((this.StopMulticastStreamingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StopMulticastStreamingCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void StopMulticastStreamingAsync(string ProfileToken) {
            this.StopMulticastStreamingAsync(ProfileToken, null);
        }

        /// <summary>
        /// Creates and caches this operation's three delegates on first use.
        /// </summary>
        public void StopMulticastStreamingAsync(string ProfileToken, object userState) {
            if ((this.onBeginStopMulticastStreamingDelegate == null)) {
                this.onBeginStopMulticastStreamingDelegate = new BeginOperationDelegate(this.OnBeginStopMulticastStreaming);
            }
            if ((this.onEndStopMulticastStreamingDelegate == null)) {
                this.onEndStopMulticastStreamingDelegate = new EndOperationDelegate(this.OnEndStopMulticastStreaming);
            }
            if ((this.onStopMulticastStreamingCompletedDelegate == null)) {
                this.onStopMulticastStreamingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStopMulticastStreamingCompleted);
            }
            base.InvokeAsync(this.onBeginStopMulticastStreamingDelegate, new object[] {
                        ProfileToken}, this.onEndStopMulticastStreamingDelegate, this.onStopMulticastStreamingCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends the profile token and waits for completion; there is no return value.
        /// </summary>
        public void SetSynchronizationPoint(string ProfileToken) {
            base.Channel.SetSynchronizationPoint(ProfileToken);
        }

        /// <summary>
        /// Begin half; EndSetSynchronizationPoint finishes the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSynchronizationPoint(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSynchronizationPoint(ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Finishes the call and surfaces any remote error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSynchronizationPoint(System.IAsyncResult result) {
            base.Channel.EndSetSynchronizationPoint(result);
        }

        /// <summary>
        /// ProfileToken is the only element, read from index 0.
        /// </summary>
        private System.IAsyncResult OnBeginSetSynchronizationPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginSetSynchronizationPoint(ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// No results, so null is returned in place of an array.
        /// </summary>
        private object[] OnEndSetSynchronizationPoint(System.IAsyncResult result) {
            this.EndSetSynchronizationPoint(result);
            return null;
        }

        /// <summary>
        /// Plain AsyncCompletedEventArgs, since there are no results; nothing happens without a
        /// subscriber.
        /// </summary>
        private void OnSetSynchronizationPointCompleted(object state) {
            if ((this.SetSynchronizationPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSynchronizationPointCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void SetSynchronizationPointAsync(string ProfileToken) {
            this.SetSynchronizationPointAsync(ProfileToken, null);
        }

        /// <summary>
        /// Same lazy delegate caching as the other operations that take only a profile.
        /// </summary>
        public void SetSynchronizationPointAsync(string ProfileToken, object userState) {
            if ((this.onBeginSetSynchronizationPointDelegate == null)) {
                this.onBeginSetSynchronizationPointDelegate = new BeginOperationDelegate(this.OnBeginSetSynchronizationPoint);
            }
            if ((this.onEndSetSynchronizationPointDelegate == null)) {
                this.onEndSetSynchronizationPointDelegate = new EndOperationDelegate(this.OnEndSetSynchronizationPoint);
            }
            if ((this.onSetSynchronizationPointCompletedDelegate == null)) {
                this.onSetSynchronizationPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSynchronizationPointCompleted);
            }
            base.InvokeAsync(this.onBeginSetSynchronizationPointDelegate, new object[] {
                        ProfileToken}, this.onEndSetSynchronizationPointDelegate, this.onSetSynchronizationPointCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call returning the snapshot MediaUri for a profile; channel exceptions reach
        /// the caller.
        /// </summary>
        public MediaUri GetSnapshotUri(string ProfileToken) {
            return base.Channel.GetSnapshotUri(ProfileToken);
        }

        /// <summary>
        /// Begin half; the MediaUri is obtained from EndGetSnapshotUri.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSnapshotUri(string ProfileToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSnapshotUri(ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Returns the MediaUri or rethrows the remote error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MediaUri EndGetSnapshotUri(System.IAsyncResult result) {
            return base.Channel.EndGetSnapshotUri(result);
        }

        /// <summary>
        /// Reads ProfileToken from the single-element array.
        /// </summary>
        private System.IAsyncResult OnBeginGetSnapshotUri(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ProfileToken = ((string)(inValues[0]));
            return this.BeginGetSnapshotUri(ProfileToken, callback, asyncState);
        }

        /// <summary>
        /// Places the MediaUri at position 0 of the result array.
        /// </summary>
        private object[] OnEndGetSnapshotUri(System.IAsyncResult result) {
            MediaUri retVal = this.EndGetSnapshotUri(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Wraps the posted state in GetSnapshotUriCompletedEventArgs and raises the event only
        /// when a handler is attached.
        /// </summary>
        private void OnGetSnapshotUriCompleted(object state) {
            if ((this.GetSnapshotUriCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSnapshotUriCompleted(this, new GetSnapshotUriCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards to the overload that also takes a user state, passing null.
        /// </summary>
        public void GetSnapshotUriAsync(string ProfileToken) {
            this.GetSnapshotUriAsync(ProfileToken, null);
        }
    }
}
