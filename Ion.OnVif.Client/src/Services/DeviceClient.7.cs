namespace Ion.OnVif.Client.Services
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device
    {
        public void DeleteCertificatesAsync(string[] CertificateID, object userState)
        {
            if ((this.onBeginDeleteCertificatesDelegate == null))
            {
                this.onBeginDeleteCertificatesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginDeleteCertificates);
            }
            if ((this.onEndDeleteCertificatesDelegate == null))
            {
                this.onEndDeleteCertificatesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndDeleteCertificates);
            }
            if ((this.onDeleteCertificatesCompletedDelegate == null))
            {
                this.onDeleteCertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCertificatesCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCertificatesDelegate, new object[] {
                        CertificateID}, this.onEndDeleteCertificatesDelegate, this.onDeleteCertificatesCompletedDelegate, userState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPkcs10RequestResponse Device.GetPkcs10Request(GetPkcs10RequestRequest request)
        {
            return base.Channel.GetPkcs10Request(request);
        }
        public BinaryData GetPkcs10Request(string CertificateID, string Subject, BinaryData Attributes)
        {
            GetPkcs10RequestRequest inValue = new GetPkcs10RequestRequest();
            inValue.CertificateID = CertificateID;
            inValue.Subject = Subject;
            inValue.Attributes = Attributes;
            GetPkcs10RequestResponse retVal = ((Device)(this)).GetPkcs10Request(inValue);
            return retVal.Pkcs10Request;
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetPkcs10Request(GetPkcs10RequestRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetPkcs10Request(request, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPkcs10Request(string CertificateID, string Subject, BinaryData Attributes, System.AsyncCallback callback, object asyncState)
        {
            GetPkcs10RequestRequest inValue = new GetPkcs10RequestRequest();
            inValue.CertificateID = CertificateID;
            inValue.Subject = Subject;
            inValue.Attributes = Attributes;
            return ((Device)(this)).BeginGetPkcs10Request(inValue, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPkcs10RequestResponse Device.EndGetPkcs10Request(System.IAsyncResult result)
        {
            return base.Channel.EndGetPkcs10Request(result);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public BinaryData EndGetPkcs10Request(System.IAsyncResult result)
        {
            GetPkcs10RequestResponse retVal = ((Device)(this)).EndGetPkcs10Request(result);
            return retVal.Pkcs10Request;
        }
        private System.IAsyncResult OnBeginGetPkcs10Request(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string CertificateID = ((string)(inValues[0]));
            string Subject = ((string)(inValues[1]));
            BinaryData Attributes = ((BinaryData)(inValues[2]));
            return this.BeginGetPkcs10Request(CertificateID, Subject, Attributes, callback, asyncState);
        }
        private object[] OnEndGetPkcs10Request(System.IAsyncResult result)
        {
            BinaryData retVal = this.EndGetPkcs10Request(result);
            return new object[] {
                    retVal};
        }
        private void OnGetPkcs10RequestCompleted(object state)
        {
            if ((this.GetPkcs10RequestCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPkcs10RequestCompleted(this, new GetPkcs10RequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetPkcs10RequestAsync(string CertificateID, string Subject, BinaryData Attributes)
        {
            this.GetPkcs10RequestAsync(CertificateID, Subject, Attributes, null);
        }
        public void GetPkcs10RequestAsync(string CertificateID, string Subject, BinaryData Attributes, object userState)
        {
            if ((this.onBeginGetPkcs10RequestDelegate == null))
            {
                this.onBeginGetPkcs10RequestDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetPkcs10Request);
            }
            if ((this.onEndGetPkcs10RequestDelegate == null))
            {
                this.onEndGetPkcs10RequestDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetPkcs10Request);
            }
            if ((this.onGetPkcs10RequestCompletedDelegate == null))
            {
                this.onGetPkcs10RequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPkcs10RequestCompleted);
            }
            base.InvokeAsync(this.onBeginGetPkcs10RequestDelegate, new object[] {
                        CertificateID,
                        Subject,
                        Attributes}, this.onEndGetPkcs10RequestDelegate, this.onGetPkcs10RequestCompletedDelegate, userState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadCertificatesResponse Device.LoadCertificates(LoadCertificatesRequest request)
        {
            return base.Channel.LoadCertificates(request);
        }
        public void LoadCertificates(Certificate[] NVTCertificate)
        {
            LoadCertificatesRequest inValue = new LoadCertificatesRequest();
            inValue.NVTCertificate = NVTCertificate;
            LoadCertificatesResponse retVal = ((Device)(this)).LoadCertificates(inValue);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginLoadCertificates(LoadCertificatesRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginLoadCertificates(request, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoadCertificates(Certificate[] NVTCertificate, System.AsyncCallback callback, object asyncState)
        {
            LoadCertificatesRequest inValue = new LoadCertificatesRequest();
            inValue.NVTCertificate = NVTCertificate;
            return ((Device)(this)).BeginLoadCertificates(inValue, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadCertificatesResponse Device.EndLoadCertificates(System.IAsyncResult result)
        {
            return base.Channel.EndLoadCertificates(result);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLoadCertificates(System.IAsyncResult result)
        {
            LoadCertificatesResponse retVal = ((Device)(this)).EndLoadCertificates(result);
        }
        private System.IAsyncResult OnBeginLoadCertificates(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Certificate[] NVTCertificate = ((Certificate[])(inValues[0]));
            return this.BeginLoadCertificates(NVTCertificate, callback, asyncState);
        }
        private object[] OnEndLoadCertificates(System.IAsyncResult result)
        {
            this.EndLoadCertificates(result);
            return null;
        }
        private void OnLoadCertificatesCompleted(object state)
        {
            if ((this.LoadCertificatesCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadCertificatesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void LoadCertificatesAsync(Certificate[] NVTCertificate)
        {
            this.LoadCertificatesAsync(NVTCertificate, null);
        }
        public void LoadCertificatesAsync(Certificate[] NVTCertificate, object userState)
        {
            if ((this.onBeginLoadCertificatesDelegate == null))
            {
                this.onBeginLoadCertificatesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginLoadCertificates);
            }
            if ((this.onEndLoadCertificatesDelegate == null))
            {
                this.onEndLoadCertificatesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndLoadCertificates);
            }
            if ((this.onLoadCertificatesCompletedDelegate == null))
            {
                this.onLoadCertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadCertificatesCompleted);
            }
            base.InvokeAsync(this.onBeginLoadCertificatesDelegate, new object[] {
                        NVTCertificate}, this.onEndLoadCertificatesDelegate, this.onLoadCertificatesCompletedDelegate, userState);
        }
        public bool GetClientCertificateMode()
        {
            return base.Channel.GetClientCertificateMode();
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetClientCertificateMode(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetClientCertificateMode(callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetClientCertificateMode(System.IAsyncResult result)
        {
            return base.Channel.EndGetClientCertificateMode(result);
        }
        private System.IAsyncResult OnBeginGetClientCertificateMode(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetClientCertificateMode(callback, asyncState);
        }
        private object[] OnEndGetClientCertificateMode(System.IAsyncResult result)
        {
            bool retVal = this.EndGetClientCertificateMode(result);
            return new object[] {
                    retVal};
        }
        private void OnGetClientCertificateModeCompleted(object state)
        {
            if ((this.GetClientCertificateModeCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetClientCertificateModeCompleted(this, new GetClientCertificateModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetClientCertificateModeAsync()
        {
            this.GetClientCertificateModeAsync(null);
        }
        public void GetClientCertificateModeAsync(object userState)
        {
            if ((this.onBeginGetClientCertificateModeDelegate == null))
            {
                this.onBeginGetClientCertificateModeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetClientCertificateMode);
            }
            if ((this.onEndGetClientCertificateModeDelegate == null))
            {
                this.onEndGetClientCertificateModeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetClientCertificateMode);
            }
            if ((this.onGetClientCertificateModeCompletedDelegate == null))
            {
                this.onGetClientCertificateModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetClientCertificateModeCompleted);
            }
            base.InvokeAsync(this.onBeginGetClientCertificateModeDelegate, null, this.onEndGetClientCertificateModeDelegate, this.onGetClientCertificateModeCompletedDelegate, userState);
        }
        public void SetClientCertificateMode(bool Enabled)
        {
            base.Channel.SetClientCertificateMode(Enabled);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetClientCertificateMode(bool Enabled, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetClientCertificateMode(Enabled, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetClientCertificateMode(System.IAsyncResult result)
        {
            base.Channel.EndSetClientCertificateMode(result);
        }
        private System.IAsyncResult OnBeginSetClientCertificateMode(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            bool Enabled = ((bool)(inValues[0]));
            return this.BeginSetClientCertificateMode(Enabled, callback, asyncState);
        }
        private object[] OnEndSetClientCertificateMode(System.IAsyncResult result)
        {
            this.EndSetClientCertificateMode(result);
            return null;
        }
        private void OnSetClientCertificateModeCompleted(object state)
        {
            if ((this.SetClientCertificateModeCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetClientCertificateModeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void SetClientCertificateModeAsync(bool Enabled)
        {
            this.SetClientCertificateModeAsync(Enabled, null);
        }
        public void SetClientCertificateModeAsync(bool Enabled, object userState)
        {
            if ((this.onBeginSetClientCertificateModeDelegate == null))
            {
                this.onBeginSetClientCertificateModeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetClientCertificateMode);
            }
            if ((this.onEndSetClientCertificateModeDelegate == null))
            {
                this.onEndSetClientCertificateModeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetClientCertificateMode);
            }
            if ((this.onSetClientCertificateModeCompletedDelegate == null))
            {
                this.onSetClientCertificateModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetClientCertificateModeCompleted);
            }
            base.InvokeAsync(this.onBeginSetClientCertificateModeDelegate, new object[] {
                        Enabled}, this.onEndSetClientCertificateModeDelegate, this.onSetClientCertificateModeCompletedDelegate, userState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRelayOutputsResponse1 Device.GetRelayOutputs(GetRelayOutputsRequest1 request)
        {
            return base.Channel.GetRelayOutputs(request);
        }
        public RelayOutput[] GetRelayOutputs()
        {
            GetRelayOutputsRequest1 inValue = new GetRelayOutputsRequest1();
            GetRelayOutputsResponse1 retVal = ((Device)(this)).GetRelayOutputs(inValue);
            return retVal.RelayOutputs;
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetRelayOutputs(GetRelayOutputsRequest1 request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetRelayOutputs(request, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRelayOutputs(System.AsyncCallback callback, object asyncState)
        {
            GetRelayOutputsRequest1 inValue = new GetRelayOutputsRequest1();
            return ((Device)(this)).BeginGetRelayOutputs(inValue, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRelayOutputsResponse1 Device.EndGetRelayOutputs(System.IAsyncResult result)
        {
            return base.Channel.EndGetRelayOutputs(result);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RelayOutput[] EndGetRelayOutputs(System.IAsyncResult result)
        {
            GetRelayOutputsResponse1 retVal = ((Device)(this)).EndGetRelayOutputs(result);
            return retVal.RelayOutputs;
        }
        private System.IAsyncResult OnBeginGetRelayOutputs(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetRelayOutputs(callback, asyncState);
        }
        private object[] OnEndGetRelayOutputs(System.IAsyncResult result)
        {
            RelayOutput[] retVal = this.EndGetRelayOutputs(result);
            return new object[] {
                    retVal};
        }
        private void OnGetRelayOutputsCompleted(object state)
        {
            if ((this.GetRelayOutputsCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRelayOutputsCompleted(this, new GetRelayOutputsCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetRelayOutputsAsync()
        {
            this.GetRelayOutputsAsync(null);
        }
        public void GetRelayOutputsAsync(object userState)
        {
            if ((this.onBeginGetRelayOutputsDelegate == null))
            {
                this.onBeginGetRelayOutputsDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetRelayOutputs);
            }
            if ((this.onEndGetRelayOutputsDelegate == null))
            {
                this.onEndGetRelayOutputsDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetRelayOutputs);
            }
            if ((this.onGetRelayOutputsCompletedDelegate == null))
            {
                this.onGetRelayOutputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRelayOutputsCompleted);
            }
            base.InvokeAsync(this.onBeginGetRelayOutputsDelegate, null, this.onEndGetRelayOutputsDelegate, this.onGetRelayOutputsCompletedDelegate, userState);
        }
        public void SetRelayOutputSettings(string RelayOutputToken, RelayOutputSettings Properties)
        {
            base.Channel.SetRelayOutputSettings(RelayOutputToken, Properties);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRelayOutputSettings(string RelayOutputToken, RelayOutputSettings Properties, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetRelayOutputSettings(RelayOutputToken, Properties, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRelayOutputSettings(System.IAsyncResult result)
        {
            base.Channel.EndSetRelayOutputSettings(result);
        }
        private System.IAsyncResult OnBeginSetRelayOutputSettings(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string RelayOutputToken = ((string)(inValues[0]));
            RelayOutputSettings Properties = ((RelayOutputSettings)(inValues[1]));
            return this.BeginSetRelayOutputSettings(RelayOutputToken, Properties, callback, asyncState);
        }
        private object[] OnEndSetRelayOutputSettings(System.IAsyncResult result)
        {
            this.EndSetRelayOutputSettings(result);
            return null;
        }
        private void OnSetRelayOutputSettingsCompleted(object state)
        {
            if ((this.SetRelayOutputSettingsCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRelayOutputSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void SetRelayOutputSettingsAsync(string RelayOutputToken, RelayOutputSettings Properties)
        {
            this.SetRelayOutputSettingsAsync(RelayOutputToken, Properties, null);
        }
        public void SetRelayOutputSettingsAsync(string RelayOutputToken, RelayOutputSettings Properties, object userState)
        {
            if ((this.onBeginSetRelayOutputSettingsDelegate == null))
            {
                this.onBeginSetRelayOutputSettingsDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetRelayOutputSettings);
            }
            if ((this.onEndSetRelayOutputSettingsDelegate == null))
            {
                this.onEndSetRelayOutputSettingsDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetRelayOutputSettings);
            }
            if ((this.onSetRelayOutputSettingsCompletedDelegate == null))
            {
                this.onSetRelayOutputSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRelayOutputSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetRelayOutputSettingsDelegate, new object[] {
                        RelayOutputToken,
                        Properties}, this.onEndSetRelayOutputSettingsDelegate, this.onSetRelayOutputSettingsCompletedDelegate, userState);
        }
        public void SetRelayOutputState(string RelayOutputToken, RelayLogicalState LogicalState)
        {
            base.Channel.SetRelayOutputState(RelayOutputToken, LogicalState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRelayOutputState(string RelayOutputToken, RelayLogicalState LogicalState, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetRelayOutputState(RelayOutputToken, LogicalState, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRelayOutputState(System.IAsyncResult result)
        {
            base.Channel.EndSetRelayOutputState(result);
        }
        private System.IAsyncResult OnBeginSetRelayOutputState(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string RelayOutputToken = ((string)(inValues[0]));
            RelayLogicalState LogicalState = ((RelayLogicalState)(inValues[1]));
            return this.BeginSetRelayOutputState(RelayOutputToken, LogicalState, callback, asyncState);
        }
        private object[] OnEndSetRelayOutputState(System.IAsyncResult result)
        {
            this.EndSetRelayOutputState(result);
            return null;
        }
        private void OnSetRelayOutputStateCompleted(object state)
        {
            if ((this.SetRelayOutputStateCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRelayOutputStateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        public void SetRelayOutputStateAsync(string RelayOutputToken, RelayLogicalState LogicalState)
        {
            this.SetRelayOutputStateAsync(RelayOutputToken, LogicalState, null);
        }
        public void SetRelayOutputStateAsync(string RelayOutputToken, RelayLogicalState LogicalState, object userState)
        {
            if ((this.onBeginSetRelayOutputStateDelegate == null))
            {
                this.onBeginSetRelayOutputStateDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetRelayOutputState);
            }
            if ((this.onEndSetRelayOutputStateDelegate == null))
            {
                this.onEndSetRelayOutputStateDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetRelayOutputState);
            }
            if ((this.onSetRelayOutputStateCompletedDelegate == null))
            {
                this.onSetRelayOutputStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRelayOutputStateCompleted);
            }
            base.InvokeAsync(this.onBeginSetRelayOutputStateDelegate, new object[] {
                        RelayOutputToken,
                        LogicalState}, this.onEndSetRelayOutputStateDelegate, this.onSetRelayOutputStateCompletedDelegate, userState);
        }
        public string SendAuxiliaryCommand(string AuxiliaryCommand)
        {
            return base.Channel.SendAuxiliaryCommand(AuxiliaryCommand);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendAuxiliaryCommand(string AuxiliaryCommand, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSendAuxiliaryCommand(AuxiliaryCommand, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSendAuxiliaryCommand(System.IAsyncResult result)
        {
            return base.Channel.EndSendAuxiliaryCommand(result);
        }
        private System.IAsyncResult OnBeginSendAuxiliaryCommand(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string AuxiliaryCommand = ((string)(inValues[0]));
            return this.BeginSendAuxiliaryCommand(AuxiliaryCommand, callback, asyncState);
        }
        private object[] OnEndSendAuxiliaryCommand(System.IAsyncResult result)
        {
            string retVal = this.EndSendAuxiliaryCommand(result);
            return new object[] {
                    retVal};
        }
        private void OnSendAuxiliaryCommandCompleted(object state)
        {
            if ((this.SendAuxiliaryCommandCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SendAuxiliaryCommandCompleted(this, new SendAuxiliaryCommandCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void SendAuxiliaryCommandAsync(string AuxiliaryCommand)
        {
            this.SendAuxiliaryCommandAsync(AuxiliaryCommand, null);
        }
        public void SendAuxiliaryCommandAsync(string AuxiliaryCommand, object userState)
        {
            if ((this.onBeginSendAuxiliaryCommandDelegate == null))
            {
                this.onBeginSendAuxiliaryCommandDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSendAuxiliaryCommand);
            }
            if ((this.onEndSendAuxiliaryCommandDelegate == null))
            {
                this.onEndSendAuxiliaryCommandDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSendAuxiliaryCommand);
            }
            if ((this.onSendAuxiliaryCommandCompletedDelegate == null))
            {
                this.onSendAuxiliaryCommandCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendAuxiliaryCommandCompleted);
            }
            base.InvokeAsync(this.onBeginSendAuxiliaryCommandDelegate, new object[] {
                        AuxiliaryCommand}, this.onEndSendAuxiliaryCommandDelegate, this.onSendAuxiliaryCommandCompletedDelegate, userState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCACertificatesResponse Device.GetCACertificates(GetCACertificatesRequest request)
        {
            return base.Channel.GetCACertificates(request);
        }
        public Certificate[] GetCACertificates()
        {
            GetCACertificatesRequest inValue = new GetCACertificatesRequest();
            GetCACertificatesResponse retVal = ((Device)(this)).GetCACertificates(inValue);
            return retVal.CACertificate;
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetCACertificates(GetCACertificatesRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCACertificates(request, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCACertificates(System.AsyncCallback callback, object asyncState)
        {
            GetCACertificatesRequest inValue = new GetCACertificatesRequest();
            return ((Device)(this)).BeginGetCACertificates(inValue, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCACertificatesResponse Device.EndGetCACertificates(System.IAsyncResult result)
        {
            return base.Channel.EndGetCACertificates(result);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Certificate[] EndGetCACertificates(System.IAsyncResult result)
        {
            GetCACertificatesResponse retVal = ((Device)(this)).EndGetCACertificates(result);
            return retVal.CACertificate;
        }
        private System.IAsyncResult OnBeginGetCACertificates(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetCACertificates(callback, asyncState);
        }
        private object[] OnEndGetCACertificates(System.IAsyncResult result)
        {
            Certificate[] retVal = this.EndGetCACertificates(result);
            return new object[] {
                    retVal};
        }
        private void OnGetCACertificatesCompleted(object state)
        {
            if ((this.GetCACertificatesCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCACertificatesCompleted(this, new GetCACertificatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetCACertificatesAsync()
        {
            this.GetCACertificatesAsync(null);
        }
        public void GetCACertificatesAsync(object userState)
        {
            if ((this.onBeginGetCACertificatesDelegate == null))
            {
                this.onBeginGetCACertificatesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetCACertificates);
            }
            if ((this.onEndGetCACertificatesDelegate == null))
            {
                this.onEndGetCACertificatesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetCACertificates);
            }
            if ((this.onGetCACertificatesCompletedDelegate == null))
            {
                this.onGetCACertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCACertificatesCompleted);
            }
            base.InvokeAsync(this.onBeginGetCACertificatesDelegate, null, this.onEndGetCACertificatesDelegate, this.onGetCACertificatesCompletedDelegate, userState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadCertificateWithPrivateKeyResponse Device.LoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request)
        {
            return base.Channel.LoadCertificateWithPrivateKey(request);
        }
        public void LoadCertificateWithPrivateKey(CertificateWithPrivateKey[] CertificateWithPrivateKey)
        {
            LoadCertificateWithPrivateKeyRequest inValue = new LoadCertificateWithPrivateKeyRequest();
            inValue.CertificateWithPrivateKey = CertificateWithPrivateKey;
            LoadCertificateWithPrivateKeyResponse retVal = ((Device)(this)).LoadCertificateWithPrivateKey(inValue);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginLoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginLoadCertificateWithPrivateKey(request, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoadCertificateWithPrivateKey(CertificateWithPrivateKey[] CertificateWithPrivateKey, System.AsyncCallback callback, object asyncState)
        {
            LoadCertificateWithPrivateKeyRequest inValue = new LoadCertificateWithPrivateKeyRequest();
            inValue.CertificateWithPrivateKey = CertificateWithPrivateKey;
            return ((Device)(this)).BeginLoadCertificateWithPrivateKey(inValue, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadCertificateWithPrivateKeyResponse Device.EndLoadCertificateWithPrivateKey(System.IAsyncResult result)
        {
            return base.Channel.EndLoadCertificateWithPrivateKey(result);
        }
    }
}
