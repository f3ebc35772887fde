/*
 * Ties the GetMediaAttributesResponse type to its reader and writer pair. It recognizes the root
 * element by name and namespace, then casts the reader or writer the base class supplies and calls
 * its top-level method; those casts hold only because XmlSerializer1 creates exactly those types.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetMediaAttributesResponse {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    

    /// <remarks/>
    public sealed class GetMediaAttributesResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetMediaAttributesResponse", @"http://www.onvif.org/ver10/search/wsdl");
        }
        
        /// <summary>
        /// Any object is passed through without a check; the writer's top-level method handles null
        /// and type mismatches.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetMediaAttributesResponse)writer).Write13_GetMediaAttributesResponse(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetMediaAttributesResponse)reader).Read13_GetMediaAttributesResponse();
        }
    }
}
