/*
 * Converts a FindMetadata request in the ONVIF search namespace between XML and an object. The
 * cast in each override relies on the reader and writer types that the base class creates.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.FindMetadata
{
    using Ion.Services.Web.OnVif.Search;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public sealed class FindMetadataSerializer : XmlSerializer1
    {
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Only the root element's name and namespace are checked; the body is validated while
            // it is deserialized.
            return xmlReader.IsStartElement("FindMetadata", "http://www.onvif.org/ver10/search/wsdl");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterFindMetadata)writer).Write7_FindMetadata(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderFindMetadata)reader).Read7_FindMetadata();
        }
    }
}
