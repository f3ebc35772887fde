using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AttachmentData
    {
        [XmlElement(Namespace = "http://www.w3.org/2004/08/xop/include")]
        public Include Include { get; set; }

        [XmlAttribute(Namespace = "http://www.w3.org/2005/05/xmlmime")]
        public string contentType { get; set; }
    }
}
