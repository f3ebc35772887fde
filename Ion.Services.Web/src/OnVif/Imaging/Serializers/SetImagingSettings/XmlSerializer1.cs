/*
 * Supplies the SetImagingSettings reader and writer that XmlSerializer asks for when it serializes
 * or deserializes; derived serializers cast to exactly these types.
 */
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Imaging.Serializers.SetImagingSettings
{
    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetImagingSettings();
        }
        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetImagingSettings();
        }
    }
}
