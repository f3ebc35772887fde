/*
 * Tells XmlSerializer which reader, writer and serializer handle RelatesToType. ReadMethods,
 * WriteMethods and TypedSerializers share one key, built from the type name, the addressing
 * namespace and the RelatesTo element name, and map it to Read3_RelatesTo, Write3_RelatesTo and a
 * RelatesToTypeSerializer. Only the exact type RelatesToType is accepted.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.RelatesToType {
    using System;
    using System.Xml.Serialization;
    using System.Collections;

    /// <summary>
    ///<para>
    /// XmlSerializerContract - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {

        private Hashtable _readMethods;
        
        private Hashtable _writeMethods;
        
        private Hashtable _typedSerializers;
        
        /// <summary>
        /// A new reader on each access, so no read state carries over between calls.
        /// </summary>
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderRelatesToType();
            }
        }
        
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterRelatesToType();
            }
        }
        
        /// <summary>
        /// Built on first use and filled before it is stored in the field; concurrent first calls
        /// may each build a table, and one is kept.
        /// </summary>
        public override Hashtable ReadMethods {
            get {
                if ((_readMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    // This key must match the ones in WriteMethods and TypedSerializers for the
                    // three lookups to line up.
                    _tmp["Ion.Framework.Data.RelatesToType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RelatesTo:False:"] = "Read3_RelatesTo";
                    if ((_readMethods == null)) {
                        _readMethods = _tmp;
                    }
                }
                return _readMethods;
            }
        }
        
        public override Hashtable WriteMethods {
            get {
                if ((_writeMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    _tmp["Ion.Framework.Data.RelatesToType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RelatesTo:False:"] = "Write3_RelatesTo";
                    if ((_writeMethods == null)) {
                        _writeMethods = _tmp;
                    }
                }
                return _writeMethods;
            }
        }
        
        public override Hashtable TypedSerializers {
            get {
                if ((_typedSerializers == null)) {
                    Hashtable _tmp = new Hashtable();
                    // The cached table holds one serializer instance, while GetSerializer returns
                    // a new one on each call.
                    _tmp.Add("Ion.Framework.Data.RelatesToType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RelatesTo:False:", new RelatesToTypeSerializer());
                    if ((_typedSerializers == null)) {
                        _typedSerializers = _tmp;
                    }
                }
                return _typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type match only; subclasses return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Framework.Data.RelatesToType))) {
                return true;
            }
            return false;
        }
        
        public override XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Framework.Data.RelatesToType))) {
                return new RelatesToTypeSerializer();
            }
            // Any other type gets null, which callers must handle.
            return null;
        }
    }
}
