/*
 * Connects XmlSerializer to prebuilt read and write code for
 * GetCompatibleVideoEncoderConfigurationsResponse. XmlSerializer1 supplies the reader and writer
 * objects. The sealed serializer checks the root element and forwards Serialize and Deserialize to
 * Write75_Item and Read75_Item. XmlSerializerContract publishes lookup tables and a type check, so
 * XmlSerializer can find that serializer for the response type. All three tables use the same key
 * string, and a lookup succeeds only on an exact match.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoEncoderConfigurationsResponse {
    using System;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Each call returns a new object. The serializer's Serialize and Deserialize cast to these
        /// exact types, so CreateReader and CreateWriter must stay paired with them.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetCompatibleVideoEncoderConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetCompatibleVideoEncoderConfigurationsResponse();
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public sealed class GetCompatibleVideoEncoderConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement first moves past whitespace, comments and processing instructions. It
        /// then returns true only for a start tag with this name in the media WSDL namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetCompatibleVideoEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The cast succeeds only with the writer produced by CreateWriter, and any other
        /// XmlSerializationWriter throws InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetCompatibleVideoEncoderConfigurationsResponse)writer).Write75_Item(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetCompatibleVideoEncoderConfigurationsResponse)reader).Read75_Item();
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// The three tables start as null and are built on the first read of their property.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Reader and Writer return a new instance on every get.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetCompatibleVideoEncoderConfigurationsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetCompatibleVideoEncoderConfigurationsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local variable and assigned only if the field is still
                // null, so the field never refers to a half-filled table. The key maps to the name
                // of the reader method.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetCompatibleVideoEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetCompatibleVideoEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // This table holds a serializer instance rather than a method name, created
                    // when the table is built and then returned for every lookup through it.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetCompatibleVideoEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetCompatibleVideoEncoderConfigurationsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoEncoderConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Only the response type is supported, and it gets a new serializer on each call. Any
        /// other type, including a subclass, gets null, matching CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoEncoderConfigurationsResponse))) {
                return new GetCompatibleVideoEncoderConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}

#pragma warning restore 1591
