/*
 * Publishes the SerialPortConfiguration serializer to XmlSerializer lookups, the same way the
 * GetServiceCapabilitiesResponse contract does. Every get returns a new reader and writer. The
 * method-name and typed-serializer tables are built on first use. Their single key is the type
 * name followed by two colons, with no namespace part.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SerialPortConfiguration {
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSerialPortConfiguration();
            }
        }
        
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSerialPortConfiguration();
            }
        }
        
        /// <summary>
        /// Filled before being stored, and stored only while the field is null; the key resolves to
        /// the reader method Read5_SerialPortConfiguration.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration::"] = "Read5_SerialPortConfiguration";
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
                    // The same key resolves to the writer method Write5_SerialPortConfiguration.
                    _tmp["Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration::"] = "Write5_SerialPortConfiguration";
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
                    _tmp.Add("Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration::", new SerialPortConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact SerialPortConfiguration type qualifies, and GetSerializer applies the
        /// same check.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Each call returns a new SerialPortConfigurationSerializer; any other type gets null.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration))) {
                return new SerialPortConfigurationSerializer();
            }
            return null;
        }
    }
}
