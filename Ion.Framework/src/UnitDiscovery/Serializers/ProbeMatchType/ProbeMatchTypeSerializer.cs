/*
 * Pairs the ProbeMatchType reader and writer with the base XmlSerializer. CreateReader and
 * CreateWriter build the objects that Deserialize and Serialize later receive and cast back. If
 * either pair stopped matching, the casts would fail.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ProbeMatchType
{
    /// <summary>
    /// Serializer of ProbeMatchType (root ProbeMatchType) on the generated reader and writer of this folder.
    /// </summary>
    public sealed class ProbeMatchTypeSerializer : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderProbeMatchType();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterProbeMatchType();
        }

        public override bool CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // The empty namespace URI means only an unqualified ProbeMatchType element passes. The
            // same element in the discovery namespace is rejected, and so is an element named
            // ProbeMatch.
            return xmlReader.IsStartElement(@"ProbeMatchType", @"");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterProbeMatchType)writer).Write8_ProbeMatchType(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderProbeMatchType)reader).Read8_ProbeMatchType();
        }
    }
}
