/*
 * Describes, for the GetZeroConfigurationResponse type alone, which read method, write method and
 * typed serializer belong to its mapping key. The three tables are built on first access and
 * reused afterwards. CanSerialize and GetSerializer accept only that exact type, and the Reader
 * and Writer properties hand out new instances.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetZeroConfigurationResponse
{
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        private Hashtable readMethods;

        private Hashtable writeMethods;

        private Hashtable typedSerializers;

        /// <summary>
        /// The key joins the type name, the namespace and the mapping flags; the value names the
        /// reader's entry method to invoke.
        /// </summary>
        public override Hashtable ReadMethods
        {
            get
            {
                if (this.readMethods == null)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable["Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read6_GetZeroConfigurationResponse";
                    // The table is stored only if no other access has already stored one;
                    // otherwise the table just built is discarded and the stored one is returned.
                    if (this.readMethods == null)
                    {
                        this.readMethods = hashtable;
                    }
                }
                return this.readMethods;
            }
        }

        public override Hashtable WriteMethods
        {
            get
            {
                if (this.writeMethods == null)
                {
                    Hashtable hashtable = new Hashtable();
                    // The write key matches the read key, and its value names the writer's entry
                    // method for the same mapping.
                    hashtable["Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write6_GetZeroConfigurationResponse";
                    if (this.writeMethods == null)
                    {
                        this.writeMethods = hashtable;
                    }
                }
                return this.writeMethods;
            }
        }

        public override Hashtable TypedSerializers
        {
            get
            {
                if (this.typedSerializers == null)
                {
                    Hashtable hashtable = new Hashtable();
                    // The serializer placed here is created once and returned on every later
                    // lookup through this table, unlike GetSerializer, which makes a new one per
                    // call.
                    hashtable.Add("Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetZeroConfigurationResponseSerializer());
                    if (this.typedSerializers == null)
                    {
                        this.typedSerializers = hashtable;
                    }
                }
                return this.typedSerializers;
            }
        }

        public override Boolean CanSerialize(Type type)
        {
            // Only the exact type matches; a subclass of GetZeroConfigurationResponse is reported
            // as not serializable.
            if (type == typeof(Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call, and null for any type other than
        /// GetZeroConfigurationResponse.
        /// </summary>
        public override XmlSerializer GetSerializer(Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse))
            {
                return new GetZeroConfigurationResponseSerializer();
            }
            return null;
        }

        public override XmlSerializationReader Reader
        {
            // Each access creates a new reader, so no parsing state is shared between callers.
            get { return new XmlSerializationReaderGetZeroConfigurationResponse();}
        }

        public override XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterGetZeroConfigurationResponse();}
        }
    }
}
