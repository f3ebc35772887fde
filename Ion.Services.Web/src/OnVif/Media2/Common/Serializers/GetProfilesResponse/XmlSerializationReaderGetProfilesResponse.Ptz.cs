/*
 * Reads the pan-tilt-zoom part of a profile's XML into the Ion.Services.Web.OnVif.Common objects.
 * Every element reader here must be entered with Reader on the element's start tag. It checks an
 * optional xsi:type, builds the object and scans the attributes, then loops over the children,
 * matching known ones by local name and namespace and passing each to the reader for its type. The
 * PTZ configuration extension leads to control direction, then EFlip and Reverse and their Mode
 * text parsers. The pan-tilt and zoom limits lead to space descriptions and then FloatRange.
 * Children that don't match go either into an Any array or to UnknownNode, depending on the type.
 */
namespace Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse
{
    using System.Xml.Serialization;

    public partial class XmlSerializationReaderGetProfilesResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Builds a PTZConfigurationExtension from the current element: PTControlDirection and
        /// Extension children become typed properties, and every other child element is kept as raw
        /// XML in Any. A later caller can still inspect child elements this reader does not model.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZConfigurationExtension Read51_PTZConfigurationExtension(bool isNullable, bool checkType)
        {
            // The xsi:type attribute is read before the nil check so that a wrong declared type is
            // rejected even on a nil element.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                // Names are compared by reference, not by content, so a match needs the same
                // string instance as the field. A missing xsi:type is accepted, and any other type
                // name or namespace throws.
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id78_PTZConfigurationExtension) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            // A nil element gives null only when the caller passed isNullable; every call in this
            // document passes false, so an object is always built here.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o = new Ion.Services.Web.OnVif.Common.PTZConfigurationExtension();
            // a0 is the growing buffer of unmatched child elements and a1 is its count of used
            // slots; the two always move together.
            System.Xml.XmlElement[] a0 = null;
            int a1 = 0;
            // One flag per known child so each is taken at most once; index 0 is not consulted by
            // this loop.
            bool[] paramsRead = new bool[3];
            // Attributes on this element are not modelled: every attribute except namespace
            // declarations is reported to UnknownNode and then dropped.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            // Returns the reader from the last attribute to the element node, which IsEmptyElement
            // and ReadStartElement need.
            this.Reader.MoveToElement();
            // A self-closing element has no children; Skip consumes it, and Any is still set so
            // the property is assigned the same way on both paths.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a0, a1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            // Enters the element's content; MoveToContent then skips whitespace, comments and
            // processing instructions so the loop starts on a child or on the end tag.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            // Ends at this element's end tag, or at NodeType None when the input runs out.
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // First match wins. A second PTControlDirection child finds its flag set and
                    // falls through to the Any branch instead of overwriting the property.
                    if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id79_PTControlDirection) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.PTControlDirection = this.Read49_PTControlDirection(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id34_Extension) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.Extension = this.Read50_PTZConfigurationExtension2(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        // EnsureArrayIndex returns an array with room for index a1, growing or
                        // creating the buffer as needed. The element is then read whole with
                        // ReadXmlNode, which moves the reader past it.
                        a0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a0, a1, typeof(System.Xml.XmlElement))));
                        a0[a1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content that MoveToContent does not skip, such as text directly
                    // inside this element, is reported with the list of expected child names.
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:PTControlDirection, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                // Each pass must move the reader; CheckReaderCount tracks ReaderCount so that a
                // child left unread cannot keep the loop turning on the same node.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ShrinkArray trims the buffer to its a1 used entries before it is stored.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a0, a1, typeof(System.Xml.XmlElement), true)));
            // Consumes this element's end tag so the caller's loop resumes on the next sibling.
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTZConfigurationExtension2 whose only content is Any. There are no named
        /// children, so every child element is captured as raw XML in document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 Read50_PTZConfigurationExtension2(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                // Same xsi:type gate as the other readers: absent or exactly this type's name and
                // namespace passes, anything else throws.
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id80_PTZConfigurationExtension2) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o = new Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2();
            System.Xml.XmlElement[] a2 = null;
            int a3 = 0;
            // The flag array is allocated but the loop below consults no flag, since no child is
            // matched by name.
            bool[] paramsRead = new bool[1];
            // Attributes are not kept for this type; all but namespace declarations go to
            // UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            // An empty element yields an object whose Any comes from the still-empty buffer.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a2, a3, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each child element is appended whatever its name. For example, three vendor
                    // elements give an Any of length 3, in document order.
                    a2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a2, a3, typeof(System.Xml.XmlElement))));
                    a2[a3++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Only non-element content reaches here; the empty string means no child names
                    // are expected.
                    this.UnknownNode((object)o, "");
                }
                this.Reader.MoveToContent();
                // Guards the loop against a pass that leaves the reader where it was.
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims the buffer to the a3 elements actually read.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a2, a3, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTControlDirection. Unlike its parent, it keeps unknown attributes in AnyAttr
        /// but reports unknown child elements to UnknownNode, so unmatched children are not stored
        /// on the object.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTControlDirection Read49_PTControlDirection(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                // Rejects an xsi:type naming anything other than PTControlDirection in the
                // expected namespace.
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id79_PTControlDirection) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTControlDirection o = new Ion.Services.Web.OnVif.Common.PTControlDirection();
            // a4 and a5 hold the captured attributes and their count.
            System.Xml.XmlAttribute[] a4 = null;
            int a5 = 0;
            bool[] paramsRead = new bool[4];
            // Each attribute other than a namespace declaration is turned into an XmlAttribute
            // with Document.ReadNode and kept, after ParseWsdlArrayType inspects it.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a4 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a4, a5, typeof(System.Xml.XmlAttribute))));
                    a4[a5++] = attr;
                }
            }
            // AnyAttr is assigned as soon as the attributes are read; the later assignments store
            // the same trimmed contents again because a4 and a5 do not change after this point.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a4, a5, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing element still carries its attributes, so the early return keeps
            // AnyAttr.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a4, a5, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // EFlip, Reverse and Extension are each taken at most once; a repeat of any of
                    // them goes to UnknownNode below.
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id81_EFlip) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.EFlip = this.Read45_EFlip(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id82_Reverse) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.Reverse = this.Read47_Reverse(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id34_Extension) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.Extension = this.Read48_PTControlDirectionExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        // Unrecognised child elements are reported, not captured, with the three
                        // expected child names for context.
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:EFlip, http://www.onvif.org/ver10/schema:Reverse, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:EFlip, http://www.onvif.org/ver10/schema:Reverse, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a4, a5, typeof(System.Xml.XmlAttribute), true)));
            // Leaves the reader after this element's end tag for the calling loop in
            // Read51_PTZConfigurationExtension.
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTControlDirectionExtension that holds only open content: all attributes except
        /// namespace declarations go to AnyAttr and all child elements go to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTControlDirectionExtension Read48_PTControlDirectionExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id83_PTControlDirectionExtension) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o = new Ion.Services.Web.OnVif.Common.PTControlDirectionExtension();
            // Two independent buffers: a6 and a7 for child elements, a8 and a9 for attributes.
            System.Xml.XmlElement[] a6 = null;
            int a7 = 0;
            System.Xml.XmlAttribute[] a8 = null;
            int a9 = 0;
            // The flag array is allocated but not consulted, since no child or attribute is
            // matched by name.
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a8 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a8, a9, typeof(System.Xml.XmlAttribute))));
                    a8[a9++] = attr;
                }
            }
            // Both properties are set before the empty-element check; at this point Any is built
            // from the still-empty element buffer.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a6, a7, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a8, a9, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // For a self-closing element both arrays are reassigned from unchanged buffers, so Any
            // stays empty and AnyAttr keeps the attributes.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a8, a9, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a6, a7, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Every child element is appended to the Any buffer regardless of its name.
                    a6 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a6, a7, typeof(System.Xml.XmlElement))));
                    a6[a7++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Non-element content has no expected names to report.
                    this.UnknownNode((object)o, "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Final assignment after the loop; AnyAttr is unchanged since the attribute scan, and
            // Any now includes every child read.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a8, a9, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a6, a7, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a Reverse: the first Mode child is parsed into the enum, and any other child
        /// element, including a second Mode, is kept in Any. Attributes other than namespace
        /// declarations go to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Reverse Read47_Reverse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id82_Reverse) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Reverse o = new Ion.Services.Web.OnVif.Common.Reverse();
            System.Xml.XmlElement[] a10 = null;
            int a11 = 0;
            System.Xml.XmlAttribute[] a12 = null;
            int a13 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Attributes are materialised as XmlAttribute nodes through Document so they
                    // can be stored in AnyAttr.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a12 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a12, a13, typeof(System.Xml.XmlAttribute))));
                    a12[a13++] = attr;
                }
            }
            // Both open-content properties are set before the empty check; Any is still from an
            // empty buffer here.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a10, a11, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a12, a13, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing Reverse has no Mode, so Mode keeps its default value.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a12, a13, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a10, a11, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Only the first Mode is parsed; for example, two Mode children set Mode from
                    // the first and add the second to Any.
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id84_Mode) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // ReadElementString reads the element's text and moves past it. The text
                        // goes unchanged to Read46_ReverseMode, so surrounding whitespace makes
                        // the match fail.
                        o.Mode = this.Read46_ReverseMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        a10 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a10, a11, typeof(System.Xml.XmlElement))));
                        a10[a11++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Text or other non-element content inside Reverse is reported with Mode as
                    // the expected child.
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Mode");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // Both properties are finalised after the loop, and the end tag is consumed next.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a12, a13, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a10, a11, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps Mode text to ReverseMode by exact, case-sensitive match. For example, "AUTO" gives
        /// AUTO, while "auto" or " ON" reaches the default branch and throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ReverseMode Read46_ReverseMode(string s)
        {
            switch (s)
            {
                case @"OFF":
                    return Ion.Services.Web.OnVif.Common.ReverseMode.OFF;

                case @"ON":
                    return Ion.Services.Web.OnVif.Common.ReverseMode.ON;

                case @"AUTO":
                    return Ion.Services.Web.OnVif.Common.ReverseMode.AUTO;

                case @"Extended":
                    return Ion.Services.Web.OnVif.Common.ReverseMode.Extended;

                default:
                    // Unrecognised text is not mapped to a fallback value;
                    // CreateUnknownConstantException builds the exception, naming the text and the
                    // target enum.
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ReverseMode));
            }
        }

        /// <summary>
        /// Builds an EFlip in the same way as Reverse: the first Mode child becomes the enum, and
        /// other children and attributes go to Any and AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EFlip Read45_EFlip(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id81_EFlip) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EFlip o = new Ion.Services.Web.OnVif.Common.EFlip();
            System.Xml.XmlElement[] a14 = null;
            int a15 = 0;
            System.Xml.XmlAttribute[] a16 = null;
            int a17 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    // Each kept attribute is checked by ParseWsdlArrayType before it is added to
                    // the buffer.
                    this.ParseWsdlArrayType(attr);
                    a16 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a16, a17, typeof(System.Xml.XmlAttribute))));
                    a16[a17++] = attr;
                }
            }
            // As in the other open-content readers, the properties are set before the
            // empty-element check; Any is still from an empty buffer.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a14, a15, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a16, a17, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing EFlip leaves Mode at its default.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a16, a17, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a14, a15, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // The first Mode child is parsed; a second one falls to the Any branch.
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id84_Mode) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // The raw element text is handed to Read44_EFlipMode without trimming.
                        o.Mode = this.Read44_EFlipMode(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        a14 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a14, a15, typeof(System.Xml.XmlElement))));
                        a14[a15++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content is reported with Mode as the expected child.
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Mode");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Stores the final attribute and element arrays before the end tag is consumed.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a16, a17, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a14, a15, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps Mode text to EFlipMode by exact, case-sensitive match. This set has no AUTO case,
        /// so "AUTO", valid for ReverseMode, throws here.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EFlipMode Read44_EFlipMode(string s)
        {
            switch (s)
            {
                case @"OFF":
                    return Ion.Services.Web.OnVif.Common.EFlipMode.OFF;

                case @"ON":
                    return Ion.Services.Web.OnVif.Common.EFlipMode.ON;

                case @"Extended":
                    return Ion.Services.Web.OnVif.Common.EFlipMode.Extended;

                default:
                    // Any other text throws, naming the text and EFlipMode.
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.EFlipMode));
            }
        }

        /// <summary>
        /// Builds a ZoomLimits from its single Range child. There are no Any buffers, so unknown
        /// attributes and children are reported to UnknownNode and then dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ZoomLimits Read43_ZoomLimits(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                // Accepts only a missing xsi:type or ZoomLimits in the expected namespace.
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id77_ZoomLimits) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ZoomLimits o = new Ion.Services.Web.OnVif.Common.ZoomLimits();
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            // A self-closing ZoomLimits returns with Range unset.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Range is read as a one-dimensional space description; a second Range goes to
                    // UnknownNode.
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id85_Range) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.Range = this.Read42_Space1DDescription(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Range");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Range");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a Space1DDescription from a URI text child and an XRange child. It is used by
        /// ZoomLimits for its Range.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Space1DDescription Read42_Space1DDescription(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id86_Space1DDescription) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Space1DDescription o = new Ion.Services.Web.OnVif.Common.Space1DDescription();
            // Two flags: one for URI and one for XRange.
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            // An empty element returns an object with URI and XRange left unset.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id87_URI) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // CollapseWhitespace normalises the element text, so leading and trailing
                        // whitespace in the document does not reach URI.
                        o.URI = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id88_XRange) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // XRange uses the same FloatRange reader as the two-dimensional
                        // description.
                        o.XRange = this.Read39_FloatRange(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        // Unmatched or repeated children are reported with both expected names.
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a FloatRange from Min and Max children. This is the innermost reader for both
        /// space-description types.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FloatRange Read39_FloatRange(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id89_FloatRange) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FloatRange o = new Ion.Services.Web.OnVif.Common.FloatRange();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            // A self-closing FloatRange leaves Min and Max at their defaults.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Min and Max are read independently, in either order; if one is missing, that
                    // property keeps its default.
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id90_Min) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // XmlConvert.ToSingle parses the XML Schema float form, independent of
                        // culture. For example, "1.5" gives 1.5 and "INF" gives positive infinity,
                        // while "1,5" throws a FormatException.
                        o.Min = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id91_Max) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.Max = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // A repeated Min or Max, or any other child, is reported rather than
                        // overwriting the first value.
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PanTiltLimits from its single Range child, read as a two-dimensional space
        /// description. Unknown attributes and children are reported and dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PanTiltLimits Read41_PanTiltLimits(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                // Accepts only a missing xsi:type or PanTiltLimits in the expected namespace.
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id76_PanTiltLimits) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PanTiltLimits o = new Ion.Services.Web.OnVif.Common.PanTiltLimits();
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            // An empty element returns with Range unset.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Only the first Range child is read; a repeat is reported.
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id85_Range) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.Range = this.Read40_Space2DDescription(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Range");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Range");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            this.ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a Space2DDescription from URI, XRange and YRange. The URI is handled as in
        /// Read42_Space1DDescription, and both ranges go through Read39_FloatRange.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Space2DDescription Read40_Space2DDescription(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)(xsiType.Name) == (object)(this.id92_Space2DDescription) && (object)(xsiType.Namespace) == (object)(this.id21_Item))) { }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Space2DDescription o = new Ion.Services.Web.OnVif.Common.Space2DDescription();
            // Three flags, one for each of URI, XRange and YRange.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            // An empty element yields an object with all three properties unset.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement & this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id87_URI) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // The URI text is normalised the same way as in the one-dimensional
                        // description.
                        o.URI = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id88_XRange) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.XRange = this.Read39_FloatRange(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id93_YRange) && (object)(this.Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.YRange = this.Read39_FloatRange(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        // Any child that is unmatched or repeated is reported with all three
                        // expected names.
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            // Consumes the end tag so the loop in Read41_PanTiltLimits continues on the next
            // sibling.
            this.ReadEndElement();
            return o;
        }
    }
}
