namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetCompatibleConfigurationsResponse {
    using System.Xml.Serialization;

    /// <summary>
    ///    <para>Provides a mapping between serialization methods and the types they serialize or deserialize.</para>
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Each table is built on first access and then cached for the lifetime of this contract
        /// instance.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        ///    <para>Gets the reader object that is used to invoke read methods.</para>
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetCompatibleConfigurationsResponse();
            }
        }
        
        /// <summary>
        ///    <para>Gets the writer object that is used to invoke write methods.</para>
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetCompatibleConfigurationsResponse();
            }
        }
        
        /// <summary>
        ///    <para>Gets a hashtable of reader methods, used by the <see cref='System.Xml.Serialization.XmlSerializer'/> .</para>
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    // The table is filled in a local first and only published if the field is
                    // still null, so a reader racing on another thread never sees a half-built
                    // table.
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins type name, namespace and nullability; it must match the key
                    // used in WriteMethods and TypedSerializers or the serializer lookup fails.
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Read75_GetCompatibleConfigurationsResponse";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        /// <summary>
        ///    <para>Gets a hashtable of writer methods, used by the <see cref='System.Xml.Serialization.XmlSerializer'/> .</para>
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Uses the same key as ReadMethods; the value names the writer method on the
                    // generated writer class.
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Write75_GetCompatibleConfigurationsResponse";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        /// <summary>
        ///    <para>Gets a hashtable of <see cref='System.Xml.Serialization.XmlSerializer'/> 
        ///       instances that can serialize and deserialize specific types.</para>
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add rather than indexer assignment: a duplicate key here would throw, so the
                    // key must stay unique within this table.
                    _tmp.Add("Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:", new GetCompatibleConfigurationsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        ///    <para>Determines if instances of the specified type can be serialized and deserialized 
        ///       by this serializer class.</para>
        /// </summary>
        public override bool CanSerialize(System.Type type) {
            // Only this one response type is handled; every other type is refused.
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        ///    <para>Gets a new <see cref='System.Xml.Serialization.XmlSerializer'/> 
        ///       that can serialize and deserialize the specified type.</para>
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse))) {
                return new GetCompatibleConfigurationsResponseSerializer();
            }
            // Returning null rather than throwing lets the caller fall back to another serializer
            // for unknown types.
            return null;
        }
    }
}
