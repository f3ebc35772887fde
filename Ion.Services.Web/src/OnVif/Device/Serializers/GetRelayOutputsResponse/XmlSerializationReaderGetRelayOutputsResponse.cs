/*
 * Reads a GetRelayOutputsResponse document back into objects. Read83_GetRelayOutputsResponse
 * checks the root element and calls Read82, which collects each RelayOutputs child through Read81.
 * Read81 takes the token attribute, hands Properties to Read80, and keeps other attributes and
 * child elements as raw XML. Read80 fills Mode, DelayTime and IdleState, mapping the two enums
 * through Read78 and Read79. Name tests compare strings by reference against fields set in
 * InitIDs; this works because those names were added to the reader's own NameTable, which hands
 * back the same atomized instances. XmlSerializer1 pairs this reader with the matching writer.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetRelayOutputsResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// XmlSerializationReader is added by SGEN for the assembly level serializer.
    /// </summary>
    public class XmlSerializationReaderGetRelayOutputsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These atomized names are set in InitIDs and must be filled before any Read method runs,
        /// or every reference comparison against them fails.
        /// </summary>
        private string id12_IdleState;
        
        private string id1_GetRelayOutputsResponse;
        
        private string id10_Mode;
        
        private string id7_token;
        
        private string id3_Item;
        
        private string id8_Properties;
        
        private string id11_DelayTime;
        
        private string id5_RelayOutput;
        
        private string id6_Item;
        
        private string id9_RelayOutputSettings;
        
        private string id4_RelayOutputs;
        
        private string id2_Item;
        
        /// <summary>
        /// MoveToContent skips whitespace, comments and the declaration. If the node reached is not
        /// an element, it is passed to UnknownNode and null is returned. An element with any other
        /// name or namespace throws instead.
        /// </summary>
        public object Read83_GetRelayOutputsResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetRelayOutputsResponse) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    o = this.Read82_GetRelayOutputsResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:GetRelayOutputsResponse");
            }
            return ((object)(o));
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse Read82_GetRelayOutputsResponse(bool isNullable, bool checkType) {
            // Read83 calls this with both flags false, so the xsi:type and xsi:nil checks are
            // skipped on that path.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse o = new Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse();
            // a_17 is the growing buffer for RelayOutputs entries, and ca_17 is how many of its
            // slots are used.
            Ion.Services.Web.OnVif.Common.RelayOutput[] a_17 = null;
            int ca_17 = 0;
            bool[] paramsRead = new bool[1];
            // No attribute of the response element maps to a member, so each one that is not a
            // namespace declaration is reported to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // An empty <GetRelayOutputsResponse/> has no children. ShrinkArray with nullIfEmpty
            // true turns the unused buffer into null, so RelayOutputs ends up null rather than an
            // empty array.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.RelayOutputs = ((Ion.Services.Web.OnVif.Common.RelayOutput[])(this.ShrinkArray(a_17, ca_17, typeof(Ion.Services.Web.OnVif.Common.RelayOutput), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // Loops until the closing tag or the end of input. Each RelayOutputs child in the
            // device wsdl namespace is read in document order. Anything else, element or text,
            // goes to UnknownNode.
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(this.Reader.LocalName) == (object)(this.id4_RelayOutputs) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // EnsureArrayIndex grows the buffer when ca_17 reaches its length, and
                        // ShrinkArray after the loop trims it. Three RelayOutputs children
                        // therefore give an array of exactly three.
                        a_17 = ((Ion.Services.Web.OnVif.Common.RelayOutput[])(this.EnsureArrayIndex(a_17, ca_17, typeof(Ion.Services.Web.OnVif.Common.RelayOutput))));
                        a_17[ca_17++] = this.Read81_RelayOutput(false, false);
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:RelayOutputs");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/device/wsdl:RelayOutputs");
                }
                this.Reader.MoveToContent();
                // CheckReaderCount lets the base class compare the reader's progress across passes
                // of this loop.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.RelayOutputs = ((Ion.Services.Web.OnVif.Common.RelayOutput[])(this.ShrinkArray(a_17, ca_17, typeof(Ion.Services.Web.OnVif.Common.RelayOutput), true)));
            // ReadEndElement consumes the closing tag, leaving the caller positioned after this
            // element.
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RelayOutput Read81_RelayOutput(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id5_RelayOutput)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RelayOutput o = new Ion.Services.Web.OnVif.Common.RelayOutput();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_4_0 = null;
            int ca_4_0 = 0;
            // paramsRead[0] tracks the token attribute and paramsRead[1] the Properties element.
            // Only the first of each is mapped; a later duplicate falls through to the raw-XML
            // collections.
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id7_token)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.token = this.Reader.Value;
                    paramsRead[0] = true;
                }
                else {
                    if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                        // Unmapped attributes become XmlAttribute nodes through the shared
                        // Document and are kept in AnyAttr. For example, token="r1" plus
                        // vendor="x" gives token "r1" and a one-item AnyAttr.
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        this.ParseWsdlArrayType(attr);
                        a_4_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute))));
                        a_4_0[ca_4_0++] = attr;
                    }
                }
            }
            // Any and AnyAttr are assigned here, then again on both exit paths below, so each
            // return sees arrays built from the final counts. With no extra items, both stay null.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing RelayOutput carries only attributes, so Properties stays unset.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only a Properties element in the ONVIF schema namespace maps to the
                    // Properties member. A second Properties, or an element of any other name or
                    // namespace, is read whole with ReadXmlNode and kept in Any.
                    if (((paramsRead[1] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id8_Properties)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))))) {
                        o.Properties = this.Read80_RelayOutputSettings(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        a_1 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                        a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element nodes between the children are passed to
                    // UnknownNode.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Properties");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RelayOutputSettings Read80_RelayOutputSettings(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id9_RelayOutputSettings)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RelayOutputSettings o = new Ion.Services.Web.OnVif.Common.RelayOutputSettings();
            // paramsRead[0], [1] and [2] track Mode, DelayTime and IdleState. Each may appear
            // once, in any order. A repeat is passed to UnknownNode instead of overwriting the
            // first value.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // An empty RelayOutputSettings element returns an object whose members keep their
            // defaults.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id10_Mode)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))))) {
                        // ReadElementString returns the element's text and moves past its end tag.
                        // The text must then match a RelayMode name exactly.
                        o.Mode = this.Read78_RelayMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && (((object)(this.Reader.LocalName) == (object)(this.id11_DelayTime)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))))) {
                            // DelayTime is kept as a string. Leading and trailing whitespace is
                            // removed and inner runs are collapsed to one space, so " a  b "
                            // becomes "a b".
                            o.DelayTime = this.CollapseWhitespace(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && (((object)(this.Reader.LocalName) == (object)(this.id12_IdleState)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))))) {
                                o.IdleState = this.Read79_RelayIdleState(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:DelayTime, http" +
                                            "://www.onvif.org/ver10/schema:IdleState");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:DelayTime, http" +
                                "://www.onvif.org/ver10/schema:IdleState");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RelayIdleState Read79_RelayIdleState(string s) {
            // Matching is exact and case sensitive: "closed" and "open" map to the enum members,
            // while "Open" throws.
            switch (s) {
                case "closed":
                    return Ion.Services.Web.OnVif.Common.RelayIdleState.closed;
                case "open":
                    return Ion.Services.Web.OnVif.Common.RelayIdleState.open;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.RelayIdleState));
            }
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RelayMode Read78_RelayMode(string s) {
            // Accepts only "Monostable" or "Bistable" exactly as written. Any other text,
            // including different casing, throws an exception naming RelayMode.
            switch (s) {
                case "Monostable":
                    return Ion.Services.Web.OnVif.Common.RelayMode.Monostable;
                case "Bistable":
                    return Ion.Services.Web.OnVif.Common.RelayMode.Bistable;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.RelayMode));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name and namespace to the reader's NameTable and keeps the returned instance.
        /// This is what makes the reference comparisons in the Read methods equivalent to string
        /// comparisons.
        /// </summary>
        protected override void InitIDs() {
            this.id12_IdleState = base.Reader.NameTable.Add("IdleState");
            this.id1_GetRelayOutputsResponse = base.Reader.NameTable.Add("GetRelayOutputsResponse");
            this.id10_Mode = base.Reader.NameTable.Add("Mode");
            this.id7_token = base.Reader.NameTable.Add("token");
            this.id3_Item = base.Reader.NameTable.Add("");
            this.id8_Properties = base.Reader.NameTable.Add("Properties");
            this.id11_DelayTime = base.Reader.NameTable.Add("DelayTime");
            this.id5_RelayOutput = base.Reader.NameTable.Add("RelayOutput");
            this.id6_Item = base.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id9_RelayOutputSettings = base.Reader.NameTable.Add("RelayOutputSettings");
            this.id4_RelayOutputs = base.Reader.NameTable.Add("RelayOutputs");
            this.id2_Item = base.Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Each serializer derived from this class gets a new reader and writer from these factory
        /// methods. The Serialize and Deserialize overrides in GetRelayOutputsResponseSerializer
        /// cast to exactly these types.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRelayOutputsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRelayOutputsResponse();
        }
    }
}
