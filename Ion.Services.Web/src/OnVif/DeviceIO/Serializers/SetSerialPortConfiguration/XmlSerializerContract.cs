/*
 * Supplies the XmlSerializer infrastructure with the reader, writer and serializer for
 * SetSerialPortConfiguration. Reader and Writer return new instances on each access. The three
 * tables each map one type key: to the name of the read entry point, to the name of the write
 * entry point, and to a serializer instance. CanSerialize and GetSerializer recognise only that
 * one type.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SetSerialPortConfiguration
{
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderSetSerialPortConfiguration();
            }
        }

        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterSetSerialPortConfiguration();
            }
        }

        private System.Collections.Hashtable readMethods;

        /// <remarks/>
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is built on first read and cached in the field. The second null check
                // keeps a table already stored from being replaced by this one.
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The same key string is used in all three tables. Here it maps to the name of
                    // the Read7 entry point.
                    _tmp[@"Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration:http://www.onvif.org/ver10/deviceIO/wsdl::False:"] = @"Read7_SetSerialPortConfiguration";
                    if (readMethods == null)
                    {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }

        private System.Collections.Hashtable writeMethods;

        /// <remarks/>
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Same key, mapped to the name of the public writer entry point
                    // Write7_SetSerialPortConfiguration.
                    _tmp[@"Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration:http://www.onvif.org/ver10/deviceIO/wsdl::False:"] = @"Write7_SetSerialPortConfiguration";
                    if (writeMethods == null)
                    {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }

        private System.Collections.Hashtable typedSerializers;

        /// <remarks/>
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is used rather than the indexer; the table is new at this point, so the
                    // key cannot already exist.
                    _tmp.Add(@"Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration:http://www.onvif.org/ver10/deviceIO/wsdl::False:", new SetSerialPortConfigurationSerializer());
                    if (typedSerializers == null)
                    {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }

        /// <remarks/>
        public override System.Boolean CanSerialize(System.Type type)
        {
            // The type comparison is exact, so a subclass of SetSerialPortConfiguration is not
            // accepted.
            if (type == typeof(Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration)) return true;
            return false;
        }

        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Returns a new serializer on each call, and null for any other type.
            if (type == typeof(Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration)) return new SetSerialPortConfigurationSerializer();
            return null;
        }
    }
}
