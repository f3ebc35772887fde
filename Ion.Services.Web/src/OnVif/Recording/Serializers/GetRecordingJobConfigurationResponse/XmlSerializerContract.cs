/*
 * Lets XmlSerializer find ready-made serializers for the GetRecordingJobConfigurationResponse type
 * only. Three lookup tables are built lazily: one maps a type key to the read method name, one
 * maps it to the write method name, and one maps it to a serializer instance. The Reader and
 * Writer properties hand out a fresh reader or writer object on each access.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobConfigurationResponse {
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml;
    using System;


    /// <summary>
    /// Each table field starts null and is filled on first use by its property.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetRecordingJobConfigurationResponse();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetRecordingJobConfigurationResponse();
            }
        }

        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a temporary and assigned only if the field is still null,
                // so the field never points at a partly filled table.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins the type name, the namespace and a nullability flag. Its value
                    // names the entry method of
                    // XmlSerializationReaderGetRecordingJobConfigurationResponse.
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = "Read9_Item";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = "Write9_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // A single serializer instance is created on first access and shared by every
                    // later lookup through this table.
                    _tmp.Add("Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:", new GetRecordingJobConfigurationResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact response type is supported. Derived types and every other type return
        /// false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call for the response type, and null for anything else.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse))) {
                return new GetRecordingJobConfigurationResponseSerializer();
            }
            return null;
        }
    }
}
