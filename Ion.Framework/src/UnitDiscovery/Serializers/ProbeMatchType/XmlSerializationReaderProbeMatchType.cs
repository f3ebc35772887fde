/*
 * Reads a ProbeMatchType object graph from XML on top of the XmlSerializationReader base class.
 * Read8_ProbeMatchType is the public entry: it checks the root element and hands off to
 * Read7_ProbeMatchType, which fills the known members and sends nested elements to Read5 (endpoint
 * reference) and Read6 (scopes); Read5 in turn uses Read2, Read3 and Read4 for address, reference
 * parameters and metadata. All methods share the single base.Reader cursor: each starts on its
 * element's start tag and leaves just past that element, so the caller's loop resumes at the next
 * sibling. Names are compared against strings that InitIDs interns, so InitIDs must run before any
 * Read method. Attributes and child elements that the reader does not recognise are kept in
 * AnyAttr and Any arrays where the target type has them.
 */
using Ion.Framework.Data;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.UnitDiscovery.Serializers.ProbeMatchType
{
    // The sibling serializer namespaces (Serializers.ScopesType, ...) hide the data types of the
    // same names, so these aliases name the data types.
    using AttributedURIType = Ion.Framework.Data.AttributedURIType;
    using EndpointReferenceType = Ion.Framework.Data.EndpointReferenceType;
    using MetadataType = Ion.Framework.Data.MetadataType;
    using ReferenceParametersType = Ion.Framework.Data.ReferenceParametersType;
    using ScopesType = Ion.Framework.Data.ScopesType;

    /// <summary>
    /// Stateless apart from the base reader and the interned name fields below, so one instance
    /// reads one document through Read8_ProbeMatchType.
    /// </summary>
    public class XmlSerializationReaderProbeMatchType : XmlSerializationReader
    {
        /// <summary>
        /// Each idN field holds a local name or namespace string interned by InitIDs; the Read
        /// methods compare Reader.LocalName, Reader.NamespaceURI and xsi:type parts against these,
        /// and all of them are null until InitIDs has run.
        /// </summary>
        private string id10_ScopesType;

        private string id8_XAddrs;

        private string id7_Scopes;

        private string id13_Address;

        private string id5_Item;

        private string id18_AttributedURIType;

        private string id6_Types;

        private string id1_ProbeMatchType;

        private string id2_Item;

        private string id14_ReferenceParameters;

        private string id16_MetadataType;

        private string id17_ReferenceParametersType;

        private string id11_MatchBy;

        private string id15_Metadata;

        private string id4_EndpointReference;

        private string id9_MetadataVersion;

        private string id3_Item;

        private string id12_EndpointReferenceType;

        /// <summary>
        /// Returns the ProbeMatchType as object, or null when the first content node is not an
        /// element or carries xsi:nil.
        /// </summary>
        public object Read8_ProbeMatchType()
        {
            object result = null;
            // Skips an XML declaration, whitespace, comments and processing instructions so the
            // check below sees the first real content node.
            base.Reader.MoveToContent();
            if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // The root must match both the local name in id1_ProbeMatchType and the namespace
                // in id2_Item; a root with the right name but another namespace still throws
                // below.
                if (base.Reader.LocalName == this.id1_ProbeMatchType && base.Reader.NamespaceURI == this.id2_Item)
                {
                    // Only the root is read with isNullable and checkType true, so xsi:nil and
                    // xsi:type are honoured here and ignored on every nested element.
                    result = this.Read7_ProbeMatchType(true, true);
                }
                else
                {
                    throw base.CreateUnknownNodeException();
                }
            }
            else
            {
                // A non-element first node, such as end of input, goes to UnknownNode with the
                // expected name for reporting, and result stays null.
                base.UnknownNode(null, ":ProbeMatchType");
            }
            return result;
        }

        private Ion.Framework.Data.ProbeMatchType Read7_ProbeMatchType(bool isNullable, bool checkType)
        {
            // A missing xsi:type attribute gives null here, which turns the type check below into
            // a no-op.
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                // When xsi:nil is set, ReadNull consumes the element and the method returns null
                // after the type check.
                isNull = base.ReadNull();
            }
            if (checkType && !(xsiType == null))
            {
                // The xsi:type must name ProbeMatchType in the namespace held by id3_Item; any
                // other type name, even one naming a subclass, throws instead of being read.
                if (xsiType.Name != this.id1_ProbeMatchType || xsiType.Namespace != this.id3_Item)
                {
                    throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            Ion.Framework.Data.ProbeMatchType probeMatchType = new Ion.Framework.Data.ProbeMatchType();
            // The Any and AnyAttr buffers start null and grow on demand, so a ProbeMatchType with
            // no extra content ends with both members null rather than empty arrays.
            XmlElement[] anyElements = null;
            int anyCount = 0;
            XmlAttribute[] anyAttributes = null;
            int anyAttrCount = 0;
            // Flags for the known child elements, indexed 0 to 4 in the order tested below; once a
            // flag is set the same element name is no longer matched and falls into Any.
            bool[] paramsRead = new bool[7];
            // Every attribute except namespace declarations is treated as extra, since
            // ProbeMatchType has no attribute-mapped members here.
            while (base.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(base.Reader.Name))
                {
                    // Document.ReadNode copies the attribute into a node owned by the serializer's
                    // XmlDocument, so it survives after the reader moves on.
                    XmlAttribute xmlAttribute = (XmlAttribute)base.Document.ReadNode(base.Reader);
                    this.ParseWsdlArrayType(xmlAttribute);
                    // EnsureArrayIndex returns the same buffer while the index fits and a larger
                    // copy otherwise, which is why the result is reassigned each time.
                    anyAttributes = (XmlAttribute[])base.EnsureArrayIndex(anyAttributes, anyAttrCount, typeof(XmlAttribute));
                    anyAttributes[anyAttrCount++] = xmlAttribute;
                }
            }
            // ShrinkArray with isNullable true yields null for a buffer never allocated and
            // otherwise an array trimmed to the count, e.g. three stored attributes give a
            // length-3 array.
            probeMatchType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
            probeMatchType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            // The attribute walk leaves the reader on the last attribute; returning to the element
            // is required before IsEmptyElement and ReadStartElement are valid.
            base.Reader.MoveToElement();
            // A self-closing element has no children, so Skip consumes it and the object returns
            // with only its attributes filled.
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                probeMatchType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
                probeMatchType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
                return probeMatchType;
            }
            // Consumes the start tag, then MoveToContent skips whitespace and comments so the loop
            // begins on the first child or the end tag.
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            // whileIterations and readerCount are state for CheckReaderCount, which tracks whether
            // each pass of the loop actually advanced the reader.
            int readerCount = base.ReaderCount;
            // Stops on the parent's end tag, or on None when input ends early; ReadEndElement
            // below then fails on truncated input.
            while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // EndpointReference is matched in the namespace of id5_Item, while Types,
                    // Scopes, XAddrs and MetadataVersion are matched in the namespace of id3_Item.
                    if (!paramsRead[0] && base.Reader.LocalName == this.id4_EndpointReference && base.Reader.NamespaceURI == this.id5_Item)
                    {
                        // Nested reads pass false, false, so xsi:nil and xsi:type on the child
                        // element are not examined.
                        probeMatchType.EndpointReference = this.Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && base.Reader.LocalName == this.id6_Types && base.Reader.NamespaceURI == this.id3_Item)
                    {
                        // Types is kept as the raw element text; ReadElementString throws if the
                        // element holds child elements.
                        probeMatchType.Types = base.Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && base.Reader.LocalName == this.id7_Scopes && base.Reader.NamespaceURI == this.id3_Item)
                    {
                        // Scopes is parsed into a ScopesType, which keeps its MatchBy attribute
                        // and text separately.
                        probeMatchType.Scopes = this.Read6_ScopesType(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && base.Reader.LocalName == this.id8_XAddrs && base.Reader.NamespaceURI == this.id3_Item)
                    {
                        // XAddrs is stored unsplit, as one string exactly as read.
                        probeMatchType.XAddrs = base.Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && base.Reader.LocalName == this.id9_MetadataVersion && base.Reader.NamespaceURI == this.id3_Item)
                    {
                        // XmlConvert.ToUInt32 throws for non-numeric text and for values out of
                        // range, e.g. 4294967296 or a negative number, which aborts the whole
                        // read.
                        probeMatchType.MetadataVersion = XmlConvert.ToUInt32(base.Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else
                    {
                        anyElements = (XmlElement[])base.EnsureArrayIndex(anyElements, anyCount, typeof(XmlElement));
                        // ReadXmlNode(false) copies the whole child subtree into an XmlElement and
                        // advances past it.
                        anyElements[anyCount++] = (XmlElement)base.ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element nodes such as stray text are reported through UnknownNode with
                    // the list of expected qualified names, and not stored.
                    base.UnknownNode(probeMatchType, "http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference, http://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes, http://schemas.xmlsoap.org/ws/2005/04/discovery:XAddrs, http://schemas.xmlsoap.org/ws/2005/04/discovery:MetadataVersion");
                }
                base.Reader.MoveToContent();
                // Stops the loop with an error when an iteration fails to advance the reader,
                // rather than letting it spin forever.
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // These final assignments overwrite the attribute-only arrays set earlier, so Any now
            // includes the child elements collected in the loop.
            probeMatchType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            probeMatchType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
            // Consumes the end tag so the caller resumes at the following sibling.
            base.ReadEndElement();
            return probeMatchType;
        }

        /// <summary>
        /// Reads a Scopes element into MatchBy and a list of text runs; child elements are reported
        /// and dropped rather than kept.
        /// </summary>
        private ScopesType Read6_ScopesType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && !(xsiType == null))
            {
                // A present xsi:type must be ScopesType in the namespace of id3_Item; nested
                // callers pass checkType false, so this only applies to other callers.
                if (xsiType.Name != this.id10_ScopesType || xsiType.Namespace != this.id3_Item)
                {
                    throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            ScopesType scopesType = new ScopesType();
            XmlAttribute[] anyAttributes = null;
            int anyAttrCount = 0;
            string[] texts = null;
            int textCount = 0;
            // Only index 0 is used, for the MatchBy attribute, so just the first attribute
            // matching that name and namespace fills MatchBy.
            bool[] paramsRead = new bool[3];
            while (base.Reader.MoveToNextAttribute())
            {
                // MatchBy is matched only in the namespace held by id2_Item; a MatchBy attribute
                // in another namespace goes to AnyAttr instead.
                if (!paramsRead[0] && base.Reader.LocalName == this.id11_MatchBy && base.Reader.NamespaceURI == this.id2_Item)
                {
                    // MatchBy is passed through CollapseWhitespace before it is stored.
                    scopesType.MatchBy = base.CollapseWhitespace(base.Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!base.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute xmlAttribute = (XmlAttribute)base.Document.ReadNode(base.Reader);
                    this.ParseWsdlArrayType(xmlAttribute);
                    anyAttributes = (XmlAttribute[])base.EnsureArrayIndex(anyAttributes, anyAttrCount, typeof(XmlAttribute));
                    anyAttributes[anyAttrCount++] = xmlAttribute;
                }
            }
            scopesType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            scopesType.Text = (string[])base.ShrinkArray(texts, textCount, typeof(string), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                scopesType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
                scopesType.Text = (string[])base.ShrinkArray(texts, textCount, typeof(string), true);
                return scopesType;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // ScopesType has no member for child elements, so an element inside Scopes is
                // handed to UnknownNode and its data is not kept.
                if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    base.UnknownNode(scopesType, "");
                }
                else if (base.Reader.NodeType == System.Xml.XmlNodeType.Text || base.Reader.NodeType == System.Xml.XmlNodeType.CDATA || base.Reader.NodeType == System.Xml.XmlNodeType.Whitespace || base.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)
                {
                    texts = (string[])base.EnsureArrayIndex(texts, textCount, typeof(string));
                    // Each ReadString result becomes one entry, e.g. Scopes containing the single
                    // text run urn:a urn:b gives Text with one element, not two.
                    texts[textCount++] = base.CollapseWhitespace(base.Reader.ReadString());
                }
                else
                {
                    base.UnknownNode(scopesType, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            scopesType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            // With no text at all the buffer stays null, so Text ends as null rather than an empty
            // array.
            scopesType.Text = (string[])base.ShrinkArray(texts, textCount, typeof(string), true);
            base.ReadEndElement();
            return scopesType;
        }

        /// <summary>
        /// Reads an endpoint reference: Address, ReferenceParameters and Metadata go to typed
        /// members, every other child element goes to Any.
        /// </summary>
        private EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && !(xsiType == null))
            {
                // A present xsi:type must be EndpointReferenceType in the namespace of id5_Item.
                if (xsiType.Name != this.id12_EndpointReferenceType || xsiType.Namespace != this.id5_Item)
                {
                    throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            EndpointReferenceType endpointReferenceType = new EndpointReferenceType();
            XmlElement[] anyElements = null;
            int anyCount = 0;
            XmlAttribute[] anyAttributes = null;
            int anyAttrCount = 0;
            bool[] paramsRead = new bool[5];
            // All non-namespace-declaration attributes are extras, copied into AnyAttr.
            while (base.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute xmlAttribute = (XmlAttribute)base.Document.ReadNode(base.Reader);
                    this.ParseWsdlArrayType(xmlAttribute);
                    anyAttributes = (XmlAttribute[])base.EnsureArrayIndex(anyAttributes, anyAttrCount, typeof(XmlAttribute));
                    anyAttributes[anyAttrCount++] = xmlAttribute;
                }
            }
            endpointReferenceType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
            endpointReferenceType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                endpointReferenceType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
                endpointReferenceType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
                return endpointReferenceType;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // All three known children are matched in the namespace of id5_Item; each is
                    // accepted once, and a repeated Address, for example, is stored in Any.
                    if (!paramsRead[0] && base.Reader.LocalName == this.id13_Address && base.Reader.NamespaceURI == this.id5_Item)
                    {
                        // Address, ReferenceParameters and Metadata are each read by their own
                        // method, which leaves the reader after that child.
                        endpointReferenceType.Address = this.Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && base.Reader.LocalName == this.id14_ReferenceParameters && base.Reader.NamespaceURI == this.id5_Item)
                    {
                        endpointReferenceType.ReferenceParameters = this.Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && base.Reader.LocalName == this.id15_Metadata && base.Reader.NamespaceURI == this.id5_Item)
                    {
                        endpointReferenceType.Metadata = this.Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        anyElements = (XmlElement[])base.EnsureArrayIndex(anyElements, anyCount, typeof(XmlElement));
                        // Unknown children are copied as whole XmlElement subtrees, so nothing
                        // inside the endpoint reference is lost.
                        anyElements[anyCount++] = (XmlElement)base.ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element nodes such as text between children are reported with the
                    // expected names and not stored.
                    base.UnknownNode(endpointReferenceType, "http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlsoap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/2004/08/addressing:Metadata");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            endpointReferenceType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            endpointReferenceType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
            base.ReadEndElement();
            return endpointReferenceType;
        }

        /// <summary>
        /// Reads a Metadata element whose content is entirely open: every attribute goes to AnyAttr
        /// and every child element goes to Any.
        /// </summary>
        private MetadataType Read4_MetadataType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && !(xsiType == null))
            {
                // A present xsi:type must be MetadataType in the namespace of id5_Item.
                if (xsiType.Name != this.id16_MetadataType || xsiType.Namespace != this.id5_Item)
                {
                    throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            MetadataType metadataType = new MetadataType();
            XmlElement[] anyElements = null;
            int anyCount = 0;
            XmlAttribute[] anyAttributes = null;
            int anyAttrCount = 0;
            while (base.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute xmlAttribute = (XmlAttribute)base.Document.ReadNode(base.Reader);
                    this.ParseWsdlArrayType(xmlAttribute);
                    anyAttributes = (XmlAttribute[])base.EnsureArrayIndex(anyAttributes, anyAttrCount, typeof(XmlAttribute));
                    anyAttributes[anyAttrCount++] = xmlAttribute;
                }
            }
            metadataType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
            metadataType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                metadataType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
                metadataType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
                return metadataType;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // No child names are known here, so each child element, whatever its name, is
                // copied into Any.
                if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    anyElements = (XmlElement[])base.EnsureArrayIndex(anyElements, anyCount, typeof(XmlElement));
                    anyElements[anyCount++] = (XmlElement)base.ReadXmlNode(false);
                }
                else
                {
                    // Text or other non-element content directly inside Metadata is reported to
                    // UnknownNode and not kept.
                    base.UnknownNode(metadataType, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            metadataType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            metadataType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
            base.ReadEndElement();
            return metadataType;
        }

        /// <summary>
        /// Reads ReferenceParameters the same way as Metadata: all extra attributes into AnyAttr
        /// and all child elements into Any, in document order.
        /// </summary>
        private ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && !(xsiType == null))
            {
                // A present xsi:type must be ReferenceParametersType in the namespace of id5_Item.
                if (xsiType.Name != this.id17_ReferenceParametersType || xsiType.Namespace != this.id5_Item)
                {
                    throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            ReferenceParametersType referenceParametersType = new ReferenceParametersType();
            XmlElement[] anyElements = null;
            int anyCount = 0;
            XmlAttribute[] anyAttributes = null;
            int anyAttrCount = 0;
            while (base.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute xmlAttribute = (XmlAttribute)base.Document.ReadNode(base.Reader);
                    this.ParseWsdlArrayType(xmlAttribute);
                    anyAttributes = (XmlAttribute[])base.EnsureArrayIndex(anyAttributes, anyAttrCount, typeof(XmlAttribute));
                    anyAttributes[anyAttrCount++] = xmlAttribute;
                }
            }
            referenceParametersType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
            referenceParametersType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                referenceParametersType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
                referenceParametersType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
                return referenceParametersType;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Children are kept in document order; with three parameters Any ends as a
                    // length-3 array.
                    anyElements = (XmlElement[])base.EnsureArrayIndex(anyElements, anyCount, typeof(XmlElement));
                    anyElements[anyCount++] = (XmlElement)base.ReadXmlNode(false);
                }
                else
                {
                    // Non-element content is reported, not stored, so text directly inside
                    // ReferenceParameters is lost.
                    base.UnknownNode(referenceParametersType, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            referenceParametersType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            referenceParametersType.Any = (XmlElement[])base.ShrinkArray(anyElements, anyCount, typeof(XmlElement), true);
            base.ReadEndElement();
            return referenceParametersType;
        }

        /// <summary>
        /// Reads an Address element: its text becomes Value and its attributes go to AnyAttr; child
        /// elements are not kept.
        /// </summary>
        private AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if (checkType && !(xsiType == null))
            {
                // A present xsi:type must match the string interned in id18_AttributedURIType
                // exactly, including its letter case, in the namespace of id5_Item.
                if (xsiType.Name != this.id18_AttributedURIType || xsiType.Namespace != this.id5_Item)
                {
                    throw base.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            AttributedURIType attributedURIType = new AttributedURIType();
            XmlAttribute[] anyAttributes = null;
            int anyAttrCount = 0;
            while (base.Reader.MoveToNextAttribute())
            {
                if (!base.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute xmlAttribute = (XmlAttribute)base.Document.ReadNode(base.Reader);
                    this.ParseWsdlArrayType(xmlAttribute);
                    anyAttributes = (XmlAttribute[])base.EnsureArrayIndex(anyAttributes, anyAttrCount, typeof(XmlAttribute));
                    anyAttributes[anyAttrCount++] = xmlAttribute;
                }
            }
            attributedURIType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            // A self-closing Address leaves Value unset, since there is no text to read.
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                attributedURIType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
                return attributedURIType;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // value is reset on each pass, so only the text handled in the current iteration
                // is assigned.
                string value = null;
                if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    base.UnknownNode(attributedURIType, "");
                }
                else if (base.Reader.NodeType == System.Xml.XmlNodeType.Text || base.Reader.NodeType == System.Xml.XmlNodeType.CDATA || base.Reader.NodeType == System.Xml.XmlNodeType.Whitespace || base.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)
                {
                    // ReadContentAsString joins adjacent text, whitespace and CDATA into one
                    // string and advances past them; Value is overwritten on each run, so with
                    // urn:a, a child element, then urn:b, Value ends as urn:b.
                    value = base.Reader.ReadContentAsString();
                    attributedURIType.Value = value;
                }
                else
                {
                    base.UnknownNode(attributedURIType, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            attributedURIType.AnyAttr = (XmlAttribute[])base.ShrinkArray(anyAttributes, anyAttrCount, typeof(XmlAttribute), true);
            // Consumes the Address end tag so Read5 continues with the next sibling.
            base.ReadEndElement();
            return attributedURIType;
        }

        /// <summary>
        /// No callbacks are registered; every type is read by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Interns every compared local name and namespace in the reader's name table and stores
        /// the returned instances; the Read methods compare these with string equality, and every
        /// field is null until this has run.
        /// </summary>
        protected override void InitIDs()
        {
            this.id10_ScopesType = base.Reader.NameTable.Add("ScopesType");
            this.id8_XAddrs = base.Reader.NameTable.Add("XAddrs");
            this.id7_Scopes = base.Reader.NameTable.Add("Scopes");
            this.id13_Address = base.Reader.NameTable.Add("Address");
            this.id5_Item = base.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
            // The interned string here is the one the xsi:type check in Read2_AttributedURIType
            // compares against, with case-sensitive matching.
            this.id18_AttributedURIType = base.Reader.NameTable.Add("AttributedUriType");
            this.id6_Types = base.Reader.NameTable.Add("Types");
            this.id1_ProbeMatchType = base.Reader.NameTable.Add("ProbeMatchType");
            this.id2_Item = base.Reader.NameTable.Add("");
            this.id14_ReferenceParameters = base.Reader.NameTable.Add("ReferenceParameters");
            this.id16_MetadataType = base.Reader.NameTable.Add("MetadataType");
            this.id17_ReferenceParametersType = base.Reader.NameTable.Add("ReferenceParametersType");
            this.id11_MatchBy = base.Reader.NameTable.Add("MatchBy");
            this.id15_Metadata = base.Reader.NameTable.Add("Metadata");
            this.id4_EndpointReference = base.Reader.NameTable.Add("EndpointReference");
            this.id9_MetadataVersion = base.Reader.NameTable.Add("MetadataVersion");
            // Namespace used for ProbeMatchType and ScopesType type checks and for the Types,
            // Scopes, XAddrs and MetadataVersion children.
            this.id3_Item = base.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2005/04/discovery");
            this.id12_EndpointReferenceType = base.Reader.NameTable.Add("EndpointReferenceType");
        }
    }
}
