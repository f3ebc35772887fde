/*
 * Exposes the device's network settings (dynamic DNS, network interfaces, protocols, default
 * gateway, zero configuration and the IP address filter) on a WCF client, and every path ends on
 * the same base.Channel proxy. Some operations are declared on Device with plain parameters and
 * forward straight to the channel. Others use request and response message types: an explicit
 * Device member forwards the message, and a public overload builds the request and returns one
 * field of the response. Begin/End pairs follow the same split. The XxxAsync methods layer the
 * event-based pattern on top: they cache three delegates per operation, pack the arguments into an
 * object array for ClientBase.InvokeAsync, and private OnBegin, OnEnd and OnCompleted helpers
 * unpack them, box the result and raise the Completed event.
 */
namespace Ion.OnVif.Client.Services
{
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device
    {
        /// <summary>
        /// InvokeAsync posts this callback after the end step has run, passing its
        /// InvokeAsyncCompletedEventArgs as state. If nothing is subscribed, the outcome is
        /// dropped, including any error, and no exception is thrown.
        /// </summary>
        private void OnSetDynamicDNSCompleted(object state)
        {
            if ((this.SetDynamicDNSCompleted != null))
            {
                // The cast holds because this callback is only registered through InvokeAsync,
                // which always supplies InvokeAsyncCompletedEventArgs as the posted state.
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // SetDynamicDNS has no result, so only error, cancellation and user state are
                // forwarded in a plain AsyncCompletedEventArgs, and e.Results is not read.
                this.SetDynamicDNSCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the call with a null user state. Callers who run several SetDynamicDNS requests
        /// at the same time need the userState overload to tell the completions apart.
        /// </summary>
        public void SetDynamicDNSAsync(DynamicDNSType Type, string Name, string TTL)
        {
            this.SetDynamicDNSAsync(Type, Name, TTL, null);
        }

        public void SetDynamicDNSAsync(DynamicDNSType Type, string Name, string TTL, object userState)
        {
            // The begin, end and completion delegates are built on first use and kept in instance
            // fields, so later calls reuse them instead of allocating three new delegates each
            // time.
            if ((this.onBeginSetDynamicDNSDelegate == null))
            {
                this.onBeginSetDynamicDNSDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDynamicDNS);
            }
            if ((this.onEndSetDynamicDNSDelegate == null))
            {
                this.onEndSetDynamicDNSDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDynamicDNS);
            }
            if ((this.onSetDynamicDNSCompletedDelegate == null))
            {
                this.onSetDynamicDNSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDynamicDNSCompleted);
            }
            // InvokeAsync hands this array unchanged to the begin delegate, so its order (Type,
            // Name, TTL) is the order that delegate has to unpack. The completion callback is
            // later posted back to the context captured when InvokeAsync was called.
            base.InvokeAsync(this.onBeginSetDynamicDNSDelegate, new object[] {
                        Type,
                        Name,
                        TTL}, this.onEndSetDynamicDNSDelegate, this.onSetDynamicDNSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface member, reachable only through a Device reference. It passes the
        /// wrapped request message to the channel proxy as is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNetworkInterfacesResponse Device.GetNetworkInterfaces(GetNetworkInterfacesRequest request)
        {
            return base.Channel.GetNetworkInterfaces(request);
        }
        
        /// <summary>
        /// The operation takes no arguments, so an empty request is built and only the
        /// NetworkInterfaces field of the response is returned to the caller.
        /// </summary>
        public NetworkInterface[] GetNetworkInterfaces()
        {
            GetNetworkInterfacesRequest inValue = new GetNetworkInterfacesRequest();
            // The cast to Device is required: the message-based method is an explicit
            // implementation, and without the cast the call would not resolve, because this public
            // overload has no parameters.
            GetNetworkInterfacesResponse retVal = ((Device)(this)).GetNetworkInterfaces(inValue);
            return retVal.NetworkInterfaces;
        }
        
        /// <summary>
        /// Message-level begin call. The IAsyncResult it returns must later go to
        /// Device.EndGetNetworkInterfaces to collect the wrapped response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetNetworkInterfaces(GetNetworkInterfacesRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetNetworkInterfaces(request, callback, asyncState);
        }
        
        /// <summary>
        /// Hides the message wrapper from APM callers, who supply only a callback and state. Each
        /// call gets a fresh empty request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNetworkInterfaces(System.AsyncCallback callback, object asyncState)
        {
            GetNetworkInterfacesRequest inValue = new GetNetworkInterfacesRequest();
            // Routed through the explicit member so the channel sees the same wrapped request as
            // the synchronous path.
            return ((Device)(this)).BeginGetNetworkInterfaces(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNetworkInterfacesResponse Device.EndGetNetworkInterfaces(System.IAsyncResult result)
        {
            return base.Channel.EndGetNetworkInterfaces(result);
        }
        
        /// <summary>
        /// Completes a call begun with BeginGetNetworkInterfaces and unwraps the array. Faults from
        /// the remote call appear when the channel's End method runs, so they are thrown here
        /// rather than from the begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public NetworkInterface[] EndGetNetworkInterfaces(System.IAsyncResult result)
        {
            GetNetworkInterfacesResponse retVal = ((Device)(this)).EndGetNetworkInterfaces(result);
            return retVal.NetworkInterfaces;
        }
        
        /// <summary>
        /// Adapts to the BeginOperationDelegate shape. inValues is ignored because
        /// GetNetworkInterfacesAsync passes null and the operation has no arguments.
        /// </summary>
        private System.IAsyncResult OnBeginGetNetworkInterfaces(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetNetworkInterfaces(callback, asyncState);
        }
        
        /// <summary>
        /// Adapts to the EndOperationDelegate shape. The result is boxed into a one-element array,
        /// which InvokeAsync delivers as e.Results, so index 0 holds the NetworkInterface array.
        /// </summary>
        private object[] OnEndGetNetworkInterfaces(System.IAsyncResult result)
        {
            NetworkInterface[] retVal = this.EndGetNetworkInterfaces(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs after OnEndGetNetworkInterfaces has produced its results. Errors caught during the
        /// end step reach subscribers through e.Error instead of being thrown.
        /// </summary>
        private void OnGetNetworkInterfacesCompleted(object state)
        {
            if ((this.GetNetworkInterfacesCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Unlike the set operations, a get passes e.Results on, so its event args can
                // expose the value that was boxed at index 0.
                this.GetNetworkInterfacesCompleted(this, new GetNetworkInterfacesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null user state.
        /// </summary>
        public void GetNetworkInterfacesAsync()
        {
            this.GetNetworkInterfacesAsync(null);
        }
        
        public void GetNetworkInterfacesAsync(object userState)
        {
            // The delegates are created once per client instance and reused by every later
            // GetNetworkInterfacesAsync call.
            if ((this.onBeginGetNetworkInterfacesDelegate == null))
            {
                this.onBeginGetNetworkInterfacesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetNetworkInterfaces);
            }
            if ((this.onEndGetNetworkInterfacesDelegate == null))
            {
                this.onEndGetNetworkInterfacesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetNetworkInterfaces);
            }
            if ((this.onGetNetworkInterfacesCompletedDelegate == null))
            {
                this.onGetNetworkInterfacesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkInterfacesCompleted);
            }
            // The argument array is null because there is nothing to send. The begin adapter never
            // indexes inValues, so null never reaches an index read.
            base.InvokeAsync(this.onBeginGetNetworkInterfacesDelegate, null, this.onEndGetNetworkInterfacesDelegate, this.onGetNetworkInterfacesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Declared on Device with plain parameters and a bool return, so no request message is
        /// built and the call goes straight to the channel.
        /// </summary>
        public bool SetNetworkInterfaces(string InterfaceToken, NetworkInterfaceSetConfiguration NetworkInterface)
        {
            return base.Channel.SetNetworkInterfaces(InterfaceToken, NetworkInterface);
        }
        
        /// <summary>
        /// APM begin for the unwrapped operation. The IAsyncResult must be passed to
        /// EndSetNetworkInterfaces to get the bool back.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkInterfaces(string InterfaceToken, NetworkInterfaceSetConfiguration NetworkInterface, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetNetworkInterfaces(InterfaceToken, NetworkInterface, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetNetworkInterfaces(System.IAsyncResult result)
        {
            return base.Channel.EndSetNetworkInterfaces(result);
        }
        
        /// <summary>
        /// Unpacks the array built in SetNetworkInterfacesAsync by position: index 0 must be the
        /// token and index 1 the configuration. Reordering either side throws InvalidCastException
        /// at these casts, because the two types differ.
        /// </summary>
        private System.IAsyncResult OnBeginSetNetworkInterfaces(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string InterfaceToken = ((string)(inValues[0]));
            NetworkInterfaceSetConfiguration NetworkInterface = ((NetworkInterfaceSetConfiguration)(inValues[1]));
            return this.BeginSetNetworkInterfaces(InterfaceToken, NetworkInterface, callback, asyncState);
        }
        
        /// <summary>
        /// The bool returned by the service is boxed into a one-element array. Of the set
        /// operations here, this is the only one whose completion carries a value on to its event
        /// args.
        /// </summary>
        private object[] OnEndSetNetworkInterfaces(System.IAsyncResult result)
        {
            bool Reboot = this.EndSetNetworkInterfaces(result);
            return new object[] {
                    Reboot};
        }
        
        /// <summary>
        /// Uses SetNetworkInterfacesCompletedEventArgs instead of AsyncCompletedEventArgs because
        /// e.Results holds the boxed bool from OnEndSetNetworkInterfaces.
        /// </summary>
        private void OnSetNetworkInterfacesCompleted(object state)
        {
            if ((this.SetNetworkInterfacesCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetNetworkInterfacesCompleted(this, new SetNetworkInterfacesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null user state.
        /// </summary>
        public void SetNetworkInterfacesAsync(string InterfaceToken, NetworkInterfaceSetConfiguration NetworkInterface)
        {
            this.SetNetworkInterfacesAsync(InterfaceToken, NetworkInterface, null);
        }
        
        public void SetNetworkInterfacesAsync(string InterfaceToken, NetworkInterfaceSetConfiguration NetworkInterface, object userState)
        {
            // The three adapters are cached on first use, in the same way as for the other
            // asynchronous operations.
            if ((this.onBeginSetNetworkInterfacesDelegate == null))
            {
                this.onBeginSetNetworkInterfacesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetNetworkInterfaces);
            }
            if ((this.onEndSetNetworkInterfacesDelegate == null))
            {
                this.onEndSetNetworkInterfacesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetNetworkInterfaces);
            }
            if ((this.onSetNetworkInterfacesCompletedDelegate == null))
            {
                this.onSetNetworkInterfacesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkInterfacesCompleted);
            }
            // The element order must match OnBeginSetNetworkInterfaces: token first, configuration
            // second.
            base.InvokeAsync(this.onBeginSetNetworkInterfacesDelegate, new object[] {
                        InterfaceToken,
                        NetworkInterface}, this.onEndSetNetworkInterfacesDelegate, this.onSetNetworkInterfacesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit message-level member that forwards the request unchanged to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNetworkProtocolsResponse Device.GetNetworkProtocols(GetNetworkProtocolsRequest request)
        {
            return base.Channel.GetNetworkProtocols(request);
        }
        
        /// <summary>
        /// Builds an empty request and returns only the NetworkProtocols array from the response.
        /// </summary>
        public NetworkProtocol[] GetNetworkProtocols()
        {
            GetNetworkProtocolsRequest inValue = new GetNetworkProtocolsRequest();
            GetNetworkProtocolsResponse retVal = ((Device)(this)).GetNetworkProtocols(inValue);
            return retVal.NetworkProtocols;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginGetNetworkProtocols(GetNetworkProtocolsRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetNetworkProtocols(request, callback, asyncState);
        }
        
        /// <summary>
        /// Each call creates its own empty request, so concurrent begin calls do not share a
        /// message object.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNetworkProtocols(System.AsyncCallback callback, object asyncState)
        {
            GetNetworkProtocolsRequest inValue = new GetNetworkProtocolsRequest();
            return ((Device)(this)).BeginGetNetworkProtocols(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNetworkProtocolsResponse Device.EndGetNetworkProtocols(System.IAsyncResult result)
        {
            return base.Channel.EndGetNetworkProtocols(result);
        }
        
        /// <summary>
        /// Unwraps the protocol array from the response. Errors from the call surface here, when
        /// the channel completes the exchange.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public NetworkProtocol[] EndGetNetworkProtocols(System.IAsyncResult result)
        {
            GetNetworkProtocolsResponse retVal = ((Device)(this)).EndGetNetworkProtocols(result);
            return retVal.NetworkProtocols;
        }
        
        /// <summary>
        /// inValues is not read, because GetNetworkProtocolsAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginGetNetworkProtocols(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetNetworkProtocols(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the array at index 0 so GetNetworkProtocolsCompletedEventArgs can read it from
        /// e.Results.
        /// </summary>
        private object[] OnEndGetNetworkProtocols(System.IAsyncResult result)
        {
            NetworkProtocol[] retVal = this.EndGetNetworkProtocols(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNetworkProtocolsCompleted(object state)
        {
            if ((this.GetNetworkProtocolsCompleted != null))
            {
                // InvokeAsync always posts its InvokeAsyncCompletedEventArgs as the state, which
                // is why this cast holds.
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNetworkProtocolsCompleted(this, new GetNetworkProtocolsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNetworkProtocolsAsync()
        {
            this.GetNetworkProtocolsAsync(null);
        }
        
        /// <summary>
        /// Delegates are created on first use and reused. The operation has no arguments, so null
        /// is passed as the argument array.
        /// </summary>
        public void GetNetworkProtocolsAsync(object userState)
        {
            if ((this.onBeginGetNetworkProtocolsDelegate == null))
            {
                this.onBeginGetNetworkProtocolsDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetNetworkProtocols);
            }
            if ((this.onEndGetNetworkProtocolsDelegate == null))
            {
                this.onEndGetNetworkProtocolsDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetNetworkProtocols);
            }
            if ((this.onGetNetworkProtocolsCompletedDelegate == null))
            {
                this.onGetNetworkProtocolsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkProtocolsCompleted);
            }
            // The completion callback is posted to the context captured by InvokeAsync, not
            // necessarily the thread that ran the end step.
            base.InvokeAsync(this.onBeginGetNetworkProtocolsDelegate, null, this.onEndGetNetworkProtocolsDelegate, this.onGetNetworkProtocolsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit member taking the wrapped request. The public SetNetworkProtocols overload
        /// reaches it through a cast to Device.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetNetworkProtocolsResponse Device.SetNetworkProtocols(SetNetworkProtocolsRequest request)
        {
            return base.Channel.SetNetworkProtocols(request);
        }
        
        /// <summary>
        /// Copies the caller's array reference into the request without copying or checking its
        /// elements. The method returns void, but the channel call still has to complete before it
        /// returns.
        /// </summary>
        public void SetNetworkProtocols(NetworkProtocol[] NetworkProtocols)
        {
            SetNetworkProtocolsRequest inValue = new SetNetworkProtocolsRequest();
            inValue.NetworkProtocols = NetworkProtocols;
            SetNetworkProtocolsResponse retVal = ((Device)(this)).SetNetworkProtocols(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetNetworkProtocols(SetNetworkProtocolsRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetNetworkProtocols(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the array the same way as the synchronous overload, then starts the exchange
        /// through the explicit member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkProtocols(NetworkProtocol[] NetworkProtocols, System.AsyncCallback callback, object asyncState)
        {
            SetNetworkProtocolsRequest inValue = new SetNetworkProtocolsRequest();
            inValue.NetworkProtocols = NetworkProtocols;
            return ((Device)(this)).BeginSetNetworkProtocols(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetNetworkProtocolsResponse Device.EndSetNetworkProtocols(System.IAsyncResult result)
        {
            return base.Channel.EndSetNetworkProtocols(result);
        }
        
        /// <summary>
        /// Must still be called to finish the exchange and to surface any fault, even though
        /// nothing is returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetNetworkProtocols(System.IAsyncResult result)
        {
            SetNetworkProtocolsResponse retVal = ((Device)(this)).EndSetNetworkProtocols(result);
        }
        
        /// <summary>
        /// Reads the single argument packed at index 0 by SetNetworkProtocolsAsync. A null array
        /// casts without error.
        /// </summary>
        private System.IAsyncResult OnBeginSetNetworkProtocols(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            NetworkProtocol[] NetworkProtocols = ((NetworkProtocol[])(inValues[0]));
            return this.BeginSetNetworkProtocols(NetworkProtocols, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null instead of an array because there is no result, and
        /// OnSetNetworkProtocolsCompleted never reads e.Results.
        /// </summary>
        private object[] OnEndSetNetworkProtocols(System.IAsyncResult result)
        {
            this.EndSetNetworkProtocols(result);
            return null;
        }
        
        /// <summary>
        /// No result is forwarded, so a plain AsyncCompletedEventArgs carries only error,
        /// cancellation and user state.
        /// </summary>
        private void OnSetNetworkProtocolsCompleted(object state)
        {
            if ((this.SetNetworkProtocolsCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetNetworkProtocolsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNetworkProtocolsAsync(NetworkProtocol[] NetworkProtocols)
        {
            this.SetNetworkProtocolsAsync(NetworkProtocols, null);
        }
        
        /// <summary>
        /// Lazily creates the three adapters, then hands the boxed argument array to InvokeAsync.
        /// </summary>
        public void SetNetworkProtocolsAsync(NetworkProtocol[] NetworkProtocols, object userState)
        {
            if ((this.onBeginSetNetworkProtocolsDelegate == null))
            {
                this.onBeginSetNetworkProtocolsDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetNetworkProtocols);
            }
            if ((this.onEndSetNetworkProtocolsDelegate == null))
            {
                this.onEndSetNetworkProtocolsDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetNetworkProtocols);
            }
            if ((this.onSetNetworkProtocolsCompletedDelegate == null))
            {
                this.onSetNetworkProtocolsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkProtocolsCompleted);
            }
            // A null NetworkProtocols still occupies index 0. The cast in
            // OnBeginSetNetworkProtocols yields null, so the request is built with a null field.
            base.InvokeAsync(this.onBeginSetNetworkProtocolsDelegate, new object[] {
                        NetworkProtocols}, this.onEndSetNetworkProtocolsDelegate, this.onSetNetworkProtocolsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Declared on Device without message wrappers, so the synchronous, begin and end forms all
        /// forward directly to the channel.
        /// </summary>
        public NetworkGateway GetNetworkDefaultGateway()
        {
            return base.Channel.GetNetworkDefaultGateway();
        }
        
        /// <summary>
        /// Returns the channel's IAsyncResult unchanged. Pass it to EndGetNetworkDefaultGateway to
        /// get the gateway.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNetworkDefaultGateway(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetNetworkDefaultGateway(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public NetworkGateway EndGetNetworkDefaultGateway(System.IAsyncResult result)
        {
            return base.Channel.EndGetNetworkDefaultGateway(result);
        }
        
        /// <summary>
        /// inValues is ignored. GetNetworkDefaultGatewayAsync passes null because the call needs no
        /// arguments.
        /// </summary>
        private System.IAsyncResult OnBeginGetNetworkDefaultGateway(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetNetworkDefaultGateway(callback, asyncState);
        }
        
        /// <summary>
        /// The gateway object is boxed at index 0 of e.Results for
        /// GetNetworkDefaultGatewayCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetNetworkDefaultGateway(System.IAsyncResult result)
        {
            NetworkGateway retVal = this.EndGetNetworkDefaultGateway(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the posted context. Without a subscriber, the gateway result or error is
        /// discarded.
        /// </summary>
        private void OnGetNetworkDefaultGatewayCompleted(object state)
        {
            if ((this.GetNetworkDefaultGatewayCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNetworkDefaultGatewayCompleted(this, new GetNetworkDefaultGatewayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNetworkDefaultGatewayAsync()
        {
            this.GetNetworkDefaultGatewayAsync(null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other asynchronous calls, with a null argument array.
        /// </summary>
        public void GetNetworkDefaultGatewayAsync(object userState)
        {
            if ((this.onBeginGetNetworkDefaultGatewayDelegate == null))
            {
                this.onBeginGetNetworkDefaultGatewayDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetNetworkDefaultGateway);
            }
            if ((this.onEndGetNetworkDefaultGatewayDelegate == null))
            {
                this.onEndGetNetworkDefaultGatewayDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetNetworkDefaultGateway);
            }
            if ((this.onGetNetworkDefaultGatewayCompletedDelegate == null))
            {
                this.onGetNetworkDefaultGatewayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkDefaultGatewayCompleted);
            }
            base.InvokeAsync(this.onBeginGetNetworkDefaultGatewayDelegate, null, this.onEndGetNetworkDefaultGatewayDelegate, this.onGetNetworkDefaultGatewayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit member. The public overloads build the SetNetworkDefaultGatewayRequest and
        /// reach this member through a cast to Device.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetNetworkDefaultGatewayResponse Device.SetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request)
        {
            return base.Channel.SetNetworkDefaultGateway(request);
        }
        
        /// <summary>
        /// Copies both address lists into the request unchanged and checks nothing about their
        /// contents. Either array may be null and is passed through as null.
        /// </summary>
        public void SetNetworkDefaultGateway(string[] IPv4Address, string[] IPv6Address)
        {
            SetNetworkDefaultGatewayRequest inValue = new SetNetworkDefaultGatewayRequest();
            inValue.IPv4Address = IPv4Address;
            inValue.IPv6Address = IPv6Address;
            SetNetworkDefaultGatewayResponse retVal = ((Device)(this)).SetNetworkDefaultGateway(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Device.BeginSetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetNetworkDefaultGateway(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the request like the synchronous overload and starts the exchange. Complete it
        /// with EndSetNetworkDefaultGateway.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkDefaultGateway(string[] IPv4Address, string[] IPv6Address, System.AsyncCallback callback, object asyncState)
        {
            SetNetworkDefaultGatewayRequest inValue = new SetNetworkDefaultGatewayRequest();
            inValue.IPv4Address = IPv4Address;
            inValue.IPv6Address = IPv6Address;
            return ((Device)(this)).BeginSetNetworkDefaultGateway(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetNetworkDefaultGatewayResponse Device.EndSetNetworkDefaultGateway(System.IAsyncResult result)
        {
            return base.Channel.EndSetNetworkDefaultGateway(result);
        }
        
        /// <summary>
        /// Finishes the exchange and throws any fault. No value comes back to the caller.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetNetworkDefaultGateway(System.IAsyncResult result)
        {
            SetNetworkDefaultGatewayResponse retVal = ((Device)(this)).EndSetNetworkDefaultGateway(result);
        }
        
        /// <summary>
        /// Both arguments are string[], so swapping their order here or in
        /// SetNetworkDefaultGatewayAsync would not fail any cast. For example, packing {v6, v4}
        /// would make IPv4Address the IPv6 list, and the addresses would be sent in the wrong
        /// fields.
        /// </summary>
        private System.IAsyncResult OnBeginSetNetworkDefaultGateway(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string[] IPv4Address = ((string[])(inValues[0]));
            string[] IPv6Address = ((string[])(inValues[1]));
            return this.BeginSetNetworkDefaultGateway(IPv4Address, IPv6Address, callback, asyncState);
        }
        
        /// <summary>
        /// Calls the end step for its side effect of completing the call, then returns null because
        /// there is no result to box.
        /// </summary>
        private object[] OnEndSetNetworkDefaultGateway(System.IAsyncResult result)
        {
            this.EndSetNetworkDefaultGateway(result);
            return null;
        }
        
        /// <summary>
        /// Forwards only status to subscribers, as for the other operations that have no result.
        /// </summary>
        private void OnSetNetworkDefaultGatewayCompleted(object state)
        {
            if ((this.SetNetworkDefaultGatewayCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetNetworkDefaultGatewayCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNetworkDefaultGatewayAsync(string[] IPv4Address, string[] IPv6Address)
        {
            this.SetNetworkDefaultGatewayAsync(IPv4Address, IPv6Address, null);
        }
        
        /// <summary>
        /// The two lists travel in the object array in the order IPv4 then IPv6, which
        /// OnBeginSetNetworkDefaultGateway depends on.
        /// </summary>
        public void SetNetworkDefaultGatewayAsync(string[] IPv4Address, string[] IPv6Address, object userState)
        {
            if ((this.onBeginSetNetworkDefaultGatewayDelegate == null))
            {
                this.onBeginSetNetworkDefaultGatewayDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetNetworkDefaultGateway);
            }
            if ((this.onEndSetNetworkDefaultGatewayDelegate == null))
            {
                this.onEndSetNetworkDefaultGatewayDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetNetworkDefaultGateway);
            }
            if ((this.onSetNetworkDefaultGatewayCompletedDelegate == null))
            {
                this.onSetNetworkDefaultGatewayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkDefaultGatewayCompleted);
            }
            // Index 0 must be the IPv4 list and index 1 the IPv6 list. Because both are string[],
            // a mix-up compiles and runs without error.
            base.InvokeAsync(this.onBeginSetNetworkDefaultGatewayDelegate, new object[] {
                        IPv4Address,
                        IPv6Address}, this.onEndSetNetworkDefaultGatewayDelegate, this.onSetNetworkDefaultGatewayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// An unwrapped operation: no request message, and the zero-configuration object comes back
        /// directly from the channel.
        /// </summary>
        public NetworkZeroConfiguration GetZeroConfiguration()
        {
            return base.Channel.GetZeroConfiguration();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetZeroConfiguration(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetZeroConfiguration(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public NetworkZeroConfiguration EndGetZeroConfiguration(System.IAsyncResult result)
        {
            return base.Channel.EndGetZeroConfiguration(result);
        }
        
        /// <summary>
        /// Adapter that ignores inValues, because GetZeroConfigurationAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginGetZeroConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetZeroConfiguration(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the returned configuration at index 0, where
        /// GetZeroConfigurationCompletedEventArgs receives it through e.Results.
        /// </summary>
        private object[] OnEndGetZeroConfiguration(System.IAsyncResult result)
        {
            NetworkZeroConfiguration retVal = this.EndGetZeroConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Errors from the end step arrive in e.Error, so subscribers must check it before reading
        /// the result.
        /// </summary>
        private void OnGetZeroConfigurationCompleted(object state)
        {
            if ((this.GetZeroConfigurationCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetZeroConfigurationCompleted(this, new GetZeroConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetZeroConfigurationAsync()
        {
            this.GetZeroConfigurationAsync(null);
        }
        
        /// <summary>
        /// Lazily builds and caches the adapters, then starts the call with no arguments.
        /// </summary>
        public void GetZeroConfigurationAsync(object userState)
        {
            if ((this.onBeginGetZeroConfigurationDelegate == null))
            {
                this.onBeginGetZeroConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetZeroConfiguration);
            }
            if ((this.onEndGetZeroConfigurationDelegate == null))
            {
                this.onEndGetZeroConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetZeroConfiguration);
            }
            if ((this.onGetZeroConfigurationCompletedDelegate == null))
            {
                this.onGetZeroConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetZeroConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetZeroConfigurationDelegate, null, this.onEndGetZeroConfigurationDelegate, this.onGetZeroConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the token and flag directly to the channel. The call is void, and any fault is
        /// thrown from the channel call.
        /// </summary>
        public void SetZeroConfiguration(string InterfaceToken, bool Enabled)
        {
            base.Channel.SetZeroConfiguration(InterfaceToken, Enabled);
        }
        
        /// <summary>
        /// Starts the call without a request wrapper. Pair it with EndSetZeroConfiguration on the
        /// same client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetZeroConfiguration(string InterfaceToken, bool Enabled, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetZeroConfiguration(InterfaceToken, Enabled, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the exchange so that faults surface. There is no return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetZeroConfiguration(System.IAsyncResult result)
        {
            base.Channel.EndSetZeroConfiguration(result);
        }
        
        /// <summary>
        /// Enabled was boxed when SetZeroConfigurationAsync put it in the object array, and the
        /// (bool) cast unboxes it. A boxed value of any other type at index 1 throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        private System.IAsyncResult OnBeginSetZeroConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string InterfaceToken = ((string)(inValues[0]));
            bool Enabled = ((bool)(inValues[1]));
            return this.BeginSetZeroConfiguration(InterfaceToken, Enabled, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no result. The completion handler reports status
        /// only.
        /// </summary>
        private object[] OnEndSetZeroConfiguration(System.IAsyncResult result)
        {
            this.EndSetZeroConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Raises the event with error, cancellation and user state only, because no result was
        /// produced.
        /// </summary>
        private void OnSetZeroConfigurationCompleted(object state)
        {
            if ((this.SetZeroConfigurationCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetZeroConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetZeroConfigurationAsync(string InterfaceToken, bool Enabled)
        {
            this.SetZeroConfigurationAsync(InterfaceToken, Enabled, null);
        }
        
        /// <summary>
        /// Same cached-delegate setup as the other asynchronous calls. The flag is boxed when it is
        /// placed in the argument array.
        /// </summary>
        public void SetZeroConfigurationAsync(string InterfaceToken, bool Enabled, object userState)
        {
            if ((this.onBeginSetZeroConfigurationDelegate == null))
            {
                this.onBeginSetZeroConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetZeroConfiguration);
            }
            if ((this.onEndSetZeroConfigurationDelegate == null))
            {
                this.onEndSetZeroConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetZeroConfiguration);
            }
            if ((this.onSetZeroConfigurationCompletedDelegate == null))
            {
                this.onSetZeroConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetZeroConfigurationCompleted);
            }
            // The order of token then flag must match the index reads in
            // OnBeginSetZeroConfiguration.
            base.InvokeAsync(this.onBeginSetZeroConfigurationDelegate, new object[] {
                        InterfaceToken,
                        Enabled}, this.onEndSetZeroConfigurationDelegate, this.onSetZeroConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards directly to the channel and returns the filter object it produces.
        /// </summary>
        public IPAddressFilter GetIPAddressFilter()
        {
            return base.Channel.GetIPAddressFilter();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetIPAddressFilter(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetIPAddressFilter(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public IPAddressFilter EndGetIPAddressFilter(System.IAsyncResult result)
        {
            return base.Channel.EndGetIPAddressFilter(result);
        }
        
        /// <summary>
        /// inValues is unused, because GetIPAddressFilterAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginGetIPAddressFilter(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetIPAddressFilter(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the filter at index 0 of the results array for
        /// GetIPAddressFilterCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetIPAddressFilter(System.IAsyncResult result)
        {
            IPAddressFilter retVal = this.EndGetIPAddressFilter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs after the end step, on the context InvokeAsync captured. With no subscriber, the
        /// result is dropped.
        /// </summary>
        private void OnGetIPAddressFilterCompleted(object state)
        {
            if ((this.GetIPAddressFilterCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetIPAddressFilterCompleted(this, new GetIPAddressFilterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetIPAddressFilterAsync()
        {
            this.GetIPAddressFilterAsync(null);
        }
        
        /// <summary>
        /// Builds and caches the three adapters on first use, then starts the call with no
        /// arguments.
        /// </summary>
        public void GetIPAddressFilterAsync(object userState)
        {
            if ((this.onBeginGetIPAddressFilterDelegate == null))
            {
                this.onBeginGetIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetIPAddressFilter);
            }
            if ((this.onEndGetIPAddressFilterDelegate == null))
            {
                this.onEndGetIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetIPAddressFilter);
            }
            if ((this.onGetIPAddressFilterCompletedDelegate == null))
            {
                this.onGetIPAddressFilterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIPAddressFilterCompleted);
            }
            // The null argument array is never indexed, because OnBeginGetIPAddressFilter does not
            // read inValues.
            base.InvokeAsync(this.onBeginGetIPAddressFilterDelegate, null, this.onEndGetIPAddressFilterDelegate, this.onGetIPAddressFilterCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the caller's filter object to the channel as is and blocks until the channel call
        /// returns or throws.
        /// </summary>
        public void SetIPAddressFilter(IPAddressFilter IPAddressFilter)
        {
            base.Channel.SetIPAddressFilter(IPAddressFilter);
        }
    }
}
