/*
 * Handles the GetVideoEncoderConfigurationsResponse element as a typed serializer. CanDeserialize
 * accepts a reader only when it sits on that element's start tag in the expected namespace.
 * Serialize and Deserialize cast the writer and reader that the base class passes in to this
 * response's own types, then call their entry points. Any other writer or reader type fails the
 * cast.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationsResponse {
    public sealed class GetVideoEncoderConfigurationsResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetVideoEncoderConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoEncoderConfigurationsResponse)(writer)).Write84_Item(((object)(objectToSerialize)));
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoEncoderConfigurationsResponse)(reader)).Read84_Item();
        }
    }
}
