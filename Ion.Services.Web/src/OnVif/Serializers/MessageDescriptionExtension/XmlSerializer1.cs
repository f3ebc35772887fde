/*
 * Serializer base that supplies the matching MessageDescriptionExtension reader and writer,
 * creating a new instance on each call so no state carries between operations.
 */
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
namespace Ion.Services.Web.OnVif.Serializers.MessageDescriptionExtension {
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderMessageDescriptionExtension();
        }

        protected override XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterMessageDescriptionExtension();
        }
    }
}
