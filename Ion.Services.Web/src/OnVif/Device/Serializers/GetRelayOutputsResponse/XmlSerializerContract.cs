namespace Ion.Services.Web.OnVif.Device.Serializers.GetRelayOutputsResponse {
    using System;
    using System.Collections;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Provides methods for serializing and deserializing types
    /// </summary>
    /// <remarks/>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Xml.Serialization.XmlSerializer"/> can serialize the specified <see cref="T:System.Type"/>.
        /// </summary>
        /// <param name="type">A <see cref="T:System.Type"/> that specifies the type you want to serialize.</param>
        /// <returns>
        /// true if the <see cref="T:System.Xml.Serialization.XmlSerializer"/> can serialize the 
        /// type; otherwise, false.
        /// </returns>
        public override System.Boolean CanSerialize(System.Type type) {
            // Exact type match only. Derived types are not reported as serializable.
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Gets the <see cref="T:System.Xml.Serialization.XmlSerializationReader"/> used to read an XML document into objects.
        /// </summary>
        /// <value></value>
        /// <returns>Returns an XmlSerializationReader.</returns>
        public override XmlSerializationReader Reader {
            // A new reader is created on each access, so instances are never shared between
            // callers.
            get {
                return new XmlSerializationReaderGetRelayOutputsResponse();
            }
        }
        
        /// <summary>
        /// Gets the XmlSerializationWriter used to write objects into an XML document.
        /// </summary>
        /// <value></value>
        /// <returns>Returns an XmlSerializationWriter.</returns>
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetRelayOutputsResponse();
            }
        }
        
        /// <summary>
        /// Returns a hashtable, where each value corresponds to a <see cref="M:System.Xml.Serialization.XmlSerializationContractReader.Read*" /> method and each key contains the name, namespace and base type required to invoke the corresponding method.
        /// </summary>
        /// <value></value>
        /// <returns>A hashtable, where each key contains the name, namespace, and base type required to invoke the method specified by the corresponding value. </returns>
        public override Hashtable ReadMethods {
            get {
                // The table is built lazily. Concurrent first calls may each build one, and
                // whichever assignment lands first is kept. The contents are identical, so either
                // is fine.
                if ((this.readMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    // The key encodes the type, the namespace, and the "False" flag for the
                    // settings this serializer was generated with. The value is the method name as
                    // a string, so renaming Read83_GetRelayOutputsResponse breaks this lookup.
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read83_GetRelayOutputsResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Returns a hashtable, where each value corresponds to a <see cref="M:System.Xml.Serialization.XmlSerializationContractWriter.Write*" /> method and each key contains the name, namespace and base type required to invoke the corresponding method.
        /// </summary>
        /// <value></value>
        /// <returns>A hashtable, where each key contains the name, namespace, and base type required to invoke the method specified by the corresponding value. </returns>
        public override Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    // The value must match the writer method name,
                    // Write83_GetRelayOutputsResponse, exactly.
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write83_GetRelayOutputsResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Returns a hashtable, where each value corresponds to a <see cref="T:System.Xml.Serialization.XmlSerializer"/> and each key contains the name, namespace and base type required to invoke the <see cref="M:System.Xml.Serialization.XmlSerializer.Serialize(System.IO.TextWriter,System.Object)"/> method for the corresponding value.
        /// </summary>
        /// <value></value>
        /// <returns>A hashtable, where each key contains the name, namespace, and base type required to invoke the method specified by the corresponding value. </returns>
        public override Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    Hashtable _tmp = new Hashtable();
                    // Uses Add rather than the indexer. This is safe only because _tmp is freshly
                    // created and holds a single key.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetRelayOutputsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Returns an instance of the <see cref="T:System.Xml.Serialization.XmlSerializer"/> that is capable of serializing or deserializing an object of the specified <see cref="T:System.Type"/>.
        /// </summary>
        /// <param name="type">A <see cref="T:System.Type"/> that specifies the type of object you want to serialize or deserialize.</param>
        /// <returns>
        /// An <see cref="T:System.Xml.Serialization.XmlSerializer"/>, or null if the serializer could not be created.
        /// </returns>
        public override XmlSerializer GetSerializer(System.Type type) {
            // Returns null for any other type, so callers must fall back to another serializer.
            if ((type == typeof(Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse))) {
                return new GetRelayOutputsResponseSerializer();
            }
            return null;
        }
    }
}
