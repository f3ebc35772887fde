/*
 * Base serializer that pairs the SetSerialPortConfiguration reader with its writer. Each
 * serialization gets a new reader or writer from these factories, which is what lets the subclass
 * cast them to the concrete types.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SetSerialPortConfiguration
{
    using System.Xml.Serialization;

    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetSerialPortConfiguration();
        }

        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetSerialPortConfiguration();
        }
    }
}
