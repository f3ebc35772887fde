/*
 * Connects the GetServiceCapabilitiesResponse reader and writer to XmlSerializer. XmlSerializer1
 * supplies a fresh reader or writer, and the sealed serializer casts these to call the top-level
 * Read4 and Write4 methods. XmlSerializerContract exposes the same serializer through lookup
 * tables keyed by a type-mapping string, and answers type queries for the response class only.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetServiceCapabilitiesResponse1 {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Collections;
    using System.Xml.Schema;
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        /// <summary>
        /// Serialize and Deserialize below cast to these concrete classes, so they depend on the
        /// reader and writer coming from these overrides.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetServiceCapabilitiesResponse1();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetServiceCapabilitiesResponse1();
        }
    }
    
    public sealed class GetServiceCapabilitiesResponse1Serializer : XmlSerializer1 {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // The check uses only the start element's name and namespace, without reading any
            // further.
            return xmlReader.IsStartElement(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/search/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse1)(writer)).Write4_GetServiceCapabilitiesResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse1)(reader)).Read4_GetServiceCapabilitiesResponse();
        }
    }
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader, so no parsing state is shared between calls.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetServiceCapabilitiesResponse1();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetServiceCapabilitiesResponse1();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built once on first access and then reused. The same key maps to
                // the matching method name in ReadMethods, WriteMethods and TypedSerializers.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse1:http://www.onvif.org/ver10/search/wsdl:GetServiceCapabilitiesResponse:False:"] = @"Read4_GetServiceCapabilitiesResponse";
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
                    _tmp[@"Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse1:http://www.onvif.org/ver10/search/wsdl:GetServiceCapabilitiesResponse:False:"] = @"Write4_GetServiceCapabilitiesResponse";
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
                    // Unlike the other two tables, this one maps the key to a serializer instance
                    // rather than a method name.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse1:http://www.onvif.org/ver10/search/wsdl:GetServiceCapabilitiesResponse:False:", new GetServiceCapabilitiesResponse1Serializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // Only the exact response type matches; derived types return false.
            if ((type == typeof(global::Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse))) {
                return new GetServiceCapabilitiesResponse1Serializer();
            }
            // Any other type gets null rather than an exception.
            return null;
        }
    }
}
