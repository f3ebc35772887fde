using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    /// <summary>
    /// XmlSerializer calls ReadXml and WriteXml for this type, so the serialization attributes on
    /// its members do not drive its XML.
    /// </summary>
    [Serializable]
    public class AnalyticsEngineConfiguration : IXmlSerializable
    {
        [XmlElement("AnalyticsModule")]
        public Config[] AnalyticsModule { get; set; }

        public AnalyticsEngineConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable pattern; XmlSerializer does not need a
            // schema from here.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Repeated AnalyticsModule children accumulate in document order. Children with any
            // other name are skipped and lost on round trip.
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "AnalyticsModule":
                        AnalyticsModule = XmlMember.Append(AnalyticsModule, XmlMember.Read<Config>(child));
                        break;
                    case "Extension":
                        Extension = XmlMember.Read<AnalyticsEngineConfigurationExtension>(child);
                        break;
                    default:
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes all modules first and Extension last, the same order ReadXml accepts.
            XmlMember.WriteArray(writer, "AnalyticsModule", XmlMember.Schema, AnalyticsModule);
            XmlMember.Write(writer, "Extension", XmlMember.Schema, Extension);
        }

        #endregion
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngineConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
