/*
 * Holds an ONVIF version as Major and Minor integers, serialized as two child elements.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OnvifVersion
    {
        public int Major { get; set; }

        public int Minor { get; set; }
    }
}
