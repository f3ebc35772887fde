/*
 * Tells XmlSerializer which reader, writer and serializer handle ReferenceParametersType. All
 * three tables use the same key, so a lookup in ReadMethods, WriteMethods or TypedSerializers
 * finds the matching Read3 method name, Write3 method name or serializer. Only the exact type
 * ReferenceParametersType is accepted.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ReferenceParametersType {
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
        /// A fresh reader on each access, so no read state is shared between calls.
        /// </summary>
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderReferenceParametersType();
            }
        }
        
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterReferenceParametersType();
            }
        }
        
        /// <summary>
        /// Builds the table on first use and fills it before assigning it to the field; concurrent
        /// first calls may each build one, and one of them is kept.
        /// </summary>
        public override Hashtable ReadMethods {
            get {
                if ((_readMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    _tmp["Ion.Framework.Data.ReferenceParametersType::"] = "Read3_ReferenceParametersType";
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
                    _tmp["Ion.Framework.Data.ReferenceParametersType::"] = "Write3_ReferenceParametersType";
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
                    // The cached table holds one serializer instance shared by every lookup, while
                    // GetSerializer creates a new one per call.
                    _tmp.Add("Ion.Framework.Data.ReferenceParametersType::", new ReferenceParametersTypeSerializer());
                    if ((_typedSerializers == null)) {
                        _typedSerializers = _tmp;
                    }
                }
                return _typedSerializers;
            }
        }
        
        /// <summary>
        /// Subclasses and all other types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Framework.Data.ReferenceParametersType))) {
                return true;
            }
            return false;
        }
        
        public override XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Framework.Data.ReferenceParametersType))) {
                return new ReferenceParametersTypeSerializer();
            }
            // Any other type gets null, which callers must handle.
            return null;
        }
    }
}
