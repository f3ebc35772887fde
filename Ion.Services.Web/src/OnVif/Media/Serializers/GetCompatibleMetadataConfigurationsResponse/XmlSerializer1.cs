/*
 * Pairs the metadata response serializer with its reader and writer, creating a fresh instance on
 * each call so no reading or writing state carries over between operations.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleMetadataConfigurationsResponse {
    
    /// <summary>
    /// Base class for XmlSerializer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetCompatibleMetadataConfigurationsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetCompatibleMetadataConfigurationsResponse();
        }
    }
}
#pragma warning restore 1591
