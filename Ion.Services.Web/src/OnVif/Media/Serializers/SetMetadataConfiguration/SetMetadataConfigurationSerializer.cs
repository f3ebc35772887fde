/*
 * Connects the ONVIF SetMetadataConfiguration request type in the media WSDL namespace to its XML
 * reader and writer classes. XmlSerializer1 creates a fresh reader or writer per call.
 * SetMetadataConfigurationSerializer checks the root element and forwards to the Read75 and
 * Write75 entry methods. XmlSerializerContract maps the request type to those method names and to
 * a serializer instance.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media;
using Ion.Services.Web.OnVif.Media.Serializers.SetMetadataConfiguration;

namespace Ion.Services.Web.OnVif.Media.Serializers.SetMetadataConfiguration
{
    /// <summary>
    /// The casts in SetMetadataConfigurationSerializer rely on these methods returning exactly
    /// these reader and writer types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetMetadataConfiguration();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetMetadataConfiguration();
        }
    }

    public sealed class SetMetadataConfigurationSerializer : XmlSerializer1
    {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Name and media namespace are checked together, so an element with the same name in
            // another namespace is refused.
            return xmlReader.IsStartElement("SetMetadataConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
        }

        /// <summary>
        /// Serialization goes through Write75_SetMetadataConfiguration on the writer made by
        /// CreateWriter.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetMetadataConfiguration)writer).Write75_SetMetadataConfiguration(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetMetadataConfiguration)reader).Read75_SetMetadataConfiguration();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetMetadataConfiguration(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetMetadataConfiguration(); } }

        /// <summary>
        /// Filled as a local table first and stored only if the field is still unset, so later gets
        /// reuse the stored table.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Maps the key for the type in the media namespace to the reader's entry
                    // method name; WriteMethods uses the same key for the writer.
                    _tmp[@"Ion.Services.Web.OnVif.Media.SetMetadataConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_SetMetadataConfiguration";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        private System.Collections.Hashtable writeMethods = null;
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.SetMetadataConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_SetMetadataConfiguration";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        /// <summary>
        /// Holds one serializer instance, created on the first get.
        /// </summary>
        private System.Collections.Hashtable typedSerializers = null;
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.SetMetadataConfiguration:http://www.onvif.org/ver10/media/wsdl::False:", new SetMetadataConfigurationSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Matches the exact type only, so a subclass is not accepted.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media.SetMetadataConfiguration)) {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Each call returns a new serializer, and any other type gets null.
            if (type == typeof(global::Ion.Services.Web.OnVif.Media.SetMetadataConfiguration)) return new SetMetadataConfigurationSerializer();
            return null;
        }
    }
}
