/*
 * Converts the ONVIF analytics GetAnalyticsModules request between its object form and XML, where
 * the only content is a ConfigurationToken child in the analytics wsdl namespace. Writing starts
 * at Write3, which opens the document and then either emits an empty root tag for a null object or
 * passes the object to Write2. Reading starts at Read3, which moves to the first content node and
 * checks the root's name and namespace against atoms that InitIDs put in the reader's name table.
 * It then hands off to Read2. GetAnalyticsModulesSerializer and XmlSerializerContract connect
 * these reader and writer classes to XmlSerializer, keyed on the exact request type.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModules {
    using System.Xml.Serialization;

    public class XmlSerializationWriterGetAnalyticsModules : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Reached through GetAnalyticsModulesSerializer.Serialize. A non-null argument that is not
        /// a GetAnalyticsModules fails at the cast below with InvalidCastException.
        /// </summary>
        public void Write3_GetAnalyticsModules(object o) {
            WriteStartDocument();
            // A null object still yields a root element, written empty, so the output holds one
            // element rather than none.
            if ((o == null)) {
                WriteEmptyTag(@"GetAnalyticsModules", @"http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            TopLevelElement();
            // isNullable and needType are both false, so the root gets no xsi:type attribute and
            // Write2's exact-type check applies.
            Write2_GetAnalyticsModules(@"GetAnalyticsModules", @"http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules)(o)), false, false);
        }

        /// <summary>
        /// Writes element n in namespace ns holding one ConfigurationToken child. With needType
        /// false, a subclass of GetAnalyticsModules throws through CreateUnknownTypeException
        /// instead of being written as its base.
        /// </summary>
        private void Write2_GetAnalyticsModules(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules o, bool isNullable, bool needType) {
            if ((o == null)) {
                // With isNullable true a null becomes an xsi:nil element; otherwise nothing is
                // written. Write3 handles null itself, so this branch does not run when called
                // from there.
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (((needType == false)
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(null, @"http://www.onvif.org/ver20/analytics/wsdl");
            WriteElementString(@"ConfigurationToken", @"http://www.onvif.org/ver20/analytics/wsdl", ((string)(o.@ConfigurationToken)));
            WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }

    /// <summary>
    /// Parses the XML form back into a GetAnalyticsModules object. The id fields must be filled by
    /// InitIDs before any Read method compares names.
    /// </summary>
    public class XmlSerializationReaderGetAnalyticsModules : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Called from Deserialize. A first content node that is not an element goes to UnknownNode
        /// and null is returned. An element with another name or namespace throws.
        /// </summary>
        public object Read3_GetAnalyticsModules() {
            object o = null;
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((Reader.LocalName == id1_GetAnalyticsModules)
                            && (Reader.NamespaceURI == id2_Item))) {
                    // isNullable false means xsi:nil on the root is not read, and checkType true
                    // makes Read2 validate any xsi:type attribute.
                    o = Read2_GetAnalyticsModules(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:GetAnalyticsModules");
            }
            return ((object)(o));
        }

        /// <summary>
        /// Reads in a fixed order: xsi:type and nil on the start tag, then attributes, then
        /// children, then the end tag. This leaves the reader just after this element.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules Read2_GetAnalyticsModules(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (((checkType == true)
                        && (xsiType != null))) {
                if (((xsiType.Name != id3_Item)
                            || (xsiType.Namespace != id2_Item))) {
                    // An xsi:type naming any other type or namespace throws; an element without
                    // xsi:type skips the check.
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules o;
            o = new Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules();
            // paramsRead[0] turns true once ConfigurationToken is stored, so a second
            // ConfigurationToken goes to UnknownNode instead of replacing the first.
            bool[] paramsRead = new bool[1];
            // No attribute maps to a member, so every attribute other than a namespace declaration
            // is reported through UnknownNode.
            while ((Reader.MoveToNextAttribute() == true)) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)));
                }
            }
            ((System.Xml.XmlReader)(Reader)).MoveToElement();
            // A self-closing element has no children and no end tag to read. It is skipped and
            // returned with ConfigurationToken as the constructor left it.
            if (((System.Xml.XmlReader)(Reader)).IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            ((System.Xml.XmlReader)(Reader)).MoveToContent();
            // These two counters let CheckReaderCount notice an iteration in which the reader did
            // not move forward.
            int whileIterations_7 = 0;
            int readerCount_7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement)
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false)
                                && ((Reader.LocalName == id4_ConfigurationToken)
                                && (Reader.NamespaceURI == id2_Item)))) {
                        // For <ConfigurationToken>abc</ConfigurationToken> the token becomes
                        // "abc", and the reader moves past that child's end tag.
                        o.@ConfigurationToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
                    }
                }
                else {
                    // Non-element content, such as text between children, is reported through
                    // UnknownNode rather than stored.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
                }
                ((System.Xml.XmlReader)(Reader)).MoveToContent();
                CheckReaderCount(ref whileIterations_7, ref readerCount_7);
            }
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Name-table atoms set by InitIDs for the root name, the child name and the analytics
        /// namespace that the Read methods compare against.
        /// </summary>
        string id3_Item;
        string id1_GetAnalyticsModules;
        string id4_ConfigurationToken;
        string id2_Item;

        protected override void InitIDs() {
            id3_Item = Reader.NameTable.Add("");
            id1_GetAnalyticsModules = Reader.NameTable.Add("GetAnalyticsModules");
            id4_ConfigurationToken = Reader.NameTable.Add("ConfigurationToken");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
    }

    /// <summary>
    /// Pairs this message's reader and writer; each CreateReader or CreateWriter call returns a new
    /// instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAnalyticsModules();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAnalyticsModules();
        }
    }

    public sealed class GetAnalyticsModulesSerializer : XmlSerializer1 {
        /// <summary>
        /// True only when the current content node is a GetAnalyticsModules start tag in the
        /// analytics namespace. IsStartElement calls MoveToContent first, so whitespace and
        /// comments before the tag are consumed.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAnalyticsModules", @"http://www.onvif.org/ver20/analytics/wsdl");
        }

        /// <summary>
        /// The writer must be the XmlSerializationWriterGetAnalyticsModules that CreateWriter
        /// supplies, or the cast throws.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAnalyticsModules)(writer)).Write3_GetAnalyticsModules(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAnalyticsModules)(reader)).Read3_GetAnalyticsModules();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAnalyticsModules();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAnalyticsModules();
            }
        }

        System.Collections.Hashtable readMethods = null;

        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built in a local and stored only if the field is still null. The
                // field therefore goes from null straight to a full table, and a stored table is
                // never replaced.
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The same key string appears in WriteMethods and TypedSerializers, so all
                    // three tables describe one entry.
                    _tmp[@"Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Read3_GetAnalyticsModules";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }

        System.Collections.Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Write3_GetAnalyticsModules";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }

        System.Collections.Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:", new Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModules.GetAnalyticsModulesSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Matches the exact type only; a subclass of GetAnalyticsModules returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules))) {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Each call returns a new serializer, and any other type gets null.
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules))) {
                return new Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModules.GetAnalyticsModulesSerializer();
            }
            return null;
        }
    }
}
