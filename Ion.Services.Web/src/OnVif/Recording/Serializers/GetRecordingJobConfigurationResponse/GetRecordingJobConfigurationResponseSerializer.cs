/*
 * Serializes and deserializes GetRecordingJobConfigurationResponse messages. XmlSerializer1
 * creates the matching reader and writer classes. The sealed serializer checks the root element
 * and routes calls to their entry methods Read9_Item and Write9_Item.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobConfigurationResponse {
    using System.Xml.Serialization;


    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRecordingJobConfigurationResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRecordingJobConfigurationResponse();
        }
    }

    public sealed class GetRecordingJobConfigurationResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when the reader is on a start element named
        /// GetRecordingJobConfigurationResponse in the recording WSDL namespace. Other content is
        /// declined without being consumed.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetRecordingJobConfigurationResponse", "http://www.onvif.org/ver10/recording/wsdl");
        }

        /// <summary>
        /// The cast assumes the writer came from CreateWriter. A writer of any other type would
        /// throw InvalidCastException here.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRecordingJobConfigurationResponse)(writer)).Write9_Item(objectToSerialize);
        }

        /// <summary>
        /// The cast assumes the reader came from CreateReader. It returns null when the input holds
        /// no element at all.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetRecordingJobConfigurationResponse)(reader)).Read9_Item();
        }
    }
}
