/*
 * Converts an ONVIF analytics GetRules request to and from XML: an element named GetRules in the
 * analytics wsdl namespace that carries one ConfigurationToken child. Serialization enters through
 * GetRulesSerializer, which gets its reader and writer from XmlSerializer1 and hands the work to
 * Write3_GetRules or Read3_GetRules. XmlSerializerContract exposes the same reader, writer and
 * serializer through lookup tables keyed by a type-and-namespace string. The reader compares names
 * by reference, so InitIDs must fill its name fields from the reader's name table before any Read
 * method runs.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetRules
{
    using System.Xml.Serialization;
    using System;
    using System.Collections;
    using System.Xml;

    /// <summary>
    /// Writes a GetRules object as XML through the XmlWriter held by the base class.
    /// </summary>
    public class XmlSerializationWriterGetRules : System.Xml.Serialization.XmlSerializationWriter
    {
        
        /// <summary>
        /// Public entry for writing a whole document. A null object still yields a root element,
        /// written empty, so the output is never a document without a root.
        /// </summary>
        public void Write3_GetRules(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                // For null input the element has no children, not even ConfigurationToken.
                WriteEmptyTag("GetRules", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            TopLevelElement();
            // Both flags are false. No xsi:nil is written, and a subclass of GetRules is rejected
            // by the type check below rather than tagged with xsi:type.
            Write2_GetRules("GetRules", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetRules)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one GetRules element named n in namespace ns. When o is null it writes nothing,
        /// or a nil element if isNullable is set.
        /// </summary>
        private void Write2_GetRules(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetRules o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The type must match exactly unless needType asks for an xsi:type to be written, so
            // derived types fail here with an exception.
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetRules))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)o), false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            // The base WriteElementString returns without writing when the value is null, so a
            // null token leaves GetRules with no child.
            WriteElementString("ConfigurationToken", "http://www.onvif.org/ver20/analytics/wsdl", ((System.String)o.@ConfigurationToken));
            WriteEndElement(((object)o));
        }
        
        /// <summary>
        /// Nothing is registered here; each type is written by the explicit Write methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
    
    /// <summary>
    /// Reads a GetRules element from the XmlReader held by the base class and builds the request
    /// object.
    /// </summary>
    public class XmlSerializationReaderGetRules : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// These hold name-table instances set by InitIDs, and the Read methods compare them by
        /// reference with the reader's LocalName and NamespaceURI. id3_Item holds the empty string.
        /// </summary>
        private string id4_ConfigurationToken;
        private string id3_Item;
        private string id1_GetRules;
        private string id2_Item;
        
        /// <summary>
        /// Returns the GetRules object. A root element with any other name or namespace throws.
        /// When the content is not an element at all, it is passed to UnknownNode and null is
        /// returned.
        /// </summary>
        public object Read3_GetRules()
        {
            object o = null;
            // MoveToContent skips the XML declaration, whitespace and comments, so the check below
            // sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((object.ReferenceEquals(Reader.LocalName, id1_GetRules) 
                            && object.ReferenceEquals(Reader.NamespaceURI, id2_Item))))
                {
                    // isNullable is false, so xsi:nil is not honoured here. checkType is true, so
                    // any xsi:type is validated.
                    o = Read2_GetRules(false, true);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:GetRules");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads the current GetRules element, consumes it through its end tag and leaves the
        /// reader on the next sibling.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.GetRules Read2_GetRules(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            // The rule accepts no xsi:type at all, or one whose name is empty and whose namespace
            // is the analytics wsdl namespace. Any other xsi:type throws.
            if ((checkType 
                        && (((xsiType != null) 
                            && ((object.ReferenceEquals(xsiType.Name, id3_Item) 
                                    && object.ReferenceEquals(xsiType.Namespace, id2_Item)) 
                                == false)))))
            {
                throw CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true))
            {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.GetRules o;
            o = new Ion.Services.Web.OnVif.Analytics.GetRules();
            // Slot 0 records whether ConfigurationToken was already read. A second
            // ConfigurationToken then goes to UnknownNode instead of overwriting the first.
            bool[] paramsRead = new bool[1];
            // Any attribute other than an xmlns declaration is reported to UnknownNode. GetRules
            // defines no attributes.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // For <GetRules/> the element is skipped and the object is returned with
            // ConfigurationToken unset.
            if ((Reader.IsEmptyElement == true))
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // The counter and the captured ReaderCount let CheckReaderCount find a loop that has
            // stopped advancing the reader.
            int whileIterations7 = 0;
            int readerCount7 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Children match only by atomised local name and namespace. A
                    // ConfigurationToken without the analytics namespace counts as unknown.
                    if (!paramsRead[0] && ((object.ReferenceEquals(Reader.LocalName, id4_ConfigurationToken) 
                                && object.ReferenceEquals(Reader.NamespaceURI, id2_Item))))
                    {
                        // ReadElementString returns the text content and moves past the end tag.
                        o.ConfigurationToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
                    }
                }
                else
                {
                    // Text and other non-element content between children are also passed to
                    // UnknownNode.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            // Consumes </GetRules> so the caller continues after this element.
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks()
        {
        }
        
        /// <summary>
        /// Must run before reading. Adding each string to the reader's NameTable returns the
        /// instance the reader will report, which makes the ReferenceEquals checks work.
        /// </summary>
        protected override void InitIDs()
        {
            id4_ConfigurationToken = Reader.NameTable.Add("ConfigurationToken");
            id3_Item = Reader.NameTable.Add("");
            id1_GetRules = Reader.NameTable.Add("GetRules");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
    }

    /// <summary>
    /// Supplies the GetRules reader and writer pair to the XmlSerializer base. A new instance is
    /// created for each operation.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetRules();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetRules();
        }
    }

    /// <summary>
    /// Serializer used for the GetRules type. It casts the base-class reader or writer to the
    /// concrete types above.
    /// </summary>
    public sealed class GetRulesSerializer : XmlSerializer1
    {
        /// <summary>
        /// IsStartElement moves to content first, then tests the element's local name and
        /// namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetRules", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetRules)(writer)).Write3_GetRules(objectToSerialize);
        }
        
        /// <summary>
        /// Deserialize returns an object, or null when the root node is not an element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetRules)(reader)).Read3_GetRules();
        }
    }
    
    /// <summary>
    /// Maps the GetRules type to its reader, writer and serializer for the XmlSerializer
    /// infrastructure.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods;
        private System.Collections.Hashtable writeMethods;
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each get returns a new reader. Callers do not share reader state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderGetRules();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterGetRules();
            }
        }
        
        /// <summary>
        /// The key joins type name, namespace and flags, and maps to the name of the read method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetRules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Read3_GetRules";
                    // The table is built in a local first and published only if the field is still
                    // null. Other code therefore sees either null or a filled table, never a
                    // half-built one.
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
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetRules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Write3_GetRules";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is used rather than the indexer, so the table holds a single
                    // GetRulesSerializer under this key.
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.GetRules:http://www.onvif.org/ver20/analytics/wsdl::False:", new GetRulesSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type equality, so types derived from GetRules report false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            return ((((type == typeof(Ion.Services.Web.OnVif.Analytics.GetRules)))));
        }
        
        /// <summary>
        /// Returns null for any type other than GetRules.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetRules)))
            {
                return new GetRulesSerializer();
            }
            return null;
        }
    }
}
