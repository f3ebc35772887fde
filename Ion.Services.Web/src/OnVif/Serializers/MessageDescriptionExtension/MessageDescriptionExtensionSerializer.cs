using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
namespace Ion.Services.Web.OnVif.Serializers.MessageDescriptionExtension {

    /// <summary>Serializes and deserializes <see cref="T:Ion.Services.Web.OnVif.Common.MessageDescriptionExtension" /> objects.</summary>
    /// <returns>
    /// <para>The <see cref="T:Ion.Services.Web.OnVif.Common.MessageDescriptionExtension" /> object to serialize into XML.</para>
    /// </returns>
    public sealed class MessageDescriptionExtensionSerializer : XmlSerializer1 {

        /// <summary>Determines whether this instance can deserialize the specified <see cref="T:System.Xml.XmlReader" />.</summary>
        /// <param name="xmlReader">The <see cref="T:System.Xml.XmlReader" /> to deserialize.</param>
        /// <returns>
        /// <para>
        ///   <see langword="true" />, if this instance can deserialize the object; otherwise, <see langword="false" />.</para>
        /// </returns>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Matches only a root element named MessageDescriptionExtension in no namespace, the
            // same rule the reader applies.
            return xmlReader.IsStartElement("MessageDescriptionExtension", "");
        }

        /// <summary>Serializes the specified <see cref="T:System.Object" /> and writes the XML document to a file using the specified <see cref="T:System.Xml.Serialization.XmlSerializationWriter" />.</summary>
        /// <param name="objectToSerialize">A reference to an object to serialize. </param>
        /// <param name="writer">An <see cref="T:System.Xml.Serialization.XmlSerializationWriter" /> used to write the object.</param>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterMessageDescriptionExtension)(writer)).Write3_MessageDescriptionExtension(objectToSerialize);
        }

        /// <summary>Deserializes the XML document contained by the specified <see cref="T:System.Xml.Serialization.XmlSerializationReader" />. </summary>
        /// <param name="reader">The <see cref="T:System.Xml.Serialization.XmlSerializationReader" /> that contains the XML document to deserialize. </param>
        /// <returns>
        /// <para>An object of type <see cref="T:Ion.Services.Web.OnVif.Common.MessageDescriptionExtension" />.</para>
        /// </returns>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // The cast assumes the reader came from CreateReader in XmlSerializer1. Any other
            // reader type throws an InvalidCastException.
            return ((XmlSerializationReaderMessageDescriptionExtension)(reader)).Read3_MessageDescriptionExtension();
        }
    }
}
