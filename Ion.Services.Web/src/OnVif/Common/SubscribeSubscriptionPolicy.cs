/*
 * Holds a subscription policy as arbitrary child elements only, with no typed members.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class SubscribeSubscriptionPolicy
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
