/*
 * Connects XmlSerializer to the RelatesTo reader and writer. The XmlSerializer1 base creates them,
 * and Serialize and Deserialize cast to those exact types and call their entry points.
 * CanDeserialize accepts only a RelatesTo start element in the ws/2004/08/addressing namespace.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.RelatesToType {
    
    /// <summary>
    ///<para>
    /// RelatesToTypeSerializer - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public sealed class RelatesToTypeSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("RelatesTo", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterRelatesToType)(writer)).Write3_RelatesTo(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderRelatesToType)(reader)).Read3_RelatesTo();
        }
    }
}
