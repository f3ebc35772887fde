namespace Ion.Framework.UnitDiscovery.Serializers.MetadataType
{
    /// <summary>
    /// Serializer of MetadataType (root Metadata in the addressing namespace); there is no
    /// generated reader and writer for it, so the XML mapping of the data type is used.
    /// </summary>
    public sealed class MetadataTypeSerializer : System.Xml.Serialization.XmlSerializer
    {
        public MetadataTypeSerializer()
            : base(typeof(Ion.Framework.Data.MetadataType))
        {
        }
    }
}
