/*
 * Typed XmlSerializer for GetZeroConfigurationResponse: it recognises the root element and
 * forwards writing and reading to the matching generated writer and reader.
 */
using Ion.Services.Web.OnVif.Device;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetZeroConfigurationResponse
{
    public sealed class GetZeroConfigurationResponseSerializer : XmlSerializer1
    {
        public override Boolean CanDeserialize(XmlReader xmlReader)
        {
            // IsStartElement first moves to content, so leading whitespace or comments are skipped
            // before the name and namespace are checked.
            return xmlReader.IsStartElement("GetZeroConfigurationResponse", "http://www.onvif.org/ver10/device/wsdl");
        }

        protected override void Serialize(Object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetZeroConfigurationResponse)writer).Write6_GetZeroConfigurationResponse(objectToSerialize);
        }

        protected override Object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetZeroConfigurationResponse)reader).Read6_GetZeroConfigurationResponse();
        }
    }
}
