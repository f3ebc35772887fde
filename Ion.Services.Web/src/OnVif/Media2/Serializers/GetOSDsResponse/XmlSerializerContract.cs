/*
 * Registry through which XmlSerializer finds the GetOSDsResponse code. It maps one type key to a
 * read method name, a write method name and a serializer instance, and answers type queries for
 * GetOSDsResponse alone.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetOSDsResponse {
    using System;
    using System.Xml.Serialization;
    
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These three tables stay null until their property is first read; each then holds one
        /// entry under the same key.
        /// </summary>
        private System.Collections.Hashtable _readMethods;
        
        private System.Collections.Hashtable _writeMethods;
        
        private System.Collections.Hashtable _typedSerializers;
        
        /// <summary>
        /// Each access returns a new reader, and none is cached.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetOSDsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetOSDsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local first and stored only if the field is still null.
                // A table already stored by an earlier call is kept and returned instead of being
                // replaced.
                if ((this._readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The same key string appears in all three tables and must match exactly
                    // across them for the method names and serializer to line up.
                    _tmp["Ion.Services.Web.OnVif.Media2.GetOSDsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read106_GetOSDsResponse";
                    if ((this._readMethods == null)) {
                        this._readMethods = _tmp;
                    }
                }
                return this._readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this._writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media2.GetOSDsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write106_GetOSDsResponse";
                    if ((this._writeMethods == null)) {
                        this._writeMethods = _tmp;
                    }
                }
                return this._writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this._typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add would throw on a duplicate key, but _tmp is new and empty here, so the
                    // single entry cannot collide.
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.GetOSDsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new Ion.Services.Web.OnVif.Media2.Serializers.GetOSDsResponse.GetOSDsResponseSerializer());
                    if ((this._typedSerializers == null)) {
                        this._typedSerializers = _tmp;
                    }
                }
                return this._typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type match only, so a subclass of GetOSDsResponse returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetOSDsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer per call for GetOSDsResponse, and null for any other type,
        /// including subclasses.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetOSDsResponse))) {
                return new Ion.Services.Web.OnVif.Media2.Serializers.GetOSDsResponse.GetOSDsResponseSerializer();
            }
            return null;
        }
    }
}
