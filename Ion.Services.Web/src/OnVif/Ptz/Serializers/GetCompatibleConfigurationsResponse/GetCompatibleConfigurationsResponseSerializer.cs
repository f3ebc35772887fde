namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetCompatibleConfigurationsResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///    <para>Serializes and deserializes Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse objects.</para>
    /// </summary>
    public sealed class GetCompatibleConfigurationsResponseSerializer : Ion.Services.Web.OnVif.Ptz.Serializers.GetCompatibleConfigurationsResponse.XmlSerializer1 {
        
        /// <summary>
        ///    <para>Gets a value indicating whether the <see cref='System.Xml.Serialization.XmlSerializer'/> 
        ///       can deserialize a specified XML document.</para>
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Matches both the local name and the ptz namespace; the same element in another
            // namespace is refused.
            return xmlReader.IsStartElement("GetCompatibleConfigurationsResponse", "http://www.onvif.org/ver20/ptz/wsdl");
        }
        
        /// <summary>
        ///    <para>Serializes the specified object using the specified <see cref='System.Xml.Serialization.XmlSerializationWriter'/> 
        ///       .</para>
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCompatibleConfigurationsResponse)(writer)).Write75_GetCompatibleConfigurationsResponse(objectToSerialize);
        }
        
        /// <summary>
        /// The cast relies on CreateReader in the base class returning this concrete reader type;
        /// changing one without the other throws InvalidCastException.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetCompatibleConfigurationsResponse)(reader)).Read75_GetCompatibleConfigurationsResponse();
        }
    }
}
