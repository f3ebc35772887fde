/*
 * Gives XmlSerializer what it needs for the single type SetRecordingJobConfigurationResponse:
 * fresh reader and writer instances, and tables mapping a type key to the entry method names
 * Read9_Item and Write9_Item. A further table and GetSerializer supply
 * SetRecordingJobConfigurationResponseSerializer. The three tables are built on first access and
 * use the same key string.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfigurationResponse {
    using System.Collections;
    using System.Xml.Serialization;
    using System;
    
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {

        private System.Collections.Hashtable readMethods;

        private System.Collections.Hashtable writeMethods;

        private System.Collections.Hashtable typedSerializers;

        /// <summary>
        /// Each access returns a new reader, so parse state is never shared between calls.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetRecordingJobConfigurationResponse();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetRecordingJobConfigurationResponse();
            }
        }

        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local first and stored only if the field is still null,
                // so the field never holds a partly built table.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = "Read9_Item";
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
                    _tmp["Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = "Write9_Item";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:", new SetRecordingJobConfigurationResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Matches the exact type only, so a subclass of SetRecordingJobConfigurationResponse
        /// returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call, and null for any type that CanSerialize would
        /// reject.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse))) {
                return new SetRecordingJobConfigurationResponseSerializer();
            }
            return null;
        }
    }
}
