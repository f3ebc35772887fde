/*
 * Exposes the audio source configuration response serializer to XmlSerializer's lookup of a
 * serializer implementation. It reports the one type it handles, returns fresh reader and writer
 * instances, and maps a single key for that type to the read method name, the write method name
 * and a serializer instance. The three tables are built on first access and then cached in their
 * fields.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioSourceConfigurationsResponse {
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    
    /// <summary>
    /// Contract for serializing Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;

        /// <summary>
        /// Each access creates a new reader, so callers never share reader state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetCompatibleAudioSourceConfigurationsResponse();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetCompatibleAudioSourceConfigurationsResponse();
            }
        }
        
        /// <summary>
        /// The inner null check keeps a table that is already stored, so once a cached instance is
        /// set it is not replaced.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable tmp0 = new System.Collections.Hashtable();
                    // ReadMethods, WriteMethods and TypedSerializers all use this same key string
                    // to describe the one mapping.
                    tmp0["Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read75_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = tmp0;
                    }
                }
                return this.readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable tmp1 = new System.Collections.Hashtable();
                    tmp1["Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write75_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = tmp1;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// The serializer instance is created once, when the table is first built, and is reused by
        /// every later lookup through this table.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable tmp2 = new System.Collections.Hashtable();
                    tmp2.Add("Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetCompatibleAudioSourceConfigurationsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = tmp2;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type is accepted; a subclass gets false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call, or null for any other type, including subclasses.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse))) {
                return new GetCompatibleAudioSourceConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
#pragma warning restore 1591
