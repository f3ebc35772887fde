namespace Ion.OnVif.Client.Services {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading;

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public partial class DeviceClient : ClientBase<Device>, Device {

        private BeginOperationDelegate onBeginGetDot11StatusDelegate;

        private EndOperationDelegate onEndGetDot11StatusDelegate;

        private SendOrPostCallback onGetDot11StatusCompletedDelegate;

        private BeginOperationDelegate onBeginScanAvailableDot11NetworksDelegate;

        private EndOperationDelegate onEndScanAvailableDot11NetworksDelegate;

        private SendOrPostCallback onScanAvailableDot11NetworksCompletedDelegate;

        private BeginOperationDelegate onBeginGetSystemUrisDelegate;

        private EndOperationDelegate onEndGetSystemUrisDelegate;

        private SendOrPostCallback onGetSystemUrisCompletedDelegate;

        private BeginOperationDelegate onBeginStartFirmwareUpgradeDelegate;

        private EndOperationDelegate onEndStartFirmwareUpgradeDelegate;

        private SendOrPostCallback onStartFirmwareUpgradeCompletedDelegate;

        private BeginOperationDelegate onBeginStartSystemRestoreDelegate;

        private EndOperationDelegate onEndStartSystemRestoreDelegate;

        private SendOrPostCallback onStartSystemRestoreCompletedDelegate;

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Dot11Status EndGetDot11Status(System.IAsyncResult result) {
            return base.Channel.EndGetDot11Status(result);
        }

        private System.IAsyncResult OnBeginGetDot11Status(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string InterfaceToken = ((string)(inValues[0]));
            return this.BeginGetDot11Status(InterfaceToken, callback, asyncState);
        }

        private object[] OnEndGetDot11Status(System.IAsyncResult result) {
            Dot11Status retVal = this.EndGetDot11Status(result);
            return new object[] {
                    retVal};
        }

        private void OnGetDot11StatusCompleted(object state) {
            if ((this.GetDot11StatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDot11StatusCompleted(this, new GetDot11StatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDot11StatusAsync(string InterfaceToken) {
            this.GetDot11StatusAsync(InterfaceToken, null);
        }

        public void GetDot11StatusAsync(string InterfaceToken, object userState) {
            if ((this.onBeginGetDot11StatusDelegate == null)) {
                this.onBeginGetDot11StatusDelegate = new BeginOperationDelegate(this.OnBeginGetDot11Status);
            }
            if ((this.onEndGetDot11StatusDelegate == null)) {
                this.onEndGetDot11StatusDelegate = new EndOperationDelegate(this.OnEndGetDot11Status);
            }
            if ((this.onGetDot11StatusCompletedDelegate == null)) {
                this.onGetDot11StatusCompletedDelegate = new SendOrPostCallback(this.OnGetDot11StatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetDot11StatusDelegate, new object[] {
                        InterfaceToken}, this.onEndGetDot11StatusDelegate, this.onGetDot11StatusCompletedDelegate, userState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ScanAvailableDot11NetworksResponse Device.ScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request) {
            return base.Channel.ScanAvailableDot11Networks(request);
        }

        public Dot11AvailableNetworks[] ScanAvailableDot11Networks(string InterfaceToken) {
            ScanAvailableDot11NetworksRequest inValue = new ScanAvailableDot11NetworksRequest();
            inValue.InterfaceToken = InterfaceToken;
            return ((Device)(this)).ScanAvailableDot11Networks(inValue).Networks;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginScanAvailableDot11Networks(request, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginScanAvailableDot11Networks(string InterfaceToken, System.AsyncCallback callback, object asyncState) {
            ScanAvailableDot11NetworksRequest inValue = new ScanAvailableDot11NetworksRequest();
            inValue.InterfaceToken = InterfaceToken;
            return ((Device)(this)).BeginScanAvailableDot11Networks(inValue, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ScanAvailableDot11NetworksResponse Device.EndScanAvailableDot11Networks(System.IAsyncResult result) {
            return base.Channel.EndScanAvailableDot11Networks(result);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Dot11AvailableNetworks[] EndScanAvailableDot11Networks(System.IAsyncResult result) {
            return ((Device)(this)).EndScanAvailableDot11Networks(result).Networks;
        }

        private System.IAsyncResult OnBeginScanAvailableDot11Networks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string InterfaceToken = ((string)(inValues[0]));
            return this.BeginScanAvailableDot11Networks(InterfaceToken, callback, asyncState);
        }

        private object[] OnEndScanAvailableDot11Networks(System.IAsyncResult result) {
            Dot11AvailableNetworks[] retVal = this.EndScanAvailableDot11Networks(result);
            return new object[] {
                    retVal};
        }

        private void OnScanAvailableDot11NetworksCompleted(object state) {
            if ((this.ScanAvailableDot11NetworksCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ScanAvailableDot11NetworksCompleted(this, new ScanAvailableDot11NetworksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ScanAvailableDot11NetworksAsync(string InterfaceToken) {
            this.ScanAvailableDot11NetworksAsync(InterfaceToken, null);
        }

        public void ScanAvailableDot11NetworksAsync(string InterfaceToken, object userState) {
            if ((this.onBeginScanAvailableDot11NetworksDelegate == null)) {
                this.onBeginScanAvailableDot11NetworksDelegate = new BeginOperationDelegate(this.OnBeginScanAvailableDot11Networks);
            }
            if ((this.onEndScanAvailableDot11NetworksDelegate == null)) {
                this.onEndScanAvailableDot11NetworksDelegate = new EndOperationDelegate(this.OnEndScanAvailableDot11Networks);
            }
            if ((this.onScanAvailableDot11NetworksCompletedDelegate == null)) {
                this.onScanAvailableDot11NetworksCompletedDelegate = new SendOrPostCallback(this.OnScanAvailableDot11NetworksCompleted);
            }
            base.InvokeAsync(this.onBeginScanAvailableDot11NetworksDelegate, new object[] {
                        InterfaceToken}, this.onEndScanAvailableDot11NetworksDelegate, this.onScanAvailableDot11NetworksCompletedDelegate, userState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetSystemUrisResponse Device.GetSystemUris(GetSystemUrisRequest request) {
            return base.Channel.GetSystemUris(request);
        }

        public SystemLogUri[] GetSystemUris(out string SupportInfoUri, out string SystemBackupUri, out GetSystemUrisResponseExtension Extension) {
            GetSystemUrisRequest inValue = new GetSystemUrisRequest();
            GetSystemUrisResponse retVal = ((Device)(this)).GetSystemUris(inValue);
            SupportInfoUri = retVal.SupportInfoUri;
            SystemBackupUri = retVal.SystemBackupUri;
            Extension = retVal.Extension;
            return retVal.SystemLogUris;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetSystemUris(GetSystemUrisRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemUris(request, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemUris(System.AsyncCallback callback, object asyncState) {
            GetSystemUrisRequest inValue = new GetSystemUrisRequest();
            return ((Device)(this)).BeginGetSystemUris(inValue, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetSystemUrisResponse Device.EndGetSystemUris(System.IAsyncResult result) {
            return base.Channel.EndGetSystemUris(result);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public SystemLogUri[] EndGetSystemUris(System.IAsyncResult result, out string SupportInfoUri, out string SystemBackupUri, out GetSystemUrisResponseExtension Extension) {
            GetSystemUrisResponse retVal = ((Device)(this)).EndGetSystemUris(result);
            SupportInfoUri = retVal.SupportInfoUri;
            SystemBackupUri = retVal.SystemBackupUri;
            Extension = retVal.Extension;
            return retVal.SystemLogUris;
        }

        private System.IAsyncResult OnBeginGetSystemUris(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSystemUris(callback, asyncState);
        }

        private object[] OnEndGetSystemUris(System.IAsyncResult result) {
            string SupportInfoUri;
            string SystemBackupUri;
            GetSystemUrisResponseExtension Extension;
            Ion.OnVif.Client.Services.SystemLogUri[] retVal = this.EndGetSystemUris(result, out SupportInfoUri, out SystemBackupUri, out Extension);
            return new object[] {
                    SupportInfoUri,
                    SystemBackupUri,
                    Extension,
                    retVal};
        }

        private void OnGetSystemUrisCompleted(object state) {
            if ((this.GetSystemUrisCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemUrisCompleted(this, new GetSystemUrisCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetSystemUrisAsync() {
            this.GetSystemUrisAsync(null);
        }

        public void GetSystemUrisAsync(object userState) {
            if ((this.onBeginGetSystemUrisDelegate == null)) {
                this.onBeginGetSystemUrisDelegate = new BeginOperationDelegate(this.OnBeginGetSystemUris);
            }
            if ((this.onEndGetSystemUrisDelegate == null)) {
                this.onEndGetSystemUrisDelegate = new EndOperationDelegate(this.OnEndGetSystemUris);
            }
            if ((this.onGetSystemUrisCompletedDelegate == null)) {
                this.onGetSystemUrisCompletedDelegate = new SendOrPostCallback(this.OnGetSystemUrisCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemUrisDelegate, null, this.onEndGetSystemUrisDelegate, this.onGetSystemUrisCompletedDelegate, userState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        StartFirmwareUpgradeResponse Device.StartFirmwareUpgrade(StartFirmwareUpgradeRequest request) {
            return base.Channel.StartFirmwareUpgrade(request);
        }

        public string StartFirmwareUpgrade(out string UploadDelay, out string ExpectedDownTime) {
            StartFirmwareUpgradeRequest inValue = new StartFirmwareUpgradeRequest();
            StartFirmwareUpgradeResponse retVal = ((Device)(this)).StartFirmwareUpgrade(inValue);
            UploadDelay = retVal.UploadDelay;
            ExpectedDownTime = retVal.ExpectedDownTime;
            return retVal.UploadUri;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginStartFirmwareUpgrade(StartFirmwareUpgradeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartFirmwareUpgrade(request, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartFirmwareUpgrade(System.AsyncCallback callback, object asyncState) {
            StartFirmwareUpgradeRequest inValue = new StartFirmwareUpgradeRequest();
            return ((Device)(this)).BeginStartFirmwareUpgrade(inValue, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        StartFirmwareUpgradeResponse Device.EndStartFirmwareUpgrade(System.IAsyncResult result) {
            return base.Channel.EndStartFirmwareUpgrade(result);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string EndStartFirmwareUpgrade(System.IAsyncResult result, out string UploadDelay, out string ExpectedDownTime) {
            StartFirmwareUpgradeResponse retVal = ((Device)(this)).EndStartFirmwareUpgrade(result);
            UploadDelay = retVal.UploadDelay;
            ExpectedDownTime = retVal.ExpectedDownTime;
            return retVal.UploadUri;
        }

        private System.IAsyncResult OnBeginStartFirmwareUpgrade(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginStartFirmwareUpgrade(callback, asyncState);
        }

        private object[] OnEndStartFirmwareUpgrade(System.IAsyncResult result) {
            string UploadDelay;
            string ExpectedDownTime;
            string retVal = this.EndStartFirmwareUpgrade(result, out UploadDelay, out ExpectedDownTime);
            return new object[] {
                    UploadDelay,
                    ExpectedDownTime,
                    retVal};
        }

        private void OnStartFirmwareUpgradeCompleted(object state) {
            if ((this.StartFirmwareUpgradeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StartFirmwareUpgradeCompleted(this, new StartFirmwareUpgradeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void StartFirmwareUpgradeAsync() {
            this.StartFirmwareUpgradeAsync(null);
        }

        public void StartFirmwareUpgradeAsync(object userState) {
            if ((this.onBeginStartFirmwareUpgradeDelegate == null)) {
                this.onBeginStartFirmwareUpgradeDelegate = new BeginOperationDelegate(this.OnBeginStartFirmwareUpgrade);
            }
            if ((this.onEndStartFirmwareUpgradeDelegate == null)) {
                this.onEndStartFirmwareUpgradeDelegate = new EndOperationDelegate(this.OnEndStartFirmwareUpgrade);
            }
            if ((this.onStartFirmwareUpgradeCompletedDelegate == null)) {
                this.onStartFirmwareUpgradeCompletedDelegate = new SendOrPostCallback(this.OnStartFirmwareUpgradeCompleted);
            }
            base.InvokeAsync(this.onBeginStartFirmwareUpgradeDelegate, null, this.onEndStartFirmwareUpgradeDelegate, this.onStartFirmwareUpgradeCompletedDelegate, userState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        StartSystemRestoreResponse Device.StartSystemRestore(StartSystemRestoreRequest request) {
            return base.Channel.StartSystemRestore(request);
        }

        public string StartSystemRestore(out string ExpectedDownTime) {
            StartSystemRestoreRequest inValue = new StartSystemRestoreRequest();
            StartSystemRestoreResponse retVal = ((Device)(this)).StartSystemRestore(inValue);
            ExpectedDownTime = retVal.ExpectedDownTime;
            return retVal.UploadUri;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginStartSystemRestore(StartSystemRestoreRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartSystemRestore(request, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartSystemRestore(System.AsyncCallback callback, object asyncState) {
            StartSystemRestoreRequest inValue = new StartSystemRestoreRequest();
            return ((Device)(this)).BeginStartSystemRestore(inValue, callback, asyncState);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        StartSystemRestoreResponse Device.EndStartSystemRestore(System.IAsyncResult result) {
            return base.Channel.EndStartSystemRestore(result);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string EndStartSystemRestore(System.IAsyncResult result, out string ExpectedDownTime) {
            StartSystemRestoreResponse retVal = ((Device)(this)).EndStartSystemRestore(result);
            ExpectedDownTime = retVal.ExpectedDownTime;
            return retVal.UploadUri;
        }

        private System.IAsyncResult OnBeginStartSystemRestore(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginStartSystemRestore(callback, asyncState);
        }

        private object[] OnEndStartSystemRestore(System.IAsyncResult result) {
            string ExpectedDownTime;
            string retVal = this.EndStartSystemRestore(result, out ExpectedDownTime);
            return new object[] {
                    ExpectedDownTime,
                    retVal};
        }

        private void OnStartSystemRestoreCompleted(object state) {
            if ((this.StartSystemRestoreCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StartSystemRestoreCompleted(this, new StartSystemRestoreCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void StartSystemRestoreAsync() {
            this.StartSystemRestoreAsync(null);
        }

        public void StartSystemRestoreAsync(object userState) {
            if ((this.onBeginStartSystemRestoreDelegate == null)) {
                this.onBeginStartSystemRestoreDelegate = new BeginOperationDelegate(this.OnBeginStartSystemRestore);
            }
            if ((this.onEndStartSystemRestoreDelegate == null)) {
                this.onEndStartSystemRestoreDelegate = new EndOperationDelegate(this.OnEndStartSystemRestore);
            }
            if ((this.onStartSystemRestoreCompletedDelegate == null)) {
                this.onStartSystemRestoreCompletedDelegate = new SendOrPostCallback(this.OnStartSystemRestoreCompleted);
            }
            base.InvokeAsync(this.onBeginStartSystemRestoreDelegate, null, this.onEndStartSystemRestoreDelegate, this.onStartSystemRestoreCompletedDelegate, userState);
        }
    }
}
