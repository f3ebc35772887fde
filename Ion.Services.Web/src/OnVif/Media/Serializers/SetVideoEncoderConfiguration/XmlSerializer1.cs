/*
 * Supplies the SetVideoEncoderConfiguration serializer with its reader and writer, creating a new
 * instance on every call so no state carries over between operations.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetVideoEncoderConfiguration {
    using System.Xml.Serialization;
    using System.Xml;
    
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetVideoEncoderConfiguration();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetVideoEncoderConfiguration();
        }
    }
}
