/*
 * Connects the single type GetRecordingJobStateResponse to its reader, writer and typed
 * serializer, so an XmlSerializer can find them through this contract. Reader and Writer return a
 * new instance on every get. ReadMethods, WriteMethods and TypedSerializers each build a one-entry
 * Hashtable on first access and keep it in a field for later calls. All three tables use the same
 * key: the type's full name joined to the ONVIF recording WSDL namespace. A lookup by that key
 * therefore finds the read method name, the write method name and the serializer for the same
 * type. CanSerialize and GetSerializer accept only that exact type.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobStateResponse {
    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Cached table for ReadMethods; it stays null until the first get, and writeMethods and
        /// typedSerializers below follow the same rule.
        /// </summary>
        private System.Collections.Hashtable readMethods=null;

        private System.Collections.Hashtable writeMethods=null;

        private System.Collections.Hashtable typedSerializers=null;

        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobStateResponse.XmlSerializationReaderGetRecordingJobStateResponse();
            }
        }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobStateResponse.XmlSerializationWriterGetRecordingJobStateResponse();
            }
        }

        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    // The table is filled in a local first and stored only if the field is still
                    // null, so the field only ever holds a complete table and a table already
                    // stored is not replaced.
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value is the name of a reader method, given as a string rather than a
                    // delegate.
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = "Read9_GetRecordingJobStateResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = "Write9_GetRecordingJobStateResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Here the value is a serializer instance, which the cached table then reuses,
                    // whereas GetSerializer creates a fresh one on each call.
                    _tmp.Add("Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse:http://www.onvif.org/ver10/recording/wsdl::False:", new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobStateResponse.GetRecordingJobStateResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type) {
            // The comparison is on the exact type, so a subclass of GetRecordingJobStateResponse
            // gets false.
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse))) {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse))) {
                return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobStateResponse.GetRecordingJobStateResponseSerializer();
            }
            // Any other type yields null rather than an exception, so callers must check the
            // result.
            return null;
        }
    }
}
