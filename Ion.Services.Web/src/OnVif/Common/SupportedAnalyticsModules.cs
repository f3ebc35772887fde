/*
 * Serializes the supported analytics modules by hand through IXmlSerializable. ReadXml dispatches
 * each child by local name, collects the repeated schema locations and descriptions into arrays,
 * and discards unknown children. WriteXml emits the locations, then the descriptions, then the
 * extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class SupportedAnalyticsModules : IXmlSerializable
    {
        /// <summary>
        /// With IXmlSerializable in use, this attribute has no effect on XmlSerializer. The element
        /// names come from ReadXml and WriteXml.
        /// </summary>
        [XmlElement("AnalyticsModuleContentSchemaLocation")]
        public string[] AnalyticsModuleContentSchemaLocation { get; set; }

        [XmlElement("AnalyticsModuleDescription")]
        public ConfigDescription[] AnalyticsModuleDescription { get; set; }

        public SupportedAnalyticsModulesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Moves the reader onto the element itself before its children are read.
            reader.MoveToContent();
            XmlMember.ReadContent(reader, child =>
            {
                switch (child.LocalName)
                {
                    case "AnalyticsModuleContentSchemaLocation":
                        // Each occurrence gets its text read, and the array that XmlMember.Append
                        // returns, built from the current array and that text, replaces the
                        // property. Three location elements thus pass through Append three times.
                        AnalyticsModuleContentSchemaLocation = XmlMember.Append(AnalyticsModuleContentSchemaLocation, child.ReadElementContentAsString());
                        break;
                    case "AnalyticsModuleDescription":
                        AnalyticsModuleDescription = XmlMember.Append(AnalyticsModuleDescription, XmlMember.Read<ConfigDescription>(child));
                        break;
                    case "Extension":
                        Extension = XmlMember.Read<SupportedAnalyticsModulesExtension>(child);
                        break;
                    default:
                        // Unknown children are skipped, so they are lost on a read-then-write
                        // round trip.
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            // A null array writes no location elements. A null entry inside the array still writes
            // an empty element, because WriteElementString does so for a null value.
            if (AnalyticsModuleContentSchemaLocation != null)
            {
                foreach (string location in AnalyticsModuleContentSchemaLocation)
                {
                    writer.WriteElementString("AnalyticsModuleContentSchemaLocation", XmlMember.Schema, location);
                }
            }
            // Descriptions are written after all the locations, whatever order they were read in.
            XmlMember.WriteArray(writer, "AnalyticsModuleDescription", XmlMember.Schema, AnalyticsModuleDescription);
            XmlMember.Write(writer, "Extension", XmlMember.Schema, Extension);
        }

        #endregion
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SupportedAnalyticsModulesExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
