using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Xml.Schema;
using Ion.Services.Web.OnVif.Common;
using System.Xml;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Ion.Services.Web.OnVif.Device;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetDNS
{


    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.6.1080.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class XmlSerializationWriterSetDNS : System.Xml.Serialization.XmlSerializationWriter
    {

        /// <remarks/>
        public void Write6_SetDNS(object o)
        {
            WriteStartDocument();
            if ((o == null))
            {
                WriteEmptyTag(@"SetDNS", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            this.Write5_SetDNS(@"SetDNS", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetDNS)o), false, false);
        }

        private void Write5_SetDNS(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetDNS o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Device.SetDNS))))
                throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            WriteElementStringRaw(@"FromDHCP", @"http://www.onvif.org/ver10/device/wsdl", System.Xml.XmlConvert.ToString(((bool)o.@FromDHCP)));
            global::System.String[] a_1 = ((global::System.String[])o.@SearchDomain);
            if ((a_1 != null))
            {
                for (int ia = 0; (ia < a_1.Length); ia++)
                {
                    WriteElementString(@"SearchDomain", @"http://www.onvif.org/ver10/device/wsdl", ((global::System.String)a_1[ia]));
                }
            }
            global::Ion.Services.Web.OnVif.Common.IPAddress[] a_3 = ((global::Ion.Services.Web.OnVif.Common.IPAddress[])o.@DNSManual);
            if ((a_3 != null))
            {
                for (int ia = 0; (ia < a_3.Length); ia++)
                {
                    this.Write4_IPAddress(@"DNSManual", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.IPAddress)a_3[ia]), false, false);
                }
            }
            WriteEndElement(o);
        }

        private void Write4_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.IPAddress))))
                throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", this.Write3_IPType(o.@Type));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@IPv4Address));
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@IPv6Address));
            WriteEndElement(o);
        }

        private string Write3_IPType(global::Ion.Services.Web.OnVif.Common.IPType v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4:
                    s = @"IPv4";
                    break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6:
                    s = @"IPv6";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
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
    public class XmlSerializationReaderSetDNS : System.Xml.Serialization.XmlSerializationReader
    {
        private string id8_Item;

        private string id3_Item;

        private string id6_DNSManual;

        private string id4_FromDHCP;

        private string id1_SetDNS;

        private string id10_IPv4Address;

        private string id11_IPv6Address;

        private string id7_IPAddress;

        private string id2_Item;

        private string id9_Type;

        private string id5_SearchDomain;

        /// <remarks/>
        public object Read6_SetDNS()
        {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((object)Reader.LocalName == (object)this.id1_SetDNS && (object)Reader.NamespaceURI == (object)this.id2_Item))
                {
                    o = this.Read5_SetDNS(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetDNS");
            }
            return (object)o;
        }

        private global::Ion.Services.Web.OnVif.Device.SetDNS Read5_SetDNS(bool isNullable, bool checkType)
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
            global::Ion.Services.Web.OnVif.Device.SetDNS o;
            o = new global::Ion.Services.Web.OnVif.Device.SetDNS();
            global::System.String[] a_1 = null;
            int ca_1 = 0;
            global::Ion.Services.Web.OnVif.Common.IPAddress[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[3];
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
                o.@SearchDomain = ((global::System.String[])ShrinkArray(a_1, ca_1, typeof(global::System.String), true));
                o.@DNSManual = ((global::Ion.Services.Web.OnVif.Common.IPAddress[])ShrinkArray(a_3, ca_3, typeof(global::Ion.Services.Web.OnVif.Common.IPAddress), true));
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
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id4_FromDHCP && (object)Reader.NamespaceURI == (object)this.id2_Item))
                    {
                        o.@FromDHCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((object)Reader.LocalName == (object)this.id5_SearchDomain && (object)Reader.NamespaceURI == (object)this.id2_Item)
                    {
                        a_1 = ((global::System.String[])EnsureArrayIndex(a_1, ca_1, typeof(global::System.String)));
                        a_1[ca_1++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else if ((object)Reader.LocalName == (object)this.id6_DNSManual && (object)Reader.NamespaceURI == (object)this.id2_Item)
                    {
                        a_3 = ((global::Ion.Services.Web.OnVif.Common.IPAddress[])EnsureArrayIndex(a_3, ca_3, typeof(global::Ion.Services.Web.OnVif.Common.IPAddress)));
                        a_3[ca_3++] = this.Read4_IPAddress(false, false);
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:FromDHCP, http://www.onvif.org/ver10/device/wsdl:SearchDomain, http://www.onvif.org/ver10/device/wsdl:DNSManual");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:FromDHCP, http://www.onvif.org/ver10/device/wsdl:SearchDomain, http://www.onvif.org/ver10/device/wsdl:DNSManual");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.@SearchDomain = ((global::System.String[])ShrinkArray(a_1, ca_1, typeof(global::System.String), true));
            o.@DNSManual = ((global::Ion.Services.Web.OnVif.Common.IPAddress[])ShrinkArray(a_3, ca_3, typeof(global::Ion.Services.Web.OnVif.Common.IPAddress), true));
            ReadEndElement();
            return o;
        }

        private global::Ion.Services.Web.OnVif.Common.IPAddress Read4_IPAddress(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)this.id7_IPAddress && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)this.id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new global::Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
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
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id9_Type && (object)Reader.NamespaceURI == (object)this.id8_Item))
                    {
                        o.@Type = this.Read3_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id10_IPv4Address && (object)Reader.NamespaceURI == (object)this.id8_Item))
                    {
                        o.@IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id11_IPv6Address && (object)Reader.NamespaceURI == (object)this.id8_Item))
                    {
                        o.@IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            ReadEndElement();
            return o;
        }

        private global::Ion.Services.Web.OnVif.Common.IPType Read3_IPType(string s)
        {
            switch (s)
            {
                case @"IPv4":
                    return global::Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6":
                    return global::Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.IPType));
            }
        }

        /// <remarks/>
        protected override void InitCallbacks()
        {
        }

        /// <remarks/>
        protected override void InitIDs()
        {
            this.id8_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id6_DNSManual = Reader.NameTable.Add(@"DNSManual");
            this.id4_FromDHCP = Reader.NameTable.Add(@"FromDHCP");
            this.id1_SetDNS = Reader.NameTable.Add(@"SetDNS");
            this.id10_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            this.id11_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            this.id7_IPAddress = Reader.NameTable.Add(@"IPAddress");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            this.id9_Type = Reader.NameTable.Add(@"Type");
            this.id5_SearchDomain = Reader.NameTable.Add(@"SearchDomain");
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.6.1080.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetDNS();
        }

        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetDNS();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.6.1080.0")]
    public sealed class SetDNSSerializer : XmlSerializer1
    {

        /// <remarks/>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"SetDNS", @"http://www.onvif.org/ver10/device/wsdl");
        }

        /// <remarks/>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetDNS)writer).Write6_SetDNS(objectToSerialize);
        }

        /// <remarks/>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetDNS)reader).Read6_SetDNS();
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
                return new XmlSerializationReaderSetDNS();
            }
        }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterSetDNS();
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
                    _tmp["Ion.Services.Web.OnVif.Device.SetDNS:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read6_SetDNS";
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
                    _tmp["Ion.Services.Web.OnVif.Device.SetDNS:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write6_SetDNS";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Device.SetDNS:http://www.onvif.org/ver10/device/wsdl::False:", new SetDNSSerializer());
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
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetDNS)))
            {
                return true;
            }
            return false;
        }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetDNS)))
            {
                return new Ion.Services.Web.OnVif.Device.Serializers.SetDNS.SetDNSSerializer();
            }
            return null;
        }
    }
}
