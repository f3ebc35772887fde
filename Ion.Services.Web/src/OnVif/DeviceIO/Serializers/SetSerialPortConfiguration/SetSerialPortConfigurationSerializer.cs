/*
 * Connects the SetSerialPortConfiguration request type to its XML reader and writer.
 * CanDeserialize only checks that the first start element has the expected name and deviceIO
 * namespace. Serialize and Deserialize cast the base writer and reader to the concrete classes
 * that XmlSerializer1 creates, then call their public entry points.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SetSerialPortConfiguration
{
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    public sealed class SetSerialPortConfigurationSerializer : XmlSerializer1
    {
        /// <remarks/>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"SetSerialPortConfiguration", @"http://www.onvif.org/ver10/deviceIO/wsdl");
        }

        /// <remarks/>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetSerialPortConfiguration)writer).Write7_SetSerialPortConfiguration(objectToSerialize);
        }

        /// <remarks/>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            // Returns null when the content at the reader's position is not an element.
            return ((XmlSerializationReaderSetSerialPortConfiguration)reader).Read7_SetSerialPortConfiguration();
        }
    }
}
