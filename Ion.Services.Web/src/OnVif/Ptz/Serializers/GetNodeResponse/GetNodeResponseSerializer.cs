using System.Xml.Serialization;
using System.Xml;
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetNodeResponse
{

    /// <summary>
    /// <para>It provides methods for serializing a type into XML and deserializing the XML data into the type.</para>
    /// <para>The class is specific to the following type(s): <see cref="GetNodeResponse"/>.</para>
    /// </summary>
    public sealed class GetNodeResponseSerializer : XmlSerializer1
    {

        /// <summary>
        /// This value can be used by xml deserialization processors to check whether a deserializer can deserialize an XML document or element.
        /// </summary>
        public override bool CanDeserialize(XmlReader xmlReader)
        {
            // Only a start element with exactly this local name and namespace is accepted; the
            // same name in another namespace returns false.
            return xmlReader.IsStartElement(@"GetNodeResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
        }

        /// <summary>
        /// <para>This method serializes <paramref name="objectToSerialize"/> into the XML document represented by the <paramref name="writer"/>.</para>
        /// <para>You should not call this method directly; it is intended to be used by the .NET XML serialization infrastructure.</para>
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize.</param>
        /// <param name="writer">The <see cref="XmlSerializationWriter"/> used to produce the XML document for <paramref name="objectToSerialize"/>.</param>
        protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetNodeResponse)writer).Write83_GetNodeResponse(objectToSerialize);
        }

        /// <summary>
        /// <para>This method deserializes an XML document from the <paramref name="reader"/> into an object.</para>
        /// <para>You should not call this method directly; it is intended to be used by the .NET XML serialization infrastructure.</para>
        /// </summary>
        /// <param name="reader">The <see cref="XmlSerializationReaderGetNodeResponse"/> used to read the XML document from which the object will be deserialized.</param>
        /// <returns>The deserialized object.</returns>
        protected override object Deserialize(XmlSerializationReader reader)
        {
            // The cast fails with an InvalidCastException if the infrastructure passes a reader of
            // another type, because this serializer only pairs with the reader built in
            // CreateReader.
            return ((XmlSerializationReaderGetNodeResponse)reader).Read83_GetNodeResponse();
        }
    }
}
