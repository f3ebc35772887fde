/*
 * Parses a GetZeroConfigurationResponse from XML into objects. Read6_GetZeroConfigurationResponse
 * checks the root element and calls Read5, which reads at most one ZeroConfiguration child through
 * Read4_NetworkZeroConfiguration. Read4 fills the interface token, enabled flag, address list and
 * extra attributes, and reads its Extension through Read3_Item. Read3 can hold further Additional
 * configurations, which go back through Read4, plus a deeper Extension read by Read2_Item. Element
 * and namespace names are compared by reference against strings that InitIDs places in the
 * reader's name table, so InitIDs must have run on the same reader before any Read method.
 */
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Device;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetZeroConfigurationResponse
{
    public class XmlSerializationReaderGetZeroConfigurationResponse : XmlSerializationReader
    {
        /// <summary>
        /// Each id field holds the name-table instance of one element name or namespace. InitIDs
        /// sets them, and the Read methods compare against them by reference.
        /// </summary>
        private string id1_GetZeroConfigurationResponse;

        private string id8_Enabled;

        private string id11_Item;

        private string id7_InterfaceToken;

        private string id10_Extension;

        private string id12_Additional;

        private string id4_ZeroConfiguration;

        private string id3_Item;

        private string id13_Item;

        private string id9_Addresses;

        private string id6_Item;

        private string id5_NetworkZeroConfiguration;

        private string id2_Item;

        /// <summary>
        /// Returns the parsed response, or null when the reader is not positioned on an element
        /// after skipping to content.
        /// </summary>
        public object Read6_GetZeroConfigurationResponse()
        {
            object response = null;
            base.Reader.MoveToContent();
            if (base.Reader.NodeType == XmlNodeType.Element)
            {
                // Reference equality is enough here because the reader returns names atomized in
                // the same name table that InitIDs filled.
                if ((object)base.Reader.LocalName == (object)this.id1_GetZeroConfigurationResponse && (object)base.Reader.NamespaceURI == (object)this.id2_Item)
                {
                    response = this.Read5_GetZeroConfigurationResponse(false, false);
                }
                else
                {
                    // A root element with any other name or namespace is an error rather than
                    // something to skip.
                    throw base.CreateUnknownNodeException();
                }
            }
            else
            {
                // Non-element content is handed to UnknownNode together with the expected
                // qualified name, and null is returned.
                base.UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:GetZeroConfigurationResponse");
            }
            return response;
        }

        /// <summary>
        /// Builds the response from the current element. The only caller passes false for both
        /// flags, so xsi:nil and xsi:type are not examined.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse Read5_GetZeroConfigurationResponse(bool isNullable, bool checkType)
        {
            XmlQualifiedName xmlQualifiedName = (checkType ? base.GetXsiType() : null);
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && xmlQualifiedName != null && ((object)xmlQualifiedName.Name != (object)this.id3_Item || (object)xmlQualifiedName.Namespace != (object)this.id2_Item))
            {
                throw base.CreateUnknownTypeException(xmlQualifiedName);
            }
            if (isNull)
            {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse getZeroConfigurationResponse = new Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse();
            // Holds one flag for the single-occurrence child. Once ZeroConfiguration has been
            // read, a repeat goes to UnknownNode instead of overwriting the first value.
            bool[] readFlags = new bool[1];
            // Namespace declarations are ignored; any other attribute on the response element is
            // reported as unknown and dropped.
            while (base.Reader.MoveToNextAttribute())
            {
                if (base.IsXmlnsAttribute(base.Reader.Name))
                {
                    continue;
                }
                else
                {
                    base.UnknownNode(getZeroConfigurationResponse, null);
                }
            }
            // Returns from the attribute list to the element itself, so IsEmptyElement and
            // ReadStartElement act on the element.
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                // A self-closing element has no children: Skip moves past it, and the response
                // keeps ZeroConfiguration as constructed.
                base.Reader.Skip();
                return getZeroConfigurationResponse;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            // The ReaderCount snapshot lets CheckReaderCount detect a loop whose iterations stop
            // advancing the reader.
            int readerCount = base.ReaderCount;
            // The loop ends at the closing tag or at end of input; MoveToContent at the bottom
            // skips whitespace and comments between children.
            while (base.Reader.NodeType != XmlNodeType.EndElement && base.Reader.NodeType != XmlNodeType.None)
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    if (!readFlags[0] && (object)base.Reader.LocalName == (object)this.id4_ZeroConfiguration && (object)base.Reader.NamespaceURI == (object)this.id2_Item)
                    {
                        getZeroConfigurationResponse.ZeroConfiguration = this.Read4_NetworkZeroConfiguration(false, false);
                        readFlags[0] = true;
                    }
                    else
                    {
                        base.UnknownNode(getZeroConfigurationResponse, "http://www.onvif.org/ver10/device/wsdl:ZeroConfiguration");
                    }
                }
                else
                {
                    base.UnknownNode(getZeroConfigurationResponse, "http://www.onvif.org/ver10/device/wsdl:ZeroConfiguration");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // Consumes the closing tag, leaving the caller's reader just after this element.
            base.ReadEndElement();
            return getZeroConfigurationResponse;
        }

        /// <summary>
        /// Reads one NetworkZeroConfiguration. It serves both the response's ZeroConfiguration and
        /// every Additional entry inside an extension.
        /// </summary>
        private NetworkZeroConfiguration Read4_NetworkZeroConfiguration(bool isNullable, bool checkType)
        {
            XmlQualifiedName xmlQualifiedName = (checkType ? base.GetXsiType() : null);
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && xmlQualifiedName != null && ((object)xmlQualifiedName.Name != (object)this.id5_NetworkZeroConfiguration || (object)xmlQualifiedName.Namespace != (object)this.id6_Item))
            {
                throw base.CreateUnknownTypeException(xmlQualifiedName);
            }
            if (isNull)
            {
                return null;
            }
            NetworkZeroConfiguration networkZeroConfiguration = new NetworkZeroConfiguration();
            // Addresses and extra attributes are gathered in buffers. EnsureArrayIndex grows these
            // buffers, and ShrinkArray trims them to the counted length.
            string[] addresses = null;
            int addressCount = 0;
            XmlAttribute[] anyAttributes = null;
            int anyAttributeCount = 0;
            bool[] readFlags = new bool[5];
            while (base.Reader.MoveToNextAttribute())
            {
                if (base.IsXmlnsAttribute(base.Reader.Name))
                {
                    continue;
                }
                else
                {
                    // Unlike the other readers here, this one keeps extra attributes: each is
                    // loaded as an XmlAttribute and appended to the buffer that becomes AnyAttr.
                    XmlAttribute xmlAttribute = (XmlAttribute)base.Document.ReadNode(base.Reader);
                    base.ParseWsdlArrayType(xmlAttribute);
                    anyAttributes = (XmlAttribute[])base.EnsureArrayIndex(anyAttributes, anyAttributeCount, typeof(XmlAttribute));
                    anyAttributes[anyAttributeCount++] = xmlAttribute;
                }
            }
            // The arrays are stored before the empty-element check. ShrinkArray leaves a property
            // null when its buffer was never allocated, so an element without extra attributes
            // gets AnyAttr null rather than an empty array.
            networkZeroConfiguration.Addresses = (string[])base.ShrinkArray(addresses, addressCount, typeof(string), true);
            networkZeroConfiguration.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttributeCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                // A self-closing element returns with only its attributes set: no token, no
                // addresses, and Enabled left as constructed.
                base.Reader.Skip();
                networkZeroConfiguration.Addresses = (string[])base.ShrinkArray(addresses, addressCount, typeof(string), true);
                networkZeroConfiguration.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttributeCount, typeof(XmlAttribute), true);
                return networkZeroConfiguration;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while (base.Reader.NodeType != XmlNodeType.EndElement && base.Reader.NodeType != XmlNodeType.None)
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    // InterfaceToken, Enabled and Extension are each taken once. A second copy of
                    // any of them fails every test below and reaches UnknownNode.
                    if (!readFlags[0] && (object)base.Reader.LocalName == (object)this.id7_InterfaceToken && (object)base.Reader.NamespaceURI == (object)this.id6_Item)
                    {
                        // ReadElementString returns the text content and moves past the end tag;
                        // an element with child elements inside raises an XmlException.
                        networkZeroConfiguration.InterfaceToken = base.Reader.ReadElementString();
                        readFlags[0] = true;
                    }
                    else
                    {
                        if (!readFlags[1] && (object)base.Reader.LocalName == (object)this.id8_Enabled && (object)base.Reader.NamespaceURI == (object)this.id6_Item)
                        {
                            // XmlConvert.ToBoolean accepts true, false, 1 and 0, so
                            // <Enabled>1</Enabled> yields true; any other text throws
                            // FormatException.
                            networkZeroConfiguration.Enabled = XmlConvert.ToBoolean(base.Reader.ReadElementString());
                            readFlags[1] = true;
                        }
                        else
                        {
                            // Addresses has no flag because it repeats; each occurrence appends
                            // one entry, so three Addresses elements give an array of three.
                            if ((object)base.Reader.LocalName == (object)this.id9_Addresses && (object)base.Reader.NamespaceURI == (object)this.id6_Item)
                            {
                                addresses = (string[])base.EnsureArrayIndex(addresses, addressCount, typeof(string));
                                // CollapseWhitespace trims the value and folds runs of inner
                                // whitespace into single spaces, so " a  b " is stored as "a b".
                                addresses[addressCount++] = base.CollapseWhitespace(base.Reader.ReadElementString());
                            }
                            else
                            {
                                if (!readFlags[3] && (object)base.Reader.LocalName == (object)this.id10_Extension && (object)base.Reader.NamespaceURI == (object)this.id6_Item)
                                {
                                    // Read3_Item may call back into this method for its Additional
                                    // entries, so nesting depth follows the document.
                                    networkZeroConfiguration.Extension = this.Read3_Item(false, false);
                                    readFlags[3] = true;
                                }
                                else
                                {
                                    // Elements with other names or namespaces are passed to
                                    // UnknownNode along with the list of expected names.
                                    base.UnknownNode(networkZeroConfiguration, "http://www.onvif.org/ver10/schema:InterfaceToken, http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Addresses, http://www.onvif.org/ver10/schema:Extension");
                                }
                            }
                        }
                    }
                }
                else
                {
                    base.UnknownNode(networkZeroConfiguration, "http://www.onvif.org/ver10/schema:InterfaceToken, http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Addresses, http://www.onvif.org/ver10/schema:Extension");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // The final trimmed arrays replace the ones stored before the loop, and now include
            // the addresses read from child elements.
            networkZeroConfiguration.Addresses = (string[])base.ShrinkArray(addresses, addressCount, typeof(string), true);
            networkZeroConfiguration.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttributeCount, typeof(XmlAttribute), true);
            // Called only after the loop has stopped on an end tag or end of input, to consume
            // this element's closing tag.
            base.ReadEndElement();
            return networkZeroConfiguration;
        }

        /// <summary>
        /// Reads the first-level extension: repeated Additional configurations, at most one nested
        /// Extension, and any other child element kept as raw XML in Any.
        /// </summary>
        private NetworkZeroConfigurationExtension Read3_Item(bool isNullable, bool checkType)
        {
            XmlQualifiedName xmlQualifiedName = (checkType ? base.GetXsiType() : null);
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && xmlQualifiedName != null && ((object)xmlQualifiedName.Name != (object)this.id11_Item || (object)xmlQualifiedName.Namespace != (object)this.id6_Item))
            {
                throw base.CreateUnknownTypeException(xmlQualifiedName);
            }
            if (isNull)
            {
                return null;
            }
            NetworkZeroConfigurationExtension networkZeroConfigurationExtension = new NetworkZeroConfigurationExtension();
            XmlElement[] anyElements = null;
            int anyElementCount = 0;
            NetworkZeroConfiguration[] additional = null;
            int additionalCount = 0;
            bool[] readFlags = new bool[3];
            while (base.Reader.MoveToNextAttribute())
            {
                if (base.IsXmlnsAttribute(base.Reader.Name))
                {
                    continue;
                }
                else
                {
                    // Attributes on the extension element are not kept; anything other than a
                    // namespace declaration is reported to UnknownNode.
                    base.UnknownNode(networkZeroConfigurationExtension, null);
                }
            }
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                // A self-closing extension returns with Additional and Any both null, because
                // neither buffer was allocated.
                networkZeroConfigurationExtension.Additional = (NetworkZeroConfiguration[])base.ShrinkArray(additional, additionalCount, typeof(NetworkZeroConfiguration), true);
                networkZeroConfigurationExtension.Any = (XmlElement[])base.ShrinkArray(anyElements, anyElementCount, typeof(XmlElement), true);
                return networkZeroConfigurationExtension;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while (base.Reader.NodeType != XmlNodeType.EndElement && base.Reader.NodeType != XmlNodeType.None)
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    // Additional has no flag and no limit, and each entry is a full
                    // NetworkZeroConfiguration parsed by Read4.
                    if ((object)base.Reader.LocalName == (object)this.id12_Additional && (object)base.Reader.NamespaceURI == (object)this.id6_Item)
                    {
                        additional = (NetworkZeroConfiguration[])base.EnsureArrayIndex(additional, additionalCount, typeof(NetworkZeroConfiguration));
                        additional[additionalCount++] = this.Read4_NetworkZeroConfiguration(false, false);
                    }
                    else
                    {
                        // A second Extension element does not reach UnknownNode here; it fails
                        // this test and is captured in Any along with other unmatched elements.
                        if (!readFlags[2] && (object)base.Reader.LocalName == (object)this.id10_Extension && (object)base.Reader.NamespaceURI == (object)this.id6_Item)
                        {
                            networkZeroConfigurationExtension.Extension = this.Read2_Item(false, false);
                            readFlags[2] = true;
                        }
                        else
                        {
                            anyElements = (XmlElement[])base.EnsureArrayIndex(anyElements, anyElementCount, typeof(XmlElement));
                            // ReadXmlNode(false) loads the whole element subtree into an
                            // XmlElement and advances the reader past it.
                            anyElements[anyElementCount++] = (XmlElement)base.ReadXmlNode(false);
                        }
                    }
                }
                else
                {
                    // Only elements are collected; text and other non-element nodes between
                    // children are reported instead.
                    base.UnknownNode(networkZeroConfigurationExtension, "http://www.onvif.org/ver10/schema:Additional, http://www.onvif.org/ver10/schema:Extension");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            networkZeroConfigurationExtension.Additional = (NetworkZeroConfiguration[])base.ShrinkArray(additional, additionalCount, typeof(NetworkZeroConfiguration), true);
            networkZeroConfigurationExtension.Any = (XmlElement[])base.ShrinkArray(anyElements, anyElementCount, typeof(XmlElement), true);
            base.ReadEndElement();
            return networkZeroConfigurationExtension;
        }

        /// <summary>
        /// Reads the innermost extension, which has no named children: every child element is kept
        /// as raw XML in Any, and non-namespace attributes are reported as unknown.
        /// </summary>
        private NetworkZeroConfigurationExtension2 Read2_Item(bool isNullable, bool checkType)
        {
            XmlQualifiedName xmlQualifiedName = (checkType ? base.GetXsiType() : null);
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && xmlQualifiedName != null && ((object)xmlQualifiedName.Name != (object)this.id13_Item || (object)xmlQualifiedName.Namespace != (object)this.id6_Item))
            {
                throw base.CreateUnknownTypeException(xmlQualifiedName);
            }
            if (isNull)
            {
                return null;
            }
            NetworkZeroConfigurationExtension2 networkZeroConfigurationExtension = new NetworkZeroConfigurationExtension2();
            XmlElement[] anyElements = null;
            int anyElementCount = 0;
            while (base.Reader.MoveToNextAttribute())
            {
                if (base.IsXmlnsAttribute(base.Reader.Name))
                {
                    continue;
                }
                else
                {
                    base.UnknownNode(networkZeroConfigurationExtension, null);
                }
            }
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                networkZeroConfigurationExtension.Any = (XmlElement[])base.ShrinkArray(anyElements, anyElementCount, typeof(XmlElement), true);
                return networkZeroConfigurationExtension;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while (base.Reader.NodeType != XmlNodeType.EndElement && base.Reader.NodeType != XmlNodeType.None)
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    anyElements = (XmlElement[])base.EnsureArrayIndex(anyElements, anyElementCount, typeof(XmlElement));
                    // Each child element becomes one entry, so two unknown children give an Any
                    // array of length two.
                    anyElements[anyElementCount++] = (XmlElement)base.ReadXmlNode(false);
                }
                else
                {
                    base.UnknownNode(networkZeroConfigurationExtension, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // Trims the buffer to the number of elements read; with no children, Any stays null.
            networkZeroConfigurationExtension.Any = (XmlElement[])base.ShrinkArray(anyElements, anyElementCount, typeof(XmlElement), true);
            base.ReadEndElement();
            return networkZeroConfigurationExtension;
        }

        /// <summary>
        /// No callbacks are registered; every type is read by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds each name and namespace to the reader's name table and keeps the returned instance.
        /// The reader later reports exactly these instances for matching names, which is what makes
        /// the reference comparisons valid.
        /// </summary>
        protected override void InitIDs()
        {
            this.id1_GetZeroConfigurationResponse = base.Reader.NameTable.Add("GetZeroConfigurationResponse");
            this.id8_Enabled = base.Reader.NameTable.Add("Enabled");
            this.id11_Item = base.Reader.NameTable.Add("NetworkZeroConfigurationExtension");
            this.id7_InterfaceToken = base.Reader.NameTable.Add("InterfaceToken");
            this.id10_Extension = base.Reader.NameTable.Add("Extension");
            this.id12_Additional = base.Reader.NameTable.Add("Additional");
            this.id4_ZeroConfiguration = base.Reader.NameTable.Add("ZeroConfiguration");
            this.id3_Item = base.Reader.NameTable.Add("");
            this.id13_Item = base.Reader.NameTable.Add("NetworkZeroConfigurationExtension2");
            this.id9_Addresses = base.Reader.NameTable.Add("Addresses");
            this.id6_Item = base.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id5_NetworkZeroConfiguration = base.Reader.NameTable.Add("NetworkZeroConfiguration");
            this.id2_Item = base.Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
        }
    }
}
