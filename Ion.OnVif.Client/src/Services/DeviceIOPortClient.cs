namespace Ion.OnVif.Client.Services {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DeviceIOPortClient : System.ServiceModel.ClientBase<DeviceIOPort>, DeviceIOPort {
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetServiceCapabilitiesDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetServiceCapabilitiesDelegate;
        
        private System.Threading.SendOrPostCallback onGetServiceCapabilitiesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetRelayOutputOptionsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetRelayOutputOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetRelayOutputOptionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetAudioSourcesDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetAudioSourcesDelegate;
        
        private System.Threading.SendOrPostCallback onGetAudioSourcesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetAudioOutputsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetAudioOutputsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAudioOutputsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetVideoSourcesDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetVideoSourcesDelegate;
        
        private System.Threading.SendOrPostCallback onGetVideoSourcesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetVideoOutputsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetVideoOutputsDelegate;
        
        private System.Threading.SendOrPostCallback onGetVideoOutputsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetVideoSourceConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetVideoSourceConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onGetVideoSourceConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetVideoOutputConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetVideoOutputConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onGetVideoOutputConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetAudioSourceConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetAudioSourceConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onGetAudioSourceConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetAudioOutputConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetAudioOutputConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onGetAudioOutputConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginSetVideoSourceConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndSetVideoSourceConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onSetVideoSourceConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginSetVideoOutputConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndSetVideoOutputConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onSetVideoOutputConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginSetAudioSourceConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndSetAudioSourceConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onSetAudioSourceConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginSetAudioOutputConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndSetAudioOutputConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onSetAudioOutputConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetVideoSourceConfigurationOptionsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetVideoSourceConfigurationOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetVideoSourceConfigurationOptionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetVideoOutputConfigurationOptionsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetVideoOutputConfigurationOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetVideoOutputConfigurationOptionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetAudioSourceConfigurationOptionsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetAudioSourceConfigurationOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAudioSourceConfigurationOptionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetAudioOutputConfigurationOptionsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetAudioOutputConfigurationOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAudioOutputConfigurationOptionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetRelayOutputsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetRelayOutputsDelegate;
        
        private System.Threading.SendOrPostCallback onGetRelayOutputsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginSetRelayOutputSettingsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndSetRelayOutputSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetRelayOutputSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginSetRelayOutputStateDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndSetRelayOutputStateDelegate;
        
        private System.Threading.SendOrPostCallback onSetRelayOutputStateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetDigitalInputsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetDigitalInputsDelegate;
        
        private System.Threading.SendOrPostCallback onGetDigitalInputsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetSerialPortsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetSerialPortsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSerialPortsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetSerialPortConfigurationDelegate;

        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetSerialPortConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onGetSerialPortConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginSetSerialPortConfigurationDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndSetSerialPortConfigurationDelegate;
        
        private System.Threading.SendOrPostCallback onSetSerialPortConfigurationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginGetSerialPortConfigurationOptionsDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndGetSerialPortConfigurationOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSerialPortConfigurationOptionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate onBeginSendReceiveSerialCommandDelegate;
        
        private System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate onEndSendReceiveSerialCommandDelegate;
        
        private System.Threading.SendOrPostCallback onSendReceiveSerialCommandCompletedDelegate;

        public DeviceIOPortClient() {
        }

        public DeviceIOPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public DeviceIOPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public DeviceIOPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public DeviceIOPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<GetServiceCapabilitiesCompletedEventArgs1> GetServiceCapabilitiesCompleted;

        public event System.EventHandler<GetRelayOutputOptionsCompletedEventArgs> GetRelayOutputOptionsCompleted;

        public event System.EventHandler<GetAudioSourcesCompletedEventArgs> GetAudioSourcesCompleted;
        
        public event System.EventHandler<GetAudioOutputsCompletedEventArgs> GetAudioOutputsCompleted;
        
        public event System.EventHandler<GetVideoSourcesCompletedEventArgs> GetVideoSourcesCompleted;
        
        public event System.EventHandler<GetVideoOutputsCompletedEventArgs> GetVideoOutputsCompleted;
        
        public event System.EventHandler<GetVideoSourceConfigurationCompletedEventArgs> GetVideoSourceConfigurationCompleted;
        
        public event System.EventHandler<GetVideoOutputConfigurationCompletedEventArgs> GetVideoOutputConfigurationCompleted;
        
        public event System.EventHandler<GetAudioSourceConfigurationCompletedEventArgs> GetAudioSourceConfigurationCompleted;
        
        public event System.EventHandler<GetAudioOutputConfigurationCompletedEventArgs> GetAudioOutputConfigurationCompleted;
        
        public event System.EventHandler<SetVideoSourceConfigurationCompletedEventArgs> SetVideoSourceConfigurationCompleted;
        
        public event System.EventHandler<SetVideoOutputConfigurationCompletedEventArgs> SetVideoOutputConfigurationCompleted;
        
        public event System.EventHandler<SetAudioSourceConfigurationCompletedEventArgs> SetAudioSourceConfigurationCompleted;
        
        public event System.EventHandler<SetAudioOutputConfigurationCompletedEventArgs> SetAudioOutputConfigurationCompleted;
        
        public event System.EventHandler<GetVideoSourceConfigurationOptionsCompletedEventArgs> GetVideoSourceConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetVideoOutputConfigurationOptionsCompletedEventArgs> GetVideoOutputConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetAudioSourceConfigurationOptionsCompletedEventArgs> GetAudioSourceConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetAudioOutputConfigurationOptionsCompletedEventArgs> GetAudioOutputConfigurationOptionsCompleted;
        
        public event System.EventHandler<GetRelayOutputsCompletedEventArgs> GetRelayOutputsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetRelayOutputSettingsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetRelayOutputStateCompleted;
        
        public event System.EventHandler<GetDigitalInputsCompletedEventArgs> GetDigitalInputsCompleted;
        
        public event System.EventHandler<GetSerialPortsCompletedEventArgs> GetSerialPortsCompleted;
        
        public event System.EventHandler<GetSerialPortConfigurationCompletedEventArgs> GetSerialPortConfigurationCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSerialPortConfigurationCompleted;
        
        public event System.EventHandler<GetSerialPortConfigurationOptionsCompletedEventArgs> GetSerialPortConfigurationOptionsCompleted;

        public event System.EventHandler<SendReceiveSerialCommandCompletedEventArgs> SendReceiveSerialCommandCompleted;

        public Ion.OnVif.Client.Services.DeviceIO.Capabilities1 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceCapabilities(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServiceCapabilities(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.DeviceIO.Capabilities1 EndGetServiceCapabilities(System.IAsyncResult result) {
            return base.Channel.EndGetServiceCapabilities(result);
        }
        
        private System.IAsyncResult OnBeginGetServiceCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetServiceCapabilities(callback, asyncState);
        }
        
        private object[] OnEndGetServiceCapabilities(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.DeviceIO.Capabilities1 retVal = this.EndGetServiceCapabilities(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServiceCapabilitiesCompleted(object state) {
            if ((this.GetServiceCapabilitiesCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServiceCapabilitiesCompleted(this, new GetServiceCapabilitiesCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServiceCapabilitiesAsync() {
            this.GetServiceCapabilitiesAsync(null);
        }
        
        public void GetServiceCapabilitiesAsync(object userState) {
            if ((this.onBeginGetServiceCapabilitiesDelegate == null)) {
                this.onBeginGetServiceCapabilitiesDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetServiceCapabilities);
            }
            if ((this.onEndGetServiceCapabilitiesDelegate == null)) {
                this.onEndGetServiceCapabilitiesDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetServiceCapabilities);
            }
            if ((this.onGetServiceCapabilitiesCompletedDelegate == null)) {
                this.onGetServiceCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceCapabilitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetServiceCapabilitiesDelegate, null, this.onEndGetServiceCapabilitiesDelegate, this.onGetServiceCapabilitiesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRelayOutputOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetRelayOutputOptions(GetRelayOutputOptionsRequest request) {
            return base.Channel.GetRelayOutputOptions(request);
        }
        
        public RelayOutputOptions[] GetRelayOutputOptions(string RelayOutputToken) {
            GetRelayOutputOptionsRequest inValue = new GetRelayOutputOptionsRequest();
            inValue.RelayOutputToken = RelayOutputToken;
            GetRelayOutputOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetRelayOutputOptions(inValue);
            return retVal.RelayOutputOptions;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetRelayOutputOptions(GetRelayOutputOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRelayOutputOptions(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRelayOutputOptions(string RelayOutputToken, System.AsyncCallback callback, object asyncState) {
            GetRelayOutputOptionsRequest inValue = new GetRelayOutputOptionsRequest();
            inValue.RelayOutputToken = RelayOutputToken;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetRelayOutputOptions(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRelayOutputOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetRelayOutputOptions(System.IAsyncResult result) {
            return base.Channel.EndGetRelayOutputOptions(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RelayOutputOptions[] EndGetRelayOutputOptions(System.IAsyncResult result) {
            GetRelayOutputOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetRelayOutputOptions(result);
            return retVal.RelayOutputOptions;
        }
        
        private System.IAsyncResult OnBeginGetRelayOutputOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string RelayOutputToken = ((string)(inValues[0]));
            return this.BeginGetRelayOutputOptions(RelayOutputToken, callback, asyncState);
        }
        
        private object[] OnEndGetRelayOutputOptions(System.IAsyncResult result) {
            RelayOutputOptions[] retVal = this.EndGetRelayOutputOptions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRelayOutputOptionsCompleted(object state) {
            if ((this.GetRelayOutputOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRelayOutputOptionsCompleted(this, new GetRelayOutputOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRelayOutputOptionsAsync(string RelayOutputToken) {
            this.GetRelayOutputOptionsAsync(RelayOutputToken, null);
        }
        
        public void GetRelayOutputOptionsAsync(string RelayOutputToken, object userState) {
            if ((this.onBeginGetRelayOutputOptionsDelegate == null)) {
                this.onBeginGetRelayOutputOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetRelayOutputOptions);
            }
            if ((this.onEndGetRelayOutputOptionsDelegate == null)) {
                this.onEndGetRelayOutputOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetRelayOutputOptions);
            }
            if ((this.onGetRelayOutputOptionsCompletedDelegate == null)) {
                this.onGetRelayOutputOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRelayOutputOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetRelayOutputOptionsDelegate, new object[] {
                        RelayOutputToken}, this.onEndGetRelayOutputOptionsDelegate, this.onGetRelayOutputOptionsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioSourcesResponse Ion.OnVif.Client.Services.DeviceIOPort.GetAudioSources(GetAudioSourcesRequest request) {
            return base.Channel.GetAudioSources(request);
        }
        
        public AudioSource[] GetAudioSources() {
            GetAudioSourcesRequest inValue = new GetAudioSourcesRequest();
            GetAudioSourcesResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetAudioSources(inValue);
            return retVal.AudioSources;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetAudioSources(GetAudioSourcesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSources(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioSources(System.AsyncCallback callback, object asyncState) {
            GetAudioSourcesRequest inValue = new GetAudioSourcesRequest();
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetAudioSources(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioSourcesResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetAudioSources(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSources(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioSource[] EndGetAudioSources(System.IAsyncResult result) {
            GetAudioSourcesResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetAudioSources(result);
            return retVal.AudioSources;
        }
        
        private System.IAsyncResult OnBeginGetAudioSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAudioSources(callback, asyncState);
        }
        
        private object[] OnEndGetAudioSources(System.IAsyncResult result) {
            AudioSource[] retVal = this.EndGetAudioSources(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAudioSourcesCompleted(object state) {
            if ((this.GetAudioSourcesCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioSourcesCompleted(this, new GetAudioSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAudioSourcesAsync() {
            this.GetAudioSourcesAsync(null);
        }
        
        public void GetAudioSourcesAsync(object userState) {
            if ((this.onBeginGetAudioSourcesDelegate == null)) {
                this.onBeginGetAudioSourcesDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetAudioSources);
            }
            if ((this.onEndGetAudioSourcesDelegate == null)) {
                this.onEndGetAudioSourcesDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetAudioSources);
            }
            if ((this.onGetAudioSourcesCompletedDelegate == null)) {
                this.onGetAudioSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourcesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioSourcesDelegate, null, this.onEndGetAudioSourcesDelegate, this.onGetAudioSourcesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetAudioOutputs(GetAudioOutputsRequest request) {
            return base.Channel.GetAudioOutputs(request);
        }
        
        public AudioOutput[] GetAudioOutputs() {
            GetAudioOutputsRequest inValue = new GetAudioOutputsRequest();
            GetAudioOutputsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetAudioOutputs(inValue);
            return retVal.AudioOutputs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetAudioOutputs(GetAudioOutputsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputs(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioOutputs(System.AsyncCallback callback, object asyncState) {
            GetAudioOutputsRequest inValue = new GetAudioOutputsRequest();
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetAudioOutputs(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetAudioOutputs(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputs(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioOutput[] EndGetAudioOutputs(System.IAsyncResult result) {
            GetAudioOutputsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetAudioOutputs(result);
            return retVal.AudioOutputs;
        }
        
        private System.IAsyncResult OnBeginGetAudioOutputs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAudioOutputs(callback, asyncState);
        }
        
        private object[] OnEndGetAudioOutputs(System.IAsyncResult result) {
            AudioOutput[] retVal = this.EndGetAudioOutputs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAudioOutputsCompleted(object state) {
            if ((this.GetAudioOutputsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioOutputsCompleted(this, new GetAudioOutputsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAudioOutputsAsync() {
            this.GetAudioOutputsAsync(null);
        }
        
        public void GetAudioOutputsAsync(object userState) {
            if ((this.onBeginGetAudioOutputsDelegate == null)) {
                this.onBeginGetAudioOutputsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetAudioOutputs);
            }
            if ((this.onEndGetAudioOutputsDelegate == null)) {
                this.onEndGetAudioOutputsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetAudioOutputs);
            }
            if ((this.onGetAudioOutputsCompletedDelegate == null)) {
                this.onGetAudioOutputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioOutputsDelegate, null, this.onEndGetAudioOutputsDelegate, this.onGetAudioOutputsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoSourcesResponse Ion.OnVif.Client.Services.DeviceIOPort.GetVideoSources(GetVideoSourcesRequest request) {
            return base.Channel.GetVideoSources(request);
        }
        
        public VideoSource[] GetVideoSources() {
            GetVideoSourcesRequest inValue = new GetVideoSourcesRequest();
            GetVideoSourcesResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetVideoSources(inValue);
            return retVal.VideoSources;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetVideoSources(GetVideoSourcesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSources(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoSources(System.AsyncCallback callback, object asyncState) {
            GetVideoSourcesRequest inValue = new GetVideoSourcesRequest();
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetVideoSources(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoSourcesResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetVideoSources(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSources(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoSource[] EndGetVideoSources(System.IAsyncResult result) {
            GetVideoSourcesResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetVideoSources(result);
            return retVal.VideoSources;
        }
        
        private System.IAsyncResult OnBeginGetVideoSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetVideoSources(callback, asyncState);
        }
        
        private object[] OnEndGetVideoSources(System.IAsyncResult result) {
            VideoSource[] retVal = this.EndGetVideoSources(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVideoSourcesCompleted(object state) {
            if ((this.GetVideoSourcesCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourcesCompleted(this, new GetVideoSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVideoSourcesAsync() {
            this.GetVideoSourcesAsync(null);
        }
        
        public void GetVideoSourcesAsync(object userState) {
            if ((this.onBeginGetVideoSourcesDelegate == null)) {
                this.onBeginGetVideoSourcesDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetVideoSources);
            }
            if ((this.onEndGetVideoSourcesDelegate == null)) {
                this.onEndGetVideoSourcesDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetVideoSources);
            }
            if ((this.onGetVideoSourcesCompletedDelegate == null)) {
                this.onGetVideoSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourcesCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoSourcesDelegate, null, this.onEndGetVideoSourcesDelegate, this.onGetVideoSourcesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoOutputsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetVideoOutputs(GetVideoOutputsRequest request) {
            return base.Channel.GetVideoOutputs(request);
        }
        
        public VideoOutput[] GetVideoOutputs() {
            GetVideoOutputsRequest inValue = new GetVideoOutputsRequest();
            GetVideoOutputsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetVideoOutputs(inValue);
            return retVal.VideoOutputs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetVideoOutputs(GetVideoOutputsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoOutputs(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoOutputs(System.AsyncCallback callback, object asyncState) {
            GetVideoOutputsRequest inValue = new GetVideoOutputsRequest();
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetVideoOutputs(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoOutputsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetVideoOutputs(System.IAsyncResult result) {
            return base.Channel.EndGetVideoOutputs(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoOutput[] EndGetVideoOutputs(System.IAsyncResult result) {
            GetVideoOutputsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetVideoOutputs(result);
            return retVal.VideoOutputs;
        }
        
        private System.IAsyncResult OnBeginGetVideoOutputs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetVideoOutputs(callback, asyncState);
        }
        
        private object[] OnEndGetVideoOutputs(System.IAsyncResult result) {
            VideoOutput[] retVal = this.EndGetVideoOutputs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVideoOutputsCompleted(object state) {
            if ((this.GetVideoOutputsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoOutputsCompleted(this, new GetVideoOutputsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVideoOutputsAsync() {
            this.GetVideoOutputsAsync(null);
        }
        
        public void GetVideoOutputsAsync(object userState) {
            if ((this.onBeginGetVideoOutputsDelegate == null)) {
                this.onBeginGetVideoOutputsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetVideoOutputs);
            }
            if ((this.onEndGetVideoOutputsDelegate == null)) {
                this.onEndGetVideoOutputsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetVideoOutputs);
            }
            if ((this.onGetVideoOutputsCompletedDelegate == null)) {
                this.onGetVideoOutputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoOutputsCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoOutputsDelegate, null, this.onEndGetVideoOutputsDelegate, this.onGetVideoOutputsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoSourceConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request) {
            return base.Channel.GetVideoSourceConfiguration(request);
        }
        
        public VideoSourceConfiguration GetVideoSourceConfiguration(string VideoSourceToken, ref System.Xml.XmlElement[] Any) {
            GetVideoSourceConfigurationRequest inValue = new GetVideoSourceConfigurationRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            inValue.Any = Any;
            GetVideoSourceConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetVideoSourceConfiguration(inValue);
            Any = retVal.Any;
            return retVal.VideoSourceConfiguration;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSourceConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoSourceConfiguration(string VideoSourceToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetVideoSourceConfigurationRequest inValue = new GetVideoSourceConfigurationRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetVideoSourceConfiguration(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoSourceConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetVideoSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSourceConfiguration(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoSourceConfiguration EndGetVideoSourceConfiguration(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetVideoSourceConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetVideoSourceConfiguration(result);
            Any = retVal.Any;
            return retVal.VideoSourceConfiguration;
        }
        
        private System.IAsyncResult OnBeginGetVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string VideoSourceToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetVideoSourceConfiguration(VideoSourceToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetVideoSourceConfiguration(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            VideoSourceConfiguration retVal = this.EndGetVideoSourceConfiguration(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetVideoSourceConfigurationCompleted(object state) {
            if ((this.GetVideoSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourceConfigurationCompleted(this, new GetVideoSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVideoSourceConfigurationAsync(string VideoSourceToken, System.Xml.XmlElement[] Any) {
            this.GetVideoSourceConfigurationAsync(VideoSourceToken, Any, null);
        }
        
        public void GetVideoSourceConfigurationAsync(string VideoSourceToken, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginGetVideoSourceConfigurationDelegate == null)) {
                this.onBeginGetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetVideoSourceConfiguration);
            }
            if ((this.onEndGetVideoSourceConfigurationDelegate == null)) {
                this.onEndGetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetVideoSourceConfiguration);
            }
            if ((this.onGetVideoSourceConfigurationCompletedDelegate == null)) {
                this.onGetVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoSourceConfigurationDelegate, new object[] {
                        VideoSourceToken,
                        Any}, this.onEndGetVideoSourceConfigurationDelegate, this.onGetVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoOutputConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.GetVideoOutputConfiguration(GetVideoOutputConfigurationRequest request) {
            return base.Channel.GetVideoOutputConfiguration(request);
        }
        
        public VideoOutputConfiguration GetVideoOutputConfiguration(string VideoOutputToken, ref System.Xml.XmlElement[] Any) {
            GetVideoOutputConfigurationRequest inValue = new GetVideoOutputConfigurationRequest();
            inValue.VideoOutputToken = VideoOutputToken;
            inValue.Any = Any;
            GetVideoOutputConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetVideoOutputConfiguration(inValue);
            Any = retVal.Any;
            return retVal.VideoOutputConfiguration;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetVideoOutputConfiguration(GetVideoOutputConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoOutputConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoOutputConfiguration(string VideoOutputToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetVideoOutputConfigurationRequest inValue = new GetVideoOutputConfigurationRequest();
            inValue.VideoOutputToken = VideoOutputToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetVideoOutputConfiguration(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoOutputConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetVideoOutputConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVideoOutputConfiguration(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoOutputConfiguration EndGetVideoOutputConfiguration(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetVideoOutputConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetVideoOutputConfiguration(result);
            Any = retVal.Any;
            return retVal.VideoOutputConfiguration;
        }
        
        private System.IAsyncResult OnBeginGetVideoOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string VideoOutputToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetVideoOutputConfiguration(VideoOutputToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetVideoOutputConfiguration(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            VideoOutputConfiguration retVal = this.EndGetVideoOutputConfiguration(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetVideoOutputConfigurationCompleted(object state) {
            if ((this.GetVideoOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoOutputConfigurationCompleted(this, new GetVideoOutputConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVideoOutputConfigurationAsync(string VideoOutputToken, System.Xml.XmlElement[] Any) {
            this.GetVideoOutputConfigurationAsync(VideoOutputToken, Any, null);
        }
        
        public void GetVideoOutputConfigurationAsync(string VideoOutputToken, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginGetVideoOutputConfigurationDelegate == null)) {
                this.onBeginGetVideoOutputConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetVideoOutputConfiguration);
            }
            if ((this.onEndGetVideoOutputConfigurationDelegate == null)) {
                this.onEndGetVideoOutputConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetVideoOutputConfiguration);
            }
            if ((this.onGetVideoOutputConfigurationCompletedDelegate == null)) {
                this.onGetVideoOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoOutputConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoOutputConfigurationDelegate, new object[] {
                        VideoOutputToken,
                        Any}, this.onEndGetVideoOutputConfigurationDelegate, this.onGetVideoOutputConfigurationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioSourceConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.GetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request) {
            return base.Channel.GetAudioSourceConfiguration(request);
        }
        
        public AudioSourceConfiguration GetAudioSourceConfiguration(string AudioSourceToken, ref System.Xml.XmlElement[] Any) {
            GetAudioSourceConfigurationRequest inValue = new GetAudioSourceConfigurationRequest();
            inValue.AudioSourceToken = AudioSourceToken;
            inValue.Any = Any;
            GetAudioSourceConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetAudioSourceConfiguration(inValue);
            Any = retVal.Any;
            return retVal.AudioSourceConfiguration;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSourceConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioSourceConfiguration(string AudioSourceToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetAudioSourceConfigurationRequest inValue = new GetAudioSourceConfigurationRequest();
            inValue.AudioSourceToken = AudioSourceToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetAudioSourceConfiguration(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioSourceConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetAudioSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSourceConfiguration(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioSourceConfiguration EndGetAudioSourceConfiguration(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetAudioSourceConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetAudioSourceConfiguration(result);
            Any = retVal.Any;
            return retVal.AudioSourceConfiguration;
        }
        
        private System.IAsyncResult OnBeginGetAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string AudioSourceToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetAudioSourceConfiguration(AudioSourceToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetAudioSourceConfiguration(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            AudioSourceConfiguration retVal = this.EndGetAudioSourceConfiguration(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetAudioSourceConfigurationCompleted(object state) {
            if ((this.GetAudioSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioSourceConfigurationCompleted(this, new GetAudioSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAudioSourceConfigurationAsync(string AudioSourceToken, System.Xml.XmlElement[] Any) {
            this.GetAudioSourceConfigurationAsync(AudioSourceToken, Any, null);
        }
        
        public void GetAudioSourceConfigurationAsync(string AudioSourceToken, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginGetAudioSourceConfigurationDelegate == null)) {
                this.onBeginGetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetAudioSourceConfiguration);
            }
            if ((this.onEndGetAudioSourceConfigurationDelegate == null)) {
                this.onEndGetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetAudioSourceConfiguration);
            }
            if ((this.onGetAudioSourceConfigurationCompletedDelegate == null)) {
                this.onGetAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioSourceConfigurationDelegate, new object[] {
                        AudioSourceToken,
                        Any}, this.onEndGetAudioSourceConfigurationDelegate, this.onGetAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.GetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request) {
            return base.Channel.GetAudioOutputConfiguration(request);
        }
        
        public AudioOutputConfiguration GetAudioOutputConfiguration(string AudioOutputToken, ref System.Xml.XmlElement[] Any) {
            GetAudioOutputConfigurationRequest inValue = new GetAudioOutputConfigurationRequest();
            inValue.AudioOutputToken = AudioOutputToken;
            inValue.Any = Any;
            GetAudioOutputConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetAudioOutputConfiguration(inValue);
            Any = retVal.Any;
            return retVal.AudioOutputConfiguration;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioOutputConfiguration(string AudioOutputToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetAudioOutputConfigurationRequest inValue = new GetAudioOutputConfigurationRequest();
            inValue.AudioOutputToken = AudioOutputToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetAudioOutputConfiguration(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetAudioOutputConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputConfiguration(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioOutputConfiguration EndGetAudioOutputConfiguration(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetAudioOutputConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetAudioOutputConfiguration(result);
            Any = retVal.Any;
            return retVal.AudioOutputConfiguration;
        }
        
        private System.IAsyncResult OnBeginGetAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string AudioOutputToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetAudioOutputConfiguration(AudioOutputToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetAudioOutputConfiguration(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            AudioOutputConfiguration retVal = this.EndGetAudioOutputConfiguration(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetAudioOutputConfigurationCompleted(object state) {
            if ((this.GetAudioOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioOutputConfigurationCompleted(this, new GetAudioOutputConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAudioOutputConfigurationAsync(string AudioOutputToken, System.Xml.XmlElement[] Any) {
            this.GetAudioOutputConfigurationAsync(AudioOutputToken, Any, null);
        }
        
        public void GetAudioOutputConfigurationAsync(string AudioOutputToken, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginGetAudioOutputConfigurationDelegate == null)) {
                this.onBeginGetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetAudioOutputConfiguration);
            }
            if ((this.onEndGetAudioOutputConfigurationDelegate == null)) {
                this.onEndGetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetAudioOutputConfiguration);
            }
            if ((this.onGetAudioOutputConfigurationCompletedDelegate == null)) {
                this.onGetAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioOutputConfigurationDelegate, new object[] {
                        AudioOutputToken,
                        Any}, this.onEndGetAudioOutputConfigurationDelegate, this.onGetAudioOutputConfigurationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetVideoSourceConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request) {
            return base.Channel.SetVideoSourceConfiguration(request);
        }
        
        public void SetVideoSourceConfiguration(VideoSourceConfiguration Configuration, bool ForcePersistence, ref System.Xml.XmlElement[] Any) {
            SetVideoSourceConfigurationRequest inValue = new SetVideoSourceConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            SetVideoSourceConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).SetVideoSourceConfiguration(inValue);
            Any = retVal.Any;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginSetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoSourceConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVideoSourceConfiguration(VideoSourceConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            SetVideoSourceConfigurationRequest inValue = new SetVideoSourceConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginSetVideoSourceConfiguration(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetVideoSourceConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.EndSetVideoSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetVideoSourceConfiguration(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Xml.XmlElement[] EndSetVideoSourceConfiguration(System.IAsyncResult result) {
            SetVideoSourceConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndSetVideoSourceConfiguration(result);
            return retVal.Any;
        }
        
        private System.IAsyncResult OnBeginSetVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            VideoSourceConfiguration Configuration = ((VideoSourceConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[2]));
            return this.BeginSetVideoSourceConfiguration(Configuration, ForcePersistence, Any, callback, asyncState);
        }
        
        private object[] OnEndSetVideoSourceConfiguration(System.IAsyncResult result) {
            System.Xml.XmlElement[] retVal = this.EndSetVideoSourceConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetVideoSourceConfigurationCompleted(object state) {
            if ((this.SetVideoSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SetVideoSourceConfigurationCompleted(this, new SetVideoSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVideoSourceConfigurationAsync(VideoSourceConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any) {
            this.SetVideoSourceConfigurationAsync(Configuration, ForcePersistence, Any, null);
        }
        
        public void SetVideoSourceConfigurationAsync(VideoSourceConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginSetVideoSourceConfigurationDelegate == null)) {
                this.onBeginSetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginSetVideoSourceConfiguration);
            }
            if ((this.onEndSetVideoSourceConfigurationDelegate == null)) {
                this.onEndSetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndSetVideoSourceConfiguration);
            }
            if ((this.onSetVideoSourceConfigurationCompletedDelegate == null)) {
                this.onSetVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetVideoSourceConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence,
                        Any}, this.onEndSetVideoSourceConfigurationDelegate, this.onSetVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetVideoOutputConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.SetVideoOutputConfiguration(SetVideoOutputConfigurationRequest request) {
            return base.Channel.SetVideoOutputConfiguration(request);
        }
        
        public void SetVideoOutputConfiguration(VideoOutputConfiguration Configuration, bool ForcePersistence, ref System.Xml.XmlElement[] Any) {
            SetVideoOutputConfigurationRequest inValue = new SetVideoOutputConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            SetVideoOutputConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).SetVideoOutputConfiguration(inValue);
            Any = retVal.Any;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginSetVideoOutputConfiguration(SetVideoOutputConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoOutputConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVideoOutputConfiguration(VideoOutputConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            SetVideoOutputConfigurationRequest inValue = new SetVideoOutputConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginSetVideoOutputConfiguration(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetVideoOutputConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.EndSetVideoOutputConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetVideoOutputConfiguration(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Xml.XmlElement[] EndSetVideoOutputConfiguration(System.IAsyncResult result) {
            SetVideoOutputConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndSetVideoOutputConfiguration(result);
            return retVal.Any;
        }
        
        private System.IAsyncResult OnBeginSetVideoOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            VideoOutputConfiguration Configuration = ((VideoOutputConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[2]));
            return this.BeginSetVideoOutputConfiguration(Configuration, ForcePersistence, Any, callback, asyncState);
        }
        
        private object[] OnEndSetVideoOutputConfiguration(System.IAsyncResult result) {
            System.Xml.XmlElement[] retVal = this.EndSetVideoOutputConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetVideoOutputConfigurationCompleted(object state) {
            if ((this.SetVideoOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SetVideoOutputConfigurationCompleted(this, new SetVideoOutputConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVideoOutputConfigurationAsync(VideoOutputConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any) {
            this.SetVideoOutputConfigurationAsync(Configuration, ForcePersistence, Any, null);
        }
        
        public void SetVideoOutputConfigurationAsync(VideoOutputConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginSetVideoOutputConfigurationDelegate == null)) {
                this.onBeginSetVideoOutputConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginSetVideoOutputConfiguration);
            }
            if ((this.onEndSetVideoOutputConfigurationDelegate == null)) {
                this.onEndSetVideoOutputConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndSetVideoOutputConfiguration);
            }
            if ((this.onSetVideoOutputConfigurationCompletedDelegate == null)) {
                this.onSetVideoOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoOutputConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetVideoOutputConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence,
                        Any}, this.onEndSetVideoOutputConfigurationDelegate, this.onSetVideoOutputConfigurationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetAudioSourceConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request) {
            return base.Channel.SetAudioSourceConfiguration(request);
        }
        
        public void SetAudioSourceConfiguration(AudioSourceConfiguration Configuration, bool ForcePersistence, ref System.Xml.XmlElement[] Any) {
            SetAudioSourceConfigurationRequest inValue = new SetAudioSourceConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            SetAudioSourceConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).SetAudioSourceConfiguration(inValue);
            Any = retVal.Any;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginSetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioSourceConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAudioSourceConfiguration(AudioSourceConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            SetAudioSourceConfigurationRequest inValue = new SetAudioSourceConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginSetAudioSourceConfiguration(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetAudioSourceConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.EndSetAudioSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetAudioSourceConfiguration(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Xml.XmlElement[] EndSetAudioSourceConfiguration(System.IAsyncResult result) {
            SetAudioSourceConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndSetAudioSourceConfiguration(result);
            return retVal.Any;
        }
        
        private System.IAsyncResult OnBeginSetAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AudioSourceConfiguration Configuration = ((AudioSourceConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[2]));
            return this.BeginSetAudioSourceConfiguration(Configuration, ForcePersistence, Any, callback, asyncState);
        }
        
        private object[] OnEndSetAudioSourceConfiguration(System.IAsyncResult result) {
            System.Xml.XmlElement[] retVal = this.EndSetAudioSourceConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetAudioSourceConfigurationCompleted(object state) {
            if ((this.SetAudioSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioSourceConfigurationCompleted(this, new SetAudioSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAudioSourceConfigurationAsync(AudioSourceConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any) {
            this.SetAudioSourceConfigurationAsync(Configuration, ForcePersistence, Any, null);
        }
        
        public void SetAudioSourceConfigurationAsync(AudioSourceConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginSetAudioSourceConfigurationDelegate == null)) {
                this.onBeginSetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginSetAudioSourceConfiguration);
            }
            if ((this.onEndSetAudioSourceConfigurationDelegate == null)) {
                this.onEndSetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndSetAudioSourceConfiguration);
            }
            if ((this.onSetAudioSourceConfigurationCompletedDelegate == null)) {
                this.onSetAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetAudioSourceConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence,
                        Any}, this.onEndSetAudioSourceConfigurationDelegate, this.onSetAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetAudioOutputConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request) {
            return base.Channel.SetAudioOutputConfiguration(request);
        }
        
        public void SetAudioOutputConfiguration(AudioOutputConfiguration Configuration, bool ForcePersistence, ref System.Xml.XmlElement[] Any) {
            SetAudioOutputConfigurationRequest inValue = new SetAudioOutputConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            SetAudioOutputConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).SetAudioOutputConfiguration(inValue);
            Any = retVal.Any;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginSetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioOutputConfiguration(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAudioOutputConfiguration(AudioOutputConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            SetAudioOutputConfigurationRequest inValue = new SetAudioOutputConfigurationRequest();
            inValue.Configuration = Configuration;
            inValue.ForcePersistence = ForcePersistence;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginSetAudioOutputConfiguration(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetAudioOutputConfigurationResponse Ion.OnVif.Client.Services.DeviceIOPort.EndSetAudioOutputConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetAudioOutputConfiguration(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Xml.XmlElement[] EndSetAudioOutputConfiguration(System.IAsyncResult result) {
            SetAudioOutputConfigurationResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndSetAudioOutputConfiguration(result);
            return retVal.Any;
        }
        
        private System.IAsyncResult OnBeginSetAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AudioOutputConfiguration Configuration = ((AudioOutputConfiguration)(inValues[0]));
            bool ForcePersistence = ((bool)(inValues[1]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[2]));
            return this.BeginSetAudioOutputConfiguration(Configuration, ForcePersistence, Any, callback, asyncState);
        }
        
        private object[] OnEndSetAudioOutputConfiguration(System.IAsyncResult result) {
            System.Xml.XmlElement[] retVal = this.EndSetAudioOutputConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetAudioOutputConfigurationCompleted(object state) {
            if ((this.SetAudioOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioOutputConfigurationCompleted(this, new SetAudioOutputConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAudioOutputConfigurationAsync(AudioOutputConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any) {
            this.SetAudioOutputConfigurationAsync(Configuration, ForcePersistence, Any, null);
        }
        
        public void SetAudioOutputConfigurationAsync(AudioOutputConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginSetAudioOutputConfigurationDelegate == null)) {
                this.onBeginSetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginSetAudioOutputConfiguration);
            }
            if ((this.onEndSetAudioOutputConfigurationDelegate == null)) {
                this.onEndSetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndSetAudioOutputConfiguration);
            }
            if ((this.onSetAudioOutputConfigurationCompletedDelegate == null)) {
                this.onSetAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioOutputConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetAudioOutputConfigurationDelegate, new object[] {
                        Configuration,
                        ForcePersistence,
                        Any}, this.onEndSetAudioOutputConfigurationDelegate, this.onSetAudioOutputConfigurationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoSourceConfigurationOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request) {
            return base.Channel.GetVideoSourceConfigurationOptions(request);
        }
        
        public VideoSourceConfigurationOptions GetVideoSourceConfigurationOptions(string VideoSourceToken, ref System.Xml.XmlElement[] Any) {
            GetVideoSourceConfigurationOptionsRequest inValue = new GetVideoSourceConfigurationOptionsRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            inValue.Any = Any;
            GetVideoSourceConfigurationOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetVideoSourceConfigurationOptions(inValue);
            Any = retVal.Any;
            return retVal.VideoSourceConfigurationOptions;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSourceConfigurationOptions(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoSourceConfigurationOptions(string VideoSourceToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetVideoSourceConfigurationOptionsRequest inValue = new GetVideoSourceConfigurationOptionsRequest();
            inValue.VideoSourceToken = VideoSourceToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetVideoSourceConfigurationOptions(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoSourceConfigurationOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetVideoSourceConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSourceConfigurationOptions(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoSourceConfigurationOptions EndGetVideoSourceConfigurationOptions(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetVideoSourceConfigurationOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetVideoSourceConfigurationOptions(result);
            Any = retVal.Any;
            return retVal.VideoSourceConfigurationOptions;
        }
        
        private System.IAsyncResult OnBeginGetVideoSourceConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string VideoSourceToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetVideoSourceConfigurationOptions(VideoSourceToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetVideoSourceConfigurationOptions(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            VideoSourceConfigurationOptions retVal = this.EndGetVideoSourceConfigurationOptions(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetVideoSourceConfigurationOptionsCompleted(object state) {
            if ((this.GetVideoSourceConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourceConfigurationOptionsCompleted(this, new GetVideoSourceConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVideoSourceConfigurationOptionsAsync(string VideoSourceToken, System.Xml.XmlElement[] Any) {
            this.GetVideoSourceConfigurationOptionsAsync(VideoSourceToken, Any, null);
        }
        
        public void GetVideoSourceConfigurationOptionsAsync(string VideoSourceToken, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginGetVideoSourceConfigurationOptionsDelegate == null)) {
                this.onBeginGetVideoSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetVideoSourceConfigurationOptions);
            }
            if ((this.onEndGetVideoSourceConfigurationOptionsDelegate == null)) {
                this.onEndGetVideoSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetVideoSourceConfigurationOptions);
            }
            if ((this.onGetVideoSourceConfigurationOptionsCompletedDelegate == null)) {
                this.onGetVideoSourceConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoSourceConfigurationOptionsDelegate, new object[] {
                        VideoSourceToken,
                        Any}, this.onEndGetVideoSourceConfigurationOptionsDelegate, this.onGetVideoSourceConfigurationOptionsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoOutputConfigurationOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetVideoOutputConfigurationOptions(GetVideoOutputConfigurationOptionsRequest request) {
            return base.Channel.GetVideoOutputConfigurationOptions(request);
        }
        
        public VideoOutputConfigurationOptions GetVideoOutputConfigurationOptions(string VideoOutputToken, ref System.Xml.XmlElement[] Any) {
            GetVideoOutputConfigurationOptionsRequest inValue = new GetVideoOutputConfigurationOptionsRequest();
            inValue.VideoOutputToken = VideoOutputToken;
            inValue.Any = Any;
            GetVideoOutputConfigurationOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetVideoOutputConfigurationOptions(inValue);
            Any = retVal.Any;
            return retVal.VideoOutputConfigurationOptions;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetVideoOutputConfigurationOptions(GetVideoOutputConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoOutputConfigurationOptions(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideoOutputConfigurationOptions(string VideoOutputToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetVideoOutputConfigurationOptionsRequest inValue = new GetVideoOutputConfigurationOptionsRequest();
            inValue.VideoOutputToken = VideoOutputToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetVideoOutputConfigurationOptions(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVideoOutputConfigurationOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetVideoOutputConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetVideoOutputConfigurationOptions(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public VideoOutputConfigurationOptions EndGetVideoOutputConfigurationOptions(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetVideoOutputConfigurationOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetVideoOutputConfigurationOptions(result);
            Any = retVal.Any;
            return retVal.VideoOutputConfigurationOptions;
        }
        
        private System.IAsyncResult OnBeginGetVideoOutputConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string VideoOutputToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetVideoOutputConfigurationOptions(VideoOutputToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetVideoOutputConfigurationOptions(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            VideoOutputConfigurationOptions retVal = this.EndGetVideoOutputConfigurationOptions(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetVideoOutputConfigurationOptionsCompleted(object state) {
            if ((this.GetVideoOutputConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoOutputConfigurationOptionsCompleted(this, new GetVideoOutputConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVideoOutputConfigurationOptionsAsync(string VideoOutputToken, System.Xml.XmlElement[] Any) {
            this.GetVideoOutputConfigurationOptionsAsync(VideoOutputToken, Any, null);
        }
        
        public void GetVideoOutputConfigurationOptionsAsync(string VideoOutputToken, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginGetVideoOutputConfigurationOptionsDelegate == null)) {
                this.onBeginGetVideoOutputConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetVideoOutputConfigurationOptions);
            }
            if ((this.onEndGetVideoOutputConfigurationOptionsDelegate == null)) {
                this.onEndGetVideoOutputConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetVideoOutputConfigurationOptions);
            }
            if ((this.onGetVideoOutputConfigurationOptionsCompletedDelegate == null)) {
                this.onGetVideoOutputConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoOutputConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoOutputConfigurationOptionsDelegate, new object[] {
                        VideoOutputToken,
                        Any}, this.onEndGetVideoOutputConfigurationOptionsDelegate, this.onGetVideoOutputConfigurationOptionsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioSourceConfigurationOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request) {
            return base.Channel.GetAudioSourceConfigurationOptions(request);
        }
        
        public AudioSourceConfigurationOptions GetAudioSourceConfigurationOptions(string AudioSourceToken, ref System.Xml.XmlElement[] Any) {
            GetAudioSourceConfigurationOptionsRequest inValue = new GetAudioSourceConfigurationOptionsRequest();
            inValue.AudioSourceToken = AudioSourceToken;
            inValue.Any = Any;
            GetAudioSourceConfigurationOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetAudioSourceConfigurationOptions(inValue);
            Any = retVal.Any;
            return retVal.AudioSourceOptions;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSourceConfigurationOptions(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioSourceConfigurationOptions(string AudioSourceToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetAudioSourceConfigurationOptionsRequest inValue = new GetAudioSourceConfigurationOptionsRequest();
            inValue.AudioSourceToken = AudioSourceToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetAudioSourceConfigurationOptions(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioSourceConfigurationOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetAudioSourceConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSourceConfigurationOptions(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioSourceConfigurationOptions EndGetAudioSourceConfigurationOptions(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetAudioSourceConfigurationOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetAudioSourceConfigurationOptions(result);
            Any = retVal.Any;
            return retVal.AudioSourceOptions;
        }
        
        private System.IAsyncResult OnBeginGetAudioSourceConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string AudioSourceToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetAudioSourceConfigurationOptions(AudioSourceToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetAudioSourceConfigurationOptions(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            AudioSourceConfigurationOptions retVal = this.EndGetAudioSourceConfigurationOptions(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetAudioSourceConfigurationOptionsCompleted(object state) {
            if ((this.GetAudioSourceConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioSourceConfigurationOptionsCompleted(this, new GetAudioSourceConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAudioSourceConfigurationOptionsAsync(string AudioSourceToken, System.Xml.XmlElement[] Any) {
            this.GetAudioSourceConfigurationOptionsAsync(AudioSourceToken, Any, null);
        }
        
        public void GetAudioSourceConfigurationOptionsAsync(string AudioSourceToken, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginGetAudioSourceConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetAudioSourceConfigurationOptions);
            }
            if ((this.onEndGetAudioSourceConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetAudioSourceConfigurationOptions);
            }
            if ((this.onGetAudioSourceConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioSourceConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourceConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioSourceConfigurationOptionsDelegate, new object[] {
                        AudioSourceToken,
                        Any}, this.onEndGetAudioSourceConfigurationOptionsDelegate, this.onGetAudioSourceConfigurationOptionsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputConfigurationOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request) {
            return base.Channel.GetAudioOutputConfigurationOptions(request);
        }
        
        public AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(string AudioOutputToken, ref System.Xml.XmlElement[] Any) {
            GetAudioOutputConfigurationOptionsRequest inValue = new GetAudioOutputConfigurationOptionsRequest();
            inValue.AudioOutputToken = AudioOutputToken;
            inValue.Any = Any;
            GetAudioOutputConfigurationOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetAudioOutputConfigurationOptions(inValue);
            Any = retVal.Any;
            return retVal.AudioOutputOptions;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputConfigurationOptions(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAudioOutputConfigurationOptions(string AudioOutputToken, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            GetAudioOutputConfigurationOptionsRequest inValue = new GetAudioOutputConfigurationOptionsRequest();
            inValue.AudioOutputToken = AudioOutputToken;
            inValue.Any = Any;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetAudioOutputConfigurationOptions(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAudioOutputConfigurationOptionsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetAudioOutputConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputConfigurationOptions(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AudioOutputConfigurationOptions EndGetAudioOutputConfigurationOptions(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetAudioOutputConfigurationOptionsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetAudioOutputConfigurationOptions(result);
            Any = retVal.Any;
            return retVal.AudioOutputOptions;
        }
        
        private System.IAsyncResult OnBeginGetAudioOutputConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string AudioOutputToken = ((string)(inValues[0]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[1]));
            return this.BeginGetAudioOutputConfigurationOptions(AudioOutputToken, Any, callback, asyncState);
        }
        
        private object[] OnEndGetAudioOutputConfigurationOptions(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            AudioOutputConfigurationOptions retVal = this.EndGetAudioOutputConfigurationOptions(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetAudioOutputConfigurationOptionsCompleted(object state) {
            if ((this.GetAudioOutputConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioOutputConfigurationOptionsCompleted(this, new GetAudioOutputConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAudioOutputConfigurationOptionsAsync(string AudioOutputToken, System.Xml.XmlElement[] Any) {
            this.GetAudioOutputConfigurationOptionsAsync(AudioOutputToken, Any, null);
        }
        
        public void GetAudioOutputConfigurationOptionsAsync(string AudioOutputToken, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginGetAudioOutputConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioOutputConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetAudioOutputConfigurationOptions);
            }
            if ((this.onEndGetAudioOutputConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioOutputConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetAudioOutputConfigurationOptions);
            }
            if ((this.onGetAudioOutputConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioOutputConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioOutputConfigurationOptionsDelegate, new object[] {
                        AudioOutputToken,
                        Any}, this.onEndGetAudioOutputConfigurationOptionsDelegate, this.onGetAudioOutputConfigurationOptionsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRelayOutputsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetRelayOutputs(GetRelayOutputsRequest request) {
            return base.Channel.GetRelayOutputs(request);
        }
        
        public RelayOutput[] GetRelayOutputs() {
            GetRelayOutputsRequest inValue = new GetRelayOutputsRequest();
            GetRelayOutputsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetRelayOutputs(inValue);
            return retVal.RelayOutputs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetRelayOutputs(GetRelayOutputsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRelayOutputs(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRelayOutputs(System.AsyncCallback callback, object asyncState) {
            GetRelayOutputsRequest inValue = new GetRelayOutputsRequest();
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetRelayOutputs(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRelayOutputsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetRelayOutputs(System.IAsyncResult result) {
            return base.Channel.EndGetRelayOutputs(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RelayOutput[] EndGetRelayOutputs(System.IAsyncResult result) {
            GetRelayOutputsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetRelayOutputs(result);
            return retVal.RelayOutputs;
        }
        
        private System.IAsyncResult OnBeginGetRelayOutputs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetRelayOutputs(callback, asyncState);
        }
        
        private object[] OnEndGetRelayOutputs(System.IAsyncResult result) {
            RelayOutput[] retVal = this.EndGetRelayOutputs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRelayOutputsCompleted(object state) {
            if ((this.GetRelayOutputsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRelayOutputsCompleted(this, new GetRelayOutputsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRelayOutputsAsync() {
            this.GetRelayOutputsAsync(null);
        }
        
        public void GetRelayOutputsAsync(object userState) {
            if ((this.onBeginGetRelayOutputsDelegate == null)) {
                this.onBeginGetRelayOutputsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetRelayOutputs);
            }
            if ((this.onEndGetRelayOutputsDelegate == null)) {
                this.onEndGetRelayOutputsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetRelayOutputs);
            }
            if ((this.onGetRelayOutputsCompletedDelegate == null)) {
                this.onGetRelayOutputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRelayOutputsCompleted);
            }
            base.InvokeAsync(this.onBeginGetRelayOutputsDelegate, null, this.onEndGetRelayOutputsDelegate, this.onGetRelayOutputsCompletedDelegate, userState);
        }
        
        public void SetRelayOutputSettings(RelayOutput RelayOutput) {
            base.Channel.SetRelayOutputSettings(RelayOutput);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRelayOutputSettings(RelayOutput RelayOutput, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRelayOutputSettings(RelayOutput, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRelayOutputSettings(System.IAsyncResult result) {
            base.Channel.EndSetRelayOutputSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetRelayOutputSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RelayOutput RelayOutput = ((RelayOutput)(inValues[0]));
            return this.BeginSetRelayOutputSettings(RelayOutput, callback, asyncState);
        }
        
        private object[] OnEndSetRelayOutputSettings(System.IAsyncResult result) {
            this.EndSetRelayOutputSettings(result);
            return null;
        }
        
        private void OnSetRelayOutputSettingsCompleted(object state) {
            if ((this.SetRelayOutputSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRelayOutputSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRelayOutputSettingsAsync(RelayOutput RelayOutput) {
            this.SetRelayOutputSettingsAsync(RelayOutput, null);
        }
        
        public void SetRelayOutputSettingsAsync(RelayOutput RelayOutput, object userState) {
            if ((this.onBeginSetRelayOutputSettingsDelegate == null)) {
                this.onBeginSetRelayOutputSettingsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginSetRelayOutputSettings);
            }
            if ((this.onEndSetRelayOutputSettingsDelegate == null)) {
                this.onEndSetRelayOutputSettingsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndSetRelayOutputSettings);
            }
            if ((this.onSetRelayOutputSettingsCompletedDelegate == null)) {
                this.onSetRelayOutputSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRelayOutputSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetRelayOutputSettingsDelegate, new object[] {
                        RelayOutput}, this.onEndSetRelayOutputSettingsDelegate, this.onSetRelayOutputSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetRelayOutputStateResponse Ion.OnVif.Client.Services.DeviceIOPort.SetRelayOutputState(SetRelayOutputStateRequest request) {
            return base.Channel.SetRelayOutputState(request);
        }
        
        public void SetRelayOutputState(string RelayOutputToken, RelayLogicalState LogicalState) {
            SetRelayOutputStateRequest inValue = new SetRelayOutputStateRequest();
            inValue.RelayOutputToken = RelayOutputToken;
            inValue.LogicalState = LogicalState;
            ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).SetRelayOutputState(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginSetRelayOutputState(SetRelayOutputStateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRelayOutputState(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRelayOutputState(string RelayOutputToken, RelayLogicalState LogicalState, System.AsyncCallback callback, object asyncState) {
            SetRelayOutputStateRequest inValue = new SetRelayOutputStateRequest();
            inValue.RelayOutputToken = RelayOutputToken;
            inValue.LogicalState = LogicalState;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginSetRelayOutputState(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetRelayOutputStateResponse Ion.OnVif.Client.Services.DeviceIOPort.EndSetRelayOutputState(System.IAsyncResult result) {
            return base.Channel.EndSetRelayOutputState(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRelayOutputState(System.IAsyncResult result) {
            ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndSetRelayOutputState(result);
        }
        
        private System.IAsyncResult OnBeginSetRelayOutputState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string RelayOutputToken = ((string)(inValues[0]));
            RelayLogicalState LogicalState = ((RelayLogicalState)(inValues[1]));
            return this.BeginSetRelayOutputState(RelayOutputToken, LogicalState, callback, asyncState);
        }
        
        private object[] OnEndSetRelayOutputState(System.IAsyncResult result) {
            this.EndSetRelayOutputState(result);
            return null;
        }
        
        private void OnSetRelayOutputStateCompleted(object state) {
            if ((this.SetRelayOutputStateCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRelayOutputStateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRelayOutputStateAsync(string RelayOutputToken, RelayLogicalState LogicalState) {
            this.SetRelayOutputStateAsync(RelayOutputToken, LogicalState, null);
        }
        
        public void SetRelayOutputStateAsync(string RelayOutputToken, RelayLogicalState LogicalState, object userState) {
            if ((this.onBeginSetRelayOutputStateDelegate == null)) {
                this.onBeginSetRelayOutputStateDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginSetRelayOutputState);
            }
            if ((this.onEndSetRelayOutputStateDelegate == null)) {
                this.onEndSetRelayOutputStateDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndSetRelayOutputState);
            }
            if ((this.onSetRelayOutputStateCompletedDelegate == null)) {
                this.onSetRelayOutputStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRelayOutputStateCompleted);
            }
            base.InvokeAsync(this.onBeginSetRelayOutputStateDelegate, new object[] {
                        RelayOutputToken,
                        LogicalState}, this.onEndSetRelayOutputStateDelegate, this.onSetRelayOutputStateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDigitalInputsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetDigitalInputs(GetDigitalInputsRequest request) {
            return base.Channel.GetDigitalInputs(request);
        }
        
        public DigitalInput[] GetDigitalInputs() {
            GetDigitalInputsRequest inValue = new GetDigitalInputsRequest();
            GetDigitalInputsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetDigitalInputs(inValue);
            return retVal.DigitalInputs;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetDigitalInputs(GetDigitalInputsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDigitalInputs(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDigitalInputs(System.AsyncCallback callback, object asyncState) {
            GetDigitalInputsRequest inValue = new GetDigitalInputsRequest();
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetDigitalInputs(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDigitalInputsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetDigitalInputs(System.IAsyncResult result) {
            return base.Channel.EndGetDigitalInputs(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DigitalInput[] EndGetDigitalInputs(System.IAsyncResult result) {
            GetDigitalInputsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetDigitalInputs(result);
            return retVal.DigitalInputs;
        }
        
        private System.IAsyncResult OnBeginGetDigitalInputs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDigitalInputs(callback, asyncState);
        }
        
        private object[] OnEndGetDigitalInputs(System.IAsyncResult result) {
            DigitalInput[] retVal = this.EndGetDigitalInputs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDigitalInputsCompleted(object state) {
            if ((this.GetDigitalInputsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDigitalInputsCompleted(this, new GetDigitalInputsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDigitalInputsAsync() {
            this.GetDigitalInputsAsync(null);
        }
        
        public void GetDigitalInputsAsync(object userState) {
            if ((this.onBeginGetDigitalInputsDelegate == null)) {
                this.onBeginGetDigitalInputsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetDigitalInputs);
            }
            if ((this.onEndGetDigitalInputsDelegate == null)) {
                this.onEndGetDigitalInputsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetDigitalInputs);
            }
            if ((this.onGetDigitalInputsCompletedDelegate == null)) {
                this.onGetDigitalInputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDigitalInputsCompleted);
            }
            base.InvokeAsync(this.onBeginGetDigitalInputsDelegate, null, this.onEndGetDigitalInputsDelegate, this.onGetDigitalInputsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSerialPortsResponse Ion.OnVif.Client.Services.DeviceIOPort.GetSerialPorts(GetSerialPortsRequest request) {
            return base.Channel.GetSerialPorts(request);
        }
        
        public SerialPort[] GetSerialPorts() {
            GetSerialPortsRequest inValue = new GetSerialPortsRequest();
            GetSerialPortsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).GetSerialPorts(inValue);
            return retVal.SerialPort;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginGetSerialPorts(GetSerialPortsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSerialPorts(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSerialPorts(System.AsyncCallback callback, object asyncState) {
            GetSerialPortsRequest inValue = new GetSerialPortsRequest();
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginGetSerialPorts(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSerialPortsResponse Ion.OnVif.Client.Services.DeviceIOPort.EndGetSerialPorts(System.IAsyncResult result) {
            return base.Channel.EndGetSerialPorts(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SerialPort[] EndGetSerialPorts(System.IAsyncResult result) {
            GetSerialPortsResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndGetSerialPorts(result);
            return retVal.SerialPort;
        }
        
        private System.IAsyncResult OnBeginGetSerialPorts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSerialPorts(callback, asyncState);
        }
        
        private object[] OnEndGetSerialPorts(System.IAsyncResult result) {
            SerialPort[] retVal = this.EndGetSerialPorts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSerialPortsCompleted(object state) {
            if ((this.GetSerialPortsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSerialPortsCompleted(this, new GetSerialPortsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSerialPortsAsync() {
            this.GetSerialPortsAsync(null);
        }
        
        public void GetSerialPortsAsync(object userState) {
            if ((this.onBeginGetSerialPortsDelegate == null)) {
                this.onBeginGetSerialPortsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetSerialPorts);
            }
            if ((this.onEndGetSerialPortsDelegate == null)) {
                this.onEndGetSerialPortsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetSerialPorts);
            }
            if ((this.onGetSerialPortsCompletedDelegate == null)) {
                this.onGetSerialPortsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSerialPortsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSerialPortsDelegate, null, this.onEndGetSerialPortsDelegate, this.onGetSerialPortsCompletedDelegate, userState);
        }
        
        public SerialPortConfiguration GetSerialPortConfiguration(string SerialPortToken) {
            return base.Channel.GetSerialPortConfiguration(SerialPortToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSerialPortConfiguration(string SerialPortToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSerialPortConfiguration(SerialPortToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SerialPortConfiguration EndGetSerialPortConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetSerialPortConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginGetSerialPortConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SerialPortToken = ((string)(inValues[0]));
            return this.BeginGetSerialPortConfiguration(SerialPortToken, callback, asyncState);
        }
        
        private object[] OnEndGetSerialPortConfiguration(System.IAsyncResult result) {
            SerialPortConfiguration retVal = this.EndGetSerialPortConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSerialPortConfigurationCompleted(object state) {
            if ((this.GetSerialPortConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSerialPortConfigurationCompleted(this, new GetSerialPortConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSerialPortConfigurationAsync(string SerialPortToken) {
            this.GetSerialPortConfigurationAsync(SerialPortToken, null);
        }
        
        public void GetSerialPortConfigurationAsync(string SerialPortToken, object userState) {
            if ((this.onBeginGetSerialPortConfigurationDelegate == null)) {
                this.onBeginGetSerialPortConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetSerialPortConfiguration);
            }
            if ((this.onEndGetSerialPortConfigurationDelegate == null)) {
                this.onEndGetSerialPortConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetSerialPortConfiguration);
            }
            if ((this.onGetSerialPortConfigurationCompletedDelegate == null)) {
                this.onGetSerialPortConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSerialPortConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetSerialPortConfigurationDelegate, new object[] {
                        SerialPortToken}, this.onEndGetSerialPortConfigurationDelegate, this.onGetSerialPortConfigurationCompletedDelegate, userState);
        }
        
        public void SetSerialPortConfiguration(SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance) {
            base.Channel.SetSerialPortConfiguration(SerialPortConfiguration, ForcePersistance);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSerialPortConfiguration(SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSerialPortConfiguration(SerialPortConfiguration, ForcePersistance, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSerialPortConfiguration(System.IAsyncResult result) {
            base.Channel.EndSetSerialPortConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginSetSerialPortConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SerialPortConfiguration SerialPortConfiguration = ((SerialPortConfiguration)(inValues[0]));
            bool ForcePersistance = ((bool)(inValues[1]));
            return this.BeginSetSerialPortConfiguration(SerialPortConfiguration, ForcePersistance, callback, asyncState);
        }
        
        private object[] OnEndSetSerialPortConfiguration(System.IAsyncResult result) {
            this.EndSetSerialPortConfiguration(result);
            return null;
        }
        
        private void OnSetSerialPortConfigurationCompleted(object state) {
            if ((this.SetSerialPortConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSerialPortConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSerialPortConfigurationAsync(SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance) {
            this.SetSerialPortConfigurationAsync(SerialPortConfiguration, ForcePersistance, null);
        }
        
        public void SetSerialPortConfigurationAsync(SerialPortConfiguration SerialPortConfiguration, bool ForcePersistance, object userState) {
            if ((this.onBeginSetSerialPortConfigurationDelegate == null)) {
                this.onBeginSetSerialPortConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginSetSerialPortConfiguration);
            }
            if ((this.onEndSetSerialPortConfigurationDelegate == null)) {
                this.onEndSetSerialPortConfigurationDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndSetSerialPortConfiguration);
            }
            if ((this.onSetSerialPortConfigurationCompletedDelegate == null)) {
                this.onSetSerialPortConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSerialPortConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetSerialPortConfigurationDelegate, new object[] {
                        SerialPortConfiguration,
                        ForcePersistance}, this.onEndSetSerialPortConfigurationDelegate, this.onSetSerialPortConfigurationCompletedDelegate, userState);
        }
        
        public SerialPortConfigurationOptions GetSerialPortConfigurationOptions(string SerialPortToken) {
            return base.Channel.GetSerialPortConfigurationOptions(SerialPortToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSerialPortConfigurationOptions(string SerialPortToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSerialPortConfigurationOptions(SerialPortToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SerialPortConfigurationOptions EndGetSerialPortConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetSerialPortConfigurationOptions(result);
        }
        
        private System.IAsyncResult OnBeginGetSerialPortConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string SerialPortToken = ((string)(inValues[0]));
            return this.BeginGetSerialPortConfigurationOptions(SerialPortToken, callback, asyncState);
        }
        
        private object[] OnEndGetSerialPortConfigurationOptions(System.IAsyncResult result) {
            SerialPortConfigurationOptions retVal = this.EndGetSerialPortConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSerialPortConfigurationOptionsCompleted(object state) {
            if ((this.GetSerialPortConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSerialPortConfigurationOptionsCompleted(this, new GetSerialPortConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSerialPortConfigurationOptionsAsync(string SerialPortToken) {
            this.GetSerialPortConfigurationOptionsAsync(SerialPortToken, null);
        }
        
        public void GetSerialPortConfigurationOptionsAsync(string SerialPortToken, object userState) {
            if ((this.onBeginGetSerialPortConfigurationOptionsDelegate == null)) {
                this.onBeginGetSerialPortConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginGetSerialPortConfigurationOptions);
            }
            if ((this.onEndGetSerialPortConfigurationOptionsDelegate == null)) {
                this.onEndGetSerialPortConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndGetSerialPortConfigurationOptions);
            }
            if ((this.onGetSerialPortConfigurationOptionsCompletedDelegate == null)) {
                this.onGetSerialPortConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSerialPortConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSerialPortConfigurationOptionsDelegate, new object[] {
                        SerialPortToken}, this.onEndGetSerialPortConfigurationOptionsDelegate, this.onGetSerialPortConfigurationOptionsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendReceiveSerialCommandResponse Ion.OnVif.Client.Services.DeviceIOPort.SendReceiveSerialCommand(SendReceiveSerialCommandRequest request) {
            return base.Channel.SendReceiveSerialCommand(request);
        }
        
        public void SendReceiveSerialCommand(ref SerialData SerialData, string TimeOut, string DataLength, string Delimiter) {
            SendReceiveSerialCommandRequest inValue = new SendReceiveSerialCommandRequest();
            inValue.SerialData = SerialData;
            inValue.TimeOut = TimeOut;
            inValue.DataLength = DataLength;
            inValue.Delimiter = Delimiter;
            SendReceiveSerialCommandResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).SendReceiveSerialCommand(inValue);
            SerialData = retVal.SerialData;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Ion.OnVif.Client.Services.DeviceIOPort.BeginSendReceiveSerialCommand(SendReceiveSerialCommandRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendReceiveSerialCommand(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendReceiveSerialCommand(SerialData SerialData, string TimeOut, string DataLength, string Delimiter, System.AsyncCallback callback, object asyncState) {
            SendReceiveSerialCommandRequest inValue = new SendReceiveSerialCommandRequest();
            inValue.SerialData = SerialData;
            inValue.TimeOut = TimeOut;
            inValue.DataLength = DataLength;
            inValue.Delimiter = Delimiter;
            return ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).BeginSendReceiveSerialCommand(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendReceiveSerialCommandResponse Ion.OnVif.Client.Services.DeviceIOPort.EndSendReceiveSerialCommand(System.IAsyncResult result) {
            return base.Channel.EndSendReceiveSerialCommand(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SerialData EndSendReceiveSerialCommand(System.IAsyncResult result) {
            SendReceiveSerialCommandResponse retVal = ((Ion.OnVif.Client.Services.DeviceIOPort)(this)).EndSendReceiveSerialCommand(result);
            return retVal.SerialData;
        }
        
        private System.IAsyncResult OnBeginSendReceiveSerialCommand(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SerialData SerialData = ((SerialData)(inValues[0]));
            string TimeOut = ((string)(inValues[1]));
            string DataLength = ((string)(inValues[2]));
            string Delimiter = ((string)(inValues[3]));
            return this.BeginSendReceiveSerialCommand(SerialData, TimeOut, DataLength, Delimiter, callback, asyncState);
        }
        
        private object[] OnEndSendReceiveSerialCommand(System.IAsyncResult result) {
            SerialData retVal = this.EndSendReceiveSerialCommand(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSendReceiveSerialCommandCompleted(object state) {
            if ((this.SendReceiveSerialCommandCompleted != null)) {
                System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<DeviceIOPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SendReceiveSerialCommandCompleted(this, new SendReceiveSerialCommandCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendReceiveSerialCommandAsync(SerialData SerialData, string TimeOut, string DataLength, string Delimiter) {
            this.SendReceiveSerialCommandAsync(SerialData, TimeOut, DataLength, Delimiter, null);
        }
        
        public void SendReceiveSerialCommandAsync(SerialData SerialData, string TimeOut, string DataLength, string Delimiter, object userState) {
            if ((this.onBeginSendReceiveSerialCommandDelegate == null)) {
                this.onBeginSendReceiveSerialCommandDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.BeginOperationDelegate(this.OnBeginSendReceiveSerialCommand);
            }
            if ((this.onEndSendReceiveSerialCommandDelegate == null)) {
                this.onEndSendReceiveSerialCommandDelegate = new System.ServiceModel.ClientBase<DeviceIOPort>.EndOperationDelegate(this.OnEndSendReceiveSerialCommand);
            }
            if ((this.onSendReceiveSerialCommandCompletedDelegate == null)) {
                this.onSendReceiveSerialCommandCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendReceiveSerialCommandCompleted);
            }
            base.InvokeAsync(this.onBeginSendReceiveSerialCommandDelegate, new object[] {
                        SerialData,
                        TimeOut,
                        DataLength,
                        Delimiter}, this.onEndSendReceiveSerialCommandDelegate, this.onSendReceiveSerialCommandCompletedDelegate, userState);
        }
    }
}
