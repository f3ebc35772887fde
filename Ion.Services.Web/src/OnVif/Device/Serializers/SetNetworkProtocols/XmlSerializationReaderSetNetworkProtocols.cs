/*
 * Turns a SetNetworkProtocols element in the ONVIF device namespace into a SetNetworkProtocols
 * object holding an array of NetworkProtocol entries. Read7_SetNetworkProtocols checks the root
 * and calls Read6_SetNetworkProtocols, which reads each NetworkProtocols child through
 * Read5_NetworkProtocol. That method parses Name through Read3_NetworkProtocolType, reads Enabled
 * and repeated Port values directly, reads Extension through Read4_NetworkProtocolExtension, and
 * keeps unknown attributes as XmlAttribute nodes. The root and its NetworkProtocols children use
 * the device namespace, while the members inside each protocol use the schema namespace. InitIDs
 * must run first, because all name checks compare atomized strings by reference.
 */
using System.Xml.Serialization;
 
namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkProtocols {
    public class XmlSerializationReaderSetNetworkProtocols : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// The id fields hold the strings that InitIDs adds to the reader's name table, and they
        /// stay null until it runs.
        /// </summary>
        private string id9_Port;
        
        private string id7_Name;
        
        private string id4_NetworkProtocols;
        
        private string id1_SetNetworkProtocols;
        
        private string id10_Extension;
        
        private string id8_Enabled;
        
        private string id3_Item;
        
        private string id5_NetworkProtocol;
        
        private string id6_Item;
        
        private string id11_NetworkProtocolExtension;
        
        private string id2_Item;

        /// <summary>
        /// Returns null without throwing if the first content node is not an element, because
        /// UnknownNode only reports it; a root element with another name or namespace throws.
        /// </summary>
        public object Read7_SetNetworkProtocols()
        {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((object)(Reader.LocalName) == (object)(this.id1_SetNetworkProtocols) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))
                {
                    o = Read6_SetNetworkProtocols(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetNetworkProtocols");
            }
            return (object)o;
        }

        /// <summary>
        /// isNullable and checkType turn on xsi:nil and xsi:type handling;
        /// Read7_SetNetworkProtocols passes false for both.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.SetNetworkProtocols Read6_SetNetworkProtocols(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.SetNetworkProtocols o = new Ion.Services.Web.OnVif.Device.SetNetworkProtocols();
            // a_0 is a growable buffer and i_0 counts the filled slots. EnsureArrayIndex enlarges
            // a_0 when i_0 reaches its length, and ShrinkArray later copies out exactly i_0 items.
            Ion.Services.Web.OnVif.Common.NetworkProtocol[] a_0 = null;
            int i_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element still sets NetworkProtocols, here to null, because a_0 is
            // still null and ShrinkArray is told to allow null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.NetworkProtocols = ((Ion.Services.Web.OnVif.Common.NetworkProtocol[])ShrinkArray(a_0, i_0, typeof(Ion.Services.Web.OnVif.Common.NetworkProtocol), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // No paramsRead flag guards this branch, because NetworkProtocols may repeat;
                    // each occurrence appends one entry, so three children give i_0 = 3 and a
                    // three-element array.
                    if (((object)(Reader.LocalName) == (object)(this.id4_NetworkProtocols) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))
                    {
                        a_0 = (Ion.Services.Web.OnVif.Common.NetworkProtocol[])EnsureArrayIndex(a_0, i_0, typeof(Ion.Services.Web.OnVif.Common.NetworkProtocol));
                        a_0[i_0++] = Read5_NetworkProtocol(false, false);
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:NetworkProtocols");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:NetworkProtocols");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            // The buffer is trimmed to i_0 entries, or stays null when no NetworkProtocols child
            // appeared.
            o.NetworkProtocols = ((Ion.Services.Web.OnVif.Common.NetworkProtocol[])ShrinkArray(a_0, i_0, typeof(Ion.Services.Web.OnVif.Common.NetworkProtocol), true));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds one NetworkProtocol; the caller has already matched the element, so only
        /// xsi:type, when checkType is set, is checked here against NetworkProtocol in the schema
        /// namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkProtocol Read5_NetworkProtocol(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if ((((object)(xsiType.Name) != (object)(this.id5_NetworkProtocol)) || ((object)(xsiType.Namespace) != (object)(this.id6_Item))))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.NetworkProtocol o = new Ion.Services.Web.OnVif.Common.NetworkProtocol();
            int[] a_1 = null;
            int i_1 = 0;
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            // Flags 0, 1 and 3 allow Name, Enabled and Extension only once each, so a repeat goes
            // to UnknownNode; Port has no flag because it may repeat.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Each attribute other than an xmlns declaration is read as an XmlAttribute
                    // node and kept for AnyAttr rather than rejected.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_9 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute));
                    a_9[ca_9++] = attr;
                }
            }
            o.Port = ((int[])ShrinkArray(a_1, i_1, typeof(int), true));
            o.AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true));
            Reader.MoveToElement();
            // For a self-closing element Port is null, because no Port child can exist; AnyAttr
            // holds the collected attributes, or null if there were none.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Port = ((int[])ShrinkArray(a_1, i_1, typeof(int), true));
                o.AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_1 = 0;
            int readerCount_1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id7_Name) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))
                    {
                        // The text must match HTTP, HTTPS or RTSP exactly, so http or a value with
                        // surrounding spaces throws from Read3_NetworkProtocolType.
                        o.Name = Read3_NetworkProtocolType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id8_Enabled) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))
                    {
                        o.Enabled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id9_Port) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))
                    {
                        a_1 = (int[])EnsureArrayIndex(a_1, i_1, typeof(int));
                        // XmlConvert.ToInt32 throws on non-numeric text or a value outside the
                        // Int32 range, which fails the whole read. Two Port elements 80 and 8080
                        // give the array {80, 8080} in document order.
                        a_1[i_1++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)(this.id10_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))
                    {
                        // Extension is a nested element, so Read4_NetworkProtocolExtension
                        // advances the reader past it instead of ReadElementString.
                        o.Extension = Read4_NetworkProtocolExtension(false, false);
                        paramsRead[3] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                // Stops with an error if a pass did not advance the reader, which prevents an
                // endless loop on a node that nothing consumes.
                CheckReaderCount(ref whileIterations_1, ref readerCount_1);
            }
            o.Port = ((int[])ShrinkArray(a_1, i_1, typeof(int), true));
            o.AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Keeps every child element of Extension, whatever its name or namespace, as an XmlElement
        /// in Any; attributes other than xmlns declarations are reported as unknown rather than
        /// kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkProtocolExtension Read4_NetworkProtocolExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if ((((object)(xsiType.Name) != (object)(this.id11_NetworkProtocolExtension)) || ((object)(xsiType.Namespace) != (object)(this.id6_Item))))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.NetworkProtocolExtension o = new Ion.Services.Web.OnVif.Common.NetworkProtocolExtension();
            System.Xml.XmlElement[] a_0 = null;
            int i_0 = 0;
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
                o.Any = ((System.Xml.XmlElement[])ShrinkArray(a_0, i_0, typeof(System.Xml.XmlElement), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, i_0, typeof(System.Xml.XmlElement));
                    // ReadXmlNode reads the whole child subtree into one node and advances the
                    // reader past it.
                    a_0[i_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    // Text or other non-element content is reported with no expected names listed.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.Any = ((System.Xml.XmlElement[])ShrinkArray(a_0, i_0, typeof(System.Xml.XmlElement), true));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps element text to a NetworkProtocolType; any text other than the three listed names
        /// throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkProtocolType Read3_NetworkProtocolType(string s)
        {
            switch (s)
            {
                case @"HTTP": return Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTP;
                case @"HTTPS": return Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTPS;
                case @"RTSP": return Ion.Services.Web.OnVif.Common.NetworkProtocolType.RTSP;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.NetworkProtocolType));
            }
        }

        protected override void InitCallbacks()
        {
        }
        
        /// <summary>
        /// Adding each name to the reader's own NameTable returns the same instances the reader
        /// yields for matching names, so they can be compared by reference; id6_Item is the schema
        /// namespace and id2_Item the device namespace.
        /// </summary>
        protected override void InitIDs()
        {
            this.id9_Port = Reader.NameTable.Add(@"Port");
            this.id7_Name = Reader.NameTable.Add(@"Name");
            this.id4_NetworkProtocols = Reader.NameTable.Add(@"NetworkProtocols");
            this.id1_SetNetworkProtocols = Reader.NameTable.Add(@"SetNetworkProtocols");
            this.id10_Extension = Reader.NameTable.Add(@"Extension");
            this.id8_Enabled = Reader.NameTable.Add(@"Enabled");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id5_NetworkProtocol = Reader.NameTable.Add(@"NetworkProtocol");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id11_NetworkProtocolExtension = Reader.NameTable.Add(@"NetworkProtocolExtension");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
        }
    }
}
