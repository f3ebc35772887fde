/*
 * Serializes and deserializes the Subscribe element through a custom XmlSerializer. The abstract
 * base supplies the Subscribe-specific reader and writer. The sealed subclass checks the start
 * element and passes each call to the Subscribe read or write method on that reader or writer.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Serializers.Subscribe
{
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <summary>
        /// The base XmlSerializer passes the reader made here into Deserialize, so the cast there
        /// relies on this type.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
	         return new XmlSerializationReaderSubscribe();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
	         return new XmlSerializationWriterSubscribe();
        }
    }

    public sealed class SubscribeSerializer : XmlSerializer1
    {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // IsStartElement first moves to content, skipping whitespace, then requires both the
            // local name and the namespace to match.
            return xmlReader.IsStartElement(@"Subscribe", @"http://docs.oasis-open.org/wsn/b-2");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSubscribe)writer).Write10_Subscribe(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSubscribe)reader).Read10_Subscribe();
        }
    }
}
