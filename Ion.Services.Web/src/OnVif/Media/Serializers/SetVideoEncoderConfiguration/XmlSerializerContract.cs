/*
 * Describes the SetVideoEncoderConfiguration serializer to the XmlSerializer infrastructure. It
 * hands out new reader and writer instances and maps a single key for the request root to its read
 * method name, its write method name and a serializer instance. It also reports which type it
 * supports, and its three tables are built on first access and then reused.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetVideoEncoderConfiguration {
    using System.Xml.Serialization;
    using System;
    using System.Collections;
    using System.Xml;
    
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Cached lookup tables, each null until its property is first read.
        /// </summary>
        private Hashtable readMethods;
        
        private Hashtable writeMethods;
        
        private Hashtable typedSerializers;
        
        /// <summary>
        /// Each access returns a new reader, so callers never share reader state; Writer behaves
        /// the same way.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetVideoEncoderConfiguration();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetVideoEncoderConfiguration();
            }
        }
        
        /// <summary>
        /// The key string is identical in all three tables, so they must be changed together if the
        /// root type or its namespace changes.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read76_SetVideoEncoderConfiguration";
                    // The table is filled before it is stored in the field; if another call stored
                    // a table in the meantime, that table is kept and this one is dropped.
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
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write76_SetVideoEncoderConfiguration";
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
                    Hashtable _tmp = new Hashtable();
                    // Add is used here instead of the indexer, which makes no difference because
                    // the table is new and empty.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:", new SetVideoEncoderConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact request type is supported, so a derived type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the supported type and null for any other
        /// type, in line with CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration))) {
                return new SetVideoEncoderConfigurationSerializer();
            }
            return null;
        }
    }
}
