namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetCompatibleConfigurationsResponse {
    using System.Xml.Serialization;

    /// <summary>
    ///    <para>Base serializer that creates the reader and writer for the serialized types.</para>
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        /// <summary>
        ///    <para>Creates a new <see cref='System.Xml.Serialization.XmlSerializationReader'/> that can be used to read data of those types specified by the type mappings.</para>
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            // A fresh reader per call, so no parse state is shared between deserializations.
            return new XmlSerializationReaderGetCompatibleConfigurationsResponse();
        }
        
        /// <summary>
        ///    <para>Creates a new <see cref='System.Xml.Serialization.XmlSerializationWriter'/> that can be used to write data of those types specified by the type mappings.</para>
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            // A fresh writer per call for the same reason; the derived serializer casts it to this
            // concrete type.
            return new XmlSerializationWriterGetCompatibleConfigurationsResponse();
        }
    }
}
