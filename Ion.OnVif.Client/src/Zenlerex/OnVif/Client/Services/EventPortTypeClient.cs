namespace Ion.OnVif.Client.Services {
    using System.Xml.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EventPortTypeClient : System.ServiceModel.ClientBase<EventPortType>, EventPortType {
        private System.ServiceModel.ClientBase<EventPortType>.BeginOperationDelegate onBeginGetServiceCapabilitiesDelegate;

        private System.ServiceModel.ClientBase<EventPortType>.EndOperationDelegate onEndGetServiceCapabilitiesDelegate;

        private System.Threading.SendOrPostCallback onGetServiceCapabilitiesCompletedDelegate;

        private System.ServiceModel.ClientBase<EventPortType>.BeginOperationDelegate onBeginCreatePullPointSubscriptionDelegate;

        private System.ServiceModel.ClientBase<EventPortType>.EndOperationDelegate onEndCreatePullPointSubscriptionDelegate;

        private System.Threading.SendOrPostCallback onCreatePullPointSubscriptionCompletedDelegate;

        private System.ServiceModel.ClientBase<EventPortType>.BeginOperationDelegate onBeginGetEventPropertiesDelegate;

        private System.ServiceModel.ClientBase<EventPortType>.EndOperationDelegate onEndGetEventPropertiesDelegate;

        private System.Threading.SendOrPostCallback onGetEventPropertiesCompletedDelegate;

        public EventPortTypeClient() {
        }

        public EventPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public EventPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public EventPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public EventPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public event System.EventHandler<GetServiceCapabilitiesCompletedEventArgs5> GetServiceCapabilitiesCompleted;

        public event System.EventHandler<CreatePullPointSubscriptionCompletedEventArgs> CreatePullPointSubscriptionCompleted;

        public event System.EventHandler<GetEventPropertiesCompletedEventArgs> GetEventPropertiesCompleted;

        public Capabilities5 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceCapabilities(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServiceCapabilities(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Capabilities5 EndGetServiceCapabilities(System.IAsyncResult result) {
            return base.Channel.EndGetServiceCapabilities(result);
        }

        private System.IAsyncResult OnBeginGetServiceCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetServiceCapabilities(callback, asyncState);
        }

        private object[] OnEndGetServiceCapabilities(System.IAsyncResult result) {
            Capabilities5 retVal = this.EndGetServiceCapabilities(result);
            return new object[] {
                    retVal};
        }

        private void OnGetServiceCapabilitiesCompleted(object state) {
            if ((this.GetServiceCapabilitiesCompleted != null)) {
                System.ServiceModel.ClientBase<EventPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<EventPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServiceCapabilitiesCompleted(this, new GetServiceCapabilitiesCompletedEventArgs5(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetServiceCapabilitiesAsync() {
            this.GetServiceCapabilitiesAsync(null);
        }

        public void GetServiceCapabilitiesAsync(object userState) {
            if ((this.onBeginGetServiceCapabilitiesDelegate == null)) {
                this.onBeginGetServiceCapabilitiesDelegate = new System.ServiceModel.ClientBase<EventPortType>.BeginOperationDelegate(this.OnBeginGetServiceCapabilities);
            }
            if ((this.onEndGetServiceCapabilitiesDelegate == null)) {
                this.onEndGetServiceCapabilitiesDelegate = new System.ServiceModel.ClientBase<EventPortType>.EndOperationDelegate(this.OnEndGetServiceCapabilities);
            }
            if ((this.onGetServiceCapabilitiesCompletedDelegate == null)) {
                this.onGetServiceCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceCapabilitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetServiceCapabilitiesDelegate, null, this.onEndGetServiceCapabilitiesDelegate, this.onGetServiceCapabilitiesCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreatePullPointSubscriptionResponse EventPortType.CreatePullPointSubscription(CreatePullPointSubscriptionRequest request) {
            return base.Channel.CreatePullPointSubscription(request);
        }

        public  EndpointReferenceType CreatePullPointSubscription(FilterType Filter, string InitialTerminationTime, CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy, ref System.Xml.XmlElement[] Any, out System.DateTime CurrentTime, out System.Nullable<System.DateTime> TerminationTime) {
            CreatePullPointSubscriptionRequest inValue = new CreatePullPointSubscriptionRequest();
            inValue.Filter = Filter;
            inValue.InitialTerminationTime = InitialTerminationTime;
            inValue.SubscriptionPolicy = SubscriptionPolicy;
            inValue.Any = Any;
            CreatePullPointSubscriptionResponse retVal = ((EventPortType)(this)).CreatePullPointSubscription(inValue);
            CurrentTime = retVal.CurrentTime;
            TerminationTime = retVal.TerminationTime;
            Any = retVal.Any;
            return retVal.SubscriptionReference;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult EventPortType.BeginCreatePullPointSubscription(CreatePullPointSubscriptionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreatePullPointSubscription(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreatePullPointSubscription(FilterType Filter, string InitialTerminationTime, CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy, System.Xml.XmlElement[] Any, System.AsyncCallback callback, object asyncState) {
            CreatePullPointSubscriptionRequest inValue = new CreatePullPointSubscriptionRequest();
            inValue.Filter = Filter;
            inValue.InitialTerminationTime = InitialTerminationTime;
            inValue.SubscriptionPolicy = SubscriptionPolicy;
            inValue.Any = Any;
            return ((EventPortType)(this)).BeginCreatePullPointSubscription(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreatePullPointSubscriptionResponse EventPortType.EndCreatePullPointSubscription(System.IAsyncResult result) {
            return base.Channel.EndCreatePullPointSubscription(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public EndpointReferenceType EndCreatePullPointSubscription(System.IAsyncResult result, out System.DateTime CurrentTime, out System.Nullable<System.DateTime> TerminationTime, out System.Xml.XmlElement[] Any) {
            CreatePullPointSubscriptionResponse retVal = ((EventPortType)(this)).EndCreatePullPointSubscription(result);
            CurrentTime = retVal.CurrentTime;
            TerminationTime = retVal.TerminationTime;
            Any = retVal.Any;
            return retVal.SubscriptionReference;
        }

        private System.IAsyncResult OnBeginCreatePullPointSubscription(object[] inValues, System.AsyncCallback callback, object asyncState) {
            FilterType Filter = ((FilterType)(inValues[0]));
            string InitialTerminationTime = ((string)(inValues[1]));
            CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy = ((CreatePullPointSubscriptionSubscriptionPolicy)(inValues[2]));
            System.Xml.XmlElement[] Any = ((System.Xml.XmlElement[])(inValues[3]));
            return this.BeginCreatePullPointSubscription(Filter, InitialTerminationTime, SubscriptionPolicy, Any, callback, asyncState);
        }

        private object[] OnEndCreatePullPointSubscription(System.IAsyncResult result) {
            System.DateTime CurrentTime = this.GetDefaultValueForInitialization<System.DateTime>();
            System.Nullable<System.DateTime> TerminationTime = this.GetDefaultValueForInitialization<System.Nullable<System.DateTime>>();
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            EndpointReferenceType retVal = this.EndCreatePullPointSubscription(result, out CurrentTime, out TerminationTime, out Any);
            return new object[] {
                    CurrentTime,
                    TerminationTime,
                    Any,
                    retVal};
        }

        private void OnCreatePullPointSubscriptionCompleted(object state) {
            if ((this.CreatePullPointSubscriptionCompleted != null)) {
                System.ServiceModel.ClientBase<EventPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<EventPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.CreatePullPointSubscriptionCompleted(this, new CreatePullPointSubscriptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CreatePullPointSubscriptionAsync(FilterType Filter, string InitialTerminationTime, CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy, System.Xml.XmlElement[] Any) {
            this.CreatePullPointSubscriptionAsync(Filter, InitialTerminationTime, SubscriptionPolicy, Any, null);
        }

        public void CreatePullPointSubscriptionAsync(FilterType Filter, string InitialTerminationTime, CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy, System.Xml.XmlElement[] Any, object userState) {
            if ((this.onBeginCreatePullPointSubscriptionDelegate == null)) {
                this.onBeginCreatePullPointSubscriptionDelegate = new System.ServiceModel.ClientBase<EventPortType>.BeginOperationDelegate(this.OnBeginCreatePullPointSubscription);
            }
            if ((this.onEndCreatePullPointSubscriptionDelegate == null)) {
                this.onEndCreatePullPointSubscriptionDelegate = new System.ServiceModel.ClientBase<EventPortType>.EndOperationDelegate(this.OnEndCreatePullPointSubscription);
            }
            if ((this.onCreatePullPointSubscriptionCompletedDelegate == null)) {
                this.onCreatePullPointSubscriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreatePullPointSubscriptionCompleted);
            }
            base.InvokeAsync(this.onBeginCreatePullPointSubscriptionDelegate, new object[] {
                        Filter,
                        InitialTerminationTime,
                        SubscriptionPolicy,
                        Any}, this.onEndCreatePullPointSubscriptionDelegate, this.onCreatePullPointSubscriptionCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEventPropertiesResponse EventPortType.GetEventProperties(GetEventPropertiesRequest request) {
            return base.Channel.GetEventProperties(request);
        }

        public string[] GetEventProperties(out bool FixedTopicSet, out TopicSetType TopicSet, out string[] TopicExpressionDialect, out string[] MessageContentFilterDialect, out string[] ProducerPropertiesFilterDialect, out string[] MessageContentSchemaLocation, out System.Xml.XmlElement[] Any) {
            GetEventPropertiesRequest inValue = new GetEventPropertiesRequest();
            GetEventPropertiesResponse retVal = ((EventPortType)(this)).GetEventProperties(inValue);
            FixedTopicSet = retVal.FixedTopicSet;
            TopicSet = retVal.TopicSet;
            TopicExpressionDialect = retVal.TopicExpressionDialect;
            MessageContentFilterDialect = retVal.MessageContentFilterDialect;
            ProducerPropertiesFilterDialect = retVal.ProducerPropertiesFilterDialect;
            MessageContentSchemaLocation = retVal.MessageContentSchemaLocation;
            Any = retVal.Any;
            return retVal.TopicNamespaceLocation;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult EventPortType.BeginGetEventProperties(GetEventPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEventProperties(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEventProperties(System.AsyncCallback callback, object asyncState) {
            GetEventPropertiesRequest inValue = new GetEventPropertiesRequest();
            return ((EventPortType)(this)).BeginGetEventProperties(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEventPropertiesResponse EventPortType.EndGetEventProperties(System.IAsyncResult result) {
            return base.Channel.EndGetEventProperties(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndGetEventProperties(System.IAsyncResult result, out bool FixedTopicSet, out TopicSetType TopicSet, out string[] TopicExpressionDialect, out string[] MessageContentFilterDialect, out string[] ProducerPropertiesFilterDialect, out string[] MessageContentSchemaLocation, out System.Xml.XmlElement[] Any) {
            GetEventPropertiesResponse retVal = ((EventPortType)(this)).EndGetEventProperties(result);
            FixedTopicSet = retVal.FixedTopicSet;
            TopicSet = retVal.TopicSet;
            TopicExpressionDialect = retVal.TopicExpressionDialect;
            MessageContentFilterDialect = retVal.MessageContentFilterDialect;
            ProducerPropertiesFilterDialect = retVal.ProducerPropertiesFilterDialect;
            MessageContentSchemaLocation = retVal.MessageContentSchemaLocation;
            Any = retVal.Any;
            return retVal.TopicNamespaceLocation;
        }

        private System.IAsyncResult OnBeginGetEventProperties(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetEventProperties(callback, asyncState);
        }

        private object[] OnEndGetEventProperties(System.IAsyncResult result) {
            bool FixedTopicSet = this.GetDefaultValueForInitialization<bool>();
            TopicSetType TopicSet = this.GetDefaultValueForInitialization<TopicSetType>();
            string[] TopicExpressionDialect = this.GetDefaultValueForInitialization<string[]>();
            string[] MessageContentFilterDialect = this.GetDefaultValueForInitialization<string[]>();
            string[] ProducerPropertiesFilterDialect = this.GetDefaultValueForInitialization<string[]>();
            string[] MessageContentSchemaLocation = this.GetDefaultValueForInitialization<string[]>();
            System.Xml.XmlElement[] Any = this.GetDefaultValueForInitialization<System.Xml.XmlElement[]>();
            string[] retVal = this.EndGetEventProperties(result, out FixedTopicSet, out TopicSet, out TopicExpressionDialect, out MessageContentFilterDialect, out ProducerPropertiesFilterDialect, out MessageContentSchemaLocation, out Any);
            return new object[] {
                    FixedTopicSet,
                    TopicSet,
                    TopicExpressionDialect,
                    MessageContentFilterDialect,
                    ProducerPropertiesFilterDialect,
                    MessageContentSchemaLocation,
                    Any,
                    retVal};
        }

        private void OnGetEventPropertiesCompleted(object state) {
            if ((this.GetEventPropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<EventPortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<EventPortType>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEventPropertiesCompleted(this, new GetEventPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetEventPropertiesAsync() {
            this.GetEventPropertiesAsync(null);
        }

        public void GetEventPropertiesAsync(object userState) {
            if ((this.onBeginGetEventPropertiesDelegate == null)) {
                this.onBeginGetEventPropertiesDelegate = new System.ServiceModel.ClientBase<EventPortType>.BeginOperationDelegate(this.OnBeginGetEventProperties);
            }
            if ((this.onEndGetEventPropertiesDelegate == null)) {
                this.onEndGetEventPropertiesDelegate = new System.ServiceModel.ClientBase<EventPortType>.EndOperationDelegate(this.OnEndGetEventProperties);
            }
            if ((this.onGetEventPropertiesCompletedDelegate == null)) {
                this.onGetEventPropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEventPropertiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetEventPropertiesDelegate, null, this.onEndGetEventPropertiesDelegate, this.onGetEventPropertiesCompletedDelegate, userState);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PullMessages", WrapperNamespace="http://www.onvif.org/ver10/events/wsdl", IsWrapped=true)]
    public class PullMessagesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string Timeout;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=1)]
        public int MessageLimit;
        
        public PullMessagesRequest() {
        }
        
        public PullMessagesRequest(string Timeout, int MessageLimit, System.Xml.XmlElement[] Any) {
            this.Timeout = Timeout;
            this.MessageLimit = MessageLimit;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PullMessagesResponse", WrapperNamespace="http://www.onvif.org/ver10/events/wsdl", IsWrapped=true)]
    public class PullMessagesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=0)]
        public System.DateTime CurrentTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=1)]
        public System.DateTime TerminationTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotificationMessage", Namespace="http://docs.oasis-open.org/wsn/b-2")]
        public NotificationMessageHolderType[] NotificationMessage;
        
        public PullMessagesResponse() {
        }
        
        public PullMessagesResponse(System.DateTime CurrentTime, System.DateTime TerminationTime, NotificationMessageHolderType[] NotificationMessage) {
            this.CurrentTime = CurrentTime;
            this.TerminationTime = TerminationTime;
            this.NotificationMessage = NotificationMessage;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Seek", WrapperNamespace="http://www.onvif.org/ver10/events/wsdl", IsWrapped=true)]
    public class SeekRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=0)]
        public System.DateTime UtcTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", Order=1)]
        public bool Reverse;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        [System.Xml.Serialization.XmlAnyElementAttribute(Name="Any")]
        public System.Xml.XmlElement[] Any;
        
        public SeekRequest() {
        }
        
        public SeekRequest(System.DateTime UtcTime, bool Reverse, System.Xml.XmlElement[] Any) {
            this.UtcTime = UtcTime;
            this.Reverse = Reverse;
            this.Any = Any;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SeekResponse", WrapperNamespace="http://www.onvif.org/ver10/events/wsdl", IsWrapped=true)]
    public class SeekResponse {
        
        public SeekResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PullMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public PullMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.DateTime TerminationTime {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.DateTime)(this.results[0]));
            }
        }
        
        public NotificationMessageHolderType[] NotificationMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((NotificationMessageHolderType[])(this.results[1]));
            }
        }
        
        public System.DateTime Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.DateTime)(this.results[2]));
            }
        }
    }
}
