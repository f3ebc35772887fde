/*
 * Adapts the Resolve reader and writer to the XmlSerializer entry points: it recognises a Resolve
 * start element in the 2005/04 discovery namespace and hands reading and writing to Read7_Resolve
 * and Write7_Resolve.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Core.Data.Serializers.ResolveType;
using Ion.Services.Core.Data;

namespace Ion.Services.Core.Data.Serializers.ResolveType {
    
    
    public sealed class ResolveTypeSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("Resolve", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }
        
        /// <summary>
        /// The casts hold because XmlSerializer1 creates these exact reader and writer types; any
        /// other type would throw InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterResolveType)(writer)).Write7_Resolve(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderResolveType)(reader)).Read7_Resolve();
        }
    }
}
