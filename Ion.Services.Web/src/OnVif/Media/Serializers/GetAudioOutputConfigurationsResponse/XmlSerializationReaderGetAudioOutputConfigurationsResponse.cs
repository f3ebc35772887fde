/*
 * Turns a GetAudioOutputConfigurationsResponse element from the ONVIF media namespace into a
 * GetAudioOutputConfigurationsResponse object, and pairs that reader with its writer for
 * XmlSerializer. Deserialize calls Read75_Item, which checks the root element and hands off to
 * Read74_Item, which in turn reads every Configurations child through
 * Read73_AudioOutputConfiguration into a growing array. All name checks compare object references
 * against strings that InitIDs adds to the reader's name table, so InitIDs must run before any
 * read method. Content the schema does not name is either reported to the base class's
 * unknown-node handling or kept in the Any and AnyAttr arrays.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationsResponse {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderGetAudioOutputConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds a string added to the reader's name table in InitIDs; the read
        /// methods compare them to LocalName and NamespaceURI by reference, which works only
        /// because the reader hands out names from that same table.
        /// </summary>
        private string id2_Item;
        
        private string id9_UseCount;
        
        private string id1_Item;
        
        private string id5_AudioOutputConfiguration;
        
        private string id7_token;
        
        private string id11_SendPrimacy;
        
        private string id3_Item;
        
        private string id8_Name;
        
        private string id12_OutputLevel;
        
        private string id10_OutputToken;
        
        private string id6_Item;
        
        private string id4_Configurations;
        
        /// <summary>
        /// Entry point used by Deserialize. After MoveToContent passes over declarations, comments
        /// and whitespace, the current element must be GetAudioOutputConfigurationsResponse in the
        /// media namespace, and any other element throws. If the reader is not on an element at
        /// all, for example at end of input, the node goes to UnknownNode and null is returned.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_Item)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read74_Item(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioOutputConfigurationsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Both flags arrive false from Read75_Item, so neither xsi:nil nor xsi:type is consulted
        /// on that path; with checkType true, an xsi:type that does not match the expected pair
        /// throws.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse o = new global::Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse();
            // a122 is the working buffer for Configurations and ca122 the number of slots actually
            // filled; the buffer can be longer than the count until ShrinkArray trims it.
            global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration[] a122 = null;
            int ca122 = 0;
            bool[] paramsRead = new bool[1];
            // Namespace declarations are allowed on the response element; any other attribute is
            // reported as unknown rather than failing the read.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves the reader from its last attribute back to the element, so that IsEmptyElement
            // and ReadStartElement below apply to the element itself.
            Reader.MoveToElement();
            // A self-closing element has no end tag, so it is skipped whole and ReadEndElement
            // must not run. Configurations then comes out null, not empty, because the buffer was
            // never created and ShrinkArray is told the array may be null.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Configurations = ((global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration[])(this.ShrinkArray(((global::System.Array)(a122)), ca122, typeof(global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters let CheckReaderCount detect a loop that has stopped advancing the
            // reader.
            int whileIterations122 = 0;
            int readerCount122 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id4_Configurations)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex hands back the same buffer while there is room and a
                        // larger copy otherwise. Example: a 33rd Configurations child outgrows the
                        // first 32-slot buffer, and ShrinkArray later cuts the result back to
                        // exactly 33 entries.
                        a122 = ((global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration[])(this.EnsureArrayIndex(((global::System.Array)(a122)), ca122, typeof(global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration))));
                        // Each Configurations child becomes one entry in document order, and
                        // Read73 consumes the whole child element.
                        a122[ca122++] = this.Read73_AudioOutputConfiguration(false, false);
                    }
                    else {
                        // Elements with another name or namespace, and text between children, go
                        // to UnknownNode together with the expected name; the list is not
                        // affected.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations122, ref readerCount122);
            }
            // Trims the buffer to ca122 entries, or leaves Configurations null if no child
            // matched, before the end tag is consumed.
            o.Configurations = ((global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration[])(this.ShrinkArray(((global::System.Array)(a122)), ca122, typeof(global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioOutputConfiguration: the token attribute, five named children in the
        /// ONVIF schema namespace, and everything else into AnyAttr and Any, which the writer emits
        /// again.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration Read73_AudioOutputConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id5_AudioOutputConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration o = new global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration();
            global::System.Xml.XmlElement[] a131 = null;
            int ca131 = 0;
            global::System.Xml.XmlAttribute[] a132 = null;
            int ca132 = 0;
            // Each paramsRead slot marks a member already taken, so a repeated known element is
            // not assigned twice.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                // The first matching token attribute sets token; every other attribute that is not
                // a namespace declaration becomes an XmlAttribute built through the reader's
                // Document and is appended to the AnyAttr buffer.
                if ((((paramsRead[2] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id7_token))) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else {
                    if (!this.IsXmlnsAttribute(Reader.Name)) {
                        global::System.Xml.XmlAttribute anyAttr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                        this.ParseWsdlArrayType(anyAttr);
                        a132 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((global::System.Array)(a132)), ca132, typeof(global::System.Xml.XmlAttribute))));
                        a132[ca132++] = anyAttr;
                    }
                }
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(((global::System.Array)(a131)), ca131, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(((global::System.Array)(a132)), ca132, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing element only the attributes carry data, so the named child
            // members keep their initial values.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(((global::System.Array)(a132)), ca132, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(((global::System.Array)(a131)), ca131, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations131 = 0;
            int readerCount131 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every branch is tried for each child, so the children may come in any order.
                    // Example: with two Name elements, the first sets Name and paramsRead[0], so
                    // the second fails every test and is kept in Any as a raw XmlElement.
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Name))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if ((((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id9_UseCount))) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // XmlConvert.ToInt32 throws on text that is not a valid int, so a
                            // UseCount of "abc" or "3000000000" ends the whole read with an
                            // exception.
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if ((((paramsRead[3] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id10_OutputToken))) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.OutputToken = Reader.ReadElementString();
                                paramsRead[3] = true;
                            }
                            else {
                                if ((((paramsRead[4] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id11_SendPrimacy))) 
                                            && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // SendPrimacy alone goes through CollapseWhitespace before it
                                    // is stored; Name and OutputToken keep their text as read.
                                    o.SendPrimacy = this.CollapseWhitespace(Reader.ReadElementString());
                                    paramsRead[4] = true;
                                }
                                else {
                                    if ((((paramsRead[5] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id12_OutputLevel))) 
                                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        o.OutputLevel = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        paramsRead[5] = true;
                                    }
                                    else {
                                        // Any other element, including one from another namespace
                                        // or a repeated known one, is read whole and kept in order
                                        // in Any.
                                        a131 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(((global::System.Array)(a131)), ca131, typeof(global::System.Xml.XmlElement))));
                                        a131[ca131++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:OutputToken, http://www.onvif.org/ver10/schema:SendPrimacy, http://www.onvif.org/ver10/schema:OutputLevel");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations131, ref readerCount131);
            }
            // Counts become array lengths here, and a buffer that was never created leaves its
            // property null.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(((global::System.Array)(a132)), ca132, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(((global::System.Array)(a131)), ca131, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Add returns the instance already in the table for a string that is present, which is
        /// what makes the reference comparisons in the read methods valid.
        /// </summary>
        protected override void InitIDs() {
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id9_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id1_Item = Reader.NameTable.Add(@"GetAudioOutputConfigurationsResponse");
            this.id5_AudioOutputConfiguration = Reader.NameTable.Add(@"AudioOutputConfiguration");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id11_SendPrimacy = Reader.NameTable.Add(@"SendPrimacy");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id8_Name = Reader.NameTable.Add(@"Name");
            this.id12_OutputLevel = Reader.NameTable.Add(@"OutputLevel");
            this.id10_OutputToken = Reader.NameTable.Add(@"OutputToken");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id4_Configurations = Reader.NameTable.Add(@"Configurations");
        }
    }

    /// <summary>
    /// The XmlSerializer base obtains its reader and writer through these two overrides, so both
    /// sides of the conversion come from this pair.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioOutputConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioOutputConfigurationsResponse();
        }
    }

    public sealed class GetAudioOutputConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement moves to content first, so leading whitespace or comments do not make
        /// this return false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioOutputConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer passed in comes from CreateWriter, which is why the cast to the concrete
        /// writer holds.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioOutputConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioOutputConfigurationsResponse)(reader)).Read75_Item();
        }
    }
}
