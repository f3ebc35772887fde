/*
 * Turns a GetMetadataConfigurationResponse XML document into an object graph by walking an
 * XmlReader from the root element down. Read75_Item checks the root and calls Read74_Item. That
 * method reads the Configuration child through Read73_MetadataConfiguration, which in turn gives
 * each nested element to its own ReadNN method. Each of those methods builds one object and
 * returns with the reader just past that element's end tag. All name tests compare against the
 * strings InitIDs stores in the reader's name table, so InitIDs must run before any Read method.
 * Each element method works in the same order: optional xsi:type and nil checks, attributes, an
 * empty-element shortcut, a child loop guarded by CheckReaderCount, and finally ReadEndElement.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationResponse {

    using System;
    using System.Xml.Serialization;

    
    /// <remarks/>
    public class XmlSerializationReaderGetMetadataConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// Compared only in the xsi:type check of Read4_IPAddress, which runs only when checkType
        /// is true.
        /// </summary>
        string id33_IPAddress;

        /// <summary>
        /// Used in two roles. It is the namespace that the token, Name, Type and Value attributes
        /// must carry. It is also the type name tested in the xsi:type checks of Read74_Item,
        /// Read8_ItemListElementItem, Read7_ItemListSimpleItem and Read70_Item.
        /// </summary>
        string id3_Item;

        /// <summary>
        /// The only child name that Read74_Item accepts. It matches only together with the
        /// namespace in id2_Item.
        /// </summary>
        string id4_Configuration;

        string id34_IPv4Address;

        /// <summary>
        /// Tested only while Read73_MetadataConfiguration walks its attributes. An attribute named
        /// token in any other namespace is kept in AnyAttr instead.
        /// </summary>
        string id7_token;

        /// <summary>
        /// Compared only inside Read71_EventSubscription. A Filter element in another namespace
        /// goes to that method's Any array.
        /// </summary>
        string id37_Filter;

        string id30_Port;

        string id44_Position;

        /// <summary>
        /// The namespace for the FilterType base type. Only Read69_FilterType compares against it,
        /// and only in its xsi:type test.
        /// </summary>
        string id40_Item;

        /// <summary>
        /// Used in two places. Read69_FilterType uses it to recognise the derived type and hand off
        /// to Read68_EventFilter, and Read68_EventFilter uses it for its own type check.
        /// </summary>
        string id41_EventFilter;

        string id18_AnalyticsModule;

        string id13_Multicast;

        string id19_Item;

        /// <summary>
        /// Shared by Read73_MetadataConfiguration, Read28_AnalyticsEngineConfiguration and
        /// Read10_ItemList. The method the reader is in at that moment decides which extension type
        /// gets built.
        /// </summary>
        string id16_Extension;

        string id28_MulticastConfiguration;

        /// <summary>
        /// Read only by Read75_Item and Read74_Item. Every deeper element is matched against
        /// id6_Item instead.
        /// </summary>
        string id2_Item;

        string id31_TTL;

        string id20_Config;

        string id35_IPv6Address;

        string id17_MetadataConfigurationExtension;

        string id42_PTZFilter;

        string id36_EventSubscription;

        string id43_Status;

        /// <summary>
        /// The root element name, which Read75_Item requires together with id2_Item.
        /// </summary>
        string id1_Item;

        /// <summary>
        /// Serves as an element name in Read73_MetadataConfiguration and as an attribute name in
        /// Read11_Config, Read8_ItemListElementItem and Read7_ItemListSimpleItem. Only the
        /// namespace paired with it differs between the two uses.
        /// </summary>
        string id8_Name;

        string id22_Parameters;

        string id23_ItemList;

        string id38_SubscriptionPolicy;

        string id10_PTZStatus;

        string id12_Analytics;

        string id24_SimpleItem;

        string id15_AnalyticsEngineConfiguration;

        string id14_SessionTimeout;

        /// <summary>
        /// An attribute name in Read11_Config, where the value becomes an XmlQualifiedName. In
        /// Read4_IPAddress it is a child element name whose text becomes an IPType.
        /// </summary>
        string id21_Type;

        string id27_Value;

        /// <summary>
        /// Compared for every element below Configuration and in most of the xsi:type checks.
        /// Changing it affects every nested reader at once.
        /// </summary>
        string id6_Item;

        string id11_Events;

        string id26_ItemListExtension;

        string id9_UseCount;

        string id5_MetadataConfiguration;

        string id32_AutoStart;

        string id39_FilterType;

        string id29_Address;

        string id25_ElementItem;

        /// <remarks/>
        public object Read75_Item() {
            object o = null;
            // MoveToContent skips a leading XML declaration, whitespace, comments and processing
            // instructions. The test below then sees either the first element or the end of input.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // These are reference comparisons, not string comparisons. They hold only because
                // InitIDs put both names into Reader.NameTable. The root must be
                // GetMetadataConfigurationResponse in the media WSDL namespace. Any other element
                // aborts the read with an exception.
                if (((object)Reader.LocalName == (object)(id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    // Both flags are false here. The root is neither checked for xsi:type nor
                    // tested with ReadNull, so a root marked xsi:nil is still read as a full
                    // object.
                    o = Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // A document whose first content node is not an element is passed to UnknownNode
                // instead of throwing. In that case the method returns null, so callers must
                // handle a null result.
                UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetMetadataConfigurationResponse");
            }
            // The result comes back typed as object, so the caller has to cast it to
            // GetMetadataConfigurationResponse after the null check described above.
            return (object)o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse Read74_Item(bool isNullable, bool checkType) {
            // The xsi:type attribute is fetched only when checkType is true. Read75_Item passes
            // false for both flags, so on that path neither the type check nor ReadNull runs.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // When isNullable is set, ReadNull looks for xsi:nil on the current element. If the
            // element is nil, the method returns null below before any object is built.
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // A null xsiType means no xsi:type attribute was present, and the element passes. A
            // present one must match both the name in id3_Item and the media WSDL namespace, or
            // the read throws.
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(id2_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse o;
            // The object exists before the attributes are read so that UnknownNode can be handed
            // the instance being filled.
            o = new Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse();
            // Each slot records whether its matching child has been read. A second Configuration
            // element no longer matches the first branch, so it goes to UnknownNode instead of
            // overwriting the first one.
            bool[] paramsRead = new bool[1];
            // This element stores no attributes. Every attribute except a namespace declaration is
            // reported through UnknownNode, and the read carries on.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty element such as <GetMetadataConfigurationResponse/> has no end tag.
            // Skipping it here and returning keeps ReadEndElement from being called on a missing
            // end tag. Configuration stays null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // ReadStartElement moves past the start tag, and MoveToContent then skips whitespace.
            // The loop therefore begins on the first child or on the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // readerCount0 records the reader's position count at loop entry. CheckReaderCount
            // compares against it together with whileIterations0 to notice an iteration that did
            // not advance.
            int readerCount0 = ReaderCount;
            // The loop ends at this element's end tag, or at end of input for a truncated
            // document. Children are matched by name, not by position, so they may arrive in any
            // order.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(id4_Configuration)))
                                && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        // Read73_MetadataConfiguration returns only after the Configuration end
                        // tag. That advance is what moves this loop on to the next sibling.
                        o.Configuration = Read73_MetadataConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        // This branch takes a Configuration in another namespace, any other
                        // element name, and a repeated Configuration. The element and all its
                        // content are dropped, and the string only names the element that was
                        // expected.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/media/wsdl:Configuration");
                    }
                }
                else {
                    // Text, CDATA or comments placed directly inside the wrapper reach this branch
                    // and are skipped the same way.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/media/wsdl:Configuration");
                }
                Reader.MoveToContent();
                // This stops the loop if an iteration leaves the reader where it was. Without it,
                // a node that no branch consumes would loop forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ReadEndElement consumes the wrapper's end tag. If the loop stopped at NodeType None
            // because the input was cut short, there is no end tag here and the call throws.
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.MetadataConfiguration Read73_MetadataConfiguration(bool isNullable, bool checkType) {
            // The type check runs only when checkType is true. Every call in this class passes
            // false, so xsi:type attributes on these elements are not checked here.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id5_MetadataConfiguration)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MetadataConfiguration o;
            // All scalar properties keep their type defaults until a matching child is read. A
            // Configuration with only a token attribute therefore has a null Name and a UseCount
            // of 0.
            o = new Ion.Services.Web.OnVif.Common.MetadataConfiguration();
            System.Xml.XmlElement[] a_12 = null;
            int ca_12 = 0;
            System.Xml.XmlAttribute[] a_14 = null;
            // a_12 collects child elements that match no known name, and a_14 collects attributes
            // other than token. Each ca_ counter holds the number of filled slots, which can be
            // smaller than the buffer's length.
            int ca_14 = 0;
            // The slots are fixed indexes shared by attributes and elements. Slot 2 is the token
            // attribute, and the others are the child elements tested below. Slots 8 and 11 are
            // never set. Renumbering a slot means changing both its test and its assignment.
            bool[] paramsRead = new bool[12];
            // Attributes are read before the element's content because the reader can only visit
            // them while it is positioned on the start tag.
            while (Reader.MoveToNextAttribute()) {
                // Only an unqualified token attribute is taken as the token. A token attribute
                // with a namespace prefix falls through and is stored in AnyAttr.
                if ((((paramsRead[2] == false) 
                            && ((object)(Reader.LocalName) == (object)(id7_token)))
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    // The token is taken exactly as written. It is not trimmed, and an empty value
                    // is accepted.
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the current attribute into a standalone
                    // XmlAttribute. That object can be kept after the reader moves on.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    // Kept attributes are appended in document order. For example, two extra
                    // attributes leave ca_14 at 2, and the later ShrinkArray yields an AnyAttr of
                    // length 2.
                    a_14 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_14, ca_14, typeof(System.Xml.XmlAttribute)); a_14[ca_14++] = attr;
                }
            }
            // These fields are set once after the attributes so that they exist even when the
            // element is empty. They are set again at the end of the method, after the element
            // children have been collected into a_12.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
            // This returns from the last attribute to the element node. IsEmptyElement and
            // ReadStartElement need the reader there.
            Reader.MoveToElement();
            // For a self-closed Configuration, every child-backed property stays at its default.
            // Only the token and any attributes gathered above are filled.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Name keeps its text exactly as read. Unlike SessionTimeout, its whitespace
                    // is not collapsed.
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(id8_Name)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // ReadElementString takes the text and also moves past the end tag. It
                        // throws if the element has child elements.
                        o.Name = Reader.ReadElementString();
                        // Marking slot 0 means a second Name fails this test. It then falls to the
                        // final else branch and is kept in Any as raw XML, so it neither
                        // overwrites Name nor is lost.
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(id9_UseCount)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // XmlConvert.ToInt32 accepts only XML Schema integer syntax in the Int32
                        // range. Text such as "1e3" or "3000000000" throws, and that ends the
                        // whole read.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)(id10_PTZStatus)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The PTZStatus element's content is parsed as a PTZFilter. Its Status and
                        // Position children become booleans, and its extra attributes are kept.
                        o.PTZStatus = Read67_PTZFilter(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((((paramsRead[4] == false) 
                                && ((object)(Reader.LocalName) == (object)(id11_Events)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Events is built by Read71_EventSubscription. That method keeps unknown
                        // children as raw XML instead of skipping them.
                        o.Events = Read71_EventSubscription(false, false);
                        paramsRead[4] = true;
                    }
                    else if ((((paramsRead[5] == false) 
                                && ((object)(Reader.LocalName) == (object)(id12_Analytics)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The Specified flag is set before the value is parsed. If the text is not
                        // a valid boolean, ToBoolean throws and the read fails anyway. When
                        // Analytics is absent, the flag stays false and Analytics keeps its
                        // default value.
                        o.AnalyticsSpecified = true;
                        // XmlConvert.ToBoolean accepts only "true", "false", "1" and "0", with
                        // surrounding whitespace allowed. "True" or "yes" throws.
                        o.Analytics = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if ((((paramsRead[6] == false) 
                                && ((object)(Reader.LocalName) == (object)(id13_Multicast)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Multicast is read by Read5_MulticastConfiguration. Like this method, it
                        // keeps unknown children in an Any array instead of dropping them.
                        o.Multicast = Read5_MulticastConfiguration(false, false);
                        paramsRead[6] = true;
                    }
                    else if ((((paramsRead[7] == false) 
                                && ((object)(Reader.LocalName) == (object)(id14_SessionTimeout)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // CollapseWhitespace trims the value and reduces each run of inner
                        // whitespace to a single space. For example, "  PT60S \n" becomes "PT60S".
                        // The text stays a string and is not parsed as a duration here.
                        o.SessionTimeout = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if ((((paramsRead[9] == false) 
                                && ((object)(Reader.LocalName) == (object)(id15_AnalyticsEngineConfiguration)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The engine configuration may hold any number of AnalyticsModule
                        // children, and each one is read as a Config.
                        o.AnalyticsEngineConfiguration = Read28_AnalyticsEngineConfiguration(false, false);
                        paramsRead[9] = true;
                    }
                    else if ((((paramsRead[10] == false) 
                                && ((object)(Reader.LocalName) == (object)(id16_Extension)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The Extension here becomes a MetadataConfigurationExtension, which keeps
                        // every child as raw XML.
                        o.Extension = Read72_MetadataConfigurationExtension(false, false);
                        // After slot 10 is set, a later Extension is stored in Any through the
                        // final else branch, like any other repeated known child in this method.
                        paramsRead[10] = true;
                    }
                    else {
                        // EnsureArrayIndex grows the buffer as needed, and ca_12 counts the slots
                        // that are filled. ShrinkArray later trims the buffer to exactly that
                        // count.
                        a_12 = (System.Xml.XmlElement[])EnsureArrayIndex(a_12, ca_12, typeof(System.Xml.XmlElement)); a_12[ca_12++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Only non-element content reaches here, such as text or comments between
                    // children. UnknownNode skips it and does not throw.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:PTZStatus, http://www.onvif.org/ver10/schema:Events, http://www.onvif.org/ver10/schema:Analytics, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout, http://www.onvif.org/ver10/schema:AnalyticsEngineConfiguration, http://www.onvif.org/ver10/schema:Extension");
                }
                // MoveToContent skips whitespace between children. The loop test then sees either
                // the next element or the end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // This is the final trim of the collected arrays. With nothing collected and the
            // nullable flag set, the property is left null rather than set to an empty array.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
            // Any lists the unmatched and repeated children in the order they appeared. For
            // example, an unknown child followed by a second Name gives Any a length of 2.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true);
            // This consumes this element's end tag, so the caller's loop continues at the next
            // sibling.
            ReadEndElement();
            // On return, the reader sits just past the Configuration end tag, which Read74_Item's
            // loop relies on.
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension Read72_MetadataConfigurationExtension(bool isNullable, bool checkType) {
            // Reads an extension element without interpreting it. All child elements go into Any,
            // and the type keeps no attributes.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id17_MetadataConfigurationExtension)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // This type has no attribute storage. Every attribute except a namespace declaration
            // is reported and then dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closed Extension returns here, and Any is null by the same ShrinkArray rule
            // that applies to the other readers.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // ReadXmlNode copies the current element, with its whole subtree, into a node that
                // belongs to Document and moves the reader past it. Each pass therefore consumes
                // one child.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is kept as raw XML regardless of its name or namespace.
                    // Nothing inside the extension is interpreted.
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    // Text or comments inside the extension are skipped.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // The array is trimmed to ca_0 entries. Three child elements give an Any of length 3,
            // in document order.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration Read28_AnalyticsEngineConfiguration(bool isNullable, bool checkType) {
            // Reads an analytics engine configuration: any number of AnalyticsModule entries, at
            // most one Extension, and any attributes, which are kept in AnyAttr.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id15_AnalyticsEngineConfiguration)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration();
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            // Only slot 1, for Extension, is ever set. Repeated modules are counted by ca_0
            // instead of being guarded by a slot.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            // a_0 is still null at this point because no module can have been read yet. This
            // assignment gives AnalyticsModule its value for the empty-element return too.
            o.AnalyticsModule = (Ion.Services.Web.OnVif.Common.Config[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnalyticsModule = (Ion.Services.Web.OnVif.Common.Config[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // AnalyticsModule has no paramsRead check, so any number of modules is
                    // accepted and appended in document order. Two modules yield an array of
                    // length 2.
                    if ((((object)(Reader.LocalName) == (object)(id18_AnalyticsModule)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Each module is built by Read11_Config, which returns past the module's
                        // end tag, so ca_0 goes up by one per module. Three modules give ca_0 = 3.
                        a_0 = (Ion.Services.Web.OnVif.Common.Config[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config)); a_0[ca_0++] = Read11_Config(false, false);
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(id16_Extension)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Only the first Extension is read. A later Extension goes to UnknownNode.
                        o.Extension = Read27_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        // Unlike Read73_MetadataConfiguration, this method skips unknown elements
                        // and a repeated Extension, because the type has no Any array for
                        // elements.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    // Text or comments between modules are skipped here.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // With no modules present, AnalyticsModule ends up null rather than an empty array.
            o.AnalyticsModule = (Ion.Services.Web.OnVif.Common.Config[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            // This consumes the engine configuration's end tag, so Read73_MetadataConfiguration
            // continues with the next sibling.
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension Read27_Item(bool isNullable, bool checkType) {
            // Reads the engine configuration's Extension the same way
            // Read72_MetadataConfigurationExtension reads the metadata extension: every child
            // element is kept whole, and attributes are dropped.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id19_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // The extension has no AnyAttr, so extra attributes are reported and then
                    // lost.
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Children are kept regardless of name or namespace, so nothing inside this
                    // extension can be rejected.
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // With no element children, Any is left null instead of an empty array.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.Config Read11_Config(bool isNullable, bool checkType) {
            // Reads one analytics module as a Config. Name and Type come from attributes, and the
            // only child read is Parameters.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id20_Config)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            // The one array serves both passes. Slot 0 is the Parameters child, and slots 1 and 2
            // are the Name and Type attributes.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if ((((paramsRead[1] == false) 
                            && ((object)(Reader.LocalName) == (object)(id8_Name)))
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    // Name is the raw attribute value, with no trimming or checks.
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if ((((paramsRead[2] == false) 
                            && ((object)(Reader.LocalName) == (object)(id21_Type)))
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    // ToXmlQualifiedName resolves the prefix in the Type value against the
                    // namespaces in scope at this element. A value whose prefix is not declared
                    // cannot be resolved.
                    o.Type = ToXmlQualifiedName(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Other attributes are reported and not kept, because Config has no AnyAttr
                    // storage.
                    UnknownNode((object)o, ":Name, :Type");
                }
            }
            Reader.MoveToElement();
            // A self-closed module returns here with Parameters null, after its Name and Type
            // attributes have been read.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(id22_Parameters)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Parameters is parsed as an ItemList that can mix SimpleItem and
                        // ElementItem entries.
                        o.Parameters = Read10_ItemList(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        // A second Parameters element and any other child are skipped, because a
                        // Config keeps no unknown children.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Parameters");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.ItemList Read10_ItemList(bool isNullable, bool checkType) {
            // Reads an ItemList made of SimpleItem and ElementItem lists of any length, at most
            // one Extension, and any attributes.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id23_ItemList)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            // Only slot 2, for the Extension, is set. The two item lists are counted by ca_0 and
            // ca_1.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute)); a_3[ca_3++] = attr;
                }
            }
            o.SimpleItem = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
            o.ElementItem = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
            // All three arrays get values here so that a self-closed ItemList returns with them
            // set: the item arrays null and AnyAttr holding any attributes read.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SimpleItem = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
                o.ElementItem = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // SimpleItem and ElementItem have no paramsRead guard, unlike Extension, so
                    // repeats are appended rather than rejected.
                    if ((((object)(Reader.LocalName) == (object)(id24_SimpleItem)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // SimpleItem and ElementItem entries may interleave, but each goes into
                        // its own array, so their order relative to each other is lost. For
                        // example, SimpleItem, ElementItem, SimpleItem gives a SimpleItem array of
                        // length 2 and an ElementItem array of length 1.
                        a_0 = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem)); a_0[ca_0++] = Read7_ItemListSimpleItem(false, false);
                    }
                    else if ((((object)(Reader.LocalName) == (object)(id25_ElementItem)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        a_1 = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem)); a_1[ca_1++] = Read8_ItemListElementItem(false, false);
                    }
                    else if ((((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(id16_Extension)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The ItemList's Extension keeps all of its children as raw XML through
                        // Read9_ItemListExtension.
                        o.Extension = Read9_ItemListExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // Unknown elements and a repeated Extension are skipped, because ItemList
                        // has no Any array for elements.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // The three arrays are trimmed independently. A list with only SimpleItem children
            // leaves ElementItem null.
            o.SimpleItem = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true);
            o.ElementItem = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.ItemListExtension Read9_ItemListExtension(bool isNullable, bool checkType) {
            // Reads an ItemList's extension by keeping every child element as raw XML. Attributes
            // are dropped.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id26_ItemListExtension)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child is appended in order, whatever its name or namespace.
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            // With no element children, Any stays null.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.ItemListElementItem Read8_ItemListElementItem(bool isNullable, bool checkType) {
            // Reads an ElementItem made of a Name attribute and a single raw child element, which
            // is held in Any.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Only slot 1 is used. It stops a second Name attribute from overwriting the
                // first.
                if ((((paramsRead[1] == false) 
                            && ((object)(Reader.LocalName) == (object)(id8_Name)))
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other attribute is reported and dropped, and the string names the one
                    // attribute that was expected.
                    UnknownNode((object)o, ":Name");
                }
            }
            Reader.MoveToElement();
            // A self-closed ElementItem returns with Any null and only Name filled.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element replaces the previous value of Any, so with several
                    // children only the last one remains on the object.
                    o.Any = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            // Any holds the last child element read, or null if there was none.
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read7_ItemListSimpleItem(bool isNullable, bool checkType) {
            // Reads a SimpleItem, whose data sits entirely in its Name and Value attributes. Any
            // content inside it is ignored.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Slot 0 guards Name and slot 1 guards Value, so only the first occurrence of each
                // attribute is kept.
                if ((((paramsRead[0] == false) 
                            && ((object)(Reader.LocalName) == (object)(id8_Name)))
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if ((((paramsRead[1] == false) 
                            && ((object)(Reader.LocalName) == (object)(id27_Value)))
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    // Value is kept as the raw attribute string, with no conversion or trimming.
                    o.Value = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Attributes other than Name and Value are reported and dropped, because
                    // SimpleItem has no AnyAttr.
                    UnknownNode((object)o, ":Name, :Value");
                }
            }
            Reader.MoveToElement();
            // A self-closed SimpleItem returns here without entering the loop.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A child element inside a SimpleItem is skipped whole, the same way text is.
                    UnknownNode((object)o, "");
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            // This consumes the SimpleItem end tag after all of its content has been skipped.
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.MulticastConfiguration Read5_MulticastConfiguration(bool isNullable, bool checkType) {
            // Reads multicast settings: Address, Port, TTL and AutoStart. Other children are kept
            // in Any and extra attributes in AnyAttr.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id28_MulticastConfiguration)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            // Slots 0 to 3 guard Address, Port, TTL and AutoStart. Slots 4 and 5 are never set.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_6 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlAttribute)); a_6[ca_6++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closed Multicast leaves Address null and Port, TTL and AutoStart at 0, 0 and
            // false, and keeps only its attributes.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(id29_Address)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Read4_IPAddress returns after the Address end tag, so this loop can go
                        // on to Port and the other siblings.
                        o.Address = Read4_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(id30_Port)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Port and TTL are parsed as Int32 with no range check. A value like 70000
                        // is accepted here as it stands. Text that is not an integer throws.
                        o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(id31_TTL)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // TTL follows the same Int32 rule as Port: no range check, and text that
                        // is not an integer throws.
                        o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)(id32_AutoStart)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // AutoStart has no Specified flag. When the element is absent, AutoStart
                        // stays false, which cannot be told apart from an explicit false.
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        // Unknown children land here, and so does a second Port, TTL, Address or
                        // AutoStart. They are kept as raw XML instead of overwriting the first
                        // value.
                        a_4 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement)); a_4[ca_4++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            // Any keeps the unknown and repeated children in document order, or stays null when
            // there were none.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.IPAddress Read4_IPAddress(bool isNullable, bool checkType) {
            // Reads an IP address made of a Type value and two address strings. The element's
            // attributes are not kept.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id33_IPAddress)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new Ion.Services.Web.OnVif.Common.IPAddress();
            // Slots 0, 1 and 2 guard Type, IPv4Address and IPv6Address, so each keeps its first
            // occurrence only.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closed Address returns with Type at its default value and both address
            // strings null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations11 = 0;
            int readerCount11 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(id21_Type)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // An unrecognized type string throws at Read3_IPType and stops the whole
                        // read.
                        o.Type = Read3_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(id34_IPv4Address)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The address text is trimmed and its inner whitespace collapsed, but its
                        // format is not validated.
                        o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(id35_IPv6Address)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // IPv6Address gets the same whitespace collapsing as IPv4Address and no
                        // format check either.
                        o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        // Unknown and repeated children are skipped, because IPAddress has no Any
                        // storage.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            // Both address fields can be filled at once. Nothing here requires the one that
            // matches Type to be present.
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.IPType Read3_IPType(string s) {
            // Matches the element text exactly and case-sensitively. The caller passes the text
            // untrimmed, so "ipv4" or "IPv4" with a trailing space reaches the default branch and
            // throws.
            switch (s) {
                case @"IPv4": return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6": return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.EventSubscription Read71_EventSubscription(bool isNullable, bool checkType) {
            // Reads an event subscription: an optional Filter, an optional SubscriptionPolicy,
            // unknown children kept in Any, and attributes kept in AnyAttr.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id36_EventSubscription)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventSubscription o;
            o = new Ion.Services.Web.OnVif.Common.EventSubscription();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            // Slots 0 and 1 guard Filter and SubscriptionPolicy. Slots 2 and 3 are never set.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(id37_Filter)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The filter is read with type checking off, so an xsi:type on it is not
                        // used here. It is always read as a plain FilterType.
                        o.Filter = Read69_FilterType(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(id38_SubscriptionPolicy)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // SubscriptionPolicy keeps every one of its children as raw XML through
                        // Read70_Item.
                        o.SubscriptionPolicy = Read70_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        // A second Filter or SubscriptionPolicy ends up here. It is kept as raw
                        // XML alongside any other unknown child.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Only text or comments reach this branch. Elements never do, because the
                    // branch above keeps every element it does not match.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Filter, http://www.onvif.org/ver10/schema:SubscriptionPolicy");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy Read70_Item(bool isNullable, bool checkType) {
            // Reads a subscription policy by keeping every child element whole in Any. Its
            // attributes are dropped.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o;
            o = new Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // The policy type has no attribute storage, so each attribute except a
                    // namespace declaration is reported and lost.
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            // A policy with no child elements ends with Any null.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.FilterType Read69_FilterType(bool isNullable, bool checkType) {
            // Reads a filter whose content is kept as raw XML. With checkType on and a matching
            // xsi:type, it hands off to Read68_EventFilter instead.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // The base type is matched against FilterType in the namespace held in id40_Item. The
            // derived EventFilter is matched in the schema namespace instead.
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id39_FilterType)) 
                        || ((object)(xsiType.Namespace) != (object)(id40_Item))))) {
                    // When checkType is true, an xsi:type naming EventFilter in the schema
                    // namespace is read as that derived type. checkType is passed as false on that
                    // call so the type is not checked a second time.
                    if (((object)(xsiType.Name) == (object)(id41_EventFilter)) 
                                && ((object)(xsiType.Namespace) == (object)(id6_Item)))
                        return Read68_EventFilter(isNullable, false);
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            // The null check comes after the type dispatch. That way a derived-type element is
            // handed off before this method builds its own object.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FilterType o;
            o = new Ion.Services.Web.OnVif.Common.FilterType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // FilterType has no AnyAttr, so attributes are reported and dropped. EventFilter, by
            // contrast, keeps them.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closed Filter returns with Any null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A filter's content is opaque here. Every child element is kept whole in Any
                    // in document order.
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.EventFilter Read68_EventFilter(bool isNullable, bool checkType) {
            // Reads the EventFilter type. It behaves like FilterType, except that extra attributes
            // are kept in AnyAttr.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id41_EventFilter)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventFilter o;
            o = new Ion.Services.Web.OnVif.Common.EventFilter();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Each attribute becomes a standalone XmlAttribute owned by Document before it
                    // is stored, so it stays usable after the reader moves on.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations15 = 0;
            int readerCount15 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is kept whole in document order, as in FilterType.
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations15, ref readerCount15);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            // On return, Any and AnyAttr each hold their items in document order, or null when
            // there were none.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <remarks/>
        Ion.Services.Web.OnVif.Common.PTZFilter Read67_PTZFilter(bool isNullable, bool checkType) {
            // Reads a PTZFilter made of two boolean children, Status and Position. Extra
            // attributes are kept in AnyAttr, and unknown children are skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) != (object)(null)) 
                        && ((((object)(xsiType.Name) != (object)(id42_PTZFilter)) 
                        || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                    throw CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZFilter o;
            o = new Ion.Services.Web.OnVif.Common.PTZFilter();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Slots 0 and 1 guard Status and Position. Slot 2 is never set.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute)); a_0[ca_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations16 = 0;
            int readerCount16 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(id43_Status)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Status and Position have no Specified flags. When either one is absent,
                        // it reads as false.
                        o.Status = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(id44_Position)))
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Position follows the same XmlConvert.ToBoolean rule as Status, so "yes"
                        // or "True" throws and ends the whole read.
                        o.Position = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // A repeated Status or Position is skipped here, so the first occurrence
                        // wins. Unknown elements are dropped as well.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:Position");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            // AnyAttr is the only array on this type. It holds the attributes in document order,
            // or null when there were none.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No callbacks are registered. None of the types read here is a SOAP-encoded type that
        /// would need one.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Every name and namespace the reader compares against is added to the reader's own name
        /// table here. That is what makes the reference comparisons elsewhere in this class work. A
        /// string added to the table comes back as the same instance the reader returns for
        /// LocalName and NamespaceURI. A string built any other way would never compare equal, even
        /// with the same characters. A new element name must be added here before it is tested
        /// against in a Read method.
        /// </summary>
        protected override void InitIDs() {
            // The order of these Add calls does not matter. Each field only needs to hold the
            // table's own instance of its string.
            id33_IPAddress = Reader.NameTable.Add("IPAddress");
            id3_Item = Reader.NameTable.Add("");
            id4_Configuration = Reader.NameTable.Add("Configuration");
            id34_IPv4Address = Reader.NameTable.Add("IPv4Address");
            id7_token = Reader.NameTable.Add("token");
            id37_Filter = Reader.NameTable.Add("Filter");
            id30_Port = Reader.NameTable.Add("Port");
            id44_Position = Reader.NameTable.Add("Position");
            // The namespace for the FilterType base type. Only the xsi:type test in
            // Read69_FilterType compares against it.
            id40_Item = Reader.NameTable.Add("http://docs.oasis-open.org/wsn/b-2");
            id41_EventFilter = Reader.NameTable.Add("EventFilter");
            id18_AnalyticsModule = Reader.NameTable.Add("AnalyticsModule");
            id13_Multicast = Reader.NameTable.Add("Multicast");
            id19_Item = Reader.NameTable.Add("AnalyticsEngineConfigurationExtension");
            // One shared instance serves all three Extension elements, because they differ only by
            // the method that tests them.
            id16_Extension = Reader.NameTable.Add("Extension");
            id28_MulticastConfiguration = Reader.NameTable.Add("MulticastConfiguration");
            // This is the namespace of the response wrapper and its Configuration child.
            // Everything below Configuration is matched against the schema namespace added further
            // down.
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            id31_TTL = Reader.NameTable.Add("TTL");
            id20_Config = Reader.NameTable.Add("Config");
            id35_IPv6Address = Reader.NameTable.Add("IPv6Address");
            id17_MetadataConfigurationExtension = Reader.NameTable.Add("MetadataConfigurationExtension");
            id42_PTZFilter = Reader.NameTable.Add("PTZFilter");
            id36_EventSubscription = Reader.NameTable.Add("EventSubscription");
            id43_Status = Reader.NameTable.Add("Status");
            // The root element name. Read75_Item accepts it only together with the media WSDL
            // namespace.
            id1_Item = Reader.NameTable.Add("GetMetadataConfigurationResponse");
            id8_Name = Reader.NameTable.Add("Name");
            id22_Parameters = Reader.NameTable.Add("Parameters");
            id23_ItemList = Reader.NameTable.Add("ItemList");
            id38_SubscriptionPolicy = Reader.NameTable.Add("SubscriptionPolicy");
            id10_PTZStatus = Reader.NameTable.Add("PTZStatus");
            id12_Analytics = Reader.NameTable.Add("Analytics");
            id24_SimpleItem = Reader.NameTable.Add("SimpleItem");
            id15_AnalyticsEngineConfiguration = Reader.NameTable.Add("AnalyticsEngineConfiguration");
            id14_SessionTimeout = Reader.NameTable.Add("SessionTimeout");
            // Type appears both as a Config attribute and as an IPAddress child element, and the
            // one name-table entry covers both.
            id21_Type = Reader.NameTable.Add("Type");
            id27_Value = Reader.NameTable.Add("Value");
            // The schema namespace, which every element below Configuration and most xsi:type
            // checks are matched against.
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id11_Events = Reader.NameTable.Add("Events");
            id26_ItemListExtension = Reader.NameTable.Add("ItemListExtension");
            id9_UseCount = Reader.NameTable.Add("UseCount");
            id5_MetadataConfiguration = Reader.NameTable.Add("MetadataConfiguration");
            id32_AutoStart = Reader.NameTable.Add("AutoStart");
            id39_FilterType = Reader.NameTable.Add("FilterType");
            id29_Address = Reader.NameTable.Add("Address");
            id25_ElementItem = Reader.NameTable.Add("ElementItem");
        }
    }
}
