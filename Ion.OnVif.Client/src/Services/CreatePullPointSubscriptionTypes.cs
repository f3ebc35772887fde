using System;
using System.Xml;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Ion.OnVif.Client.Services
{
    [GeneratedCode("System.Xml", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThrough()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    public class CreatePullPointSubscriptionSubscriptionPolicy : object, INotifyPropertyChanged
    {

        private XmlElement[] anyField;

        [XmlAnyElementAttribute(Order = 0, Name = "Any")]
        public XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName = "CreatePullPointSubscription", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class CreatePullPointSubscriptionRequest
    {
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
        public FilterType Filter;

        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 1)]
        [XmlElementAttribute(IsNullable = true)]
        public string InitialTerminationTime;

        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 2)]
        public CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy;

        [MessageBodyMemberAttribute(Namespace = "", Order = 3)]
        [System.Xml.Serialization.XmlAnyElementAttribute("Any")]
        public System.Xml.XmlElement[] Any;

        public CreatePullPointSubscriptionRequest()
        {
        }

        public CreatePullPointSubscriptionRequest(FilterType Filter, string InitialTerminationTime, CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy, System.Xml.XmlElement[] Any)
        {
            this.Filter = Filter;
            this.InitialTerminationTime = InitialTerminationTime;
            this.SubscriptionPolicy = SubscriptionPolicy;
            this.Any = Any;
        }
    }

    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName = "CreatePullPointSubscriptionResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class CreatePullPointSubscriptionResponse
    {
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
        public EndpointReferenceType SubscriptionReference;

        [MessageBodyMemberAttribute(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 1)]
        [XmlElementAttribute(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
        public System.DateTime CurrentTime;

        [MessageBodyMemberAttribute(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 2)]
        [XmlElementAttribute(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = true)]
        public System.Nullable<System.DateTime> TerminationTime;

        [MessageBodyMemberAttribute(Namespace = "", Order = 3)]
        [System.Xml.Serialization.XmlAnyElementAttribute("Any")]
        public System.Xml.XmlElement[] Any;

        public CreatePullPointSubscriptionResponse()
        {
        }

        public CreatePullPointSubscriptionResponse(EndpointReferenceType SubscriptionReference, System.DateTime CurrentTime, System.Nullable<System.DateTime> TerminationTime, System.Xml.XmlElement[] Any)
        {
            this.SubscriptionReference = SubscriptionReference;
            this.CurrentTime = CurrentTime;
            this.TerminationTime = TerminationTime;
            this.Any = Any;
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class GetEventPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetEventPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
            base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool FixedTopicSet
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }

        public TopicSetType TopicSet
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((TopicSetType)(this.results[1]));
            }
        }

        public string[] TopicExpressionDialect
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[2]));
            }
        }

        public string[] MessageContentFilterDialect
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[3]));
            }
        }

        public string[] ProducerPropertiesFilterDialect
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[4]));
            }
        }

        public string[] MessageContentSchemaLocation
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[5]));
            }
        }

        public System.Xml.XmlElement[] Any
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlElement[])(this.results[6]));
            }
        }

        public string[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[7]));
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName = "GetEventPropertiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class GetEventPropertiesResponse
    {
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
        [XmlElement("TopicNamespaceLocation", DataType = "anyURI")]
        public string[] TopicNamespaceLocation;

        [MessageBodyMemberAttribute(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 1)]
        [XmlElementAttribute(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
        public bool FixedTopicSet;

        [MessageBodyMemberAttribute(Namespace = "http://docs.oasis-open.org/wsn/t-1", Order = 2)]
        [XmlElementAttribute(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
        public TopicSetType TopicSet;

        [MessageBodyMemberAttribute(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 3)]
        [XmlElement("TopicExpressionDialect", Namespace = "http://docs.oasis-open.org/wsn/b-2", DataType = "anyURI")]
        public string[] TopicExpressionDialect;

        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 4)]
        [XmlElement("MessageContentFilterDialect", DataType = "anyURI")]
        public string[] MessageContentFilterDialect;

        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 5)]
        [XmlElement("ProducerPropertiesFilterDialect", DataType = "anyURI")]
        public string[] ProducerPropertiesFilterDialect;

        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 6)]
        [XmlElement("MessageContentSchemaLocation", DataType = "anyURI")]
        public string[] MessageContentSchemaLocation;

        [MessageBodyMemberAttribute(Namespace = "", Order = 7)]
        [System.Xml.Serialization.XmlAnyElementAttribute("Any")]
        public System.Xml.XmlElement[] Any;

        public GetEventPropertiesResponse()
        {
        }

        public GetEventPropertiesResponse(string[] TopicNamespaceLocation, bool FixedTopicSet, TopicSetType TopicSet, string[] TopicExpressionDialect, string[] MessageContentFilterDialect, string[] ProducerPropertiesFilterDialect, string[] MessageContentSchemaLocation, System.Xml.XmlElement[] Any)
        {
            this.TopicNamespaceLocation = TopicNamespaceLocation;
            this.FixedTopicSet = FixedTopicSet;
            this.TopicSet = TopicSet;
            this.TopicExpressionDialect = TopicExpressionDialect;
            this.MessageContentFilterDialect = MessageContentFilterDialect;
            this.ProducerPropertiesFilterDialect = ProducerPropertiesFilterDialect;
            this.MessageContentSchemaLocation = MessageContentSchemaLocation;
            this.Any = Any;
        }
    }
}
