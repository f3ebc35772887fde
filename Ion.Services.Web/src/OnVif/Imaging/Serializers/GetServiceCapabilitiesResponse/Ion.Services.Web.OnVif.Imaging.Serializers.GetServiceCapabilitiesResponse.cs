/*
 * Converts an ONVIF imaging GetServiceCapabilitiesResponse object to and from XML in the imaging
 * WSDL namespace. Writing starts at Write4, which emits the root element and passes the nested
 * Capabilities1 object to Write2. Reading starts at Read4, which checks the root name and calls
 * Read3, which in turn calls Read2 for the single Capabilities child. The reader compares names by
 * object reference, so InitIDs must fill its id fields from the reader's name table before any
 * Read method runs. XmlSerializerContract maps the type's key string to these entry points and to
 * GetServiceCapabilitiesResponseSerializer.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetServiceCapabilitiesResponse
{
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using System.Collections;
    /// <remarks/>
    public class XmlSerializationWriterGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <remarks/>
        public void Write4_GetServiceCapabilitiesResponse(object o)
        {
            // The document start is written before the null check, so even a null input yields a
            // document holding one empty root tag.
            WriteStartDocument();
            if (o == null)
            {
                // A null object becomes an empty GetServiceCapabilitiesResponse element rather
                // than an xsi:nil element.
                WriteEmptyTag(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/imaging/wsdl");
                return;
            }
            TopLevelElement();
            // The cast throws for an unrelated type. Because isNullable and needType are false,
            // the root is never written as nil, carries no xsi:type, and a subclass instance is
            // rejected inside Write3.
            Write3_GetServiceCapabilitiesResponse(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse)o), false, false);
        }

        /// <summary>
        /// Writes one Capabilities1 as element n in ns. The optional ImageStabilization attribute
        /// goes first, then the extra attributes from AnyAttr, then the extra child elements from
        /// Any, because attributes must precede content.
        /// </summary>
        void Write2_Capabilities1(string n, string ns, global::Ion.Services.Web.OnVif.Imaging.Capabilities1 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                // A null object is written as nil only when isNullable is true; otherwise nothing
                // is written. Write3 passes false, so a null Capabilities leaves no child element.
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            // Without an xsi:type, the runtime type must be exactly Capabilities1, so a subclass
            // instance raises an exception here.
            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Imaging.Capabilities1))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // The xsi:type written is Capabilities in the imaging namespace, which is the schema
            // name for Capabilities1.
            if (needType) WriteXsiType(@"Capabilities", @"http://www.onvif.org/ver20/imaging/wsdl");
            // The attribute is emitted only when its Specified flag is true. For example,
            // ImageStabilization false with Specified true writes "false", while Specified false
            // omits the attribute whatever the value.
            if (((global::Ion.Services.Web.OnVif.Imaging.Capabilities1)o).@ImageStabilizationSpecified)
            {
                // XmlConvert writes the boolean in lowercase as "true" or "false".
                WriteAttribute(@"ImageStabilization", @"", System.Xml.XmlConvert.ToString((System.Boolean)(((global::Ion.Services.Web.OnVif.Imaging.Capabilities1)o).@ImageStabilization)));
            }
            // Extra attributes captured on read are written back as they are; a null array writes
            // none.
            XmlAttribute[] a_6 = ((global::Ion.Services.Web.OnVif.Imaging.Capabilities1)o).@AnyAttr;
            if (a_6 != null)
            {
                for (int ia_6 = 0; ia_6 < ((System.Array)a_6).Length; ia_6++)
                {
                    XmlAttribute a_6i = (XmlAttribute)a_6[ia_6];
                    WriteXmlAttribute(a_6i, ((global::Ion.Services.Web.OnVif.Imaging.Capabilities1)o));
                }
            }
            // Each entry in Any is written unchanged as a literal child element after all
            // attributes.
            XmlElement[] a_8 = ((global::Ion.Services.Web.OnVif.Imaging.Capabilities1)o).@Any;
            if (a_8 != null)
            {
                for (int ia_8 = 0; ia_8 < ((System.Array)a_8).Length; ia_8++)
                {
                    if (a_8[ia_8] != null || a_8[ia_8] == null)
                        WriteElementLiteral(a_8[ia_8], "", null, false, true);
                    else  throw CreateInvalidAnyTypeException(a_8[ia_8]);
                }
            }
            // Closes element n, so this must come after every attribute and child write.
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the response wrapper by checking the type, opening element n, and delegating its
        /// one Capabilities member to Write2.
        /// </summary>
        void Write3_GetServiceCapabilitiesResponse(string n, string ns, global::Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType && !(o.GetType() == typeof(global::Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // The type name passed is null, so only the namespace identifies the type; Read3
            // likewise accepts an xsi:type whose name is the empty string.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/imaging/wsdl");
            Write2_Capabilities1(@"Capabilities", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse)o).Capabilities, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// <para>This member overrides
        ///             <see cref="M:System.Xml.Serialization.XmlSerializationWriter.InitCallbacks" />.</para>
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// <para>This class overrides
    ///             <see cref="T:System.Xml.Serialization.XmlSerializationReader" />.</para>
    /// </summary>
    public class XmlSerializationReaderGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// These are name-table atoms set by InitIDs. id3_Item is the empty string, used both as
        /// the namespace of the unprefixed ImageStabilization attribute and as the response's type
        /// name.
        /// </summary>
        string id3_Item;
        string id4_Capabilities;
        string id5_ImageStabilization;
        /// <summary>
        /// id2_Item holds the imaging WSDL namespace, which every element and type namespace is
        /// compared against by reference.
        /// </summary>
        string id2_Item;
        string id1_GetServiceCapabilitiesResponse;

        /// <summary>
        /// <para>This member supports the
        ///             <see langword="XmlSerializer" />
        ///             infrastructure and is not intended to be used directly from your
        /// code.</para>
        /// </summary>
        public object Read4_GetServiceCapabilitiesResponse()
        {
            object o = null;
            // Skips whitespace, comments and the XML declaration so the reader rests on the root
            // element.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Reference equality is valid because the reader's name table hands back the same
                // string instance that InitIDs stored for equal text.
                if (((object)Reader.LocalName == (object)id1_GetServiceCapabilitiesResponse) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read3_GetServiceCapabilitiesResponse(false, false);
                }
                else
                {
                    // A root element with any other name or namespace is an error rather than
                    // something to skip.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // Non-element content is passed to UnknownNode, and the method then returns null.
                UnknownNode(null, @"http://www.onvif.org/ver20/imaging/wsdl:GetServiceCapabilitiesResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// Reads one Capabilities element in two passes: attributes first, then child elements.
        /// Unmatched attributes are collected into AnyAttr and every child element into Any.
        /// </summary>
        global::Ion.Services.Web.OnVif.Imaging.Capabilities1 Read2_Capabilities1(bool isNullable, bool checkType)
        {
            // Read3 passes false for both flags, so on that path the xsi:type lookup and the nil
            // check are skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // A missing xsi:type, or one named Capabilities in the imaging namespace, is
                // accepted; any other xsi:type raises an exception.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id4_Capabilities) && ((object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            // A nil element yields null without reading its attributes or content.
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Imaging.Capabilities1 o;
            o = new global::Ion.Services.Web.OnVif.Imaging.Capabilities1();
            // These are growable buffers with counts: EnsureArrayIndex enlarges an array as items
            // are appended, and ShrinkArray trims it to the count afterwards.
            global::System.Xml.XmlElement[] a_8 = null;
            int ca_8 = 0;
            global::System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            // Only index 1 is used; it marks ImageStabilization as already read.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                // The attribute must be unprefixed because its namespace must equal the empty
                // string in id3_Item. A prefixed ImageStabilization therefore lands in AnyAttr.
                if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_ImageStabilization) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0 and throws FormatException
                    // on any other text.
                    o.@ImageStabilization = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    // Setting Specified makes Write2 emit the attribute again when the object is
                    // written back out.
                    o.@ImageStabilizationSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Every other attribute that is not a namespace declaration becomes an
                    // XmlAttribute owned by Document and is appended to the buffer. xmlns
                    // declarations are dropped.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_9 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex(a_9, ca_9, typeof(global::System.Xml.XmlAttribute)); a_9[ca_9++] = attr;
                }
            }
            // The arrays are assigned here so a self-closing element still keeps its attributes.
            // The true argument makes ShrinkArray return null when nothing was added, leaving Any
            // and AnyAttr null.
            o.@Any = ((global::System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(global::System.Xml.XmlElement), true));
            o.@AnyAttr = ((global::System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(global::System.Xml.XmlAttribute), true));
            // Moves back from the attribute list to the element, so IsEmptyElement and
            // ReadStartElement act on the element itself.
            Reader.MoveToElement();
            // A self-closing element has no children, so Skip consumes it and the object is
            // returned with only its attribute data.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = ((global::System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(global::System.Xml.XmlAttribute), true));
                o.@Any = ((global::System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(global::System.Xml.XmlElement), true));
                return o;
            }
            // Consumes the start tag so the loop below sees the element's children.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            // CheckReaderCount compares this count after each pass to stop a loop that makes no
            // progress through the input.
            int readerCount7 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // Every child element is read as an XmlElement into Any, whatever its name or
                // namespace. Text and other node types go to UnknownNode.
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_8 = (global::System.Xml.XmlElement[])EnsureArrayIndex(a_8, ca_8, typeof(global::System.Xml.XmlElement)); a_8[ca_8++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            // These final trimmed arrays replace the earlier assignments and now include the child
            // elements.
            o.@AnyAttr = ((global::System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(global::System.Xml.XmlAttribute), true));
            o.@Any = ((global::System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(global::System.Xml.XmlElement), true));
            // Consumes the closing tag so the caller resumes after this element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads the response wrapper: it maps no attributes and takes at most one Capabilities
        /// child.
        /// </summary>
        global::Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse Read3_GetServiceCapabilitiesResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // The response's schema type name is the empty string in id3_Item, qualified by
                // the imaging namespace.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item) && ((object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse o;
            o = new global::Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse();
            // paramsRead[0] marks Capabilities as read. A second Capabilities element fails the
            // check below and goes to UnknownNode, so the first one is kept.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Every attribute except a namespace declaration is passed to UnknownNode.
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // An empty response element leaves Capabilities unset.
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // The loop takes the Capabilities element wherever it appears among the
                    // children, so child order does not matter.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_Capabilities) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.@Capabilities = Read2_Capabilities1(false, false);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        // Other elements are passed to UnknownNode together with the expected
                        // qualified name.
                        UnknownNode(o, @"http://www.onvif.org/ver20/imaging/wsdl:Capabilities");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver20/imaging/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// <para>This member overrides
        ///             <see cref="M:System.Xml.Serialization.XmlSerializationReader.InitCallbacks" />.</para>
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// <para>This member overrides
        ///             <see cref="M:System.Xml.Serialization.XmlSerializationReader.InitIDs" />.</para>
        /// </summary>
        protected override void InitIDs()
        {
            // Adding these strings through Reader.NameTable is what makes the reference
            // comparisons in the Read methods correct, so this must run before any of them.
            id3_Item = Reader.NameTable.Add(@"");
            id4_Capabilities = Reader.NameTable.Add(@"Capabilities");
            id5_ImageStabilization = Reader.NameTable.Add(@"ImageStabilization");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/imaging/wsdl");
            id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add(@"GetServiceCapabilitiesResponse");
        }
    }

    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            // Each call returns a new reader, so its name atoms and buffers are not shared between
            // deserializations.
            return new XmlSerializationReaderGetServiceCapabilitiesResponse();
        }

        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetServiceCapabilitiesResponse();
        }
    }
    /// <remarks/>
    public sealed class GetServiceCapabilitiesResponseSerializer : XmlSerializer1
    {
        /// <remarks/>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // IsStartElement first moves to content, then accepts only a
            // GetServiceCapabilitiesResponse start element in the imaging namespace.
            return xmlReader.IsStartElement("GetServiceCapabilitiesResponse", "http://www.onvif.org/ver20/imaging/wsdl");
        }

        /// <remarks/>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse)(writer)).Write4_GetServiceCapabilitiesResponse(objectToSerialize);
        }

        /// <remarks/>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            // The cast expects a reader from CreateReader. Read4 returns null when the input holds
            // no root element.
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse)(reader)).Read4_GetServiceCapabilitiesResponse();
        }
    }

    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetServiceCapabilitiesResponse(); } }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetServiceCapabilitiesResponse(); } }

        /// <remarks/>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first access and cached. The second null check means that
                // if another caller stored a table first, that table is kept and this one is
                // discarded.
                if (readMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    // The key joins the type's full name, its namespace and a nullable flag of
                    // False; the value is the name of the reader's entry method.
                    _tmp[@"Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Read4_GetServiceCapabilitiesResponse";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Write4_GetServiceCapabilitiesResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    Hashtable _tmp = new Hashtable();
                    // This table holds one serializer instance shared by every lookup through it,
                    // whereas GetSerializer creates a new one on each call.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/imaging/wsdl::False:", new GetServiceCapabilitiesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <remarks/>
        public override System.Boolean CanSerialize(System.Type type)
        {
            // Only the exact type matches, so a subclass returns false.
            if (type == typeof(Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse)) return true;
            return false;
        }

        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Any other type yields null.
            if (type == typeof(Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse)) return new GetServiceCapabilitiesResponseSerializer();
            return null;
        }

        /// <summary>
        /// Caches for the three lookup tables, left null until their first access.
        /// </summary>
        private global::System.Collections.Hashtable readMethods = null;
        private global::System.Collections.Hashtable writeMethods = null;
        private global::System.Collections.Hashtable typedSerializers = null;
    }
}
