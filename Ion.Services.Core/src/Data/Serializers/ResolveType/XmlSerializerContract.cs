/*
 * Implements the XmlSerializerImplementation contract for ResolveType only, so XmlSerializer
 * machinery can look up the Resolve reader, writer and ResolveTypeSerializer. All three tables
 * share one key, made of the type name, the discovery namespace, the element name Resolve and a
 * False flag. That key maps to the read method name, the write method name and a serializer
 * instance.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Xml;
using Ion.Services.Core.Data.Serializers.ResolveType;

namespace Ion.Services.Core.Data.Serializers.ResolveType {
    
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access builds a new reader, so callers share no parsing state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderResolveType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterResolveType();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key must match the one used in WriteMethods and TypedSerializers; the
                    // value is the name of the method to call.
                    _tmp[@"Ion.Services.Core.Data.ResolveType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Resolve:False:"] = @"Read7_Resolve";
                    // The table is filled in a local and stored only if the field is still null,
                    // so a caller sees either no table or a complete one. Concurrent first calls
                    // may each build a table.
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
                    _tmp[@"Ion.Services.Core.Data.ResolveType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Resolve:False:"] = @"Write7_Resolve";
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
                    // One ResolveTypeSerializer instance is cached here and shared by later
                    // lookups, while GetSerializer returns a new one each time.
                    _tmp.Add(@"Ion.Services.Core.Data.ResolveType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Resolve:False:", new ResolveTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact ResolveType type matches; a subclass returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.ResolveType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Any other type returns null, matching CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.ResolveType))) {
                return new ResolveTypeSerializer();
            }
            return null;
        }
    }
}
