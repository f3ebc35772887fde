/*
 * Converts the media service's GetAudioDecoderConfigurationsResponse to and from XML through the
 * System.Xml.Serialization base classes. The writer walks the response and writes one
 * Configurations element per AudioDecoderConfiguration: its token attribute and extra attributes
 * come first, then Name, UseCount and any extra child elements. The reader follows the same path
 * in reverse and rebuilds the arrays from growable buffers. It matches names by reference against
 * strings that InitIDs has already placed in the reader's name table. XmlSerializer1 gives its
 * subclasses a new reader or writer of these classes on each request.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioDecoderConfigurationsResponse {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public class XmlSerializationWriterGetAudioDecoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Entry point for writing. A null object produces an empty response element. Anything else
        /// is written with needType false, so a subclass of GetAudioDecoderConfigurationsResponse
        /// is rejected in Write74_Item instead of being written as the base type.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetAudioDecoderConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write74_Item("GetAudioDecoderConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one response element named n in namespace ns. A null object writes xsi:nil only
        /// when isNullable is set and otherwise writes nothing. With needType false, any runtime
        /// type other than the exact response type throws CreateUnknownTypeException.
        /// </summary>
        private void Write74_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            // Each array entry becomes its own Configurations element directly under the response,
            // with no wrapper element, and a null array writes no children. Write73 is called with
            // isNullable false, so null entries write nothing: an array of [a, null, b] gives two
            // Configurations elements.
            Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration[] a_0 = ((Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration[])(o.Configurations));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    this.Write73_AudioDecoderConfiguration("Configurations", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration)(a_0[ia_0])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one AudioDecoderConfiguration. Attributes have to be written while the start tag
        /// is still open, so token and the AnyAttr entries come before Name, UseCount and the Any
        /// elements. The exact-type rule is the same as in Write74: with needType false a subclass
        /// throws.
        /// </summary>
        private void Write73_AudioDecoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("AudioDecoderConfiguration", "http://www.onvif.org/ver10/schema");
            }
            WriteAttribute("token", "", ((string)(o.token)));
            // Extra attributes are written after token, on the same start tag.
            System.Xml.XmlAttribute[] a_5 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_5 != null)) {
                for (int ia_5 = 0; (ia_5 < a_5.Length); ia_5++) {
                    System.Xml.XmlAttribute a_5i = ((System.Xml.XmlAttribute)(a_5[ia_5]));
                    WriteXmlAttribute(a_5i, o);
                }
            }
            WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // UseCount is formatted with XmlConvert, so 3 becomes "3" regardless of culture.
            // Read73 parses it back with XmlConvert.ToInt32.
            WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            System.Xml.XmlElement[] a_1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    if (((a_1[ia_1] != null) 
                                || (a_1[ia_1] == null))) {
                        // Each extra element is copied as a literal node under its own name, after
                        // Name and UseCount.
                        WriteElementLiteral(((System.Xml.XmlNode)(a_1[ia_1])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_1[ia_1]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered; nothing in this writer needs them.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <remarks/>
    public class XmlSerializationReaderGetAudioDecoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// These fields hold the name-table strings set in InitIDs. The Read methods compare reader
        /// names against them with reference equality, so the comparisons only work after InitIDs
        /// has run on the same reader.
        /// </summary>
        private string id2_Item;
        
        private string id8_Name;
        
        private string id7_token;
        
        private string id4_Configurations;
        
        private string id3_Item;

        private string id1_Item;
        
        private string id9_UseCount;
        
        private string id6_Item;
        
        private string id5_AudioDecoderConfiguration;
        
        /// <summary>
        /// Reads the document root. A GetAudioDecoderConfigurationsResponse element in the media
        /// wsdl namespace is parsed, and any other element throws. If the content position is not
        /// an element, the node goes to UnknownNode and null is returned.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The casts to object make these reference comparisons. They match because
                // LocalName and NamespaceURI come from the same name table InitIDs filled.
                if (((object)(Reader.LocalName) == (object)(this.id1_Item) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    o = this.Read74_Item(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetAudioDecoderConfigurationsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the response object. Read75 passes false for both flags, so xsi:nil and xsi:type
        /// are not examined on the root element.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = ReadNull();
            }
            if ((checkType == true)) {
                if (((xsiType == null) 
                            || ((((object)(xsiType.Name) == (object)(this.id3_Item)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id2_Item)))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse o = new Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse();
            // a_0_0 is a growable buffer of configurations, and a_0_0_0 counts how many slots of
            // it are filled. The two always advance together.
            Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration[] a_0_0 = null;
            int a_0_0_0 = 0;
            bool[] paramsRead = new bool[1];
            // The response defines no attributes of its own. Every attribute except a namespace
            // declaration is reported to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing response has no children, so the count is zero. ShrinkArray with
            // isNullable true then leaves Configurations null rather than an empty array.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Configurations = ((Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration[])(ShrinkArray(a_0_0, a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            // The loop ends at the response's closing tag or at the end of input.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id4_Configurations) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // EnsureArrayIndex grows the buffer when the count reaches its length.
                        // With three Configurations children the count ends at 3, and ShrinkArray
                        // after the loop trims the buffer to exactly three entries.
                        a_0_0 = ((Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration[])(EnsureArrayIndex(a_0_0, a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration))));
                        a_0_0[a_0_0_0++] = this.Read73_AudioDecoderConfiguration(false, false);
                    }
                    else {
                        // Child elements with any other name or namespace are handed to
                        // UnknownNode and are not stored.
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                // Checks that this pass moved the reader forward, so a node that is never consumed
                // cannot make the loop spin.
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            o.Configurations = ((Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration[])(ShrinkArray(a_0_0, a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration), true)));
            // Consumes the closing tag so the caller resumes after the response element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioDecoderConfiguration. paramsRead flags keep token, Name and UseCount
        /// single-valued. Repeated or unrecognised attributes and elements are kept in AnyAttr and
        /// Any rather than dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration Read73_AudioDecoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = ReadNull();
            }
            if ((checkType == true)) {
                if (((xsiType == null) 
                            || ((((object)(xsiType.Name) == (object)(this.id5_AudioDecoderConfiguration)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id6_Item)))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration o = new Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration();
            System.Xml.XmlElement[] a_0 = null;
            int a_0_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int a_1_0 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                // Only the first token attribute is stored in o.token. Every later attribute that
                // is not a namespace declaration is read into an XmlAttribute and appended to
                // AnyAttr.
                if ((paramsRead[2] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id7_token) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        System.Xml.XmlAttribute a_1_1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        ParseWsdlArrayType(a_1_1);
                        a_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_1, a_1_0, typeof(System.Xml.XmlAttribute))));
                        a_1[a_1_0++] = a_1_1;
                    }
                }
            }
            // The collected attributes are stored before the empty-element check, so a
            // self-closing configuration still comes back with its token and extra attributes. Any
            // is null at that point because no child element has been read.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, a_0_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, a_1_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, a_1_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, a_0_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Name and UseCount are matched only the first time they appear. A second Name
                    // element fails this test, falls through to the final branch and is stored in
                    // Any as an XmlElement.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Name) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item))))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id9_UseCount) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item))))) {
                            // UseCount must hold xs:int text. XmlConvert.ToInt32 throws on input
                            // such as "abc" or on a value outside the Int32 range.
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, a_0_0, typeof(System.Xml.XmlElement))));
                            // Any element not matched above is read whole, children included, and
                            // appended to the Any buffer.
                            a_0[a_0_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Text and other non-element nodes between children go to UnknownNode,
                    // together with the list of expected elements.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The buffers are trimmed to their counts, so two extra elements give an Any array of
            // length two. ReadEndElement then consumes the closing tag.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, a_1_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, a_0_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace that the Read methods compare against to the reader's name
        /// table and keeps the returned instances. That is what makes the reference comparisons
        /// valid. The order of the Add calls does not matter.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            id8_Name = Reader.NameTable.Add("Name");
            id7_token = Reader.NameTable.Add("token");
            id4_Configurations = Reader.NameTable.Add("Configurations");
            id3_Item = Reader.NameTable.Add("");
            id1_Item = Reader.NameTable.Add("GetAudioDecoderConfigurationsResponse");
            id9_UseCount = Reader.NameTable.Add("UseCount");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id5_AudioDecoderConfiguration = Reader.NameTable.Add("AudioDecoderConfiguration");
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Each call returns a new reader, so no parsing state is shared between deserializations.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioDecoderConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioDecoderConfigurationsResponse();
        }
    }
}
