/*
 * Holds a system log as binary attachment data or as a string; XmlSerializer writes each only when
 * it is not null.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemLog
    {
        public AttachmentData Binary { get; set; }

        public string String { get; set; }
    }
}
