/*
 * Gives the XmlSerializer framework the reader, writer and serializer for the imaging
 * GetImagingSettingsResponse type, and for no other type. The three tables are built on first
 * access and cached in fields. Each holds a single entry under the same type key, mapping it to a
 * read method name, a write method name or a serializer instance. CanSerialize and GetSerializer
 * recognise only that exact type.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetImagingSettingsResponse {
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Stays null until ReadMethods is first read; WriteMethods and TypedSerializers use the
        /// same pattern with the next two fields.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        private System.Collections.Hashtable writeMethods = null;
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access returns a new reader instance, and the Writer property does the same;
        /// neither is cached.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetImagingSettingsResponse(); } }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetImagingSettingsResponse(); } }
        
        public override System.Collections.Hashtable ReadMethods { get { if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Imaging.GetImagingSettingsResponse:http://www.onvif.org/ver20/imaging/wsdl::False:"] = "Read24_GetImagingSettingsResponse";
                    // The new table is stored only if the field is still null, so a table that is
                    // already stored is not replaced by this copy.
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods; } }
        
        public override System.Collections.Hashtable WriteMethods { get { if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Imaging.GetImagingSettingsResponse:http://www.onvif.org/ver20/imaging/wsdl::False:"] = "Write24_GetImagingSettingsResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods; } }
        
        public override System.Collections.Hashtable TypedSerializers { get { if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The serializer instance created here stays cached with the table, whereas
                    // GetSerializer creates a new one on every call.
                    _tmp.Add("Ion.Services.Web.OnVif.Imaging.GetImagingSettingsResponse:http://www.onvif.org/ver20/imaging/wsdl::False:", new Ion.Services.Web.OnVif.Imaging.Serializers.GetImagingSettingsResponse.GetImagingSettingsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers; } }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Imaging.GetImagingSettingsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Any other type, including a subclass, gets null, which matches CanSerialize returning
        /// false for it.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Imaging.GetImagingSettingsResponse))) {
                return new Ion.Services.Web.OnVif.Imaging.Serializers.GetImagingSettingsResponse.GetImagingSettingsResponseSerializer();
            }
            return null;
        }
    }
}
