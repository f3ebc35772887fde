/*
 * Turns XML for the ONVIF events service into objects and back, using the base reader/writer
 * machinery of System.Xml.Serialization. To read,
 * GetServiceCapabilitiesResponseSerializer.Deserialize calls Read4_GetServiceCapabilitiesResponse,
 * which checks the root element and calls Read3. Read3 builds the response and calls Read2 for its
 * single Capabilities child, whose flags come from attributes. Every name comparison is by
 * reference against strings that InitIDs interns in the reader's NameTable, so InitIDs must run
 * before any Read method. XmlSerializerContract maps the response type to its serializer and
 * method names. The second namespace writes a GetEventPropertiesResponse tree: the root, its
 * TopicSet and that set's documentation.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Event.Serializers.GetServiceCapabilitiesResponse
{
    public class XmlSerializationReaderGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// These fields hold name-table atoms from InitIDs; while one is still null, no reader name
        /// can reference-equal it, so every match against it fails and the node is treated as
        /// unknown.
        /// </summary>
        private string id4_Capabilities;
        private string id2_Item;
        private string id3_Item;
        private string id7_Item;
        private string id8_RateLimitPolicySupport;
        private string id10_MaxPullPoints;
        private string id1_GetServiceCapabilitiesResponse;
        private string id9_MaxNotificationProducers;
        private string id5_WSSubscriptionPolicySupport;
        private string id6_WSPullPointSupport;

        /// <summary>
        /// Entry point: skips to the first content node, reads a matching root element, and returns
        /// null when the content is not an element at all.
        /// </summary>
        public System.Object Read4_GetServiceCapabilitiesResponse()
        {
            System.Object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Reference equality is enough here because the reader hands back the same
                // atomized instances that InitIDs stored.
                if ((object)(Reader.LocalName) == (object)(id1_GetServiceCapabilitiesResponse) && (object)(Reader.NamespaceURI) == (object)(id2_Item))
                {
                    o = Read3_GetServiceCapabilitiesResponse(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // A non-element first node is passed to UnknownNode with the expected qualified
                // name; o stays null and null is returned.
                UnknownNode(null, @"http://www.onvif.org/ver10/events/wsdl:GetServiceCapabilitiesResponse");
            }
            return (System.Object)o;
        }

        /// <summary>
        /// Read4 passes false for both flags, so on that path xsi:nil and xsi:type are never
        /// inspected and a result is always constructed.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse Read3_GetServiceCapabilitiesResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // The type check passes when there is no xsi:type, or its name and namespace match
                // the interned atoms; any other xsi:type throws.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse o;
            o = new global::Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse();
            // One slot guards Capabilities, so only the first matching child is read; a second
            // Capabilities element falls through to UnknownNode.
            bool[] paramsRead = new bool[1];
            // No attribute maps to a property here; every attribute except namespace declarations
            // is reported through UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            // Returns the reader from the last attribute to the element itself, so IsEmptyElement
            // describes the element rather than an attribute.
            Reader.MoveToElement();
            // A self-closing <GetServiceCapabilitiesResponse/> yields an object whose Capabilities
            // keeps its default value.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters are handed to CheckReaderCount after each pass, so the loop's
            // progress through the reader is tracked pass by pass.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Stops at the parent's end tag or at end of input, where NodeType is None.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // A child counts as Capabilities only in the events namespace; the same local
                    // name in another namespace is unknown.
                    if (!paramsRead[0] && (object)(Reader.LocalName) == (object)(id4_Capabilities) && (object)(Reader.NamespaceURI) == (object)(id2_Item))
                    {
                        o.Capabilities = Read2_Capabilities1(false, false);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        // Any other child element is reported with Capabilities as the expected
                        // name and then skipped over.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/events/wsdl:Capabilities");
                    }
                }
                else
                {
                    // Text or other non-element nodes between children are reported the same way.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/events/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the caller sees the node after this element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads the capability flags and limits from attributes; child elements are kept whole as
        /// XmlElement objects in Any, and unmatched attributes are kept in AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Event.Capabilities1 Read2_Capabilities1(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id4_Capabilities && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Event.Capabilities1 o;
            o = new global::Ion.Services.Web.OnVif.Event.Capabilities1();
            // a_12/ca_12 and a_16/ca_16 are a growable buffer and fill count for elements and
            // attributes; EnsureArrayIndex makes room at the count, and ShrinkArray trims to it.
            System.Xml.XmlElement[] a_12 = null;
            int ca_12 = 0;
            System.Xml.XmlAttribute[] a_16 = null;
            int ca_16 = 0;
            // Slots 1 to 6 each guard one known attribute; slots 0 and 7 are not used in this
            // method.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute())
            {
                // Each known attribute also sets its Specified flag, which tells a present false
                // or 0 apart from an absent attribute.
                if (!paramsRead[1] && (object)(Reader.LocalName) == (object)(id5_WSSubscriptionPolicySupport) && (object)(Reader.NamespaceURI) == (object)(id3_Item))
                {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0 (surrounding whitespace
                    // allowed); any other text, such as yes, throws FormatException and ends the
                    // read.
                    o.WSSubscriptionPolicySupport = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.WSSubscriptionPolicySupportSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && (object)(Reader.LocalName) == (object)(id6_WSPullPointSupport) && (object)(Reader.NamespaceURI) == (object)(id3_Item))
                {
                    o.WSPullPointSupport = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.WSPullPointSupportSpecified = true;
                    paramsRead[2] = true;
                }
                else if (!paramsRead[3] && (object)(Reader.LocalName) == (object)(id7_Item) && (object)(Reader.NamespaceURI) == (object)(id3_Item))
                {
                    o.WSPausableSubscriptionManagerInterfaceSupport = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.WSPausableSubscriptionManagerInterfaceSupportSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!paramsRead[4] && (object)(Reader.LocalName) == (object)(id8_RateLimitPolicySupport) && (object)(Reader.NamespaceURI) == (object)(id3_Item))
                {
                    o.RateLimitPolicySupport = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.RateLimitPolicySupportSpecified = true;
                    paramsRead[4] = true;
                }
                else if (!paramsRead[5] && (object)(Reader.LocalName) == (object)(id9_MaxNotificationProducers) && (object)(Reader.NamespaceURI) == (object)(id3_Item))
                {
                    // XmlConvert.ToInt32 throws FormatException for non-integers and
                    // OverflowException outside Int32; for example, "4294967296" overflows.
                    o.MaxNotificationProducers = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.MaxNotificationProducersSpecified = true;
                    paramsRead[5] = true;
                }
                else if (!paramsRead[6] && (object)(Reader.LocalName) == (object)(id10_MaxPullPoints) && (object)(Reader.NamespaceURI) == (object)(id3_Item))
                {
                    o.MaxPullPoints = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.MaxPullPointsSpecified = true;
                    paramsRead[6] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_16 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_16, ca_16, typeof(System.Xml.XmlAttribute));
                    a_16[ca_16++] = attr;
                }
            }
            // Both arrays are assigned before any content is read, so the object carries the
            // collected attributes even if reading the content fails later.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For a self-closing Capabilities element the attributes are the whole result, and
            // both arrays are set again before returning.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = ReaderCount;
            // Every child element, whatever its name or namespace, is read as a raw XmlElement and
            // appended to Any; none is interpreted as a property.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        a_12 = (System.Xml.XmlElement[])EnsureArrayIndex(a_12, ca_12, typeof(System.Xml.XmlElement));
                        a_12[ca_12++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content such as text is reported with an empty expected list.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            // The final assignment replaces the earlier one so Any now includes the child elements
            // collected by the loop.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No read callbacks are registered; nothing in these methods needs one.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// NameTable.Add returns the already stored instance for an equal string, so each field
        /// becomes the very object the reader reports for that name.
        /// </summary>
        protected override void InitIDs()
        {
            id4_Capabilities = Reader.NameTable.Add(@"Capabilities");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/events/wsdl");
            id3_Item = Reader.NameTable.Add(@"");
            id7_Item = Reader.NameTable.Add(@"WSPausableSubscriptionManagerInterfaceSupport");
            id8_RateLimitPolicySupport = Reader.NameTable.Add(@"RateLimitPolicySupport");
            id10_MaxPullPoints = Reader.NameTable.Add(@"MaxPullPoints");
            id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add(@"GetServiceCapabilitiesResponse");
            id9_MaxNotificationProducers = Reader.NameTable.Add(@"MaxNotificationProducers");
            id5_WSSubscriptionPolicySupport = Reader.NameTable.Add(@"WSSubscriptionPolicySupport");
            id6_WSPullPointSupport = Reader.NameTable.Add(@"WSPullPointSupport");
        }
    }
    /// <summary>
    /// Pairs the reader and writer for the response type, so each subclass gets both through the
    /// base XmlSerializer factory methods.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetServiceCapabilitiesResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetServiceCapabilitiesResponse();
        }
    }

    /// <summary>
    /// Binds the response type to the reader and writer supplied by XmlSerializer1.
    /// </summary>
    public sealed class GetServiceCapabilitiesResponseSerializer : XmlSerializer1
    {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // IsStartElement moves to content and then checks the local name and namespace, so
            // whitespace or a declaration before the root does not cause a false result.
            return xmlReader.IsStartElement(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/events/wsdl");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse)writer).Write4_GetServiceCapabilitiesResponse(objectToSerialize);
        }

        /// <summary>
        /// The cast holds because the reader comes from CreateReader above.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse)reader).Read4_GetServiceCapabilitiesResponse();
        }
    }

    /// <summary>
    /// Lookup surface for prebuilt serialization; each Reader or Writer get returns a new instance,
    /// so no reader state is shared between calls.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetServiceCapabilitiesResponse(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetServiceCapabilitiesResponse(); } }

        /// <summary>
        /// The table is filled in a local and published only if the field is still null, so the
        /// field holds either null or a fully filled table. Keys combine the type's full name, its
        /// namespace and flags; values are method names.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10/events/wsdl::False:"] = "Read4_GetServiceCapabilitiesResponse";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        private System.Collections.Hashtable writeMethods = null;
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The writer table uses the same key as the read table, so one key finds both
                    // directions.
                    _tmp[@"Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10/events/wsdl::False:"] = "Write4_GetServiceCapabilitiesResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        private System.Collections.Hashtable typedSerializers = null;
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is safe here because the table is new and holds a single key.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse:http://www.onvif.org/ver10/events/wsdl::False:", new GetServiceCapabilitiesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// The match is exact: a subclass of the response type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse)) return true;
            return false;
        }

        /// <summary>
        /// Returns a new serializer per call for the one supported type, and null for every other
        /// type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse)) return new GetServiceCapabilitiesResponseSerializer();
            return null;
        }
    }
}

namespace Ion.Services.Web.OnVif.Event.Serializers.GetEventPropertiesResponse
{
    /// <summary>
    /// Writes a GetEventPropertiesResponse, its TopicSet and that set's documentation as literal
    /// XML.
    /// </summary>
    public class XmlSerializationWriterGetEventPropertiesResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Writes the document start first; a null object still produces an empty root element, so
        /// the output always has one root.
        /// </summary>
        public void Write10_GetEventPropertiesResponse(object o)
        {
            WriteStartDocument();

            if (o == null)
            {
                WriteEmptyTag(@"GetEventPropertiesResponse", @"http://www.onvif.org/ver10/events/wsdl");
                return;
            }

            // Marks the next element as the document's top-level element before Write9 opens it.
            TopLevelElement();
            Write9_GetEventPropertiesResponse(@"GetEventPropertiesResponse", @"http://www.onvif.org/ver10/events/wsdl", ((global::Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse)o), false, false);
        }

        /// <summary>
        /// Children are written in a fixed order: TopicNamespaceLocation, FixedTopicSet, TopicSet,
        /// the three dialect lists, MessageContentSchemaLocation, then Any. The element names mix
        /// the events namespace with the OASIS b-2 and t-1 namespaces.
        /// </summary>
        private void Write9_GetEventPropertiesResponse(string n, string ns, global::Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse o, bool isNullable, bool needType)
        {
            // With isNullable false, a null object writes nothing at all.
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            // Unless needType is set, the runtime type must be exactly the declared type; a
            // subclass throws.
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse)))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/events/wsdl");
            {
                // A null array writes no elements; otherwise each entry becomes one element, so
                // two locations give two TopicNamespaceLocation elements.
                System.String[] a = (System.String[])((System.String[])o.TopicNamespaceLocation);
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        WriteElementString(@"TopicNamespaceLocation", @"http://www.onvif.org/ver10/events/wsdl", ((System.String)a[i]));
                    }
                }
            }
            // FixedTopicSet is always written, as the text true or false from XmlConvert.ToString.
            WriteElementStringRaw(@"FixedTopicSet", @"http://docs.oasis-open.org/wsn/b-2", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.FixedTopicSet)));
            // A null TopicSet writes nothing, because isNullable is false.
            Write8_TopicSetType(@"TopicSet", @"http://docs.oasis-open.org/wsn/t-1", ((global::Ion.Services.Web.OnVif.Common.TopicSetType)o.TopicSet), false, false);
            {
                System.String[] a = (System.String[])((System.String[])o.TopicExpressionDialect);
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        WriteElementString(@"TopicExpressionDialect", @"http://docs.oasis-open.org/wsn/b-2", ((System.String)a[i]));
                    }
                }
            }
            {
                System.String[] a = (System.String[])((System.String[])o.MessageContentFilterDialect);
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        WriteElementString(@"MessageContentFilterDialect", @"http://www.onvif.org/ver10/events/wsdl", ((System.String)a[i]));
                    }
                }
            }
            {
                System.String[] a = (System.String[])((System.String[])o.ProducerPropertiesFilterDialect);
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        WriteElementString(@"ProducerPropertiesFilterDialect", @"http://www.onvif.org/ver10/events/wsdl", ((System.String)a[i]));
                    }
                }
            }
            {
                System.String[] a = (System.String[])((System.String[])o.MessageContentSchemaLocation);
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        WriteElementString(@"MessageContentSchemaLocation", @"http://www.onvif.org/ver10/events/wsdl", ((System.String)a[i]));
                    }
                }
            }
            {
                // Extra elements are copied out literally after every named child, keeping their
                // place at the end of the sequence.
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.Any);
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        {
                            if ((object)((System.Xml.XmlElement)a[ia]) != null || ((System.Xml.XmlElement)a[ia]) == null)
                            {
                                WriteElementLiteral(((System.Xml.XmlElement)a[ia]), "", null, false, true);
                            }
                            else
                            {
                                throw CreateInvalidAnyTypeException(((System.Xml.XmlElement)a[ia]));
                            }
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a TopicSetType; the AnyAttr attributes come right after the start tag because an
        /// XML writer accepts attributes only before any child content.
        /// </summary>
        private void Write8_TopicSetType(string n, string ns, global::Ion.Services.Web.OnVif.Common.TopicSetType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.TopicSetType)))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType) WriteXsiType(@"TopicSetType", @"http://docs.oasis-open.org/wsn/t-1");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.AnyAttr);
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        {
                            System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[i];
                            WriteXmlAttribute(attr, o);
                        }
                    }
                }
            }
            // The documentation child is written before the Any elements; a null documentation
            // writes nothing.
            Write2_Documentation(@"documentation", @"http://docs.oasis-open.org/wsn/t-1", ((global::Ion.Services.Web.OnVif.Common.Documentation)o.documentation), false, false);
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.Any);
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        {
                            if ((object)((System.Xml.XmlElement)a[ia]) != null || ((System.Xml.XmlElement)a[ia]) == null)
                            {
                                WriteElementLiteral(((System.Xml.XmlElement)a[ia]), "", null, false, true);
                            }
                            else
                            {
                                throw CreateInvalidAnyTypeException(((System.Xml.XmlElement)a[ia]));
                            }
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Documentation holds mixed content as XmlNode[]: element entries go through
        /// WriteElementLiteral, other nodes such as text are written straight to Writer with
        /// WriteTo, and null entries are skipped.
        /// </summary>
        private void Write2_Documentation(string n, string ns, global::Ion.Services.Web.OnVif.Common.Documentation o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Common.Documentation)))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType) WriteXsiType(@"Documentation", @"http://docs.oasis-open.org/wsn/t-1");
            {
                System.Xml.XmlNode[] a = (System.Xml.XmlNode[])((System.Xml.XmlNode[])o.Any);
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        {
                            if (((System.Xml.XmlNode)a[ia]) != null)
                            {
                                if (((System.Xml.XmlNode)a[ia]) is System.Xml.XmlElement)
                                {
                                    System.Xml.XmlElement elem = (System.Xml.XmlElement)((System.Xml.XmlNode)a[ia]);
                                    {
                                        if ((object)elem != null || elem == null)
                                        {
                                            WriteElementLiteral(elem, "", null, false, true);
                                        }
                                        else
                                        {
                                            throw CreateInvalidAnyTypeException(elem);
                                        }
                                    }
                                }
                                else if (((System.Xml.XmlNode)a[ia]) != null)
                                {
                                    ((System.Xml.XmlNode) a[ia]).WriteTo(Writer);
                                }
                                else if (((System.Xml.XmlNode)a[ia]) != null)
                                {
                                    throw CreateUnknownTypeException(((System.Xml.XmlNode)a[ia]));
                                }
                            }
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// No write callbacks are registered for these types.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
