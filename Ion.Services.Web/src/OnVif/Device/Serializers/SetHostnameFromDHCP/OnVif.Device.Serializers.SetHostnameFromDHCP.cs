using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Collections;
using System.Xml.Schema;
using System.Xml;
using System.ComponentModel;
using Ion.Services.Web.OnVif.Device;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetHostnameFromDHCP
{


    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.6.1080.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderSetHostnameFromDHCP();
            }
        }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterSetHostnameFromDHCP();
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                if ((this.readMethods == null))
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read3_SetHostnameFromDHCP";
                    if ((this.readMethods == null))
                    {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if ((this.writeMethods == null))
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write3_SetHostnameFromDHCP";
                    if ((this.writeMethods == null))
                    {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if ((this.typedSerializers == null))
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP:http://www.onvif.org/ver10/device/wsdl::False:", new SetHostnameFromDHCPSerializer());
                    if ((this.typedSerializers == null))
                    {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        /// <remarks/>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP)))
            {
                return true;
            }
            return false;
        }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP)))
            {
                return new Ion.Services.Web.OnVif.Device.Serializers.SetHostnameFromDHCP.SetHostnameFromDHCPSerializer();
            }
            return null;
        }
    }
}
