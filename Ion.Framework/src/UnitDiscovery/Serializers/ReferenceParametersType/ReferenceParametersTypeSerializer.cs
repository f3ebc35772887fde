/*
 * Connects XmlSerializer to the ReferenceParametersType reader and writer. The XmlSerializer1 base
 * creates them, and Serialize and Deserialize cast to those exact types and call their entry
 * points. CanDeserialize accepts only a start element named ReferenceParametersType with no
 * namespace.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ReferenceParametersType {
    
    /// <summary>
    ///<para>
    /// ReferenceParametersTypeSerializer - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public sealed class ReferenceParametersTypeSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("ReferenceParametersType", "");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterReferenceParametersType)(writer)).Write3_ReferenceParametersType(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderReferenceParametersType)(reader)).Read3_ReferenceParametersType();
        }
    }
}
