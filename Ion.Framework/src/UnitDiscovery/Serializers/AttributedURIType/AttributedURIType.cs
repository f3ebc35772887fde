/*
 * Connects XmlSerializer to an AttributedURIType reader and writer for a MessageID element in the
 * WS-Addressing namespace. The abstract base creates the reader and writer, and the sealed
 * serializer routes Serialize and Deserialize to their MessageID methods.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.AttributedURIType {
    using System.Xml.Serialization;
    
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderAttributedURIType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterAttributedURIType();
        }
    }
    
    public sealed class AttributedURITypeSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Reading is accepted only when the reader is at a MessageID start element in the
        /// WS-Addressing namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("MessageID", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
        
        /// <summary>
        /// The cast expects the writer built by CreateWriter. A different writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterAttributedURIType)(writer)).Write3_MessageID(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderAttributedURIType)(reader)).Read3_MessageID();
        }
    }
}
