/*
 * Connects the hand-written reader and its writer counterpart to the XmlSerializer infrastructure
 * for the GetAudioDecoderConfigurationOptionsResponse type. XmlSerializer1 supplies fresh reader
 * and writer instances. The sealed serializer gates input on the root element and dispatches to
 * Read4_Item or Write4_Item. XmlSerializerContract exposes the lookup tables and type checks that
 * map this single type to those methods and to the serializer.
 */
using Ion.Services.Web.OnVif.Common;
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioDecoderConfigurationOptionsResponse
{
    /// <summary>
    /// Each CreateReader or CreateWriter call returns a new instance, so no parsing state is shared
    /// between calls.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioDecoderConfigurationOptionsResponse.XmlSerializationReaderGetAudioDecoderConfigurationOptionsResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioDecoderConfigurationOptionsResponse.XmlSerializationWriterGetAudioDecoderConfigurationOptionsResponse();
        }
    }

    public sealed class GetAudioDecoderConfigurationOptionsResponseSerializer : XmlSerializer1
    {
        /// <summary>
        /// Input is accepted only when the reader's next start element has this exact local name
        /// and the media wsdl namespace; any other root returns false without consuming input.
        /// </summary>
        public override Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"GetAudioDecoderConfigurationOptionsResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetAudioDecoderConfigurationOptionsResponse)writer).Write4_Item(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            // The cast requires the reader to come from CreateReader; any other
            // XmlSerializationReader type throws InvalidCastException.
            return ((XmlSerializationReaderGetAudioDecoderConfigurationOptionsResponse)reader).Read4_Item();
        }
    }

    /// <summary>
    /// Describes the single type this assembly handles, keyed by a string that combines the type
    /// name, namespace and nullability.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioDecoderConfigurationOptionsResponse.XmlSerializationReaderGetAudioDecoderConfigurationOptionsResponse(); } }

        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // Each table is built lazily on first access. It is filled completely in a local
                // before being stored, and a table already stored is kept.
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key must match the one used in WriteMethods and TypedSerializers so the
                    // infrastructure finds matching read, write and serializer entries.
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read4_Item";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        private System.Collections.Hashtable writeMethods = null;

        public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioDecoderConfigurationOptionsResponse.XmlSerializationWriterGetAudioDecoderConfigurationOptionsResponse(); } }

        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write4_Item";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        private System.Collections.Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetAudioDecoderConfigurationOptionsResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override Boolean CanSerialize(System.Type type)
        {
            // The comparison is on the exact type, so a subclass of the response returns false.
            if (type == typeof(Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Every call returns a new serializer; any other type gets null rather than an
            // exception.
            if (type == typeof(Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse)) return new GetAudioDecoderConfigurationOptionsResponseSerializer();
            return null;
        }
    }
}
