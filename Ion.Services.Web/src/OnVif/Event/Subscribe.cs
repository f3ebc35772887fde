/*
 * Request and reply shapes for creating a notification subscription. Subscribe is a named schema
 * type, unlike its anonymous reply. The reply's CurrentTime and TerminationTime are written only
 * when their Specified flags are true.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Event
{
    [Serializable]
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class Subscribe
    {
        public EndpointReferenceType ConsumerReference { get; set; }

        public FilterType Filter { get; set; }

        /// <summary>
        /// IsNullable makes a null time come out as an element marked xsi:nil instead of being left
        /// out.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string InitialTerminationTime { get; set; }

        public SubscribeSubscriptionPolicy SubscriptionPolicy { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class SubscribeResponse
    {
        public EndpointReferenceType SubscriptionReference { get; set; }

        public System.DateTime CurrentTime { get; set; }

        [XmlIgnore]
        public bool CurrentTimeSpecified { get; set; }

        /// <summary>
        /// When TerminationTimeSpecified is true but the value is null, the element is written with
        /// xsi:nil.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public System.DateTime? TerminationTime { get; set; }

        [XmlIgnore]
        public bool TerminationTimeSpecified { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
