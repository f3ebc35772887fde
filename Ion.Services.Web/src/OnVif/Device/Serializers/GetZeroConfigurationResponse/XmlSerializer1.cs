/*
 * Base serializer that gives XmlSerializer the GetZeroConfigurationResponse reader and writer,
 * creating a fresh one for each serialize or deserialize call.
 */
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetZeroConfigurationResponse
{
    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetZeroConfigurationResponse();
        }

        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetZeroConfigurationResponse();
        }
    }
}
