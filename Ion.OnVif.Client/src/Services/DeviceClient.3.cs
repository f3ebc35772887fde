namespace Ion.OnVif.Client.Services {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        private System.IAsyncResult OnBeginSetRemoteDiscoveryMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DiscoveryMode RemoteDiscoveryMode = ((DiscoveryMode)(inValues[0]));
            return this.BeginSetRemoteDiscoveryMode(RemoteDiscoveryMode, callback, asyncState);
        }
        
        private object[] OnEndSetRemoteDiscoveryMode(System.IAsyncResult result) {
            this.EndSetRemoteDiscoveryMode(result);
            return null;
        }
        
        private void OnSetRemoteDiscoveryModeCompleted(object state) {
            if ((this.SetRemoteDiscoveryModeCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRemoteDiscoveryModeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRemoteDiscoveryModeAsync(DiscoveryMode RemoteDiscoveryMode) {
            this.SetRemoteDiscoveryModeAsync(RemoteDiscoveryMode, null);
        }
        
        public void SetRemoteDiscoveryModeAsync(DiscoveryMode RemoteDiscoveryMode, object userState) {
            if ((this.onBeginSetRemoteDiscoveryModeDelegate == null)) {
                this.onBeginSetRemoteDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetRemoteDiscoveryMode);
            }
            if ((this.onEndSetRemoteDiscoveryModeDelegate == null)) {
                this.onEndSetRemoteDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetRemoteDiscoveryMode);
            }
            if ((this.onSetRemoteDiscoveryModeCompletedDelegate == null)) {
                this.onSetRemoteDiscoveryModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRemoteDiscoveryModeCompleted);
            }
            this.InvokeAsync(this.onBeginSetRemoteDiscoveryModeDelegate, new object[] {
                        RemoteDiscoveryMode}, this.onEndSetRemoteDiscoveryModeDelegate, this.onSetRemoteDiscoveryModeCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDPAddressesResponse Device.GetDPAddresses(GetDPAddressesRequest request) {
            return base.Channel.GetDPAddresses(request);
        }
        
        public NetworkHost[] GetDPAddresses() {
            GetDPAddressesRequest inValue = new GetDPAddressesRequest();
            GetDPAddressesResponse retVal = ((Device)(this)).GetDPAddresses(inValue);
            return retVal.DPAddress;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetDPAddresses(GetDPAddressesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDPAddresses(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDPAddresses(System.AsyncCallback callback, object asyncState) {
            GetDPAddressesRequest inValue = new GetDPAddressesRequest();
            return ((Device)(this)).BeginGetDPAddresses(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDPAddressesResponse Device.EndGetDPAddresses(System.IAsyncResult result) {
            return base.Channel.EndGetDPAddresses(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public NetworkHost[] EndGetDPAddresses(System.IAsyncResult result) {
            GetDPAddressesResponse retVal = ((Device)(this)).EndGetDPAddresses(result);
            return retVal.DPAddress;
        }
        
        private System.IAsyncResult OnBeginGetDPAddresses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDPAddresses(callback, asyncState);
        }
        
        private object[] OnEndGetDPAddresses(System.IAsyncResult result) {
            NetworkHost[] retVal = this.EndGetDPAddresses(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDPAddressesCompleted(object state) {
            if ((this.GetDPAddressesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDPAddressesCompleted(this, new GetDPAddressesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDPAddressesAsync() {
            this.GetDPAddressesAsync(null);
        }
        
        public void GetDPAddressesAsync(object userState) {
            if ((this.onBeginGetDPAddressesDelegate == null)) {
                this.onBeginGetDPAddressesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDPAddresses);
            }
            if ((this.onEndGetDPAddressesDelegate == null)) {
                this.onEndGetDPAddressesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDPAddresses);
            }
            if ((this.onGetDPAddressesCompletedDelegate == null)) {
                this.onGetDPAddressesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDPAddressesCompleted);
            }
            this.InvokeAsync(this.onBeginGetDPAddressesDelegate, null, this.onEndGetDPAddressesDelegate, this.onGetDPAddressesCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetDPAddressesResponse Device.SetDPAddresses(SetDPAddressesRequest request) {
            return base.Channel.SetDPAddresses(request);
        }
        
        public void SetDPAddresses(NetworkHost[] DPAddress) {
            SetDPAddressesRequest inValue = new SetDPAddressesRequest();
            inValue.DPAddress = DPAddress;
            ((Device)(this)).SetDPAddresses(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetDPAddresses(SetDPAddressesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDPAddresses(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDPAddresses(NetworkHost[] DPAddress, System.AsyncCallback callback, object asyncState) {
            SetDPAddressesRequest inValue = new SetDPAddressesRequest();
            inValue.DPAddress = DPAddress;
            return ((Device)(this)).BeginSetDPAddresses(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetDPAddressesResponse Device.EndSetDPAddresses(System.IAsyncResult result) {
            return base.Channel.EndSetDPAddresses(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetDPAddresses(System.IAsyncResult result) {
            ((Device)(this)).EndSetDPAddresses(result);
        }
        
        private System.IAsyncResult OnBeginSetDPAddresses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            NetworkHost[] DPAddress = ((NetworkHost[])(inValues[0]));
            return this.BeginSetDPAddresses(DPAddress, callback, asyncState);
        }
        
        private object[] OnEndSetDPAddresses(System.IAsyncResult result) {
            this.EndSetDPAddresses(result);
            return null;
        }
        
        private void OnSetDPAddressesCompleted(object state) {
            if ((this.SetDPAddressesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetDPAddressesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetDPAddressesAsync(NetworkHost[] DPAddress) {
            this.SetDPAddressesAsync(DPAddress, null);
        }
        
        public void SetDPAddressesAsync(NetworkHost[] DPAddress, object userState) {
            if ((this.onBeginSetDPAddressesDelegate == null)) {
                this.onBeginSetDPAddressesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDPAddresses);
            }
            if ((this.onEndSetDPAddressesDelegate == null)) {
                this.onEndSetDPAddressesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDPAddresses);
            }
            if ((this.onSetDPAddressesCompletedDelegate == null)) {
                this.onSetDPAddressesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDPAddressesCompleted);
            }
            this.InvokeAsync(this.onBeginSetDPAddressesDelegate, new object[] {
                        DPAddress}, this.onEndSetDPAddressesDelegate, this.onSetDPAddressesCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEndpointReferenceResponse Device.GetEndpointReference(GetEndpointReferenceRequest request) {
            return base.Channel.GetEndpointReference(request);
        }
        
        public string GetEndpointReference(out System.Xml.XmlElement[] Any) {
            GetEndpointReferenceRequest inValue = new GetEndpointReferenceRequest();
            GetEndpointReferenceResponse retVal = ((Device)(this)).GetEndpointReference(inValue);
            Any = retVal.Any;
            return retVal.GUID;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetEndpointReference(GetEndpointReferenceRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEndpointReference(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEndpointReference(System.AsyncCallback callback, object asyncState) {
            GetEndpointReferenceRequest inValue = new GetEndpointReferenceRequest();
            return ((Device)(this)).BeginGetEndpointReference(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEndpointReferenceResponse Device.EndGetEndpointReference(System.IAsyncResult result) {
            return base.Channel.EndGetEndpointReference(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetEndpointReference(System.IAsyncResult result, out System.Xml.XmlElement[] Any) {
            GetEndpointReferenceResponse retVal = ((Device)(this)).EndGetEndpointReference(result);
            Any = retVal.Any;
            return retVal.GUID;
        }
        
        private System.IAsyncResult OnBeginGetEndpointReference(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetEndpointReference(callback, asyncState);
        }
        
        private object[] OnEndGetEndpointReference(System.IAsyncResult result) {
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            string retVal = this.EndGetEndpointReference(result, out Any);
            return new object[] {
                    Any,
                    retVal};
        }
        
        private void OnGetEndpointReferenceCompleted(object state) {
            if ((this.GetEndpointReferenceCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEndpointReferenceCompleted(this, new GetEndpointReferenceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEndpointReferenceAsync() {
            this.GetEndpointReferenceAsync(null);
        }
        
        public void GetEndpointReferenceAsync(object userState) {
            if ((this.onBeginGetEndpointReferenceDelegate == null)) {
                this.onBeginGetEndpointReferenceDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetEndpointReference);
            }
            if ((this.onEndGetEndpointReferenceDelegate == null)) {
                this.onEndGetEndpointReferenceDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetEndpointReference);
            }
            if ((this.onGetEndpointReferenceCompletedDelegate == null)) {
                this.onGetEndpointReferenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEndpointReferenceCompleted);
            }
            this.InvokeAsync(this.onBeginGetEndpointReferenceDelegate, null, this.onEndGetEndpointReferenceDelegate, this.onGetEndpointReferenceCompletedDelegate, userState);
        }
        
        public RemoteUser GetRemoteUser() {
            return base.Channel.GetRemoteUser();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRemoteUser(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRemoteUser(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RemoteUser EndGetRemoteUser(System.IAsyncResult result) {
            return base.Channel.EndGetRemoteUser(result);
        }
        
        private System.IAsyncResult OnBeginGetRemoteUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetRemoteUser(callback, asyncState);
        }
        
        private object[] OnEndGetRemoteUser(System.IAsyncResult result) {
            RemoteUser retVal = this.EndGetRemoteUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRemoteUserCompleted(object state) {
            if ((this.GetRemoteUserCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRemoteUserCompleted(this, new GetRemoteUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRemoteUserAsync() {
            this.GetRemoteUserAsync(null);
        }
        
        public void GetRemoteUserAsync(object userState) {
            if ((this.onBeginGetRemoteUserDelegate == null)) {
                this.onBeginGetRemoteUserDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetRemoteUser);
            }
            if ((this.onEndGetRemoteUserDelegate == null)) {
                this.onEndGetRemoteUserDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetRemoteUser);
            }
            if ((this.onGetRemoteUserCompletedDelegate == null)) {
                this.onGetRemoteUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRemoteUserCompleted);
            }
            this.InvokeAsync(this.onBeginGetRemoteUserDelegate, null, this.onEndGetRemoteUserDelegate, this.onGetRemoteUserCompletedDelegate, userState);
        }
        
        public void SetRemoteUser(RemoteUser RemoteUser) {
            base.Channel.SetRemoteUser(RemoteUser);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRemoteUser(RemoteUser RemoteUser, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRemoteUser(RemoteUser, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRemoteUser(System.IAsyncResult result) {
            base.Channel.EndSetRemoteUser(result);
        }
        
        private System.IAsyncResult OnBeginSetRemoteUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoteUser RemoteUser = ((RemoteUser)(inValues[0]));
            return this.BeginSetRemoteUser(RemoteUser, callback, asyncState);
        }
        
        private object[] OnEndSetRemoteUser(System.IAsyncResult result) {
            this.EndSetRemoteUser(result);
            return null;
        }
        
        private void OnSetRemoteUserCompleted(object state) {
            if ((this.SetRemoteUserCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRemoteUserCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRemoteUserAsync(RemoteUser RemoteUser) {
            this.SetRemoteUserAsync(RemoteUser, null);
        }
        
        public void SetRemoteUserAsync(RemoteUser RemoteUser, object userState) {
            if ((this.onBeginSetRemoteUserDelegate == null)) {
                this.onBeginSetRemoteUserDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetRemoteUser);
            }
            if ((this.onEndSetRemoteUserDelegate == null)) {
                this.onEndSetRemoteUserDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetRemoteUser);
            }
            if ((this.onSetRemoteUserCompletedDelegate == null)) {
                this.onSetRemoteUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRemoteUserCompleted);
            }
            this.InvokeAsync(this.onBeginSetRemoteUserDelegate, new object[] {
                        RemoteUser}, this.onEndSetRemoteUserDelegate, this.onSetRemoteUserCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUsersResponse Device.GetUsers(GetUsersRequest request) {
            return base.Channel.GetUsers(request);
        }
        
        public User[] GetUsers() {
            GetUsersRequest inValue = new GetUsersRequest();
            GetUsersResponse retVal = ((Device)(this)).GetUsers(inValue);
            return retVal.User;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetUsers(GetUsersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUsers(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsers(System.AsyncCallback callback, object asyncState) {
            GetUsersRequest inValue = new GetUsersRequest();
            return ((Device)(this)).BeginGetUsers(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUsersResponse Device.EndGetUsers(System.IAsyncResult result) {
            return base.Channel.EndGetUsers(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public User[] EndGetUsers(System.IAsyncResult result) {
            GetUsersResponse retVal = ((Device)(this)).EndGetUsers(result);
            return retVal.User;
        }
        
        private System.IAsyncResult OnBeginGetUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetUsers(callback, asyncState);
        }
        
        private object[] OnEndGetUsers(System.IAsyncResult result) {
            User[] retVal = this.EndGetUsers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUsersCompleted(object state) {
            if ((this.GetUsersCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersCompleted(this, new GetUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUsersAsync() {
            this.GetUsersAsync(null);
        }
        
        public void GetUsersAsync(object userState) {
            if ((this.onBeginGetUsersDelegate == null)) {
                this.onBeginGetUsersDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetUsers);
            }
            if ((this.onEndGetUsersDelegate == null)) {
                this.onEndGetUsersDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetUsers);
            }
            if ((this.onGetUsersCompletedDelegate == null)) {
                this.onGetUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersCompleted);
            }
            this.InvokeAsync(this.onBeginGetUsersDelegate, null, this.onEndGetUsersDelegate, this.onGetUsersCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateUsersResponse Device.CreateUsers(CreateUsersRequest request) {
            return base.Channel.CreateUsers(request);
        }
        
        public void CreateUsers(User[] User) {
            CreateUsersRequest inValue = new CreateUsersRequest();
            inValue.User = User;
            ((Device)(this)).CreateUsers(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginCreateUsers(CreateUsersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateUsers(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateUsers(User[] User, System.AsyncCallback callback, object asyncState) {
            CreateUsersRequest inValue = new CreateUsersRequest();
            inValue.User = User;
            return ((Device)(this)).BeginCreateUsers(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateUsersResponse Device.EndCreateUsers(System.IAsyncResult result) {
            return base.Channel.EndCreateUsers(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCreateUsers(System.IAsyncResult result) {
            ((Device)(this)).EndCreateUsers(result);
        }
        
        private System.IAsyncResult OnBeginCreateUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            User[] User = ((User[])(inValues[0]));
            return this.BeginCreateUsers(User, callback, asyncState);
        }
        
        private object[] OnEndCreateUsers(System.IAsyncResult result) {
            this.EndCreateUsers(result);
            return null;
        }
        
        private void OnCreateUsersCompleted(object state) {
            if ((this.CreateUsersCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateUsersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateUsersAsync(User[] User) {
            this.CreateUsersAsync(User, null);
        }
        
        public void CreateUsersAsync(User[] User, object userState) {
            if ((this.onBeginCreateUsersDelegate == null)) {
                this.onBeginCreateUsersDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginCreateUsers);
            }
            if ((this.onEndCreateUsersDelegate == null)) {
                this.onEndCreateUsersDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndCreateUsers);
            }
            if ((this.onCreateUsersCompletedDelegate == null)) {
                this.onCreateUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateUsersCompleted);
            }
            this.InvokeAsync(this.onBeginCreateUsersDelegate, new object[] {
                        User}, this.onEndCreateUsersDelegate, this.onCreateUsersCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteUsersResponse Device.DeleteUsers(DeleteUsersRequest request) {
            return base.Channel.DeleteUsers(request);
        }
        
        public void DeleteUsers(string[] Username) {
            DeleteUsersRequest inValue = new DeleteUsersRequest();
            inValue.Username = Username;
            ((Device)(this)).DeleteUsers(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginDeleteUsers(DeleteUsersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteUsers(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteUsers(string[] Username, System.AsyncCallback callback, object asyncState) {
            DeleteUsersRequest inValue = new DeleteUsersRequest();
            inValue.Username = Username;
            return ((Device)(this)).BeginDeleteUsers(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteUsersResponse Device.EndDeleteUsers(System.IAsyncResult result) {
            return base.Channel.EndDeleteUsers(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteUsers(System.IAsyncResult result) {
            ((Device)(this)).EndDeleteUsers(result);
        }
        
        private System.IAsyncResult OnBeginDeleteUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] Username = ((string[])(inValues[0]));
            return this.BeginDeleteUsers(Username, callback, asyncState);
        }
        
        private object[] OnEndDeleteUsers(System.IAsyncResult result) {
            this.EndDeleteUsers(result);
            return null;
        }
        
        private void OnDeleteUsersCompleted(object state) {
            if ((this.DeleteUsersCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteUsersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteUsersAsync(string[] Username) {
            this.DeleteUsersAsync(Username, null);
        }
        
        public void DeleteUsersAsync(string[] Username, object userState) {
            if ((this.onBeginDeleteUsersDelegate == null)) {
                this.onBeginDeleteUsersDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginDeleteUsers);
            }
            if ((this.onEndDeleteUsersDelegate == null)) {
                this.onEndDeleteUsersDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndDeleteUsers);
            }
            if ((this.onDeleteUsersCompletedDelegate == null)) {
                this.onDeleteUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteUsersCompleted);
            }
            this.InvokeAsync(this.onBeginDeleteUsersDelegate, new object[] {
                        Username}, this.onEndDeleteUsersDelegate, this.onDeleteUsersCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetUserResponse Device.SetUser(SetUserRequest request) {
            return base.Channel.SetUser(request);
        }
        
        public void SetUser(User[] User) {
            SetUserRequest inValue = new SetUserRequest();
            inValue.User = User;
            ((Device)(this)).SetUser(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetUser(SetUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetUser(User[] User, System.AsyncCallback callback, object asyncState) {
            SetUserRequest inValue = new SetUserRequest();
            inValue.User = User;
            return ((Device)(this)).BeginSetUser(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetUserResponse Device.EndSetUser(System.IAsyncResult result) {
            return base.Channel.EndSetUser(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetUser(System.IAsyncResult result) {
            ((Device)(this)).EndSetUser(result);
        }
        
        private System.IAsyncResult OnBeginSetUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            User[] User = ((User[])(inValues[0]));
            return this.BeginSetUser(User, callback, asyncState);
        }
        
        private object[] OnEndSetUser(System.IAsyncResult result) {
            this.EndSetUser(result);
            return null;
        }
        
        private void OnSetUserCompleted(object state) {
            if ((this.SetUserCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetUserCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetUserAsync(User[] User) {
            this.SetUserAsync(User, null);
        }
        
        public void SetUserAsync(User[] User, object userState) {
            if ((this.onBeginSetUserDelegate == null)) {
                this.onBeginSetUserDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetUser);
            }
            if ((this.onEndSetUserDelegate == null)) {
                this.onEndSetUserDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetUser);
            }
            if ((this.onSetUserCompletedDelegate == null)) {
                this.onSetUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetUserCompleted);
            }
            this.InvokeAsync(this.onBeginSetUserDelegate, new object[] {
                        User}, this.onEndSetUserDelegate, this.onSetUserCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetWsdlUrlResponse Device.GetWsdlUrl(GetWsdlUrlRequest request) {
            return base.Channel.GetWsdlUrl(request);
        }
        
        public string GetWsdlUrl() {
            GetWsdlUrlRequest inValue = new GetWsdlUrlRequest();
            GetWsdlUrlResponse retVal = ((Device)(this)).GetWsdlUrl(inValue);
            return retVal.WsdlUrl;
        }
    }
}
