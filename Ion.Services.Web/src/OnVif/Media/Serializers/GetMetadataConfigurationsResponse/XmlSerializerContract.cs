/*
 * Registers the GetMetadataConfigurationsResponse serializer with XmlSerializer through the
 * XmlSerializerImplementation hooks. Reader and Writer return new instances on each access. The
 * three Hashtable properties map one type-and-namespace key to a read method name, a write method
 * name and a serializer instance. CanSerialize and GetSerializer answer only for that one exact
 * type. The tables are built on first access and then cached in private fields.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationsResponse
{

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        
        /// <summary>
        /// The three fields start null and each is filled the first time its property is read.
        /// </summary>
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// A new reader is created on every get, so callers do not share reader state.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetMetadataConfigurationsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetMetadataConfigurationsResponse();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is built in a local and assigned only if the field is still null, so a
                // reader of the property sees either null-then-built or the complete table, never
                // a half-filled one.
                if ((readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read75_Item";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write75_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Add is used here instead of the indexer, so the key holds exactly one
                    // serializer; the same key string appears in all three tables and links them.
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetMetadataConfigurationsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact type matches; a subclass of GetMetadataConfigurationsResponse returns
        /// false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for each call on the supported type and null for any other
        /// type, matching CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse))) {
                return new GetMetadataConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
