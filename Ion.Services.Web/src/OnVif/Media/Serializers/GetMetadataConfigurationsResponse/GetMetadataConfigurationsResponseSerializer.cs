/*
 * Binds the GetMetadataConfigurationsResponse root element to its reader and writer.
 * CanDeserialize checks that the reader is positioned on that element in the media wsdl namespace,
 * and Serialize and Deserialize cast the writer and reader they are given to the matching types
 * and call their entry points.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationsResponse
{
    public sealed class GetMetadataConfigurationsResponseSerializer : XmlSerializer1 {
        
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetMetadataConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetMetadataConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetMetadataConfigurationsResponse)(reader)).Read75_Item();
        }
    }
}
