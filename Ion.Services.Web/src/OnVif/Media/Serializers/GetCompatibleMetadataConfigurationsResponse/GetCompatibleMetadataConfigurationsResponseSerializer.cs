/*
 * Connects the GetCompatibleMetadataConfigurationsResponse root element in the media namespace to
 * the reader and writer its base class creates. CanDeserialize tests for that start element, and
 * Serialize and Deserialize cast to those classes and call their entry methods, so a reader or
 * writer of another type makes the cast throw.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleMetadataConfigurationsResponse {
    
    /// <summary>
    /// Serializer for GetCompatibleMetadataConfigurationsResponse.
    /// </summary>
    public sealed class GetCompatibleMetadataConfigurationsResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetCompatibleMetadataConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCompatibleMetadataConfigurationsResponse)writer).Write75_Item(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetCompatibleMetadataConfigurationsResponse)reader).Read75_Item();
        }
    }
}
#pragma warning restore 1591
