/*
 * Connects XML serialization of Ion.Framework.Data.ResolveMatchType to a dedicated reader and
 * writer pair. XmlSerializer1 creates a new reader or writer for each operation.
 * ResolveMatchTypeSerializer casts that reader or writer back to its concrete type and calls its
 * single ResolveMatchType read or write method. XmlSerializerContract offers the same pieces to
 * System.Xml.Serialization through lookup tables and a factory, and recognises exactly one type.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Xml;
using Ion.Framework.Data;

namespace Ion.Framework.UnitDiscovery.Serializers.ResolveMatchType {
    
    
    /// <summary>
    /// The Serialize and Deserialize overrides in the subclass cast to the exact types created
    /// here, so the reader and writer factories must stay in step with them.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderResolveMatchType();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterResolveMatchType();
        }
    }
    
    public sealed class ResolveMatchTypeSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Only the root element is checked: its name must be ResolveMatchType and its
            // namespace empty. For example, <ResolveMatchType xmlns="urn:x"> returns false, and
            // the element's content is not inspected.
            return xmlReader.IsStartElement(@"ResolveMatchType", @"");
        }
        
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterResolveMatchType)writer).Write8_ResolveMatchType(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderResolveMatchType)reader).Read8_ResolveMatchType();
        }
    }
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Each of these three tables is built on first access and holds one entry under the same
        /// key string, so lookups in the read, write and serializer tables line up.
        /// </summary>
        private System.Collections.Hashtable readMethods;
        private System.Collections.Hashtable writeMethods;
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderResolveMatchType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterResolveMatchType();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local before it is assigned, so another caller never
                // sees it half built. Two racing callers may each build one, and the last
                // assignment wins.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Framework.Data.ResolveMatchType::"] = @"Read8_ResolveMatchType";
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
                    _tmp[@"Ion.Framework.Data.ResolveMatchType::"] = @"Write8_ResolveMatchType";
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
                    // Add cannot meet a duplicate key here, because the table was just created
                    // empty.
                    _tmp.Add(@"Ion.Framework.Data.ResolveMatchType::", new ResolveMatchTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // The comparison is exact, so a type derived from ResolveMatchType returns false.
            if ((type == typeof(Ion.Framework.Data.ResolveMatchType))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Framework.Data.ResolveMatchType))) {
                return new ResolveMatchTypeSerializer();
            }
            // Any type other than ResolveMatchType gets null, matching CanSerialize returning
            // false.
            return null;
        }
    }
}
