/*
 * Holds an interface's name, hardware address and MTU. MTU is written only while MTUSpecified is
 * true.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceInfo
    {
        public string Name { get; set; }

        public string HwAddress { get; set; }

        public int MTU { get; set; }

        [XmlIgnore]
        public bool MTUSpecified { get; set; }
    }
}
