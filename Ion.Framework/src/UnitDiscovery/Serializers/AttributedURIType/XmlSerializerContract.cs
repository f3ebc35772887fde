/*
 * Registers the MessageID reader and writer for Ion.Framework.Data.AttributedURIType with
 * XmlSerializer. Reader and Writer return a new instance on each access. The three tables use one
 * shared key, built from the type name, the addressing namespace, the element name and a False
 * flag. That key maps to the read method name, the write method name and a serializer instance.
 * Each table is built on first access and then kept in its field.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Framework.UnitDiscovery.Serializers.AttributedURIType {
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Null until the matching property builds it. After that, the property returns the same
        /// table on every call.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new Ion.Framework.UnitDiscovery.Serializers.AttributedURIType.XmlSerializationReaderAttributedURIType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new Ion.Framework.UnitDiscovery.Serializers.AttributedURIType.XmlSerializationWriterAttributedURIType();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The method name must match Read3_MessageID. The key must match the one in
                    // WriteMethods and TypedSerializers, because that key links the three tables.
                    _tmp[@"Ion.Framework.Data.AttributedURIType:http://schemas.xmlsoap.org/ws/2004/08/addressing:MessageID:False:"] = @"Read3_MessageID";
                    // Stores the new table only if no table was stored while it was being built;
                    // otherwise the existing one is kept and returned.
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
                    System.Collections.Hashtable _tmp5 = new System.Collections.Hashtable();
                    _tmp5[@"Ion.Framework.Data.AttributedURIType:http://schemas.xmlsoap.org/ws/2004/08/addressing:MessageID:False:"] = @"Write3_MessageID";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp5;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp10 = new System.Collections.Hashtable();
                    // Add throws on a duplicate key, unlike the indexer used above. A duplicate
                    // cannot occur here, since the table is new and holds one entry.
                    _tmp10.Add(@"Ion.Framework.Data.AttributedURIType:http://schemas.xmlsoap.org/ws/2004/08/addressing:MessageID:False:", new Ion.Framework.UnitDiscovery.Serializers.AttributedURIType.AttributedURITypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp10;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only an exact type match counts, so subclasses of AttributedURIType get false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Framework.Data.AttributedURIType))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Framework.Data.AttributedURIType))) {
                // Returns a new serializer on each call, separate from the one held in
                // TypedSerializers. Any other type gets null.
                return new Ion.Framework.UnitDiscovery.Serializers.AttributedURIType.AttributedURITypeSerializer();
            }
            return null;
        }
    }
}
