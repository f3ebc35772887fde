/*
 * Reads an ONVIF analytics GetRulesResponse element into objects. The response holds a list of
 * Rule elements, each a Config with Name and Type attributes and an optional Parameters item list.
 * That list holds SimpleItem name/value pairs, ElementItem wrappers around arbitrary XML, and one
 * optional Extension. Control descends from Read8_GetRulesResponse through Read7, Read6_Config and
 * Read5_ItemList, then into Read2, Read3 or Read4 for each item kind. Every method consumes
 * exactly its own element, so the caller's loop resumes at the next sibling. Repeated children are
 * gathered in growable arrays that are trimmed to size at the end. GetRulesResponseSerializer and
 * XmlSerializerContract connect this reader and its writer counterpart to XmlSerializer.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetRulesResponse
{
        using Ion.Services.Web.OnVif.Common;
    using System.Xml.Serialization;
    using System;
    using System.Collections;
    
    
    
    /// <summary>
    /// Builds a GetRulesResponse from the XmlReader held by the base class.
    /// </summary>
    public class XmlSerializationReaderGetRulesResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// These are name-table instances set by InitIDs and compared by reference. id2_Item is the
        /// analytics wsdl namespace, used for GetRulesResponse and Rule. id6_Item is the ONVIF
        /// schema namespace, used for Config, Parameters and the item elements. id3_Item is the
        /// empty string, used both as the attribute namespace and as the xsi:type name the item
        /// readers accept.
        /// </summary>
        private string id3_Item;
        private string id4_Rule;
        private string id11_SimpleItem;
        private string id7_Name;
        private string id9_Parameters;
        private string id8_Type;
        private string id13_Extension;
        private string id6_Item;
        private string id5_Config;
        private string id15_Value;
        private string id1_GetRulesResponse;
        private string id10_ItemList;
        private string id12_ElementItem;
        private string id14_ItemListExtension;
        private string id2_Item;
        
        /// <summary>
        /// Public entry. It returns the parsed response and throws when the root element has a
        /// different name or namespace. When the content is not an element at all, it is passed to
        /// UnknownNode and null is returned.
        /// </summary>
        public object Read8_GetRulesResponse()
        {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((object.ReferenceEquals(Reader.LocalName, this.id1_GetRulesResponse) 
                            && object.ReferenceEquals(Reader.NamespaceURI, this.id2_Item))))
                {
                    // isNullable is false, so xsi:nil on the root is not honoured. checkType is
                    // true, so any xsi:type is validated.
                    o = this.Read7_GetRulesResponse(false, true);
                }
                else
                {
                    throw this.CreateUnknownNodeException();
                }
            }
            else
            {
                this.UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:GetRulesResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads one GetRulesResponse element. Every Rule child is appended to a buffer, which
        /// becomes o.Rule once reading ends.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.GetRulesResponse Read7_GetRulesResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            // The element passes with no xsi:type, or with one whose name is empty in the
            // analytics namespace. Anything else throws.
            if ((checkType 
                        && (((xsiType != null) 
                            && ((object.ReferenceEquals(xsiType.Name, this.id3_Item) 
                                    && object.ReferenceEquals(xsiType.Namespace, this.id2_Item)) 
                                == false)))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true))
            {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.GetRulesResponse o;
            o = new Ion.Services.Web.OnVif.Analytics.GetRulesResponse();
            // a_1_0 is the growing Rule buffer and ca_1_0 counts the entries filled so far. They
            // stay separate so the buffer can be larger than the count.
            Ion.Services.Web.OnVif.Common.Config[] a_1_0 = null;
            int ca_1_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true))
            {
                Reader.Skip();
                // ShrinkArray with isNullable true returns null when no buffer was ever allocated,
                // so an empty response leaves Rule null rather than an empty array.
                o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_1_0, ca_1_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Rule has no read-once flag, so any number of Rule children are collected in
                    // document order.
                    if (((object.ReferenceEquals(Reader.LocalName, this.id4_Rule) 
                                && object.ReferenceEquals(Reader.NamespaceURI, this.id2_Item))))
                    {
                        // EnsureArrayIndex returns the same buffer while index ca_1_0 fits and a
                        // larger copy when it does not. The result must be reassigned before the
                        // store below.
                        a_1_0 = ((Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex(a_1_0, ca_1_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_1_0[ca_1_0++] = this.Read6_Config(false, true);
                    }
                    else
                    {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:Rule");
                    }
                }
                else
                {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:Rule");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The buffer is trimmed to the exact count. For example, three Rule children leave
            // ca_1_0 at 3, and Rule becomes a three-element array.
            o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_1_0, ca_1_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            // Consumes </GetRulesResponse> so the reader stands after the response.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Rule element as a Config. It takes the Name and Type attributes, then an
        /// optional Parameters child in the ONVIF schema namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read6_Config(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            // Here an xsi:type is accepted only when it names Config in the ONVIF schema
            // namespace. Any other value throws.
            if ((checkType 
                        && (((xsiType != null) 
                            && ((object.ReferenceEquals(xsiType.Name, this.id5_Config) 
                                    && object.ReferenceEquals(xsiType.Namespace, this.id6_Item)) 
                                == false)))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true))
            {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            // Slot 0 tracks Parameters, slot 1 Name and slot 2 Type. A repeat of any of them goes
            // to UnknownNode and keeps the first value.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                // Name and Type are matched only when they have no namespace, since id3_Item is
                // the empty string. A prefixed Name attribute is treated as unknown.
                if (!paramsRead[1] && ((object.ReferenceEquals(Reader.LocalName, this.id7_Name) 
                            && object.ReferenceEquals(Reader.NamespaceURI, this.id3_Item))))
                {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object.ReferenceEquals(Reader.LocalName, this.id8_Type) 
                            && object.ReferenceEquals(Reader.NamespaceURI, this.id3_Item))))
                {
                    // ToXmlQualifiedName resolves a prefix against the namespaces in scope. A
                    // value p:X, with p bound to some URI, becomes local name X in that URI.
                    o.Type = this.ToXmlQualifiedName(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Unrecognised attributes that are not namespace declarations go to
                    // UnknownNode, along with the list of expected attribute names.
                    UnknownNode(((object)(o)), ":Name, :Type");
                }
            }
            Reader.MoveToElement();
            // A self-closing Rule keeps its attributes and leaves Parameters null.
            if ((Reader.IsEmptyElement == true))
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Only the first Parameters child is read. Later ones and any other elements
                    // go to UnknownNode.
                    if (!paramsRead[0] && ((object.ReferenceEquals(Reader.LocalName, this.id9_Parameters) 
                                && object.ReferenceEquals(Reader.NamespaceURI, this.id6_Item))))
                    {
                        o.Parameters = this.Read5_ItemList(false, true);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else
                {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Parameters");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Consumes </Rule>, leaving the reader at the next Rule or at the parent's end tag.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an item list with three kinds of content. SimpleItem and ElementItem children
        /// repeat, Extension appears at most once, and every non-namespace attribute is kept as a
        /// raw XmlAttribute.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read5_ItemList(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            // An xsi:type, if present, must be ItemList in the ONVIF schema namespace.
            if ((checkType 
                        && (((xsiType != null) 
                            && ((object.ReferenceEquals(xsiType.Name, this.id10_ItemList) 
                                    && object.ReferenceEquals(xsiType.Namespace, this.id6_Item)) 
                                == false)))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true))
            {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            // There is one buffer and counter pair for each repeated member: SimpleItem (a_0_0),
            // ElementItem (a_2_0) and the open attributes (a_4_0).
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0_0 = null;
            int ca_0_0 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_2_0 = null;
            int ca_2_0 = 0;
            System.Xml.XmlAttribute[] a_4_0 = null;
            int ca_4_0 = 0;
            // Only slot 2 is consulted, to limit Extension to its first occurrence.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Document.ReadNode turns the current attribute into an XmlAttribute, which
                    // ParseWsdlArrayType sees before it is stored in the AnyAttr buffer.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_4_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute))));
                    a_4_0[ca_4_0++] = attr;
                    continue;
                }
            }
            // The arrays are set here, before the empty-element check, so a self-closing ItemList
            // still ends with AnyAttr filled from its attributes. The item arrays stay null.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0_0, ca_0_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_2_0, ca_2_0, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true))
            {
                Reader.Skip();
                o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0_0, ca_0_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_2_0, ca_2_0, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                // Each child is dispatched by its name in the ONVIF schema namespace. Child
                // elements from other namespaces fall through to UnknownNode.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // SimpleItem and ElementItem children may be interleaved. Each kind goes to
                    // its own buffer and keeps the relative order of that kind.
                    if (((object.ReferenceEquals(Reader.LocalName, this.id11_SimpleItem) 
                                && object.ReferenceEquals(Reader.NamespaceURI, this.id6_Item))))
                    {
                        a_0_0 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(EnsureArrayIndex(a_0_0, ca_0_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_0_0[ca_0_0++] = this.Read2_ItemListSimpleItem(false, true);
                    }
                    else if (((object.ReferenceEquals(Reader.LocalName, this.id12_ElementItem) 
                                && object.ReferenceEquals(Reader.NamespaceURI, this.id6_Item))))
                    {
                        // Here the buffer gets the same grow-then-store step as SimpleItem, but
                        // with its own counter ca_2_0.
                        a_2_0 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(EnsureArrayIndex(a_2_0, ca_2_0, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                        a_2_0[ca_2_0++] = this.Read3_ItemListElementItem(false, true);
                    }
                    else if (!paramsRead[2] && ((object.ReferenceEquals(Reader.LocalName, this.id13_Extension) 
                                && object.ReferenceEquals(Reader.NamespaceURI, this.id6_Item))))
                    {
                        // Only the first Extension is read. The flag sends a second Extension to
                        // UnknownNode.
                        o.Extension = this.Read4_ItemListExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Trims every buffer to its count. A list with two SimpleItem children and no
            // ElementItem gives a two-element SimpleItem and a null ElementItem.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0_0, ca_0_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_2_0, ca_2_0, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an Extension element. Every child element is kept whole as an XmlElement in Any,
        /// whatever its name or namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read4_ItemListExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if ((checkType 
                        && (((xsiType != null) 
                            && ((object.ReferenceEquals(xsiType.Name, this.id14_ItemListExtension) 
                                    && object.ReferenceEquals(xsiType.Namespace, this.id6_Item)) 
                                == false)))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true))
            {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            // a_0_0 and ca_0_0 are the buffer and count for the captured child elements.
            System.Xml.XmlElement[] a_0_0 = null;
            int ca_0_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true))
            {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ca_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // No name check is made here, so any element child is accepted and appended.
                    a_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0_0, ca_0_0, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) reads the full subtree of the current element and
                    // advances past it.
                    a_0_0[ca_0_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else
                {
                    // Text and other non-element nodes are not stored. They are reported to
                    // UnknownNode.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // With no child elements, Any stays null because ShrinkArray is told nulls are
            // allowed.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0_0, ca_0_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ElementItem. It takes the Name attribute, and its element content is captured
        /// as a raw XmlElement in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read3_ItemListElementItem(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if ((checkType 
                        && (((xsiType != null) 
                            && ((object.ReferenceEquals(xsiType.Name, this.id3_Item) 
                                    && object.ReferenceEquals(xsiType.Namespace, this.id6_Item)) 
                                == false)))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true))
            {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            // Only slot 1, for Name, is used. It keeps the first Name when a duplicate appears.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                // Name must have no namespace. Other non-xmlns attributes go to UnknownNode.
                if (!paramsRead[1] && ((object.ReferenceEquals(Reader.LocalName, this.id7_Name) 
                            && object.ReferenceEquals(Reader.NamespaceURI, this.id3_Item))))
                {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(((object)(o)), ":Name");
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true))
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Any holds a single element, and each child element replaces it. With two
                    // children only the second remains.
                    o.Any = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else
                {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a SimpleItem. All of its data comes from the Name and Value attributes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read2_ItemListSimpleItem(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if ((checkType 
                        && (((xsiType != null) 
                            && ((object.ReferenceEquals(xsiType.Name, this.id3_Item) 
                                    && object.ReferenceEquals(xsiType.Namespace, this.id6_Item)) 
                                == false)))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true))
            {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            // Slot 0 tracks Name and slot 1 tracks Value, each kept at its first occurrence.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[0] && ((object.ReferenceEquals(Reader.LocalName, this.id7_Name) 
                            && object.ReferenceEquals(Reader.NamespaceURI, this.id3_Item))))
                {
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object.ReferenceEquals(Reader.LocalName, this.id15_Value) 
                            && object.ReferenceEquals(Reader.NamespaceURI, this.id3_Item))))
                {
                    // Value stays a string. For example, Name="Sensitivity" Value="50" gives Name
                    // "Sensitivity" and Value "50" with no conversion.
                    o.Value = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(((object)(o)), ":Name, :Value");
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true))
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                // Content inside a SimpleItem is never stored. Elements and text alike are passed
                // to UnknownNode, and the loop moves on to the end tag.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    UnknownNode(((object)(o)), "");
                }
                else
                {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered. Each type is read by the explicit Read methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
        
        /// <summary>
        /// Must run before any Read method. Each Add returns the name-table instance that the
        /// reader reports for matching names, so the ReferenceEquals checks succeed.
        /// </summary>
        protected override void InitIDs()
        {
            this.id3_Item = Reader.NameTable.Add("");
            this.id4_Rule = Reader.NameTable.Add("Rule");
            this.id11_SimpleItem = Reader.NameTable.Add("SimpleItem");
            this.id7_Name = Reader.NameTable.Add("Name");
            this.id9_Parameters = Reader.NameTable.Add("Parameters");
            this.id8_Type = Reader.NameTable.Add("Type");
            this.id13_Extension = Reader.NameTable.Add("Extension");
            this.id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id5_Config = Reader.NameTable.Add("Config");
            this.id15_Value = Reader.NameTable.Add("Value");
            this.id1_GetRulesResponse = Reader.NameTable.Add("GetRulesResponse");
            this.id10_ItemList = Reader.NameTable.Add("ItemList");
            this.id12_ElementItem = Reader.NameTable.Add("ElementItem");
            this.id14_ItemListExtension = Reader.NameTable.Add("ItemListExtension");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
    }

    /// <summary>
    /// Supplies this file's reader and its GetRulesResponse writer to the XmlSerializer base, one
    /// new instance per operation.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetRulesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetRulesResponse();
        }
    }

    /// <summary>
    /// Serializer for the GetRulesResponse type. It casts the base-class reader or writer to the
    /// concrete GetRulesResponse types.
    /// </summary>
    public sealed class GetRulesResponseSerializer : XmlSerializer1
    {
        /// <summary>
        /// IsStartElement moves to content, then checks that the element is GetRulesResponse in the
        /// analytics wsdl namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetRulesResponse", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// Writing goes through Write8_GetRulesResponse on the GetRulesResponse writer.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetRulesResponse)(writer)).Write8_GetRulesResponse(objectToSerialize);
        }
        
        /// <summary>
        /// Returns the response object, or null when the root node is not an element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetRulesResponse)(reader)).Read8_GetRulesResponse();
        }
    }
    
    /// <summary>
    /// Registers the GetRulesResponse type with its reader, writer and serializer, under the key
    /// string shared by all three tables.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods;
        private System.Collections.Hashtable writeMethods;
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each get returns a new reader, so parses never share name fields or buffers.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderGetRulesResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterGetRulesResponse();
            }
        }
        
        /// <summary>
        /// The table is built in a local and stored only if the field is still null. A caller thus
        /// never sees a half-filled table. The key maps to the read method's name.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetRulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Read8_GetRulesResponse";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetRulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Write8_GetRulesResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        
        /// <summary>
        /// This table holds one GetRulesResponseSerializer, built on the first access and reused
        /// afterwards.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.GetRulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:", new GetRulesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type equality, so a type derived from GetRulesResponse reports false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            return ((((type == typeof(Ion.Services.Web.OnVif.Analytics.GetRulesResponse)))));
        }
        
        /// <summary>
        /// Returns a new serializer for GetRulesResponse and null for every other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetRulesResponse)))
            {
                return new GetRulesResponseSerializer();
            }
            return null;
        }
    }
}
