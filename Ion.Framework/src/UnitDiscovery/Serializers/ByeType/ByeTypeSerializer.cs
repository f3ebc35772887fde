/*
 * Plumbing for the WS-Discovery Bye message. The base XmlSerializer gets a reader or writer from
 * CreateReader or CreateWriter and hands that same object to Deserialize or Serialize. Those two
 * methods then cast it back and call its single entry point. The casts hold only because the
 * factory methods return exactly these types.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ByeType
{
    /// <summary>
    /// Serializer of ByeType (root Bye) on the generated reader and writer of this folder.
    /// </summary>
    public sealed class ByeTypeSerializer : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderByeType();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterByeType();
        }

        public override bool CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // The test is on local name and namespace only. IsStartElement first skips to content,
            // so the reader may sit on whitespace or a declaration before the element.
            return xmlReader.IsStartElement(@"Bye", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterByeType)writer).Write8_Bye(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderByeType)reader).Read8_Bye();
        }
    }
}
