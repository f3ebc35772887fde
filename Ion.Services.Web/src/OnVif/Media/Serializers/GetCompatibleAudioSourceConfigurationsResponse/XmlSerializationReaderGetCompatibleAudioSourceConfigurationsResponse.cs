/*
 * Rebuilds a GetCompatibleAudioSourceConfigurationsResponse object from XML with a forward-only
 * reader. The entry method checks the root element, the response reader collects each
 * Configurations child into a growing array, and each configuration reader fills token, Name,
 * UseCount and SourceToken while keeping unrecognised attributes and elements in AnyAttr and Any.
 * Names are compared by object reference against strings that InitIDs adds to the reader's name
 * table. InitIDs must therefore run before any Read method, because the comparisons work only when
 * the reader returns names from that same table.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioSourceConfigurationsResponse {
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using Ion.Services.Web.OnVif.Media;
    using Ion.Services.Web.OnVif.Common;
    
    /// <summary>
    /// Read methods for deserializing classes.
    /// </summary>
    public class XmlSerializationReaderGetCompatibleAudioSourceConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold the name table strings that InitIDs fills and the Read methods compare
        /// by reference; the _Item fields hold strings that do not fit a member name, such as
        /// namespace URIs and the root element name.
        /// </summary>
        private string id2_Item;
        
        private string id9_UseCount;
        
        private string id10_SourceToken;
        
        private string id5_AudioSourceConfiguration;
        
        private string id7_token;
        
        private string id3_Item;
        
        private string id1_Item;
        
        private string id8_Name;
        
        private string id6_Item;
        
        private string id4_Configurations;

        /// <summary>
        /// After skipping comments, whitespace and processing instructions, the root must be the
        /// response element in the media namespace or an exception is raised; if the reader is not
        /// on an element at all, the node goes to UnknownNode and null is returned.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)Reader.LocalName == (object)this.id1_Item) 
                            && ((object)Reader.NamespaceURI == (object)this.id2_Item)) {
                    o = Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetCompatibleAudioSourceConfigurationsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads the response element; the only caller passes false for both flags, so the nil and
        /// xsi:type checks are skipped.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) 
            {
                if (xsiType == null || ((object)((XmlQualifiedName)xsiType).Name == (object)this.id3_Item && (object)((XmlQualifiedName)xsiType).Namespace == (object)this.id2_Item)) {
                }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (((bool)(isNull))) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse o;
            o = new global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse();
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes on the response are not mapped to members; each attribute that is not a
            // namespace declaration is passed to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // The reader must return to the element node before IsEmptyElement and
            // ReadStartElement are used, because those act on the element and not on the last
            // attribute visited.
            Reader.MoveToElement();
            // A self-closing response has no children, so Skip consumes it and Configurations
            // becomes null, because ShrinkArray with isNullable true keeps a null buffer null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Configurations = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // The loop runs until the closing tag or the end of input; each Configurations child
            // in the media namespace is appended, and anything else goes to UnknownNode.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && ((System.Xml.XmlNodeType)Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)Reader.LocalName == (object)this.id4_Configurations) 
                                && ((object)Reader.NamespaceURI == (object)this.id2_Item)) {
                        // EnsureArrayIndex grows the buffer whenever ca_0 reaches its length, so
                        // the buffer is often longer than the count; ShrinkArray later trims it to
                        // exactly ca_0 items, so two children leave an array of length two.
                        a_0 = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)));
                        a_0[ca_0++] = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)Read73_AudioSourceConfiguration(false, false));
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                // Checks that the pass moved the reader forward, so input that no branch consumes
                // cannot keep the loop spinning.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // The array is trimmed before ReadEndElement consumes the closing tag of the response.
            o.@Configurations = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration), true));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioSourceConfiguration; paramsRead has one flag per member, so each known
        /// attribute or element is taken only once and any repeat falls through to the extension
        /// handling.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration Read73_AudioSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) 
            {
                if (xsiType == null || ((object)((XmlQualifiedName)xsiType).Name == (object)this.id5_AudioSourceConfiguration && (object)((XmlQualifiedName)xsiType).Namespace == (object)this.id6_Item)) {
                }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (((bool)(isNull))) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                // token is matched by local name and the namespace held in id3_Item; any other
                // attribute that is not a namespace declaration is turned into an XmlAttribute
                // through Document and kept in AnyAttr.
                if (!paramsRead[2] && ((object)Reader.LocalName == (object)this.id7_token) && ((object)Reader.NamespaceURI == (object)this.id3_Item)) {
                    o.@token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_5 = ((System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute)));
                    a_5[ca_5++] = attr;
                }
            }
            o.@Any = ((global::System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true));
            Reader.MoveToElement();
            // A self-closing configuration keeps only its attributes; Any stays null, and Name,
            // UseCount and SourceToken keep the values the constructor gave them.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true));
                o.@Any = ((System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && ((System.Xml.XmlNodeType)Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Known children match only in the schema namespace and only once: for
                    // <Name>a</Name><Name>b</Name>, Name is a and the second element is stored in
                    // Any.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)this.id8_Name) && ((object)Reader.NamespaceURI == (object)this.id6_Item)) {
                        o.@Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)this.id9_UseCount) && ((object)Reader.NamespaceURI == (object)this.id6_Item)) {
                        // XmlConvert.ToInt32 parses independently of culture and throws on text
                        // that is not a valid 32-bit integer, such as 12.5 or a number above
                        // Int32.MaxValue.
                        o.@UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)this.id10_SourceToken) && ((object)Reader.NamespaceURI == (object)this.id6_Item)) {
                        o.@SourceToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else {
                        // Any other element, including a known name in an unexpected namespace, is
                        // read whole as an XmlElement and appended to Any, so unknown extensions
                        // are kept and can be written back.
                        a_3 = ((System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)));
                        a_3[ca_3++] = ((System.Xml.XmlElement)ReadXmlNode(false));
                    }
                }
                else {
                    // Non-element content between the children, such as stray text, goes to
                    // UnknownNode instead of being stored.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Both extension buffers are trimmed to their counts before the closing tag is
            // consumed.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true));
            o.@Any = ((System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Nothing is registered, because no type here is read by reference.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every compared string to the reader's name table, which is what lets the reference
        /// comparisons in the Read methods match the names the reader reports.
        /// </summary>
        protected override void InitIDs() {
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id9_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id10_SourceToken = Reader.NameTable.Add(@"SourceToken");
            this.id5_AudioSourceConfiguration = Reader.NameTable.Add(@"AudioSourceConfiguration");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id1_Item = Reader.NameTable.Add(@"GetCompatibleAudioSourceConfigurationsResponse");
            this.id8_Name = Reader.NameTable.Add(@"Name");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id4_Configurations = Reader.NameTable.Add(@"Configurations");
        }
    }
}
#pragma warning restore 1591
