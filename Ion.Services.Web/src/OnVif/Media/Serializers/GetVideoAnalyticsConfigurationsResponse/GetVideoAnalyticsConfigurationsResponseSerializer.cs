/*
 * Connects the GetVideoAnalyticsConfigurationsResponse type to its reader and writer for
 * XmlSerializer. GetVideoAnalyticsConfigurationsResponseSerializer hands serialization to
 * Write75_Item and deserialization to Read75_Item. XmlSerializerContract publishes that type under
 * one key in three lookup tables and answers type queries. Only this one type is recognised; any
 * other type gets false or null.
 */
using Ion.Services.Web.OnVif.Media;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoAnalyticsConfigurationsResponse
{
    /// <summary>
    /// Each call builds a new reader or writer, so calls never share parse state.
    /// </summary>
    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetVideoAnalyticsConfigurationsResponse();
        }

        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetVideoAnalyticsConfigurationsResponse();
        }
    }

    public sealed class GetVideoAnalyticsConfigurationsResponseSerializer : XmlSerializer1
    {
        public override Boolean CanDeserialize(XmlReader xmlReader)
        {
            // Returns false for an element with the same local name in another namespace.
            return xmlReader.IsStartElement(@"GetVideoAnalyticsConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }

        /// <summary>
        /// The cast assumes the writer came from CreateWriter above; a writer of any other class
        /// throws InvalidCastException.
        /// </summary>
        protected override void Serialize(Object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetVideoAnalyticsConfigurationsResponse)writer).Write75_Item(objectToSerialize);
        }

        protected override Object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetVideoAnalyticsConfigurationsResponse)reader).Read75_Item();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private global::System.Collections.Hashtable readMethods;

        private global::System.Collections.Hashtable writeMethods;

        private global::System.Collections.Hashtable typedSerializers;

        /// <summary>
        /// A new reader is returned on every get, so each caller owns its instance.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderGetVideoAnalyticsConfigurationsResponse();
            }
        }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterGetVideoAnalyticsConfigurationsResponse();
            }
        }

        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is filled completely in a local variable before it is stored in the
                // field, so a caller never receives a half-filled table from this getter. Later
                // calls reuse the stored table.
                if (((global::System.Collections.Hashtable)readMethods) == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (((global::System.Collections.Hashtable)writeMethods) == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // This key is the same one used in ReadMethods and TypedSerializers, so all
                    // three lookups agree for this type.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (((global::System.Collections.Hashtable)typedSerializers) == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Add would throw on a duplicate key, but the table here is new and holds a
                    // single entry.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetVideoAnalyticsConfigurationsResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override global::System.Boolean CanSerialize(global::System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse)) return true;
            return false;
        }

        /// <summary>
        /// Requires an exact type match, as CanSerialize does, so a subclass of the response gets
        /// null.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse)) return new GetVideoAnalyticsConfigurationsResponseSerializer();
            return null;
        }
    }
}
