using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetNodeResponse
{
    /// <summary>
    /// <para>It provides metadata about the XML serialization reader and writer to the .NET serialization infrastructure.</para>
    /// </summary>
    public abstract class XmlSerializer1 : XmlSerializer
    {
        /// <summary>
        /// Creates a new <see cref="XmlSerializationReaderGetNodeResponse"/>.
        /// </summary>
        /// <returns>A new <see cref="XmlSerializationReaderGetNodeResponse"/>.</returns>
        protected override XmlSerializationReader CreateReader()
        {
            // Every call gets a fresh reader, so no parsing state is shared between
            // deserializations made through this serializer.
            return new XmlSerializationReaderGetNodeResponse();
        }

        /// <summary>
        /// Creates a new <see cref="XmlSerializationWriterGetNodeResponse"/>.
        /// </summary>
        /// <returns>A new <see cref="XmlSerializationWriterGetNodeResponse"/>.</returns>
        protected override XmlSerializationWriter CreateWriter()
        {
            // Every call gets a fresh writer, so namespace and element state from one
            // serialization never leaks into the next.
            return new XmlSerializationWriterGetNodeResponse();
        }
    }
}
