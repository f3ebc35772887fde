/*
 * Holds H.264 settings. GovLength and H264Profile lack Specified flags, so both are always
 * written.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class H264Configuration
    {
        public int GovLength { get; set; }

        public H264Profile H264Profile { get; set; }
    }
}
