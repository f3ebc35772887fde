/*
 * Base for FindMetadataSerializer that supplies the paired reader and writer. XmlSerializer hands
 * these to the Deserialize and Serialize overrides, whose casts depend on these exact types.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.FindMetadata
{
    using Ion.Services.Web.OnVif.Search;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderFindMetadata();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterFindMetadata();
        }
    }
}
