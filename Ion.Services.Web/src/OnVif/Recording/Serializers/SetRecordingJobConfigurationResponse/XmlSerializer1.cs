/*
 * Base class that supplies XmlSerializer with the reader and writer for
 * SetRecordingJobConfigurationResponse. Both factory methods return a new instance on each call,
 * so no parsing or writing state is shared.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfigurationResponse {
    using System.Xml.Serialization;
    
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetRecordingJobConfigurationResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetRecordingJobConfigurationResponse();
        }
    }
}
