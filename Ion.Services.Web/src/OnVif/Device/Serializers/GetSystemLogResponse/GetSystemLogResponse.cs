/*
 * Registers serialization of the ONVIF GetSystemLogResponse message in the device namespace. The
 * sealed serializer recognizes the root element and forwards Serialize and Deserialize to the
 * response writer's and reader's entry methods. The contract class publishes that pairing through
 * lazily built lookup tables and an exact type check.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetSystemLogResponse
{
    public sealed class GetSystemLogResponseSerializer : XmlSerializer1
    {
        /// <summary>
        /// Returns true only when the reader is at, or can move to, a GetSystemLogResponse start
        /// element in the device namespace.
        /// </summary>
        public override bool CanDeserialize(XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetSystemLogResponse", "http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// The writer passed in must be the GetSystemLogResponse writer; any other writer type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetSystemLogResponse)writer).Write6_GetSystemLogResponse(objectToSerialize);
        }

        protected override object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetSystemLogResponse)reader).Read6_GetSystemLogResponse();
        }
    }

    /// <summary>
    /// Each access to Reader or Writer creates a new instance. The three tables share one key
    /// string that names the GetSystemLogResponse mapping.
    /// </summary>
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        private Hashtable readMethods;
        private Hashtable writeMethods;
        private Hashtable typedSerializers;

        public override XmlSerializationReader Reader => new XmlSerializationReaderGetSystemLogResponse();

        public override XmlSerializationWriter Writer => new XmlSerializationWriterGetSystemLogResponse();

        public override Hashtable ReadMethods
        {
            get
            {
                // Built once and cached. The inner null test skips the store if the field was set
                // in the meantime.
                if (readMethods == null)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable["Ion.Services.Web.OnVif.Device.GetSystemLogResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read6_GetSystemLogResponse";
                    if (readMethods == null)
                    {
                        readMethods = hashtable;
                    }
                }
                return readMethods;
            }
        }

        public override Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable["Ion.Services.Web.OnVif.Device.GetSystemLogResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write6_GetSystemLogResponse";
                    if (writeMethods == null)
                    {
                        writeMethods = hashtable;
                    }
                }
                return writeMethods;
            }
        }

        public override Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable.Add("Ion.Services.Web.OnVif.Device.GetSystemLogResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetSystemLogResponseSerializer());
                    if (typedSerializers == null)
                    {
                        typedSerializers = hashtable;
                    }
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact GetSystemLogResponse type is accepted, and GetSerializer returns null for
        /// any other type.
        /// </summary>
        public override bool CanSerialize(Type type)
        {
            if (type == typeof(Device.GetSystemLogResponse))
            {
                return true;
            }
            return false;
        }

        public override XmlSerializer GetSerializer(Type type)
        {
            if (type == typeof(Device.GetSystemLogResponse))
            {
                return new GetSystemLogResponseSerializer();
            }
            return null;
        }
    }
}
