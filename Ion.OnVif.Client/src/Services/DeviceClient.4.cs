/*
 * A client proxy for device management calls: the WSDL URL, capabilities, hostname and its DHCP
 * flag, DNS, NTP and dynamic DNS. Each operation comes in three calling styles: blocking,
 * Begin/End pairs, and an event-based *Async method paired with a Completed event. Where the
 * contract uses request and response messages, the public methods pack their flat arguments into a
 * request, call the explicit Device member through a cast, and return one field of the response;
 * the other operations forward flat arguments straight to base.Channel. For the event style, each
 * *Async method caches three delegates in per-operation fields and hands them to
 * ClientBase.InvokeAsync, which calls OnBegin*, then OnEnd*, then posts On*Completed to raise the
 * event. Every Begin call must be matched by an End call on the same IAsyncResult.
 */
namespace Ion.OnVif.Client.Services {
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// Explicit Device member: it only forwards the wrapped request to the channel. Code in
        /// this class reaches it through a cast to Device, because it is not visible by name on the
        /// class. The Advanced browsable state hides it from default IntelliSense lists.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetWsdlUrl(GetWsdlUrlRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWsdlUrl(request, callback, asyncState);
        }
        
        /// <summary>
        /// The operation takes no input, so this builds an empty request message and routes it
        /// through the explicit member. The caller must keep the returned IAsyncResult and later
        /// hand it to EndGetWsdlUrl to get the result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWsdlUrl(System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.GetWsdlUrlRequest inValue = new Ion.OnVif.Client.Services.GetWsdlUrlRequest();
            // The cast is required: without it, a call by name on this would find only the public
            // two-argument overload and would not compile.
            return ((Device)(this)).BeginGetWsdlUrl(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returns the whole response message; the public EndGetWsdlUrl below
        /// unwraps it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetWsdlUrlResponse Device.EndGetWsdlUrl(System.IAsyncResult result) {
            return base.Channel.EndGetWsdlUrl(result);
        }
        
        /// <summary>
        /// Blocks until the call finishes if it has not already. An error from the call is raised
        /// when the channel's End method runs, so it shows up here and not at Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetWsdlUrl(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.GetWsdlUrlResponse retVal = ((Device)(this)).EndGetWsdlUrl(result);
            // Only the WsdlUrl field is returned. If the response carries no value, the caller
            // gets null and no exception.
            return retVal.WsdlUrl;
        }
        
        /// <summary>
        /// Ignores inValues because GetWsdlUrlAsync passes null as the argument array; it reuses
        /// the public Begin overload so the event path and the Begin/End path share one route to
        /// the channel.
        /// </summary>
        private System.IAsyncResult OnBeginGetWsdlUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetWsdlUrl(callback, asyncState);
        }
        
        /// <summary>
        /// The one-element array becomes InvokeAsyncCompletedEventArgs.Results.
        /// OnGetWsdlUrlCompleted passes that array unchanged to GetWsdlUrlCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetWsdlUrl(System.IAsyncResult result) {
            string retVal = this.EndGetWsdlUrl(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Invoked through the cached SendOrPostCallback. ClientBase passes its completion
        /// arguments as state, which is why the cast below holds. If no handler is attached, the
        /// completion is dropped, including any Error it carries.
        /// </summary>
        private void OnGetWsdlUrlCompleted(object state) {
            if ((this.GetWsdlUrlCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Error, Cancelled and UserState are copied across, so a handler can tell a failed
                // call from a finished one; handlers should check Error before reading the result.
                this.GetWsdlUrlCompleted(this, new GetWsdlUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// With a null userState, the handler cannot tell overlapping GetWsdlUrlAsync calls apart.
        /// </summary>
        public void GetWsdlUrlAsync() {
            this.GetWsdlUrlAsync(null);
        }
        
        /// <summary>
        /// Each delegate is built on first use and then reused from its field. The checks take no
        /// lock, so two threads entering together may each build one; either instance wraps the
        /// same method.
        /// </summary>
        public void GetWsdlUrlAsync(object userState) {
            if ((this.onBeginGetWsdlUrlDelegate == null)) {
                this.onBeginGetWsdlUrlDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetWsdlUrl);
            }
            if ((this.onEndGetWsdlUrlDelegate == null)) {
                this.onEndGetWsdlUrlDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetWsdlUrl);
            }
            if ((this.onGetWsdlUrlCompletedDelegate == null)) {
                this.onGetWsdlUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWsdlUrlCompleted);
            }
            // The input array is null because the operation has no parameters. userState travels
            // through InvokeAsync and comes back as UserState on the Completed event.
            base.InvokeAsync(this.onBeginGetWsdlUrlDelegate, null, this.onEndGetWsdlUrlDelegate, this.onGetWsdlUrlCompletedDelegate, userState);
        }

        /// <summary>
        /// Explicit blocking member: it sends the wrapped request and returns the full response
        /// message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetCapabilitiesResponse Device.GetCapabilities(Ion.OnVif.Client.Services.GetCapabilitiesRequest request) {
            return base.Channel.GetCapabilities(request);
        }
        
        /// <summary>
        /// Category is copied into the request as given; a null or empty array is not checked here
        /// and goes to the channel unchanged.
        /// </summary>
        public Capabilities3 GetCapabilities(CapabilityCategory[] Category) {
            Ion.OnVif.Client.Services.GetCapabilitiesRequest inValue = new Ion.OnVif.Client.Services.GetCapabilitiesRequest();
            inValue.Category = Category;
            Ion.OnVif.Client.Services.GetCapabilitiesResponse retVal = ((Device)(this)).GetCapabilities(inValue);
            // Only the Capabilities field of the response reaches the caller.
            return retVal.Capabilities;
        }
        
        /// <summary>
        /// Explicit asynchronous member; the public overload below reaches it through the Device
        /// cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetCapabilities(Ion.OnVif.Client.Services.GetCapabilitiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCapabilities(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCapabilities(CapabilityCategory[] Category, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.GetCapabilitiesRequest inValue = new Ion.OnVif.Client.Services.GetCapabilitiesRequest();
            inValue.Category = Category;
            return ((Device)(this)).BeginGetCapabilities(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the full response; the public EndGetCapabilities unwraps
        /// it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.GetCapabilitiesResponse Device.EndGetCapabilities(System.IAsyncResult result) {
            return base.Channel.EndGetCapabilities(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Capabilities3 EndGetCapabilities(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.GetCapabilitiesResponse retVal = ((Device)(this)).EndGetCapabilities(result);
            return retVal.Capabilities;
        }
        
        private System.IAsyncResult OnBeginGetCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues[0] must be the array that GetCapabilitiesAsync placed at index 0. A null
            // Category survives this cast, because casting null to an array type gives null.
            Ion.OnVif.Client.Services.CapabilityCategory[] Category = ((Ion.OnVif.Client.Services.CapabilityCategory[])(inValues[0]));
            return this.BeginGetCapabilities(Category, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Capabilities3 result in a one-element array that becomes Results for the
        /// Completed event.
        /// </summary>
        private object[] OnEndGetCapabilities(System.IAsyncResult result) {
            Capabilities3 retVal = this.EndGetCapabilities(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Dropped without effect when nothing is subscribed; otherwise the event fires with the
        /// posted results and error.
        /// </summary>
        private void OnGetCapabilitiesCompleted(object state) {
            if ((this.GetCapabilitiesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCapabilitiesCompleted(this, new GetCapabilitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Delegates to the overload below with a null userState.
        /// </summary>
        public void GetCapabilitiesAsync(CapabilityCategory[] Category) {
            this.GetCapabilitiesAsync(Category, null);
        }
        
        /// <summary>
        /// Each of the three delegates is built only once per client and cached in its field.
        /// </summary>
        public void GetCapabilitiesAsync(CapabilityCategory[] Category, object userState) {
            if ((this.onBeginGetCapabilitiesDelegate == null)) {
                this.onBeginGetCapabilitiesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetCapabilities);
            }
            if ((this.onEndGetCapabilitiesDelegate == null)) {
                this.onEndGetCapabilitiesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetCapabilities);
            }
            if ((this.onGetCapabilitiesCompletedDelegate == null)) {
                this.onGetCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCapabilitiesCompleted);
            }
            // The one-element input array must keep Category at index 0, because
            // OnBeginGetCapabilities reads it from there.
            base.InvokeAsync(this.onBeginGetCapabilitiesDelegate, new object[] {
                        Category}, this.onEndGetCapabilitiesDelegate, this.onGetCapabilitiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This contract method takes and returns plain values instead of message wrappers, so
        /// there is no explicit Device member, and the channel result goes straight back to the
        /// caller.
        /// </summary>
        public Ion.OnVif.Client.Services.HostnameInformation GetHostname() {
            return base.Channel.GetHostname();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetHostname(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHostname(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.HostnameInformation EndGetHostname(System.IAsyncResult result) {
            return base.Channel.EndGetHostname(result);
        }
        
        /// <summary>
        /// inValues is ignored; GetHostnameAsync passes null because the operation has no inputs.
        /// </summary>
        private System.IAsyncResult OnBeginGetHostname(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetHostname(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the HostnameInformation as Results[0] for the Completed event.
        /// </summary>
        private object[] OnEndGetHostname(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.HostnameInformation retVal = this.EndGetHostname(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without subscribers, the completion and any error it holds are dropped.
        /// </summary>
        private void OnGetHostnameCompleted(object state) {
            if ((this.GetHostnameCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHostnameCompleted(this, new GetHostnameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Uses a null userState, so overlapping calls can't be told apart in the handler.
        /// </summary>
        public void GetHostnameAsync() {
            this.GetHostnameAsync(null);
        }
        
        /// <summary>
        /// Delegates are built on first call and cached in fields for every later call.
        /// </summary>
        public void GetHostnameAsync(object userState) {
            if ((this.onBeginGetHostnameDelegate == null)) {
                this.onBeginGetHostnameDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetHostname);
            }
            if ((this.onEndGetHostnameDelegate == null)) {
                this.onEndGetHostnameDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetHostname);
            }
            if ((this.onGetHostnameCompletedDelegate == null)) {
                this.onGetHostnameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHostnameCompleted);
            }
            // A null input array matches OnBeginGetHostname, which reads nothing from it.
            base.InvokeAsync(this.onBeginGetHostnameDelegate, null, this.onEndGetHostnameDelegate, this.onGetHostnameCompletedDelegate, userState);
        }

        /// <summary>
        /// Explicit member: it sends the wrapped SetHostname request and returns the response
        /// message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetHostnameResponse Device.SetHostname(Ion.OnVif.Client.Services.SetHostnameRequest request) {
            return base.Channel.SetHostname(request);
        }
        
        /// <summary>
        /// The response holds nothing the method returns, so it is discarded. Name goes into the
        /// request unchecked, and a fault from the call surfaces as an exception here.
        /// </summary>
        public void SetHostname(string Name) {
            Ion.OnVif.Client.Services.SetHostnameRequest inValue = new Ion.OnVif.Client.Services.SetHostnameRequest();
            inValue.Name = Name;
            ((Device)(this)).SetHostname(inValue);
        }
        
        /// <summary>
        /// Explicit asynchronous member reached through the Device cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetHostname(Ion.OnVif.Client.Services.SetHostnameRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetHostname(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetHostname(string Name, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.SetHostnameRequest inValue = new Ion.OnVif.Client.Services.SetHostnameRequest();
            inValue.Name = Name;
            return ((Device)(this)).BeginSetHostname(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the empty response message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetHostnameResponse Device.EndSetHostname(System.IAsyncResult result) {
            return base.Channel.EndSetHostname(result);
        }
        
        /// <summary>
        /// Returns nothing, but it must still be called. It finishes the call, and it is the point
        /// where any error from it is raised.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetHostname(System.IAsyncResult result) {
            ((Device)(this)).EndSetHostname(result);
        }
        
        private System.IAsyncResult OnBeginSetHostname(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast assumes index 0 holds the Name string put there by SetHostnameAsync; a null
            // Name is passed on as null.
            string Name = ((string)(inValues[0]));
            return this.BeginSetHostname(Name, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because nothing comes back; OnSetHostnameCompleted builds plain
        /// AsyncCompletedEventArgs, which has no Results to fill.
        /// </summary>
        private object[] OnEndSetHostname(System.IAsyncResult result) {
            this.EndSetHostname(result);
            return null;
        }
        
        /// <summary>
        /// Posts error, cancellation and user state only, since the operation returns no value.
        /// </summary>
        private void OnSetHostnameCompleted(object state) {
            if ((this.SetHostnameCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // The base AsyncCompletedEventArgs is enough here; handlers learn success only
                // from Error being null.
                this.SetHostnameCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void SetHostnameAsync(string Name) {
            this.SetHostnameAsync(Name, null);
        }
        
        /// <summary>
        /// Delegates are built once and reused from their fields on later calls.
        /// </summary>
        public void SetHostnameAsync(string Name, object userState) {
            if ((this.onBeginSetHostnameDelegate == null)) {
                this.onBeginSetHostnameDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetHostname);
            }
            if ((this.onEndSetHostnameDelegate == null)) {
                this.onEndSetHostnameDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetHostname);
            }
            if ((this.onSetHostnameCompletedDelegate == null)) {
                this.onSetHostnameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetHostnameCompleted);
            }
            // Name must stay at index 0 to match OnBeginSetHostname.
            base.InvokeAsync(this.onBeginSetHostnameDelegate, new object[] {
                        Name}, this.onEndSetHostnameDelegate, this.onSetHostnameCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Flat contract method: the bool is sent and the bool reply comes straight back with no
        /// message wrapping.
        /// </summary>
        public bool SetHostnameFromDHCP(bool FromDHCP) {
            return base.Channel.SetHostnameFromDHCP(FromDHCP);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetHostnameFromDHCP(bool FromDHCP, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetHostnameFromDHCP(FromDHCP, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetHostnameFromDHCP(System.IAsyncResult result) {
            return base.Channel.EndSetHostnameFromDHCP(result);
        }
        
        private System.IAsyncResult OnBeginSetHostnameFromDHCP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxes index 0 into a bool; SetHostnameFromDHCPAsync always boxes a bool there, so
            // the value is never null on this path.
            bool FromDHCP = ((bool)(inValues[0]));
            return this.BeginSetHostnameFromDHCP(FromDHCP, callback, asyncState);
        }
        
        private object[] OnEndSetHostnameFromDHCP(System.IAsyncResult result) {
            // The bool reply is boxed into Results[0] for SetHostnameFromDHCPCompletedEventArgs.
            bool retVal = this.EndSetHostnameFromDHCP(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The completion is lost if no handler is attached when it is posted.
        /// </summary>
        private void OnSetHostnameFromDHCPCompleted(object state) {
            if ((this.SetHostnameFromDHCPCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetHostnameFromDHCPCompleted(this, new SetHostnameFromDHCPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Uses a null userState.
        /// </summary>
        public void SetHostnameFromDHCPAsync(bool FromDHCP) {
            this.SetHostnameFromDHCPAsync(FromDHCP, null);
        }
        
        /// <summary>
        /// The three delegates are created once and then reused from their fields.
        /// </summary>
        public void SetHostnameFromDHCPAsync(bool FromDHCP, object userState) {
            if ((this.onBeginSetHostnameFromDHCPDelegate == null)) {
                this.onBeginSetHostnameFromDHCPDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetHostnameFromDHCP);
            }
            if ((this.onEndSetHostnameFromDHCPDelegate == null)) {
                this.onEndSetHostnameFromDHCPDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetHostnameFromDHCP);
            }
            if ((this.onSetHostnameFromDHCPCompletedDelegate == null)) {
                this.onSetHostnameFromDHCPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetHostnameFromDHCPCompleted);
            }
            // FromDHCP is boxed into the single-slot input array that OnBeginSetHostnameFromDHCP
            // unboxes.
            base.InvokeAsync(this.onBeginSetHostnameFromDHCPDelegate, new object[] {
                        FromDHCP}, this.onEndSetHostnameFromDHCPDelegate, this.onSetHostnameFromDHCPCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Flat contract method; the DNSInformation from the channel is returned as-is.
        /// </summary>
        public Ion.OnVif.Client.Services.DNSInformation GetDNS() {
            return base.Channel.GetDNS();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDNS(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDNS(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.DNSInformation EndGetDNS(System.IAsyncResult result) {
            return base.Channel.EndGetDNS(result);
        }
        
        /// <summary>
        /// No inputs: GetDNSAsync passes null and this method ignores it.
        /// </summary>
        private System.IAsyncResult OnBeginGetDNS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDNS(callback, asyncState);
        }
        
        /// <summary>
        /// Places the DNSInformation in Results[0].
        /// </summary>
        private object[] OnEndGetDNS(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.DNSInformation retVal = this.EndGetDNS(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// No subscribers means the result and any error are discarded.
        /// </summary>
        private void OnGetDNSCompleted(object state) {
            if ((this.GetDNSCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDNSCompleted(this, new GetDNSCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Calls the full overload with a null userState.
        /// </summary>
        public void GetDNSAsync() {
            this.GetDNSAsync(null);
        }
        
        /// <summary>
        /// Delegates are cached across calls after the first one builds them.
        /// </summary>
        public void GetDNSAsync(object userState) {
            if ((this.onBeginGetDNSDelegate == null)) {
                this.onBeginGetDNSDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDNS);
            }
            if ((this.onEndGetDNSDelegate == null)) {
                this.onEndGetDNSDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDNS);
            }
            if ((this.onGetDNSCompletedDelegate == null)) {
                this.onGetDNSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDNSCompleted);
            }
            // Null inputs because GetDNS takes no parameters.
            base.InvokeAsync(this.onBeginGetDNSDelegate, null, this.onEndGetDNSDelegate, this.onGetDNSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit member: it sends the wrapped SetDNS request and returns the response message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetDNSResponse Device.SetDNS(Ion.OnVif.Client.Services.SetDNSRequest request) {
            return base.Channel.SetDNS(request);
        }
        
        /// <summary>
        /// All three values are copied into the request without checks; SearchDomain and DNSManual
        /// may be null or empty and are sent as given. The response is discarded.
        /// </summary>
        public void SetDNS(bool FromDHCP, string[] SearchDomain, IPAddress[] DNSManual) {
            Ion.OnVif.Client.Services.SetDNSRequest inValue = new Ion.OnVif.Client.Services.SetDNSRequest();
            inValue.FromDHCP = FromDHCP;
            inValue.SearchDomain = SearchDomain;
            inValue.DNSManual = DNSManual;
            ((Device)(this)).SetDNS(inValue);
        }
        
        /// <summary>
        /// Explicit asynchronous member; the public overload reaches it through the cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetDNS(Ion.OnVif.Client.Services.SetDNSRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDNS(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDNS(bool FromDHCP, string[] SearchDomain, IPAddress[] DNSManual, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.SetDNSRequest inValue = new Ion.OnVif.Client.Services.SetDNSRequest();
            inValue.FromDHCP = FromDHCP;
            inValue.SearchDomain = SearchDomain;
            inValue.DNSManual = DNSManual;
            return ((Device)(this)).BeginSetDNS(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the empty response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetDNSResponse Device.EndSetDNS(System.IAsyncResult result) {
            return base.Channel.EndSetDNS(result);
        }
        
        /// <summary>
        /// Must still be called to finish the call; an error from it is raised here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetDNS(System.IAsyncResult result) {
            ((Device)(this)).EndSetDNS(result);
        }
        
        private System.IAsyncResult OnBeginSetDNS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Indices 0, 1 and 2 must match the order SetDNSAsync uses. For example,
            // SetDNSAsync(true, a two-element domain array, null) gives inValues {true, that
            // array, null}, which are read back here as FromDHCP, SearchDomain and DNSManual.
            // Index 0 is unboxed to bool; the array casts accept null.
            bool FromDHCP = ((bool)(inValues[0]));
            string[] SearchDomain = ((string[])(inValues[1]));
            IPAddress[] DNSManual = ((IPAddress[])(inValues[2]));
            return this.BeginSetDNS(FromDHCP, SearchDomain, DNSManual, callback, asyncState);
        }
        
        /// <summary>
        /// No result to report, so Results stays null.
        /// </summary>
        private object[] OnEndSetDNS(System.IAsyncResult result) {
            this.EndSetDNS(result);
            return null;
        }
        
        /// <summary>
        /// Raises SetDNSCompleted with only error, cancellation and user state.
        /// </summary>
        private void OnSetDNSCompleted(object state) {
            if ((this.SetDNSCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetDNSCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the full overload with a null userState.
        /// </summary>
        public void SetDNSAsync(bool FromDHCP, string[] SearchDomain, IPAddress[] DNSManual) {
            this.SetDNSAsync(FromDHCP, SearchDomain, DNSManual, null);
        }
        
        /// <summary>
        /// The delegates are built on the first SetDNSAsync call and reused after that.
        /// </summary>
        public void SetDNSAsync(bool FromDHCP, string[] SearchDomain, IPAddress[] DNSManual, object userState) {
            if ((this.onBeginSetDNSDelegate == null)) {
                this.onBeginSetDNSDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDNS);
            }
            if ((this.onEndSetDNSDelegate == null)) {
                this.onEndSetDNSDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDNS);
            }
            if ((this.onSetDNSCompletedDelegate == null)) {
                this.onSetDNSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDNSCompleted);
            }
            // Argument order here fixes the indices that OnBeginSetDNS reads; reordering one side
            // without the other would break the casts there.
            base.InvokeAsync(this.onBeginSetDNSDelegate, new object[] {
                        FromDHCP,
                        SearchDomain,
                        DNSManual}, this.onEndSetDNSDelegate, this.onSetDNSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Flat contract method returning the NTPInformation directly from the channel.
        /// </summary>
        public Ion.OnVif.Client.Services.NTPInformation GetNTP() {
            return base.Channel.GetNTP();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNTP(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNTP(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.NTPInformation EndGetNTP(System.IAsyncResult result) {
            return base.Channel.EndGetNTP(result);
        }
        
        /// <summary>
        /// inValues is unused because GetNTPAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginGetNTP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetNTP(callback, asyncState);
        }
        
        /// <summary>
        /// The NTPInformation becomes Results[0].
        /// </summary>
        private object[] OnEndGetNTP(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.NTPInformation retVal = this.EndGetNTP(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion is dropped if no handler is attached.
        /// </summary>
        private void OnGetNTPCompleted(object state) {
            if ((this.GetNTPCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNTPCompleted(this, new GetNTPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Uses a null userState.
        /// </summary>
        public void GetNTPAsync() {
            this.GetNTPAsync(null);
        }
        
        /// <summary>
        /// Delegates are created once per client and kept in fields.
        /// </summary>
        public void GetNTPAsync(object userState) {
            if ((this.onBeginGetNTPDelegate == null)) {
                this.onBeginGetNTPDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetNTP);
            }
            if ((this.onEndGetNTPDelegate == null)) {
                this.onEndGetNTPDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetNTP);
            }
            if ((this.onGetNTPCompletedDelegate == null)) {
                this.onGetNTPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNTPCompleted);
            }
            // A null input array matches the parameterless operation.
            base.InvokeAsync(this.onBeginGetNTPDelegate, null, this.onEndGetNTPDelegate, this.onGetNTPCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit member: it sends the wrapped SetNTP request and returns the response message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetNTPResponse Device.SetNTP(Ion.OnVif.Client.Services.SetNTPRequest request) {
            return base.Channel.SetNTP(request);
        }
        
        /// <summary>
        /// FromDHCP and the NTPManual array go into the request unchanged, including a null array.
        /// The response is discarded and errors surface as exceptions.
        /// </summary>
        public void SetNTP(bool FromDHCP, Ion.OnVif.Client.Services.NetworkHost[] NTPManual) {
            Ion.OnVif.Client.Services.SetNTPRequest inValue = new Ion.OnVif.Client.Services.SetNTPRequest();
            inValue.FromDHCP = FromDHCP;
            inValue.NTPManual = NTPManual;
            ((Device)(this)).SetNTP(inValue);
        }
        
        /// <summary>
        /// Explicit asynchronous member reached via the Device cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetNTP(Ion.OnVif.Client.Services.SetNTPRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNTP(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNTP(bool FromDHCP, Ion.OnVif.Client.Services.NetworkHost[] NTPManual, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.SetNTPRequest inValue = new Ion.OnVif.Client.Services.SetNTPRequest();
            inValue.FromDHCP = FromDHCP;
            inValue.NTPManual = NTPManual;
            return ((Device)(this)).BeginSetNTP(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the empty response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetNTPResponse Device.EndSetNTP(System.IAsyncResult result) {
            return base.Channel.EndSetNTP(result);
        }
        
        /// <summary>
        /// Finishes the call and raises any error from it, though it returns nothing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetNTP(System.IAsyncResult result) {
            ((Device)(this)).EndSetNTP(result);
        }
        
        private System.IAsyncResult OnBeginSetNTP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 is unboxed to bool and index 1 cast to NetworkHost[]; both must follow the
            // order that SetNTPAsync uses.
            bool FromDHCP = ((bool)(inValues[0]));
            Ion.OnVif.Client.Services.NetworkHost[] NTPManual = ((Ion.OnVif.Client.Services.NetworkHost[])(inValues[1]));
            return this.BeginSetNTP(FromDHCP, NTPManual, callback, asyncState);
        }
        
        /// <summary>
        /// No value comes back, so null is returned and the Completed event carries no Results.
        /// </summary>
        private object[] OnEndSetNTP(System.IAsyncResult result) {
            this.EndSetNTP(result);
            return null;
        }
        
        /// <summary>
        /// Raises SetNTPCompleted with the base AsyncCompletedEventArgs, since there is no result.
        /// </summary>
        private void OnSetNTPCompleted(object state) {
            if ((this.SetNTPCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetNTPCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Calls the full overload with a null userState.
        /// </summary>
        public void SetNTPAsync(bool FromDHCP, Ion.OnVif.Client.Services.NetworkHost[] NTPManual) {
            this.SetNTPAsync(FromDHCP, NTPManual, null);
        }
        
        /// <summary>
        /// Each delegate is built on first use and cached for later calls.
        /// </summary>
        public void SetNTPAsync(bool FromDHCP, Ion.OnVif.Client.Services.NetworkHost[] NTPManual, object userState) {
            if ((this.onBeginSetNTPDelegate == null)) {
                this.onBeginSetNTPDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetNTP);
            }
            if ((this.onEndSetNTPDelegate == null)) {
                this.onEndSetNTPDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetNTP);
            }
            if ((this.onSetNTPCompletedDelegate == null)) {
                this.onSetNTPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNTPCompleted);
            }
            // FromDHCP at index 0 and NTPManual at index 1, in the order OnBeginSetNTP expects.
            base.InvokeAsync(this.onBeginSetNTPDelegate, new object[] {
                        FromDHCP,
                        NTPManual}, this.onEndSetNTPDelegate, this.onSetNTPCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Flat contract method returning the channel's DynamicDNSInformation directly.
        /// </summary>
        public Ion.OnVif.Client.Services.DynamicDNSInformation GetDynamicDNS() {
            return base.Channel.GetDynamicDNS();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDynamicDNS(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDynamicDNS(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ion.OnVif.Client.Services.DynamicDNSInformation EndGetDynamicDNS(System.IAsyncResult result) {
            return base.Channel.EndGetDynamicDNS(result);
        }
        
        /// <summary>
        /// inValues is ignored because GetDynamicDNSAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginGetDynamicDNS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDynamicDNS(callback, asyncState);
        }
        
        /// <summary>
        /// Places the DynamicDNSInformation in Results[0] for the Completed event.
        /// </summary>
        private object[] OnEndGetDynamicDNS(System.IAsyncResult result) {
            Ion.OnVif.Client.Services.DynamicDNSInformation retVal = this.EndGetDynamicDNS(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// When no handler is attached, the result and any error are not observed.
        /// </summary>
        private void OnGetDynamicDNSCompleted(object state) {
            if ((this.GetDynamicDNSCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDynamicDNSCompleted(this, new GetDynamicDNSCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Delegates to the overload with a null userState.
        /// </summary>
        public void GetDynamicDNSAsync() {
            this.GetDynamicDNSAsync(null);
        }
        
        /// <summary>
        /// The delegates are built once and reused from their fields.
        /// </summary>
        public void GetDynamicDNSAsync(object userState) {
            if ((this.onBeginGetDynamicDNSDelegate == null)) {
                this.onBeginGetDynamicDNSDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDynamicDNS);
            }
            if ((this.onEndGetDynamicDNSDelegate == null)) {
                this.onEndGetDynamicDNSDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDynamicDNS);
            }
            if ((this.onGetDynamicDNSCompletedDelegate == null)) {
                this.onGetDynamicDNSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDynamicDNSCompleted);
            }
            // Inputs are null because this operation has no parameters.
            base.InvokeAsync(this.onBeginGetDynamicDNSDelegate, null, this.onEndGetDynamicDNSDelegate, this.onGetDynamicDNSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit member: it sends the wrapped SetDynamicDNS request and returns the response
        /// message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetDynamicDNSResponse Device.SetDynamicDNS(Ion.OnVif.Client.Services.SetDynamicDNSRequest request) {
            return base.Channel.SetDynamicDNS(request);
        }
        
        /// <summary>
        /// Type, Name and TTL are copied into the request as given. TTL is a string here, so its
        /// format is not checked on this side. The response is discarded.
        /// </summary>
        public void SetDynamicDNS(Ion.OnVif.Client.Services.DynamicDNSType Type, string Name, string TTL) {
            Ion.OnVif.Client.Services.SetDynamicDNSRequest inValue = new Ion.OnVif.Client.Services.SetDynamicDNSRequest();
            inValue.Type = Type;
            inValue.Name = Name;
            inValue.TTL = TTL;
            ((Device)(this)).SetDynamicDNS(inValue);
        }
        
        /// <summary>
        /// Explicit asynchronous member used through the Device cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetDynamicDNS(Ion.OnVif.Client.Services.SetDynamicDNSRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDynamicDNS(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDynamicDNS(Ion.OnVif.Client.Services.DynamicDNSType Type, string Name, string TTL, System.AsyncCallback callback, object asyncState) {
            Ion.OnVif.Client.Services.SetDynamicDNSRequest inValue = new Ion.OnVif.Client.Services.SetDynamicDNSRequest();
            inValue.Type = Type;
            inValue.Name = Name;
            inValue.TTL = TTL;
            return ((Device)(this)).BeginSetDynamicDNS(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member returning the empty response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ion.OnVif.Client.Services.SetDynamicDNSResponse Device.EndSetDynamicDNS(System.IAsyncResult result) {
            return base.Channel.EndSetDynamicDNS(result);
        }
        
        /// <summary>
        /// Returns nothing, but finishes the call and raises any error from it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetDynamicDNS(System.IAsyncResult result) {
            ((Device)(this)).EndSetDynamicDNS(result);
        }
        
        private System.IAsyncResult OnBeginSetDynamicDNS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxes index 0 to the DynamicDNSType enum and casts indices 1 and 2 to strings; the
            // caller that fills inValues must keep the order Type, Name, TTL.
            Ion.OnVif.Client.Services.DynamicDNSType Type = ((Ion.OnVif.Client.Services.DynamicDNSType)(inValues[0]));
            string Name = ((string)(inValues[1]));
            string TTL = ((string)(inValues[2]));
            return this.BeginSetDynamicDNS(Type, Name, TTL, callback, asyncState);
        }
        
        /// <summary>
        /// No value comes back, so null is returned in place of a results array.
        /// </summary>
        private object[] OnEndSetDynamicDNS(System.IAsyncResult result) {
            this.EndSetDynamicDNS(result);
            return null;
        }
    }
}
