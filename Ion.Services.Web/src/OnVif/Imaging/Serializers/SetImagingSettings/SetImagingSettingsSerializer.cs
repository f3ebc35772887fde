/*
 * Binds XmlSerializer to the SetImagingSettings message. The base class creates the matching
 * reader and writer, and these overrides cast them back to call their element methods.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Imaging.Serializers.SetImagingSettings
{
    public sealed class SetImagingSettingsSerializer : XmlSerializer1
    {
        public override Boolean CanDeserialize(XmlReader xmlReader)
        {
            // Only this element name in the ONVIF imaging wsdl namespace qualifies; the same name
            // under another namespace is refused.
            return xmlReader.IsStartElement(@"SetImagingSettings", @"http://www.onvif.org/ver20/imaging/wsdl");
        }

        protected override void Serialize(Object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetImagingSettings)writer).Write25_SetImagingSettings(objectToSerialize);
        }

        protected override Object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetImagingSettings)reader).Read25_SetImagingSettings();
        }
    }
}
