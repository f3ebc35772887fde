/*
 * Supplies the reader and writer used by the response serializer; each call returns a fresh
 * instance, so no reading or writing state is shared between operations.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioSourceConfigurationsResponse {
    
    /// <summary>
    /// Base class for XmlSerializer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetCompatibleAudioSourceConfigurationsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetCompatibleAudioSourceConfigurationsResponse();
        }
    }
}
#pragma warning restore 1591
