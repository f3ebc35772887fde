/*
 * Serializer tied to the GetRecordingJobsResponse root element; it hands each call to the reader
 * and writer types that XmlSerializer1 creates.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobsResponse
{

    public sealed class GetRecordingJobsResponseSerializer : XmlSerializer1
    {

        /// <summary>
        /// IsStartElement first skips past whitespace and comments. It then requires both the local
        /// name and the recording WSDL namespace to match, so a same-named element in another
        /// namespace returns false.
        /// </summary>
        public override bool CanDeserialize(XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetRecordingJobsResponse", "http://www.onvif.org/ver10/recording/wsdl");
        }

        /// <summary>
        /// The cast holds because XmlSerializer1.CreateWriter supplies this writer type; a writer
        /// of any other type would throw InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetRecordingJobsResponse)writer).Write10_GetRecordingJobsResponse(objectToSerialize);
        }

        protected override object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetRecordingJobsResponse)reader).Read10_GetRecordingJobsResponse();
        }
    }
}
