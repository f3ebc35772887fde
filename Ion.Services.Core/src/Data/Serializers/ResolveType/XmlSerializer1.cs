/*
 * Supplies the Resolve reader and writer to the XmlSerializer base. Each call returns a new
 * instance, so the name ids and buffers of one read never carry into another.
 */
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Core.Data.Serializers.ResolveType;

namespace Ion.Services.Core.Data.Serializers.ResolveType {
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderResolveType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterResolveType();
        }
    }
}
