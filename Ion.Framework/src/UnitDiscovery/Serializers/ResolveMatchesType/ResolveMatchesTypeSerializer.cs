/*
 * Connects the ResolveMatches reader and writer to the base XmlSerializer. The factory methods
 * create the objects, and Serialize and Deserialize cast them back and call their entry points.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ResolveMatchesType
{
    /// <summary>
    /// Serializer of ResolveMatchesType (root ResolveMatches) on the generated reader and writer of this folder.
    /// </summary>
    public sealed class ResolveMatchesTypeSerializer : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderResolveMatchesType();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterResolveMatchesType();
        }

        public override bool CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Unlike the ProbeMatchType check, this one needs the root to be ResolveMatches in the
            // 2005/04 discovery namespace.
            return xmlReader.IsStartElement(@"ResolveMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }

        /// <summary>
        /// The writer passed in is the one CreateWriter built, which is why the cast holds.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterResolveMatchesType)writer).Write9_ResolveMatches(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderResolveMatchesType)reader).Read9_ResolveMatches();
        }
    }
}
