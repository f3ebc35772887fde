/*
 * Answers the event-properties call from SerializeFromGetRequest. It sets the SOAP action to the
 * response action and returns a fixed description in which only the topic set comes from
 * OnVifHelper. The namespace locations and dialect lists are constants.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Event
{
    /// <summary>
    /// Returns the topic set the OnVif service publishes and the dialects its filters accept.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/events/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetEventProperties : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // The action goes on args rather than into the body, since this method returns only
            // the serialized response text.
            args.SoapHeaderAction = "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesResponse";
            // Two topic-expression dialects and one message-content filter dialect are offered.
            // ProducerPropertiesFilterDialect and Any are left null, so XmlSerializer writes
            // neither.
            GetEventPropertiesResponse response = new GetEventPropertiesResponse
            {
                TopicNamespaceLocation = new string[] { "http://www.onvif.org/onvif/ver10/topics/topicns.xml" },
                FixedTopicSet = true,
                TopicSet = new TopicSetType { Any = OnVifHelper.GetInstance().TopicSet },
                TopicExpressionDialect = new string[]
                {
                    "http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet",
                    "http://docs.oasis-open.org/wsn/t-1/TopicExpression/Concrete"
                },
                MessageContentFilterDialect = new string[] { "http://www.onvif.org/ver10/tev/messageContentFilter/ItemFilter" },
                MessageContentSchemaLocation = new string[] { "http://www.onvif.org/onvif/ver10/schema/onvif.xsd" }
            };
            return OnVifService.Serialize(response);
        }
    }
}
