namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetMoveOptionsResponse {
    
    
    /// <summary>
    /// Base class for the XmlSerializerS. Most of the methods defined in this class are
    /// usually called by the XmlSerializer.Serialize and XmlSerializer.Deserialize methods. 
    /// It is advanced functionality that is generally not needed for most usage scenarios.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Returns an XmlSerializationReader used by the code generated XmlSerializer.
        /// </summary>
        /// <returns>An XmlSerializationReader used by the code generated XmlSerializer.</returns>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            // Each call returns a new reader, because a generated reader holds state for one
            // document.
            return new XmlSerializationReaderGetMoveOptionsResponse();
        }
        
        /// <summary>
        /// Returns an XmlSerializationWriter used by the code generated XmlSerializer.
        /// </summary>
        /// <returns>An XmlSerializationWriter used by the code generated XmlSerializer.</returns>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            // Each call returns a new writer; Serialize casts it to this concrete type.
            return new XmlSerializationWriterGetMoveOptionsResponse();
        }
    }
    
    /// <summary>
    /// Provides generated XML serialization/deserialization support for the <see cref="Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse"/> class.
    /// </summary>
    public sealed class GetMoveOptionsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// <para>Gets a value indicating whether the XmlSerializer can deserialize a specified XML document.</para>
        /// </summary>
        /// <param name="xmlReader">The XmlReader that points to the XML document to deserialize. </param>
        /// <returns>
        /// <para>true if the XmlSerializer can deserialize the object that the XmlReader points to; otherwise, false.</para>
        /// </returns>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Only a GetMoveOptionsResponse start element in the ver20 imaging namespace is
            // accepted, the same name and namespace the writer emits.
            return xmlReader.IsStartElement(@"GetMoveOptionsResponse", @"http://www.onvif.org/ver20/imaging/wsdl");
        }
        
        /// <summary>
        /// <para>Serializes the specified <see cref="Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse"/> object and writes the XML document to a
        /// file using the specified <see cref="System.IO.Stream"/>, <see cref="XmlWriter"/>, or <see cref="TextWriter"/>.</para>
        /// </summary>
        /// <param name="objectToSerialize"><para>The object to serialize.</para></param>
        /// <param name="writer">
        ///   <para>
        ///     The <see cref="System.IO.Stream"/>, <see cref="XmlWriter"/>, or
        ///     <see cref="TextWriter"/> used to write the XML document.
        ///   </para>
        /// </param>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetMoveOptionsResponse)(writer)).Write8_GetMoveOptionsResponse(objectToSerialize);
        }
        
        /// <summary>
        /// <para>Deserializes the XML document contained by the specified <see cref="System.IO.Stream"/>, 
        /// <see cref="XmlReader"/>, or <see cref="TextReader"/>.</para>
        /// </summary>
        /// <param name="reader">
        ///   <para>
        ///     The <see cref="System.IO.Stream"/>, <see cref="XmlReader"/>, or
        ///     <see cref="TextReader"/> that contains the document to deserialize.
        ///   </para>
        /// </param>
        /// <returns><para>The <see cref="Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse"/> object being deserialized.</para></returns>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // The cast holds only because CreateReader supplies this reader type.
            return ((XmlSerializationReaderGetMoveOptionsResponse)(reader)).Read8_GetMoveOptionsResponse();
        }
    }

    /// <summary>
    /// Provides a concrete implementation of the XmlSerializerFactory.
    /// 
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Gets an instance of the XmlSerializationReader.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetMoveOptionsResponse();
            }
        }
        
        /// <summary>
        /// Gets an instance of the XmlSerializationWriter.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetMoveOptionsResponse();
            }
        }
        
        /// <summary>
        /// Gets a custom hashtable containing mappings between schema types and 
        /// methods for deserializing them from XML.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built lazily; the second null check leaves the first stored table
                // in place when calls race, and both copies hold the same entry.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins type name, namespace and the nullable flag; it must match the
                    // key the XmlSerializer runtime builds, and the value must match the reader
                    // method's name.
                    _tmp[@"Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Read8_GetMoveOptionsResponse";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        /// <summary>
        /// Gets a custom hashtable containing mappings between schema types and 
        /// methods for serializing them as XML.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value must stay in step with the name of the writer's root method.
                    _tmp[@"Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Write8_GetMoveOptionsResponse";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        /// <summary>
        /// Gets a custom hashtable containing mappings between schema types and 
        /// implementations of the XmlSerializer.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add would throw on a duplicate key, but the table is new and holds a single
                    // entry.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse:http://www.onvif.org/ver20/imaging/wsdl::False:", new GetMoveOptionsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Determines whether the contract supports serialization of specified .NET type.
        /// </summary>
        /// <param name="type">The .Net type to map to an XML type.</param>
        /// <returns>
        /// <para>True if the specified type is mapped into an XML type; otherwise false.</para>
        /// </returns>
        public override System.Boolean CanSerialize(System.Type type) {
            // The comparison is exact, so a derived type is reported as unsupported.
            if ((type == typeof(Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns an XmlSerializer used to serialize and deserialize the specified root .NET type.
        /// </summary>
        /// <param name="type">The .Net type that will be serialized by the returned XmlSerializer.</param>
        /// <returns>
        /// <para>An XmlSerializer that can serialize and deserialize the specified type.</para>
        /// </returns>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse))) {
                return new GetMoveOptionsResponseSerializer();
            }
            // Null tells the caller the type is not handled by this contract.
            return null;
        }
    }
}
