/*
 * Serializes and deserializes Ion.Framework.Data.HelloType objects as Hello elements in the
 * WS-Discovery namespace. XmlSerializer1 gives its subclasses the HelloType-specific reader and
 * writer. HelloTypeSerializer casts those back to call Read8_Hello and Write8_Hello.
 * XmlSerializerContract exposes lookup tables that tie one composite key to those method names and
 * to a HelloTypeSerializer instance.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.HelloType {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// <para>XML Serializer base class</para>
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        /// <summary>
        /// Each call returns a fresh reader, so no parse state is shared between deserializations.
        /// The cast in HelloTypeSerializer.Deserialize depends on this type.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderHelloType();
        }
        
        /// <summary>
        /// Each call returns a fresh writer, which the cast in HelloTypeSerializer.Serialize
        /// depends on.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterHelloType();
        }
    }
    
    /// <summary>
    /// <para>Serializer implementation</para>
    /// </summary>
    public sealed class HelloTypeSerializer : XmlSerializer1 {

        /// <summary>
        /// <para>Whether the reader is positioned at a Hello element</para>
        /// <para> Method: CanDeserialize</para>
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // IsStartElement first skips whitespace, comments and processing instructions, then
            // returns true only when both the local name and the namespace match.
            return xmlReader.IsStartElement(@"Hello", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }
        
        /// <summary>
        /// The cast assumes the writer came from CreateWriter. A writer of any other type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterHelloType)(writer)).Write8_Hello(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // As with Serialize, a reader not created by CreateReader makes this cast throw.
            return ((XmlSerializationReaderHelloType)(reader)).Read8_Hello();
        }
    }
    
    /// <summary>
    /// <para>XML serializer contract</para>
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These three tables stay null until their property is first read, then are built once and
        /// cached.
        /// </summary>
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// <para>Reader</para>
        /// <para> Property: Reader</para>
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderHelloType();
            }
        }
        
        /// <summary>
        /// <para>Writer</para>
        /// <para> Property: Writer</para>
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterHelloType();
            }
        }
        
        /// <summary>
        /// <para>Read methods hash</para>
        /// <para> Property: ReadMethods</para>
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local variable and stored only when complete, so a
                // reader never sees a half-filled table. The second null check keeps a table
                // another caller stored first, and the getter then returns that one.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // ReadMethods, WriteMethods and TypedSerializers all use this same key string,
                    // so an edit to it must be made in all three tables.
                    _tmp["Ion.Framework.Data.HelloType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Hello:False:"] = @"Read8_Hello";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// <para>Write methods hash</para>
        /// <para> Property: WriteMethods</para>
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Framework.Data.HelloType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Hello:False:"] = @"Write8_Hello";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// <para>Type serializers</para>
        /// <para> Property: TypedSerializers</para>
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is safe here because the table is new and holds no entries.
                    _tmp.Add(@"Ion.Framework.Data.HelloType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Hello:False:", new HelloTypeSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                // The cached HelloTypeSerializer is created once per contract instance and shared
                // by all callers of this table.
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// <para>Can the serializer serialize the type?</para>
        /// <para> Method: CanSerialize</para>
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            // The comparison is exact type equality, so a subclass of HelloType returns false.
            if ((type == typeof(global::Ion.Framework.Data.HelloType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// <para>Gets the XML serializer of the specified type</para>
        /// <para> Function: GetSerializer</para>
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Framework.Data.HelloType))) {
                // Unlike TypedSerializers, this returns a new instance on every call. Any other
                // type gets null rather than an exception.
                return new HelloTypeSerializer();
            }
            return null;
        }
    }
}
