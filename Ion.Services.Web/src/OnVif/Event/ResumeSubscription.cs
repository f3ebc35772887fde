/*
 * Request and reply shapes for resuming a notification subscription in the base-notification
 * namespace. Like the pause pair, they declare no fields and carry any content only in their Any
 * element lists.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Event
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class ResumeSubscription
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    [XmlRoot(Namespace = "http://docs.oasis-open.org/wsn/b-2", IsNullable = false)]
    public class ResumeSubscriptionResponse
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
