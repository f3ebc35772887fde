/*
 * Connects the GetOSDOptionsResponse reader and writer classes to the XmlSerializer API. The
 * abstract base supplies a fresh reader and writer. The sealed subclass sends Serialize and
 * Deserialize to their entry methods for the GetOSDOptionsResponse root element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetOSDOptionsResponse {

    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetOSDOptionsResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetOSDOptionsResponse();
        }
    }

    public sealed class GetOSDOptionsResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// IsStartElement first moves past whitespace and other non-content nodes. It returns true
        /// only when the element's local name and the ver20 media namespace both match.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetOSDOptionsResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }

        /// <summary>
        /// The writer passed in is expected to be the one CreateWriter produced; a writer of any
        /// other type fails the cast.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetOSDOptionsResponse)writer).Write18_GetOSDOptionsResponse(objectToSerialize);
        }

        /// <summary>
        /// Same pairing on the read side: the reader must come from CreateReader.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetOSDOptionsResponse)reader).Read18_GetOSDOptionsResponse();
        }
    }
}
