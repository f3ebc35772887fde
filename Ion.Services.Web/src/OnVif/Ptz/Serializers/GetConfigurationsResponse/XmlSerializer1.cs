/*
 * Connects the GetConfigurationsResponse type to a dedicated XML reader and writer pair and
 * exposes them to XmlSerializer through an XmlSerializerImplementation. The contract class maps a
 * key built from the type name and the ptz namespace to method names and to a ready serializer.
 * The serializer class forwards serialize and deserialize calls to the matching reader and writer
 * methods.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;

namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationsResponse
{
    /// <summary>
    /// XmlSerializer calls these factory methods to obtain a fresh reader or writer for each
    /// operation, so per-document state is never shared between calls.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetConfigurationsResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetConfigurationsResponse();
        }
    }

    public sealed class GetConfigurationsResponseSerializer : XmlSerializer1
    {
        /// <summary>
        /// IsStartElement first skips whitespace and comments. It then returns true only for a
        /// GetConfigurationsResponse element in the ver20 ptz namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetConfigurationsResponse", "http://www.onvif.org/ver20/ptz/wsdl");
        }

        /// <summary>
        /// The cast requires the writer produced by CreateWriter. Any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetConfigurationsResponse)writer).Write75_GetConfigurationsResponse(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetConfigurationsResponse)reader).Read75_GetConfigurationsResponse();
        }
    }

    /// <summary>
    /// Describes which types this implementation handles. The lookup tables are built lazily on
    /// first access and reused afterwards.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get { return new XmlSerializationReaderGetConfigurationsResponse(); }
        }

        private System.Collections.Hashtable writeMethods = null;

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterGetConfigurationsResponse(); }
        }

        /// <summary>
        /// Keys combine the type's full name with the ptz namespace, and the values are method
        /// names on the reader.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = @"Read75_GetConfigurationsResponse";
                    // The repeated null check keeps a table that was already stored while this one
                    // was being built, instead of replacing it.
                    if (readMethods == null) readMethods = _tmp;
                }

                return readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = @"Write75_GetConfigurationsResponse";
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
                    // Add would throw on a duplicate key, but each new table receives only this
                    // one entry.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:", new GetConfigurationsResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }

                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact GetConfigurationsResponse type qualifies. Subclasses and every other type
        /// return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse)) return true;
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call, or null for any type that CanSerialize rejects.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse)) return new GetConfigurationsResponseSerializer();
            return null;
        }
    }
}
