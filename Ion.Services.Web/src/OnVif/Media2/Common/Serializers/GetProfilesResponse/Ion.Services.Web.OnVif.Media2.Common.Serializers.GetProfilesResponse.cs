/*
 * Turns ONVIF Media2 GetProfilesResponse XML into the Ion.Services.Web.OnVif object model and
 * supplies the serializer plumbing that reaches it. InitIDs first adds every element, attribute
 * and namespace name to the reader's NameTable. The Read methods then match names by comparing
 * object references against those stored strings. Each reader method handles one schema type: it
 * checks xsi:nil and xsi:type, reads attributes, walks the children and either returns a filled
 * object or throws on bad input. GetProfilesResponseSerializer and XmlSerializerContract route
 * XmlSerializer calls to the Read86/Write86 entry points. They also publish lookup tables keyed by
 * a type-and-namespace string.
 */
namespace Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class XmlSerializationReaderGetProfilesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Reads a LensProjection element in three passes. Every non-xmlns attribute is copied into
        /// AnyAttr. Angle, Radius and Transmittance children are then read in any order, each at
        /// most once. Every other child element is kept verbatim in Any, so unknown extension
        /// content survives instead of being dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.LensProjection Read76_LensProjection(bool isNullable, bool checkType) {
            // xsi:type is only looked at when checkType is set; a missing type attribute yields
            // null, which the check below accepts as "no override".
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                // When xsi:nil is true, ReadNull consumes the whole element, so returning null
                // below leaves the reader after it.
                isNull = this.ReadNull();
            }
            if (checkType) {
                // These reference comparisons work only because InitIDs stored the atomized
                // strings from the same NameTable the reader uses. An xsi:type naming any other
                // type, even one with the same local name in another namespace, throws here.
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id137_LensProjection)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id21_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            // The nil test comes after the type test, so a nil element carrying an unexpected
            // xsi:type still throws rather than yielding null.
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.LensProjection o = new Ion.Services.Web.OnVif.Common.LensProjection();
            // a_1/ca_1 buffer the unknown child elements and p_1/p buffer the attributes. Both
            // arrays start null and only grow through EnsureArrayIndex when something is added.
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] p_1 = null;
            int p = 0;
            // Each flag marks one known child as already consumed. A second Angle element fails
            // its flag test, falls through to the catch-all branch and lands in Any, so the first
            // Angle value is not overwritten.
            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                // Only namespace declarations are filtered out; every other attribute on the
                // element is materialised as an XmlAttribute.
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    // Gives the base reader a chance to inspect the attribute for a WSDL arrayType
                    // annotation before it is stored.
                    this.ParseWsdlArrayType(anyAttribute);
                    p_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(p_1, p, typeof(System.Xml.XmlAttribute))));
                    p_1[p++] = anyAttribute;
                }
            }
            // Any and AnyAttr are assigned here and again on both exit paths, so they are set
            // however the element ends. With nothing collected the source array is still null and
            // ShrinkArray (nullable) leaves the property null, not empty.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
            // Returns from the last attribute to the element node; IsEmptyElement and
            // ReadStartElement would otherwise act on an attribute.
            this.Reader.MoveToElement();
            // A self-closing element has no children. Skip consumes it, Angle and Radius keep
            // their default 0, and TransmittanceSpecified stays false.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations27 = 0;
            int readerCount27 = this.ReaderCount;
            // Loops until the element's own end tag, or end of input for a truncated document.
            // MoveToContent at the bottom skips whitespace, comments and processing instructions
            // between children.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id138_Angle)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))))) {
                        // XmlConvert.ToSingle uses the XML float lexical form. For example, "1.5"
                        // gives 1.5 and "INF" gives infinity, while "1,5" or an empty element
                        // throws FormatException and aborts the whole response.
                        o.Angle = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id139_Radius)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))))) {
                        o.Radius = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id140_Transmittance)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))))) {
                        // Transmittance is optional, so its Specified flag is raised to mark it
                        // present; Angle and Radius have no such flag and read as 0 when absent.
                        o.TransmittanceSpecified = true;
                        o.Transmittance = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        a_1 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                        // ReadXmlNode copies the entire unknown subtree into a standalone
                        // XmlElement and advances the reader past it.
                        a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element nodes such as stray text reach UnknownNode, which receives the
                    // expected names only for its diagnostic message.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Angle, http://www.onvif.org/ver10/schema:Radius" +
                            ", http://www.onvif.org/ver10/schema:Transmittance");
                }
                this.Reader.MoveToContent();
                // Compares the reader's progress with the previous pass so a loop that stops
                // advancing the reader is detected instead of spinning forever.
                this.CheckReaderCount(ref whileIterations27, ref readerCount27);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing tag so the caller resumes at the next sibling.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a LensOffset whose data lives only in the x and y attributes; any child content is
        /// passed to UnknownNode and discarded, while unrecognised attributes are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.LensOffset Read75_LensOffset(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id141_LensOffset)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id21_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.LensOffset o = new Ion.Services.Web.OnVif.Common.LensOffset();
            System.Xml.XmlAttribute[] p_1 = null;
            int p = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                // x and y are matched in the empty namespace (id3_Item), so only unprefixed
                // attributes count; a namespace-qualified x ends up in AnyAttr instead.
                if (((paramsRead[0] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id98_x)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // Unlike IntRectangle, the offset is float with Specified flags. For example,
                    // an element carrying only x="0.25" sets x to 0.25 and xSpecified true, and
                    // leaves ySpecified false.
                    o.x = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    o.xSpecified = true;
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id101_y)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.y = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    o.ySpecified = true;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    p_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(p_1, p, typeof(System.Xml.XmlAttribute))));
                    p_1[p++] = anyAttribute;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // For the usual self-closing form the work ends here, with AnyAttr already trimmed.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations31 = 0;
            int readerCount31 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Both branches send nodes to UnknownNode with an empty list of expected names;
                // LensOffset has no Any property, so children are never stored.
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations31, ref readerCount31);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Rotate element. Attributes are kept in AnyAttr, then Mode, Degree and Extension
        /// children are read in any order. Unlike LensProjection, unrecognised or repeated children
        /// are reported to UnknownNode and not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Rotate Read74_Rotate(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id128_Rotate)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id21_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Rotate o = new Ion.Services.Web.OnVif.Common.Rotate();
            System.Xml.XmlAttribute[] p_1 = null;
            int p = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttribute);
                    p_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(p_1, p, typeof(System.Xml.XmlAttribute))));
                    p_1[p++] = anyAttribute;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations34 = 0;
            int readerCount34 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id84_Mode)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))))) {
                        // The element text goes through Read72_RotateMode, so an unrecognised
                        // token throws instead of defaulting.
                        o.Mode = this.Read72_RotateMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id142_Degree)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))))) {
                        // Degree is optional and flagged via DegreeSpecified. ToInt32 accepts "90"
                        // but rejects "90.0" with FormatException.
                        o.DegreeSpecified = true;
                        o.Degree = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && (((object)(this.Reader.LocalName) == (object)(this.id34_Extension)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))))) {
                        // The nested read passes isNullable false and checkType true, so xsi:nil
                        // on Extension is not honoured but its xsi:type is still validated.
                        o.Extension = this.Read73_RotateExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        // A second Mode, Degree or Extension also lands here because its flag is
                        // already set.
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Degree" +
                                ", http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Degree" +
                            ", http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations34, ref readerCount34);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p_1, p, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a RotateExtension, which has no known fields. Every child element, whatever its
        /// name, is copied verbatim into Any, while attributes are only reported, never stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RotateExtension Read73_RotateExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id143_RotateExtension)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id21_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RotateExtension o = new Ion.Services.Web.OnVif.Common.RotateExtension();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // A null list of expected names is passed, and the attribute is not kept
                    // anywhere on the object.
                    this.UnknownNode(((object)(o)), null);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                // An empty extension element leaves Any null because no buffer was ever allocated.
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations37 = 0;
            int readerCount37 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // No name check is made: each child element is captured, so this branch
                    // absorbs all element content.
                    a_1 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                    a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations37, ref readerCount37);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Matches the element text exactly and case-sensitively. "AUTO" yields RotateMode.AUTO,
        /// while "Auto" or " ON" with a leading space throws through
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RotateMode Read72_RotateMode(string s) {
            switch (s) {
                case @"OFF":
                    return Ion.Services.Web.OnVif.Common.RotateMode.OFF;
                case @"ON":
                    return Ion.Services.Web.OnVif.Common.RotateMode.ON;
                case @"AUTO":
                    return Ion.Services.Web.OnVif.Common.RotateMode.AUTO;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.RotateMode));
            }
        }
        
        /// <summary>
        /// Reads an IntRectangle from its four unprefixed int attributes. There are no Specified
        /// flags, so a missing attribute stays 0; for example, an element with x="10" y="20"
        /// width="640" yields height 0.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IntRectangle Read71_IntRectangle(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id144_IntRectangle)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id21_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IntRectangle o = new Ion.Services.Web.OnVif.Common.IntRectangle();
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id98_x)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // ToInt32 accepts only integer text; "10.5" or an out-of-range value throws
                    // and aborts the read.
                    o.x = System.Xml.XmlConvert.ToInt32(this.Reader.Value);
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id101_y)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.y = System.Xml.XmlConvert.ToInt32(this.Reader.Value);
                    paramsRead[1] = true;
                }
                else if (((paramsRead[2] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id145_width)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.width = System.Xml.XmlConvert.ToInt32(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if (((paramsRead[3] == false) 
                            && (((object)(this.Reader.LocalName) == (object)(this.id146_height)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    o.height = System.Xml.XmlConvert.ToInt32(this.Reader.Value);
                    paramsRead[3] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)), ":x, :y, :width, :height");
                }
            }
            this.Reader.MoveToElement();
            // Because Skip already consumed a self-closing element, this path returns without
            // ReadEndElement.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations38 = 0;
            int readerCount38 = this.ReaderCount;
            // Any child content is passed to UnknownNode and ignored; the rectangle is fully
            // defined by its attributes.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations38, ref readerCount38);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered, so nothing has to be set up here.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name and namespace string to the reader's NameTable and keeps the returned
        /// atomized instance in a field. The Read methods compare against these fields by
        /// reference, so any name used in such a comparison must be added here. Without it the
        /// field stays null, no match ever succeeds, and the element silently falls into the
        /// unknown-node path.
        /// </summary>
        protected override void InitIDs() {
            this.id30_Events = this.Reader.NameTable.Add(@"Events");
            this.id113_Resolution = this.Reader.NameTable.Add(@"Resolution");
            this.id18_AudioOutput = this.Reader.NameTable.Add(@"AudioOutput");
            this.id118_FrameRateLimit = this.Reader.NameTable.Add(@"FrameRateLimit");
            this.id108_Bitrate = this.Reader.NameTable.Add(@"Bitrate");
            this.id141_LensOffset = this.Reader.NameTable.Add(@"LensOffset");
            this.id44_ItemListExtension = this.Reader.NameTable.Add(@"ItemListExtension");
            this.id35_MetadataConfigurationExtension = this.Reader.NameTable.Add(@"MetadataConfigurationExtension");
            this.id115_Quality = this.Reader.NameTable.Add(@"Quality");
            this.id97_Vector1D = this.Reader.NameTable.Add(@"Vector1D");
            this.id12_AudioSource = this.Reader.NameTable.Add(@"AudioSource");
            this.id125_VideoSourceConfiguration = this.Reader.NameTable.Add(@"VideoSourceConfiguration");
            this.id103_RuleEngineConfiguration = this.Reader.NameTable.Add(@"RuleEngineConfiguration");
            this.id1_GetProfilesResponse = this.Reader.NameTable.Add(@"GetProfilesResponse");
            this.id60_PTZFilter = this.Reader.NameTable.Add(@"PTZFilter");
            this.id63_PTZConfiguration = this.Reader.NameTable.Add(@"PTZConfiguration");
            this.id26_OutputLevel = this.Reader.NameTable.Add(@"OutputLevel");
            // id21_Item is the ONVIF ver10 schema namespace that every child element and xsi:type
            // above is matched in.
            this.id21_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id70_Item = this.Reader.NameTable.Add(@"DefaultRelativePanTiltTranslationSpace");
            this.id55_Filter = this.Reader.NameTable.Add(@"Filter");
            this.id56_SubscriptionPolicy = this.Reader.NameTable.Add(@"SubscriptionPolicy");
            this.id119_BitrateLimit = this.Reader.NameTable.Add(@"BitrateLimit");
            this.id36_AnalyticsModule = this.Reader.NameTable.Add(@"AnalyticsModule");
            this.id121_Width = this.Reader.NameTable.Add(@"Width");
            this.id24_OutputToken = this.Reader.NameTable.Add(@"OutputToken");
            this.id20_AudioDecoderConfiguration = this.Reader.NameTable.Add(@"AudioDecoderConfiguration");
            this.id92_Space2DDescription = this.Reader.NameTable.Add(@"Space2DDescription");
            this.id11_VideoSource = this.Reader.NameTable.Add(@"VideoSource");
            this.id37_Item = this.Reader.NameTable.Add(@"AnalyticsEngineConfigurationExtension");
            this.id58_Item = this.Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id46_MulticastConfiguration = this.Reader.NameTable.Add(@"MulticastConfiguration");
            this.id109_SampleRate = this.Reader.NameTable.Add(@"SampleRate");
            this.id133_FocalLength = this.Reader.NameTable.Add(@"FocalLength");
            this.id50_AutoStart = this.Reader.NameTable.Add(@"AutoStart");
            this.id34_Extension = this.Reader.NameTable.Add(@"Extension");
            this.id140_Transmittance = this.Reader.NameTable.Add(@"Transmittance");
            this.id100_Vector2D = this.Reader.NameTable.Add(@"Vector2D");
            this.id136_XFactor = this.Reader.NameTable.Add(@"XFactor");
            // id2_Item is the Media2 WSDL namespace of the response root.
            this.id2_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id96_Zoom = this.Reader.NameTable.Add(@"Zoom");
            this.id61_Status = this.Reader.NameTable.Add(@"Status");
            this.id75_DefaultPTZTimeout = this.Reader.NameTable.Add(@"DefaultPTZTimeout");
            this.id91_Max = this.Reader.NameTable.Add(@"Max");
            this.id77_ZoomLimits = this.Reader.NameTable.Add(@"ZoomLimits");
            this.id51_IPAddress = this.Reader.NameTable.Add(@"IPAddress");
            this.id134_Offset = this.Reader.NameTable.Add(@"Offset");
            this.id112_Profile = this.Reader.NameTable.Add(@"Profile");
            this.id38_Config = this.Reader.NameTable.Add(@"Config");
            this.id4_Profiles = this.Reader.NameTable.Add(@"Profiles");
            this.id42_SimpleItem = this.Reader.NameTable.Add(@"SimpleItem");
            this.id45_Value = this.Reader.NameTable.Add(@"Value");
            this.id79_PTControlDirection = this.Reader.NameTable.Add(@"PTControlDirection");
            this.id64_MoveRamp = this.Reader.NameTable.Add(@"MoveRamp");
            this.id120_VideoResolution2 = this.Reader.NameTable.Add(@"VideoResolution2");
            this.id69_Item = this.Reader.NameTable.Add(@"DefaultAbsoluteZoomPositionSpace");
            this.id95_PanTilt = this.Reader.NameTable.Add(@"PanTilt");
            this.id94_PTZSpeed = this.Reader.NameTable.Add(@"PTZSpeed");
            this.id65_PresetRamp = this.Reader.NameTable.Add(@"PresetRamp");
            this.id68_Item = this.Reader.NameTable.Add(@"DefaultAbsolutePantTiltPositionSpace");
            this.id126_Bounds = this.Reader.NameTable.Add(@"Bounds");
            this.id23_AudioOutputConfiguration = this.Reader.NameTable.Add(@"AudioOutputConfiguration");
            this.id28_CompressionType = this.Reader.NameTable.Add(@"CompressionType");
            this.id82_Reverse = this.Reader.NameTable.Add(@"Reverse");
            this.id137_LensProjection = this.Reader.NameTable.Add(@"LensProjection");
            this.id19_AudioDecoder = this.Reader.NameTable.Add(@"AudioDecoder");
            this.id9_Configurations = this.Reader.NameTable.Add(@"Configurations");
            this.id130_LensDescription = this.Reader.NameTable.Add(@"LensDescription");
            this.id128_Rotate = this.Reader.NameTable.Add(@"Rotate");
            this.id80_PTZConfigurationExtension2 = this.Reader.NameTable.Add(@"PTZConfigurationExtension2");
            this.id5_MediaProfile = this.Reader.NameTable.Add(@"MediaProfile");
            this.id17_Metadata = this.Reader.NameTable.Add(@"Metadata");
            this.id129_Item = this.Reader.NameTable.Add(@"VideoSourceConfigurationExtension2");
            this.id99_space = this.Reader.NameTable.Add(@"space");
            this.id48_Port = this.Reader.NameTable.Add(@"Port");
            this.id142_Degree = this.Reader.NameTable.Add(@"Degree");
            this.id71_Item = this.Reader.NameTable.Add(@"DefaultRelativeZoomTranslationSpace");
            this.id15_Analytics = this.Reader.NameTable.Add(@"Analytics");
            this.id143_RotateExtension = this.Reader.NameTable.Add(@"RotateExtension");
            this.id57_FilterType = this.Reader.NameTable.Add(@"FilterType");
            this.id16_PTZ = this.Reader.NameTable.Add(@"PTZ");
            this.id22_UseCount = this.Reader.NameTable.Add(@"UseCount");
            this.id14_AudioEncoder = this.Reader.NameTable.Add(@"AudioEncoder");
            this.id131_SceneOrientation = this.Reader.NameTable.Add(@"SceneOrientation");
            this.id52_IPv4Address = this.Reader.NameTable.Add(@"IPv4Address");
            this.id87_URI = this.Reader.NameTable.Add(@"URI");
            this.id123_AudioSourceConfiguration = this.Reader.NameTable.Add(@"AudioSourceConfiguration");
            this.id31_Multicast = this.Reader.NameTable.Add(@"Multicast");
            this.id67_NodeToken = this.Reader.NameTable.Add(@"NodeToken");
            this.id43_ElementItem = this.Reader.NameTable.Add(@"ElementItem");
            this.id7_fixed = this.Reader.NameTable.Add(@"fixed");
            this.id122_Height = this.Reader.NameTable.Add(@"Height");
            this.id84_Mode = this.Reader.NameTable.Add(@"Mode");
            this.id138_Angle = this.Reader.NameTable.Add(@"Angle");
            this.id62_Position = this.Reader.NameTable.Add(@"Position");
            // id3_Item is the empty namespace, used to match the unprefixed attributes x, y, width
            // and height.
            this.id3_Item = this.Reader.NameTable.Add(@"");
            this.id49_TTL = this.Reader.NameTable.Add(@"TTL");
            this.id25_SendPrimacy = this.Reader.NameTable.Add(@"SendPrimacy");
            this.id145_width = this.Reader.NameTable.Add(@"width");
            this.id76_PanTiltLimits = this.Reader.NameTable.Add(@"PanTiltLimits");
            this.id72_Item = this.Reader.NameTable.Add(@"DefaultContinuousPanTiltVelocitySpace");
            this.id81_EFlip = this.Reader.NameTable.Add(@"EFlip");
            this.id139_Radius = this.Reader.NameTable.Add(@"Radius");
            this.id110_VideoEncoder2Configuration = this.Reader.NameTable.Add(@"VideoEncoder2Configuration");
            this.id90_Min = this.Reader.NameTable.Add(@"Min");
            this.id78_PTZConfigurationExtension = this.Reader.NameTable.Add(@"PTZConfigurationExtension");
            this.id41_ItemList = this.Reader.NameTable.Add(@"ItemList");
            this.id127_Item = this.Reader.NameTable.Add(@"VideoSourceConfigurationExtension");
            this.id8_Name = this.Reader.NameTable.Add(@"Name");
            this.id33_AnalyticsEngineConfiguration = this.Reader.NameTable.Add(@"AnalyticsEngineConfiguration");
            this.id116_VideoRateControl2 = this.Reader.NameTable.Add(@"VideoRateControl2");
            this.id13_VideoEncoder = this.Reader.NameTable.Add(@"VideoEncoder");
            this.id105_Item = this.Reader.NameTable.Add(@"RuleEngineConfigurationExtension");
            this.id59_EventFilter = this.Reader.NameTable.Add(@"EventFilter");
            this.id39_Type = this.Reader.NameTable.Add(@"Type");
            this.id102_VideoAnalyticsConfiguration = this.Reader.NameTable.Add(@"VideoAnalyticsConfiguration");
            this.id85_Range = this.Reader.NameTable.Add(@"Range");
            this.id104_Rule = this.Reader.NameTable.Add(@"Rule");
            this.id111_GovLength = this.Reader.NameTable.Add(@"GovLength");
            this.id107_Encoding = this.Reader.NameTable.Add(@"Encoding");
            this.id53_IPv6Address = this.Reader.NameTable.Add(@"IPv6Address");
            this.id66_PresetTourRamp = this.Reader.NameTable.Add(@"PresetTourRamp");
            this.id40_Parameters = this.Reader.NameTable.Add(@"Parameters");
            this.id47_Address = this.Reader.NameTable.Add(@"Address");
            this.id144_IntRectangle = this.Reader.NameTable.Add(@"IntRectangle");
            this.id89_FloatRange = this.Reader.NameTable.Add(@"FloatRange");
            this.id114_RateControl = this.Reader.NameTable.Add(@"RateControl");
            this.id74_DefaultPTZSpeed = this.Reader.NameTable.Add(@"DefaultPTZSpeed");
            this.id32_SessionTimeout = this.Reader.NameTable.Add(@"SessionTimeout");
            this.id124_SourceToken = this.Reader.NameTable.Add(@"SourceToken");
            this.id86_Space1DDescription = this.Reader.NameTable.Add(@"Space1DDescription");
            this.id98_x = this.Reader.NameTable.Add(@"x");
            this.id101_y = this.Reader.NameTable.Add(@"y");
            this.id93_YRange = this.Reader.NameTable.Add(@"YRange");
            this.id146_height = this.Reader.NameTable.Add(@"height");
            this.id83_PTControlDirectionExtension = this.Reader.NameTable.Add(@"PTControlDirectionExtension");
            this.id117_ConstantBitRate = this.Reader.NameTable.Add(@"ConstantBitRate");
            this.id73_Item = this.Reader.NameTable.Add(@"DefaultContinuousZoomVelocitySpace");
            this.id6_token = this.Reader.NameTable.Add(@"token");
            this.id54_EventSubscription = this.Reader.NameTable.Add(@"EventSubscription");
            this.id27_MetadataConfiguration = this.Reader.NameTable.Add(@"MetadataConfiguration");
            this.id10_ConfigurationSet = this.Reader.NameTable.Add(@"ConfigurationSet");
            this.id135_Projection = this.Reader.NameTable.Add(@"Projection");
            this.id29_PTZStatus = this.Reader.NameTable.Add(@"PTZStatus");
            this.id106_AudioEncoder2Configuration = this.Reader.NameTable.Add(@"AudioEncoder2Configuration");
            this.id88_XRange = this.Reader.NameTable.Add(@"XRange");
            this.id132_Orientation = this.Reader.NameTable.Add(@"Orientation");
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            // Each call creates a fresh reader; the XmlSerializer base binds it to the input
            // XmlReader before Deserialize runs.
            return new XmlSerializationReaderGetProfilesResponse();
        }

        /// <remarks/>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            // Writers are created the same way, one per serialisation call.
            return new XmlSerializationWriterGetProfilesResponse();
        }
    }
    
    /// <remarks/>
    public sealed class GetProfilesResponseSerializer : XmlSerializer1 {
        
        /// <remarks/>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Reports whether the reader sits on a GetProfilesResponse start tag in the Media2
            // WSDL namespace. IsStartElement moves to content first, so leading whitespace or
            // comments do not matter, but the reader may advance past them.
            return xmlReader.IsStartElement(@"GetProfilesResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }

        /// <remarks/>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetProfilesResponse)(writer)).Write86_GetProfilesResponse(objectToSerialize);
        }

        /// <remarks/>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // The cast assumes the reader came from CreateReader; Read86_GetProfilesResponse is
            // the entry point that reaches the nested Read methods.
            return ((XmlSerializationReaderGetProfilesResponse)(reader)).Read86_GetProfilesResponse();
        }
    }
    
    /// <remarks/>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <remarks/>
        private System.Collections.Hashtable readMethods = null;

        /// <remarks/>
        private System.Collections.Hashtable writeMethods = null;

        /// <remarks/>
        private System.Collections.Hashtable typedSerializers = null;

        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            // Returns a new reader on every access, so no parsing state is shared between callers.
            get {
                return new XmlSerializationReaderGetProfilesResponse();
            }
        }
        
        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            // Same pattern for writers: a new instance per access.
            get {
                return new XmlSerializationWriterGetProfilesResponse();
            }
        }
        
        /// <remarks/>
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first access. The second null test keeps a table that was
                // stored after the first test rather than replacing it.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key packs the type's full name, the root namespace and the nullability
                    // flag; the value names the reader method that handles that root.
                    _tmp["Ion.Services.Web.OnVif.Media2.GetProfilesResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read86_GetProfilesResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <remarks/>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Mirrors the read table with the matching writer method name under the same
                    // key.
                    _tmp["Ion.Services.Web.OnVif.Media2.GetProfilesResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write86_GetProfilesResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <remarks/>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add rather than the indexer is used because the temporary table is new and
                    // the key cannot already be present.
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.GetProfilesResponse:http://www.onvif.org/ver20/media/wsdl::" +
                            "False:", new GetProfilesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <remarks/>
        public override bool CanSerialize(System.Type type) {
            // Only the exact GetProfilesResponse type matches; a derived type is reported as
            // unsupported.
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetProfilesResponse))) {
                return true;
            }
            return false;
        }

        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer for the one supported type and null for any other, which
            // callers must check.
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetProfilesResponse))) {
                return new GetProfilesResponseSerializer();
            }
            return null;
        }
    }
}
