/*
 * Certificate records: an identifier with its binary data, an identifier with a status flag, and
 * the BinaryData wrapper holding base64 content and a content-type attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Certificate
    {
        [XmlElement(DataType = "token")]
        public string CertificateID { get; set; }

        /// <summary>
        /// C# forbids a member named like its enclosing type, so the property is Certificate1, and
        /// XmlElement restores the element name Certificate.
        /// </summary>
        [XmlElement("Certificate")]
        public BinaryData Certificate1 { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class CertificateStatus
    {
        [XmlElement(DataType = "token")]
        public string CertificateID { get; set; }

        public bool Status { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class BinaryData
    {
        /// <summary>
        /// The bytes are written as base64 text, so {1, 2, 3} becomes "AQID".
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] Data { get; set; }

        /// <summary>
        /// The content type is a qualified attribute in its own namespace, so it is written with a
        /// prefix.
        /// </summary>
        [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.w3.org/2005/05/xmlmime")]
        public string contentType { get; set; }
    }
}
