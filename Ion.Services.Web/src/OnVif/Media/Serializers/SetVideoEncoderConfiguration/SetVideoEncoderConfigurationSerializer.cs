/*
 * Binds the SetVideoEncoderConfiguration root element to the reader and writer supplied by the
 * base class. It accepts input only when the reader is at that element's start tag, and forwards
 * each call to the matching root method.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetVideoEncoderConfiguration {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    
    
    public sealed class SetVideoEncoderConfigurationSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("SetVideoEncoderConfiguration", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer is cast to the concrete type that CreateWriter returns, so a writer of any
        /// other type throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetVideoEncoderConfiguration)writer).Write76_SetVideoEncoderConfiguration(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetVideoEncoderConfiguration)reader).Read76_SetVideoEncoderConfiguration();
        }
    }
}
