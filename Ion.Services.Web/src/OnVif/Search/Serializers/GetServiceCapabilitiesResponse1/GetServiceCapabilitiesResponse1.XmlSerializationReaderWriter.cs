/*
 * Converts a GetServiceCapabilitiesResponse to and from XML in the ONVIF search namespace. The
 * writer goes from Write4_GetServiceCapabilitiesResponse to Write3_Item for the outer element,
 * then to Write2_Capabilities2 for the single Capabilities child. The reader mirrors this with
 * Read4, Read3_Item and Read2_Capabilities2. The reader identifies names by reference, so InitIDs
 * must have added them to the reader's name table first. Attributes and child elements of
 * Capabilities that are not recognised are kept in AnyAttr and Any, so they survive a read
 * followed by a write.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetServiceCapabilitiesResponse1 {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    
    /// <summary>
    /// Each Write method takes the element name, its namespace, the object, whether a null should
    /// be written as an xsi:nil tag, and whether an xsi:type attribute is needed.
    /// </summary>
    public class XmlSerializationWriterGetServiceCapabilitiesResponse1 : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write4_GetServiceCapabilitiesResponse(object o) {
            this.WriteStartDocument();
            // A null root still produces a document, holding just an empty
            // GetServiceCapabilitiesResponse tag.
            if ((o == null)) {
                this.WriteEmptyTag(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/search/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write3_Item(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/search/wsdl", ((global::Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse)(o)), false, false);
        }
        
        private void Write3_Item(string n, string ns, global::Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse o, bool isNullable, bool needType) {
            // Callers in this class pass isNullable false, so a null object writes nothing at all
            // rather than a nil tag.
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without xsi:type, only the exact declared type is accepted; a subclass instance
            // throws here instead of being written as its base type.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver10/search/wsdl");
            }
            // A null Capabilities leaves the response element empty, because isNullable is false
            // here.
            this.Write2_Capabilities2(@"Capabilities", @"http://www.onvif.org/ver10/search/wsdl", ((global::Ion.Services.Web.OnVif.Search.Capabilities)(o.@Capabilities)), false, false);
            this.WriteEndElement(o);
        }
        
        private void Write2_Capabilities2(string n, string ns, global::Ion.Services.Web.OnVif.Search.Capabilities o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Search.Capabilities))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"Capabilities", @"http://www.onvif.org/ver10/search/wsdl");
            }
            // Each boolean attribute is written only when its Specified flag is set. For example,
            // MetadataSearch true with MetadataSearchSpecified false produces no MetadataSearch
            // attribute.
            if (((bool)(o.@MetadataSearchSpecified))) {
                this.WriteAttribute(@"MetadataSearch", @"", System.Xml.XmlConvert.ToString(((bool)(o.@MetadataSearch))));
            }
            if (((bool)(o.@GeneralStartEventsSpecified))) {
                this.WriteAttribute(@"GeneralStartEvents", @"", System.Xml.XmlConvert.ToString(((bool)(o.@GeneralStartEvents))));
            }
            // Extra attributes held in AnyAttr are written as they are, after the two known ones.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // Extra child elements in Any are copied verbatim. Capabilities has no known child
            // elements, so Any is its only content.
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])(o.@Any));
            if ((a0 != null)) {
                for (int i = 0; (i < a0.Length); i++) {
                    this.WriteElementLiteral(((System.Xml.XmlNode)(a0[i])), @"", null, false, true);
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Each id field holds a string taken from the reader's name table. Names read from the XML are
    /// compared against these strings by reference, not by content.
    /// </summary>
    public class XmlSerializationReaderGetServiceCapabilitiesResponse1 : System.Xml.Serialization.XmlSerializationReader {
        
        private string id1_GetServiceCapabilitiesResponse;
        
        private string id4_Capabilities;
        
        private string id6_GeneralStartEvents;
        
        private string id3_Item;
        
        private string id2_Item;
        
        private string id5_MetadataSearch;
        
        public object Read4_GetServiceCapabilitiesResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both the local name and the namespace must match. Any other root element throws,
                // while non-element content only goes to UnknownNode and yields null.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetServiceCapabilitiesResponse))) {
                    if (((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        o = this.Read3_Item(false, true);
                    }
                    else {
                        throw this.CreateUnknownNodeException();
                    }
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/search/wsdl:GetServiceCapabilitiesResponse");
            }
            return ((object)(o));
        }
        
        private global::Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // An xsi:type is accepted only if its name and namespace are the same name-table
            // entries as id3_Item and id2_Item; anything else throws.
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse o;
            o = new global::Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse();
            // The paramsRead flag makes only the first Capabilities child count. A second
            // Capabilities element is passed to UnknownNode instead of replacing the first.
            bool[] paramsRead = new bool[1];
            // read all the attributes
            while (this.Reader.MoveToNextAttribute()) {
                // Attributes on the response element other than namespace declarations are
                // reported as unknown and otherwise ignored.
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // For an empty element such as <GetServiceCapabilitiesResponse/>, the result has a
            // null Capabilities.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_Capabilities)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.@Capabilities = this.Read2_Capabilities2(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/search/wsdl:Capabilities");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/search/wsdl:Capabilities");
                }
                this.Reader.MoveToContent();
                // CheckReaderCount compares the reader's progress with the loop count, which
                // guards against a loop that stops advancing through the input.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private global::Ion.Services.Web.OnVif.Search.Capabilities Read2_Capabilities2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id4_Capabilities)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Search.Capabilities o;
            o = new global::Ion.Services.Web.OnVif.Search.Capabilities();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a = null;
            int ca = 0;
            // Only slots 1 and 2 are used, one for each known attribute, so each attribute is
            // taken at most once.
            bool[] paramsRead = new bool[4];
            // read all the attributes
            while (this.Reader.MoveToNextAttribute()) {
                // An attribute is recognised only when both its local name and its namespace match
                // the name-table entries.
                if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id5_MetadataSearch)) && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.@MetadataSearch = System.Xml.XmlConvert.ToBoolean(this.Reader.Value);
                    o.@MetadataSearchSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id6_GeneralStartEvents)) && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.@GeneralStartEvents = System.Xml.XmlConvert.ToBoolean(this.Reader.Value);
                    o.@GeneralStartEventsSpecified = true;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a, ca, typeof(System.Xml.XmlAttribute))));
                    a[ca++] = attr;
                }
            }
            // These assignments are repeated on both later return paths, after Any and AnyAttr
            // have been fully collected.
            o.@Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ca, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing Capabilities element returns with only its attribute data filled in.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ca, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Every child element is kept whole in Any, because Capabilities defines none of
                // its own. Other nodes, such as text, go to UnknownNode.
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // ShrinkArray trims each buffer to its filled count before it is stored on the object.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ca, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Names must be added through the reader's own NameTable so the reference comparisons
        /// above match what the reader returns.
        /// </summary>
        protected override void InitIDs() {
            this.id1_GetServiceCapabilitiesResponse = this.Reader.NameTable.Add("GetServiceCapabilitiesResponse");
            this.id4_Capabilities = this.Reader.NameTable.Add("Capabilities");
            this.id6_GeneralStartEvents = this.Reader.NameTable.Add("GeneralStartEvents");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/search/wsdl");
            this.id5_MetadataSearch = this.Reader.NameTable.Add("MetadataSearch");
        }
    }
}
