namespace Ion.Framework.UnitDiscovery.Serializers.ResolveMatchType
{
    using System.Xml.Serialization;

    /// <summary>
    /// Reads a ResolveMatchType root (no namespace) through the XML mapping of the data type.
    /// </summary>
    public class XmlSerializationReaderResolveMatchType : XmlSerializationReader
    {
        private static readonly XmlSerializer s_Serializer =
            new XmlSerializer(typeof(Ion.Framework.Data.ResolveMatchType), new XmlRootAttribute("ResolveMatchType") { Namespace = string.Empty });

        public object Read8_ResolveMatchType()
        {
            Reader.MoveToContent();
            return s_Serializer.Deserialize(Reader);
        }

        protected override void InitCallbacks()
        {
        }

        protected override void InitIDs()
        {
        }
    }
}
