namespace Ion.OnVif.Client.Services {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetDynamicDNSCompleted;
        public event System.EventHandler<GetNetworkInterfacesCompletedEventArgs> GetNetworkInterfacesCompleted;
        public event System.EventHandler<SetNetworkInterfacesCompletedEventArgs> SetNetworkInterfacesCompleted;
        public event System.EventHandler<GetNetworkProtocolsCompletedEventArgs> GetNetworkProtocolsCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetNetworkProtocolsCompleted;
        public event System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> GetNetworkDefaultGatewayCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetNetworkDefaultGatewayCompleted;
        public event System.EventHandler<GetZeroConfigurationCompletedEventArgs> GetZeroConfigurationCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetZeroConfigurationCompleted;
        public event System.EventHandler<GetIPAddressFilterCompletedEventArgs> GetIPAddressFilterCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetIPAddressFilterCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddIPAddressFilterCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveIPAddressFilterCompleted;
        public event System.EventHandler<GetAccessPolicyCompletedEventArgs> GetAccessPolicyCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAccessPolicyCompleted;
        public event System.EventHandler<CreateCertificateCompletedEventArgs> CreateCertificateCompleted;
        public event System.EventHandler<GetCertificatesCompletedEventArgs> GetCertificatesCompleted;
        public event System.EventHandler<GetCertificatesStatusCompletedEventArgs> GetCertificatesStatusCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetCertificatesStatusCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteCertificatesCompleted;
        public event System.EventHandler<GetPkcs10RequestCompletedEventArgs> GetPkcs10RequestCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LoadCertificatesCompleted;
        public event System.EventHandler<GetClientCertificateModeCompletedEventArgs> GetClientCertificateModeCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetClientCertificateModeCompleted;
        public event System.EventHandler<GetRelayOutputsCompletedEventArgs1> GetRelayOutputsCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetRelayOutputSettingsCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetRelayOutputStateCompleted;
        public event System.EventHandler<SendAuxiliaryCommandCompletedEventArgs1> SendAuxiliaryCommandCompleted;
        public event System.EventHandler<GetCACertificatesCompletedEventArgs> GetCACertificatesCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LoadCertificateWithPrivateKeyCompleted;
        public event System.EventHandler<GetCertificateInformationCompletedEventArgs> GetCertificateInformationCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LoadCACertificatesCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CreateDot1XConfigurationCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetDot1XConfigurationCompleted;
        public event System.EventHandler<GetDot1XConfigurationCompletedEventArgs> GetDot1XConfigurationCompleted;
        public event System.EventHandler<GetDot1XConfigurationsCompletedEventArgs> GetDot1XConfigurationsCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDot1XConfigurationCompleted;
        public event System.EventHandler<GetDot11CapabilitiesCompletedEventArgs> GetDot11CapabilitiesCompleted;
        public event System.EventHandler<GetDot11StatusCompletedEventArgs> GetDot11StatusCompleted;
        public event System.EventHandler<ScanAvailableDot11NetworksCompletedEventArgs> ScanAvailableDot11NetworksCompleted;
        public event System.EventHandler<GetSystemUrisCompletedEventArgs> GetSystemUrisCompleted;
        public event System.EventHandler<StartFirmwareUpgradeCompletedEventArgs> StartFirmwareUpgradeCompleted;
        public event System.EventHandler<StartSystemRestoreCompletedEventArgs> StartSystemRestoreCompleted;
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetServicesResponse Device.GetServices(GetServicesRequest request) {
            return base.Channel.GetServices(request);
        }

        public Service[] GetServices(bool IncludeCapability) {
            GetServicesRequest inValue = new GetServicesRequest();
            inValue.IncludeCapability = IncludeCapability;
            GetServicesResponse retVal = ((Device)(this)).GetServices(inValue);
            return retVal.Service;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetServices(GetServicesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServices(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServices(bool IncludeCapability, System.AsyncCallback callback, object asyncState) {
            GetServicesRequest inValue = new GetServicesRequest();
            inValue.IncludeCapability = IncludeCapability;
            return ((Device)(this)).BeginGetServices(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetServicesResponse Device.EndGetServices(System.IAsyncResult result) {
            return base.Channel.EndGetServices(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Service[] EndGetServices(System.IAsyncResult result) {
            GetServicesResponse retVal = ((Device)(this)).EndGetServices(result);
            return retVal.Service;
        }
        
        private System.IAsyncResult OnBeginGetServices(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool value = ((bool)(inValues[0]));
            return this.BeginGetServices(value, callback, asyncState);
        }
        
        private object[] OnEndGetServices(System.IAsyncResult result) {
            Service[] retVal = this.EndGetServices(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServicesCompleted(object state) {
            if ((this.GetServicesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetServicesCompleted(this, new GetServicesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServicesAsync(bool IncludeCapability) {
            this.GetServicesAsync(IncludeCapability, null);
        }
        
        public void GetServicesAsync(bool IncludeCapability, object userState) {
            if ((this.onBeginGetServicesDelegate == null)) {
                this.onBeginGetServicesDelegate = new BeginOperationDelegate(this.OnBeginGetServices);
            }
            if ((this.onEndGetServicesDelegate == null)) {
                this.onEndGetServicesDelegate = new EndOperationDelegate(this.OnEndGetServices);
            }
            if ((this.onGetServicesCompletedDelegate == null)) {
                this.onGetServicesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServicesCompleted);
            }
            base.InvokeAsync(this.onBeginGetServicesDelegate, new object[] {
                        IncludeCapability}, this.onEndGetServicesDelegate, this.onGetServicesCompletedDelegate, userState);
        }
        
        public DeviceServiceCapabilities GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceCapabilities(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServiceCapabilities(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DeviceServiceCapabilities EndGetServiceCapabilities(System.IAsyncResult result) {
            return base.Channel.EndGetServiceCapabilities(result);
        }
        
        private System.IAsyncResult OnBeginGetServiceCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetServiceCapabilities(callback, asyncState);
        }
        
        private object[] OnEndGetServiceCapabilities(System.IAsyncResult result) {
            DeviceServiceCapabilities retVal = this.EndGetServiceCapabilities(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServiceCapabilitiesCompleted(object state) {
            if ((this.GetServiceCapabilitiesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetServiceCapabilitiesCompleted(this, new GetServiceCapabilitiesCompletedEventArgs3(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServiceCapabilitiesAsync() {
            this.GetServiceCapabilitiesAsync(null);
        }
        
        public void GetServiceCapabilitiesAsync(object userState) {
            if ((this.onBeginGetServiceCapabilitiesDelegate == null)) {
                this.onBeginGetServiceCapabilitiesDelegate = new BeginOperationDelegate(this.OnBeginGetServiceCapabilities);
            }
            if ((this.onEndGetServiceCapabilitiesDelegate == null)) {
                this.onEndGetServiceCapabilitiesDelegate = new EndOperationDelegate(this.OnEndGetServiceCapabilities);
            }
            if ((this.onGetServiceCapabilitiesCompletedDelegate == null)) {
                this.onGetServiceCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceCapabilitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetServiceCapabilitiesDelegate, null, this.onEndGetServiceCapabilitiesDelegate, this.onGetServiceCapabilitiesCompletedDelegate, userState);
        }
        
        public string GetDeviceInformation(out string Model, out string FirmwareVersion, out string SerialNumber, out string HardwareId) {
            return base.Channel.GetDeviceInformation(out Model, out FirmwareVersion, out SerialNumber, out HardwareId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDeviceInformation(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceInformation(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetDeviceInformation(out string Model, out string FirmwareVersion, out string SerialNumber, out string HardwareId, System.IAsyncResult result) {
            return base.Channel.EndGetDeviceInformation(out Model, out FirmwareVersion, out SerialNumber, out HardwareId, result);
        }
        
        private System.IAsyncResult OnBeginGetDeviceInformation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDeviceInformation(callback, asyncState);
        }
        
        private object[] OnEndGetDeviceInformation(System.IAsyncResult result) {
            string Model = this.GetDefaultValueForInitialization<string>();
            string FirmwareVersion = this.GetDefaultValueForInitialization<string>();
            string SerialNumber = this.GetDefaultValueForInitialization<string>();
            string HardwareId = this.GetDefaultValueForInitialization<string>();
            string retVal = this.EndGetDeviceInformation(out Model, out FirmwareVersion, out SerialNumber, out HardwareId, result);
            return new object[] {
                    Model,
                    FirmwareVersion,
                    SerialNumber,
                    HardwareId,
                    retVal};
        }
        
        private void OnGetDeviceInformationCompleted(object state) {
            if ((this.GetDeviceInformationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDeviceInformationCompleted(this, new GetDeviceInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDeviceInformationAsync() {
            this.GetDeviceInformationAsync(null);
        }
        
        public void GetDeviceInformationAsync(object userState) {
            if ((this.onBeginGetDeviceInformationDelegate == null)) {
                this.onBeginGetDeviceInformationDelegate = new BeginOperationDelegate(this.OnBeginGetDeviceInformation);
            }
            if ((this.onEndGetDeviceInformationDelegate == null)) {
                this.onEndGetDeviceInformationDelegate = new EndOperationDelegate(this.OnEndGetDeviceInformation);
            }
            if ((this.onGetDeviceInformationCompletedDelegate == null)) {
                this.onGetDeviceInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDeviceInformationCompleted);
            }
            base.InvokeAsync(this.onBeginGetDeviceInformationDelegate, null, this.onEndGetDeviceInformationDelegate, this.onGetDeviceInformationCompletedDelegate, userState);
        }
        
        public void SetSystemDateAndTime(SetDateTimeType DateTimeType, bool DaylightSavings, TimeZone TimeZone, System.DateTime UTCDateTime) {
            base.Channel.SetSystemDateAndTime(DateTimeType, DaylightSavings, TimeZone, UTCDateTime);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSystemDateAndTime(SetDateTimeType DateTimeType, bool DaylightSavings, TimeZone TimeZone, System.DateTime UTCDateTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSystemDateAndTime(DateTimeType, DaylightSavings, TimeZone, UTCDateTime, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSystemDateAndTime(System.IAsyncResult result) {
            base.Channel.EndSetSystemDateAndTime(result);
        }
        
        private System.IAsyncResult OnBeginSetSystemDateAndTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetDateTimeType DateTimeType = ((SetDateTimeType)(inValues[0]));
            bool DaylightSavings = ((bool)(inValues[1]));
            TimeZone TimeZone = ((TimeZone)(inValues[2]));
            System.DateTime UTCDateTime = ((System.DateTime)(inValues[3]));
            return this.BeginSetSystemDateAndTime(DateTimeType, DaylightSavings, TimeZone, UTCDateTime, callback, asyncState);
        }
        
        private object[] OnEndSetSystemDateAndTime(System.IAsyncResult result) {
            this.EndSetSystemDateAndTime(result);
            return null;
        }
        
        private void OnSetSystemDateAndTimeCompleted(object state) {
            if ((this.SetSystemDateAndTimeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSystemDateAndTimeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSystemDateAndTimeAsync(SetDateTimeType DateTimeType, bool DaylightSavings, TimeZone TimeZone, System.DateTime UTCDateTime) {
            this.SetSystemDateAndTimeAsync(DateTimeType, DaylightSavings, TimeZone, UTCDateTime, null);
        }
        
        public void SetSystemDateAndTimeAsync(SetDateTimeType DateTimeType, bool DaylightSavings, TimeZone TimeZone, System.DateTime UTCDateTime, object userState) {
            if ((this.onBeginSetSystemDateAndTimeDelegate == null)) {
                this.onBeginSetSystemDateAndTimeDelegate = new BeginOperationDelegate(this.OnBeginSetSystemDateAndTime);
            }
            if ((this.onEndSetSystemDateAndTimeDelegate == null)) {
                this.onEndSetSystemDateAndTimeDelegate = new EndOperationDelegate(this.OnEndSetSystemDateAndTime);
            }
            if ((this.onSetSystemDateAndTimeCompletedDelegate == null)) {
                this.onSetSystemDateAndTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSystemDateAndTimeCompleted);
            }
            base.InvokeAsync(this.onBeginSetSystemDateAndTimeDelegate, new object[] {
                        DateTimeType,
                        DaylightSavings,
                        TimeZone,
                        UTCDateTime}, this.onEndSetSystemDateAndTimeDelegate, this.onSetSystemDateAndTimeCompletedDelegate, userState);
        }
        
        public SystemDateTime GetSystemDateAndTime() {
            return base.Channel.GetSystemDateAndTime();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemDateAndTime(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemDateAndTime(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SystemDateTime EndGetSystemDateAndTime(System.IAsyncResult result) {
            return base.Channel.EndGetSystemDateAndTime(result);
        }
        
        private System.IAsyncResult OnBeginGetSystemDateAndTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSystemDateAndTime(callback, asyncState);
        }
        
        private object[] OnEndGetSystemDateAndTime(System.IAsyncResult result) {
            SystemDateTime retVal = this.EndGetSystemDateAndTime(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSystemDateAndTimeCompleted(object state) {
            if ((this.GetSystemDateAndTimeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemDateAndTimeCompleted(this, new GetSystemDateAndTimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSystemDateAndTimeAsync() {
            this.GetSystemDateAndTimeAsync(null);
        }
        
        public void GetSystemDateAndTimeAsync(object userState) {
            if ((this.onBeginGetSystemDateAndTimeDelegate == null)) {
                this.onBeginGetSystemDateAndTimeDelegate = new BeginOperationDelegate(this.OnBeginGetSystemDateAndTime);
            }
            if ((this.onEndGetSystemDateAndTimeDelegate == null)) {
                this.onEndGetSystemDateAndTimeDelegate = new EndOperationDelegate(this.OnEndGetSystemDateAndTime);
            }
            if ((this.onGetSystemDateAndTimeCompletedDelegate == null)) {
                this.onGetSystemDateAndTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemDateAndTimeCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemDateAndTimeDelegate, null, this.onEndGetSystemDateAndTimeDelegate, this.onGetSystemDateAndTimeCompletedDelegate, userState);
        }
        
        public void SetSystemFactoryDefault(FactoryDefaultType FactoryDefault) {
            base.Channel.SetSystemFactoryDefault(FactoryDefault);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSystemFactoryDefault(FactoryDefaultType FactoryDefault, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSystemFactoryDefault(FactoryDefault, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSystemFactoryDefault(System.IAsyncResult result) {
            base.Channel.EndSetSystemFactoryDefault(result);
        }
        
        private System.IAsyncResult OnBeginSetSystemFactoryDefault(object[] inValues, System.AsyncCallback callback, object asyncState) {
            FactoryDefaultType FactoryDefault = ((FactoryDefaultType)(inValues[0]));
            return this.BeginSetSystemFactoryDefault(FactoryDefault, callback, asyncState);
        }
        
        private object[] OnEndSetSystemFactoryDefault(System.IAsyncResult result) {
            this.EndSetSystemFactoryDefault(result);
            return null;
        }
        
        private void OnSetSystemFactoryDefaultCompleted(object state) {
            if ((this.SetSystemFactoryDefaultCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSystemFactoryDefaultCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSystemFactoryDefaultAsync(FactoryDefaultType FactoryDefault) {
            this.SetSystemFactoryDefaultAsync(FactoryDefault, null);
        }
        
        public void SetSystemFactoryDefaultAsync(FactoryDefaultType FactoryDefault, object userState) {
            if ((this.onBeginSetSystemFactoryDefaultDelegate == null)) {
                this.onBeginSetSystemFactoryDefaultDelegate = new BeginOperationDelegate(this.OnBeginSetSystemFactoryDefault);
            }
            if ((this.onEndSetSystemFactoryDefaultDelegate == null)) {
                this.onEndSetSystemFactoryDefaultDelegate = new EndOperationDelegate(this.OnEndSetSystemFactoryDefault);
            }
            if ((this.onSetSystemFactoryDefaultCompletedDelegate == null)) {
                this.onSetSystemFactoryDefaultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSystemFactoryDefaultCompleted);
            }
            base.InvokeAsync(this.onBeginSetSystemFactoryDefaultDelegate, new object[] {
                        FactoryDefault}, this.onEndSetSystemFactoryDefaultDelegate, this.onSetSystemFactoryDefaultCompletedDelegate, userState);
        }
        
        public string UpgradeSystemFirmware(AttachmentData Firmware) {
            return base.Channel.UpgradeSystemFirmware(Firmware);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpgradeSystemFirmware(AttachmentData Firmware, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpgradeSystemFirmware(Firmware, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndUpgradeSystemFirmware(System.IAsyncResult result) {
            return base.Channel.EndUpgradeSystemFirmware(result);
        }
        
        private System.IAsyncResult OnBeginUpgradeSystemFirmware(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AttachmentData Firmware = ((AttachmentData)(inValues[0]));
            return this.BeginUpgradeSystemFirmware(Firmware, callback, asyncState);
        }
        
        private object[] OnEndUpgradeSystemFirmware(System.IAsyncResult result) {
            string retVal = this.EndUpgradeSystemFirmware(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpgradeSystemFirmwareCompleted(object state) {
            if ((this.UpgradeSystemFirmwareCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpgradeSystemFirmwareCompleted(this, new UpgradeSystemFirmwareCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpgradeSystemFirmwareAsync(AttachmentData Firmware) {
            this.UpgradeSystemFirmwareAsync(Firmware, null);
        }
        
        public void UpgradeSystemFirmwareAsync(AttachmentData Firmware, object userState) {
            if ((this.onBeginUpgradeSystemFirmwareDelegate == null)) {
                this.onBeginUpgradeSystemFirmwareDelegate = new BeginOperationDelegate(this.OnBeginUpgradeSystemFirmware);
            }
            if ((this.onEndUpgradeSystemFirmwareDelegate == null)) {
                this.onEndUpgradeSystemFirmwareDelegate = new EndOperationDelegate(this.OnEndUpgradeSystemFirmware);
            }
            if ((this.onUpgradeSystemFirmwareCompletedDelegate == null)) {
                this.onUpgradeSystemFirmwareCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpgradeSystemFirmwareCompleted);
            }
            base.InvokeAsync(this.onBeginUpgradeSystemFirmwareDelegate, new object[] {
                        Firmware}, this.onEndUpgradeSystemFirmwareDelegate, this.onUpgradeSystemFirmwareCompletedDelegate, userState);
        }
        
        public string SystemReboot() {
            return base.Channel.SystemReboot();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSystemReboot(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSystemReboot(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSystemReboot(System.IAsyncResult result) {
            return base.Channel.EndSystemReboot(result);
        }
        
        private System.IAsyncResult OnBeginSystemReboot(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginSystemReboot(callback, asyncState);
        }
        
        private object[] OnEndSystemReboot(System.IAsyncResult result) {
            string retVal = this.EndSystemReboot(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSystemRebootCompleted(object state) {
            if ((this.SystemRebootCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SystemRebootCompleted(this, new SystemRebootCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SystemRebootAsync() {
            this.SystemRebootAsync(null);
        }
        
        public void SystemRebootAsync(object userState) {
            if ((this.onBeginSystemRebootDelegate == null)) {
                this.onBeginSystemRebootDelegate = new BeginOperationDelegate(this.OnBeginSystemReboot);
            }
            if ((this.onEndSystemRebootDelegate == null)) {
                this.onEndSystemRebootDelegate = new EndOperationDelegate(this.OnEndSystemReboot);
            }
            if ((this.onSystemRebootCompletedDelegate == null)) {
                this.onSystemRebootCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSystemRebootCompleted);
            }
            base.InvokeAsync(this.onBeginSystemRebootDelegate, null, this.onEndSystemRebootDelegate, this.onSystemRebootCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RestoreSystemResponse Device.RestoreSystem(RestoreSystemRequest request) {
            return base.Channel.RestoreSystem(request);
        }
        
        public void RestoreSystem(BackupFile[] BackupFiles) {
            RestoreSystemRequest inValue = new RestoreSystemRequest();
            inValue.BackupFiles = BackupFiles;
            ((Device)(this)).RestoreSystem(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginRestoreSystem(RestoreSystemRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreSystem(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreSystem(BackupFile[] BackupFiles, System.AsyncCallback callback, object asyncState) {
            RestoreSystemRequest inValue = new RestoreSystemRequest();
            inValue.BackupFiles = BackupFiles;
            return ((Device)(this)).BeginRestoreSystem(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RestoreSystemResponse Device.EndRestoreSystem(System.IAsyncResult result) {
            return base.Channel.EndRestoreSystem(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestoreSystem(System.IAsyncResult result) {
            ((Device)(this)).EndRestoreSystem(result);
        }
        
        private System.IAsyncResult OnBeginRestoreSystem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BackupFile[] BackupFiles = ((BackupFile[])(inValues[0]));
            return this.BeginRestoreSystem(BackupFiles, callback, asyncState);
        }
        
        private object[] OnEndRestoreSystem(System.IAsyncResult result) {
            this.EndRestoreSystem(result);
            return null;
        }
        
        private void OnRestoreSystemCompleted(object state) {
            if ((this.RestoreSystemCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RestoreSystemCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestoreSystemAsync(BackupFile[] BackupFiles) {
            this.RestoreSystemAsync(BackupFiles, null);
        }
    }
}
