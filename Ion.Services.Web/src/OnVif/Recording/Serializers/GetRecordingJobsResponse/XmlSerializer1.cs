/*
 * Base for the GetRecordingJobsResponse serializer. It returns a new reader or writer of the
 * matching types each time the XmlSerializer machinery asks for one.
 */
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobsResponse
{
    public abstract class XmlSerializer1 : XmlSerializer
    {

        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetRecordingJobsResponse();
        }

        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetRecordingJobsResponse();
        }
    }
}
