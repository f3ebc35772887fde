using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Xml.Schema;
using System.Xml;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Ion.Services.Web.OnVif.Device;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetDiscoveryMode
{


    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.6.1080.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class XmlSerializationWriterSetDiscoveryMode : System.Xml.Serialization.XmlSerializationWriter
    {

        /// <remarks/>
        public void Write4_SetDiscoveryMode(object o)
        {
            WriteStartDocument();
            if ((o == null))
            {
                WriteEmptyTag(@"SetDiscoveryMode", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            this.Write3_SetDiscoveryMode(@"SetDiscoveryMode", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetDiscoveryMode)o), false, false);
        }

        private void Write3_SetDiscoveryMode(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetDiscoveryMode o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Device.SetDiscoveryMode))))
                throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            WriteElementString(@"DiscoveryMode", @"http://www.onvif.org/ver10/device/wsdl", this.Write1_DiscoveryMode(((global::Ion.Services.Web.OnVif.Device.DiscoveryMode)o.@DiscoveryMode)));
            WriteEndElement(o);
        }

        private string Write1_DiscoveryMode(DiscoveryMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Device.DiscoveryMode.Discoverable:
                    s = @"Discoverable";
                    break;
                case global::Ion.Services.Web.OnVif.Device.DiscoveryMode.NonDiscoverable:
                    s = @"NonDiscoverable";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Device.DiscoveryMode");
            }
            return s;
        }

        /// <remarks/>
        protected override void InitCallbacks()
        {
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.6.1080.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class XmlSerializationReaderSetDiscoveryMode : System.Xml.Serialization.XmlSerializationReader
    {
        private string id2_Item;

        private string id3_Item;

        private string id4_DiscoveryMode;

        private string id1_SetDiscoveryMode;

        /// <remarks/>
        public object Read4_SetDiscoveryMode()
        {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((object)Reader.LocalName == (object)this.id1_SetDiscoveryMode && (object)Reader.NamespaceURI == (object)this.id2_Item))
                {
                    o = this.Read3_SetDiscoveryMode(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetDiscoveryMode");
            }
            return (object)o;
        }

        private global::Ion.Services.Web.OnVif.Device.SetDiscoveryMode Read3_SetDiscoveryMode(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Device.SetDiscoveryMode o;
            o = new global::Ion.Services.Web.OnVif.Device.SetDiscoveryMode();
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id4_DiscoveryMode && (object)Reader.NamespaceURI == (object)this.id2_Item))
                    {
                        o.@DiscoveryMode = this.Read1_DiscoveryMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:DiscoveryMode");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:DiscoveryMode");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ReadEndElement();
            return o;
        }

        private global::Ion.Services.Web.OnVif.Device.DiscoveryMode Read1_DiscoveryMode(string s)
        {
            switch (s)
            {
                case @"Discoverable":
                    return global::Ion.Services.Web.OnVif.Device.DiscoveryMode.Discoverable;
                case @"NonDiscoverable":
                    return global::Ion.Services.Web.OnVif.Device.DiscoveryMode.NonDiscoverable;
                default:
                    throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Device.DiscoveryMode));
            }
        }

        /// <remarks/>
        protected override void InitCallbacks()
        {
        }

        /// <remarks/>
        protected override void InitIDs()
        {
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id4_DiscoveryMode = Reader.NameTable.Add(@"DiscoveryMode");
            this.id1_SetDiscoveryMode = Reader.NameTable.Add(@"SetDiscoveryMode");
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.6.1080.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetDiscoveryMode();
        }

        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetDiscoveryMode();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.6.1080.0")]
    public sealed class SetDiscoveryModeSerializer : XmlSerializer1
    {

        /// <remarks/>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"SetDiscoveryMode", @"http://www.onvif.org/ver10/device/wsdl");
        }

        /// <remarks/>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetDiscoveryMode)writer).Write4_SetDiscoveryMode(objectToSerialize);
        }

        /// <remarks/>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetDiscoveryMode)reader).Read4_SetDiscoveryMode();
        }
    }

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
                return new XmlSerializationReaderSetDiscoveryMode();
            }
        }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterSetDiscoveryMode();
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
                    _tmp["Ion.Services.Web.OnVif.Device.SetDiscoveryMode:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read4_SetDiscoveryMode";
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
                    _tmp["Ion.Services.Web.OnVif.Device.SetDiscoveryMode:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write4_SetDiscoveryMode";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Device.SetDiscoveryMode:http://www.onvif.org/ver10/device/wsdl::False:", new SetDiscoveryModeSerializer());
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
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetDiscoveryMode)))
            {
                return true;
            }
            return false;
        }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetDiscoveryMode)))
            {
                return new Ion.Services.Web.OnVif.Device.Serializers.SetDiscoveryMode.SetDiscoveryModeSerializer();
            }
            return null;
        }
    }
}
