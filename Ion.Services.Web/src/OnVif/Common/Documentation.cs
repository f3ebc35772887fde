/*
 * Keeps mixed documentation content: text and child elements land in one XmlNode array, in
 * document order.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
    public class Documentation
    {
        [XmlText]
        [XmlAnyElement]
        public XmlNode[] Any { get; set; }
    }
}
