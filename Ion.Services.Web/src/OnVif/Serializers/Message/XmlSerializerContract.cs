/*
 * Supplies the serializer contract for the Common Message type in the ONVIF schema namespace. It
 * hands out XmlSerializationReaderMessage and XmlSerializationWriterMessage instances, names
 * Read9_Message and Write9_Message as the entry methods, and returns MessageSerializer for that
 * type. Its three tables share a single type key and are built once, on first access.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Ion.Services.Web.OnVif.Serializers.Message {
    using System.Xml.Serialization;
    
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access creates a new reader or writer instead of reusing one.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderMessage();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterMessage();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    // This key must stay identical to the ones in WriteMethods and
                    // TypedSerializers, and the value names the reader's entry method.
                    methods[@"Ion.Services.Web.OnVif.Common.Message:http://www.onvif.org/ver10/schema::False:"] = @"Read9_Message";
                    if ((this.readMethods == null)) {
                        this.readMethods = methods;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods[@"Ion.Services.Web.OnVif.Common.Message:http://www.onvif.org/ver10/schema::False:"] = @"Write9_Message";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = methods;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                // The MessageSerializer created here is cached, and later calls return the same
                // table and instance.
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable serializers = new System.Collections.Hashtable();
                    serializers.Add(@"Ion.Services.Web.OnVif.Common.Message:http://www.onvif.org/ver10/schema::False:", new MessageSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = serializers;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact Message type matches, so any other type, derived ones included, is
        /// refused here and gets null from GetSerializer.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Common.Message))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Common.Message))) {
                return new MessageSerializer();
            }
            return null;
        }
    }
}
