/*
 * Connects the GetCompatibleAudioSourceConfigurationsResponse root element in the media namespace
 * to the reader and writer created by the base class. It recognises the root by name and namespace
 * and hands writing and reading to their entry methods. The casts assume those base-created
 * instances, so a reader or writer of another type makes the cast throw.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioSourceConfigurationsResponse {
    
    /// <summary>
    /// Serializer for GetCompatibleAudioSourceConfigurationsResponse.
    /// </summary>
    public sealed class GetCompatibleAudioSourceConfigurationsResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetCompatibleAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCompatibleAudioSourceConfigurationsResponse)writer).Write75_Item(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetCompatibleAudioSourceConfigurationsResponse)reader).Read75_Item();
        }
    }
}
#pragma warning restore 1591
