/*
 * Converts GetStatusResponse objects to and from XML and registers that type with the
 * XmlSerializer machinery. The root GetStatusResponse and its Status child sit in the imaging wsdl
 * namespace; everything below Status (FocusStatus20, Position, MoveStatus, Error and both
 * Extension elements) sits in the ver10 schema namespace. Writing runs Write8 → Write7 → Write6 →
 * Write4/Write5, and Write4 uses Write1 and Write3; reading mirrors this with Read8 → Read7 →
 * Read6 → Read4/Read5. GetStatusResponseSerializer and XmlSerializerContract connect this writer
 * and reader to the XmlSerializer API, and the reader's name fields must be filled by InitIDs
 * before reading.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetStatusResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetStatusResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null root still produces a document with an empty GetStatusResponse element. A
        /// non-null argument of another type fails the cast, and a subclass fails the exact-type
        /// check in Write7_GetStatusResponse.
        /// </summary>
        public void Write8_GetStatusResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetStatusResponse", "http://www.onvif.org/ver20/imaging/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write7_GetStatusResponse("GetStatusResponse", "http://www.onvif.org/ver20/imaging/wsdl", ((Ion.Services.Web.OnVif.Imaging.GetStatusResponse)(o)), false, false);
        }
        
        private void Write7_GetStatusResponse(string n, string ns, Ion.Services.Web.OnVif.Imaging.GetStatusResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Imaging.GetStatusResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/imaging/wsdl");
            }
            // Status goes through Write6 with isNullable false, so a null Status leaves
            // GetStatusResponse with no Status child rather than an xsi:nil element.
            this.Write6_ImagingStatus20("Status", "http://www.onvif.org/ver20/imaging/wsdl", o.Status, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// The children come out as FocusStatus20, then Extension. Read6 accepts them in either
        /// order, each at most once. When needType is true, an xsi:type naming ImagingStatus20 in
        /// the schema namespace is added.
        /// </summary>
        private void Write6_ImagingStatus20(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingStatus20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ImagingStatus20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImagingStatus20", "http://www.onvif.org/ver10/schema");
            }
            // Extra attributes from AnyAttr are written right after WriteStartElement because
            // attributes can only be added while the start tag is still open, before the first
            // child element. A null AnyAttr writes none.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                System.Int32 ia = 0;
                System.Int32 ca = a.Length;
                for (ia = 0; (ia < ca); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = a[ia];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            this.Write4_FocusStatus20("FocusStatus20", "http://www.onvif.org/ver10/schema", o.FocusStatus20, false, false);
            this.Write5_ImagingStatus20Extension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Copies the elements in Any into the Extension element verbatim and in array order, with
        /// no schema checks.
        /// </summary>
        private void Write5_ImagingStatus20Extension(string n, string ns, Ion.Services.Web.OnVif.Common.ImagingStatus20Extension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ImagingStatus20Extension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("ImagingStatus20Extension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = o.Any;
            if ((a != null)) {
                System.Int32 ia = 0;
                System.Int32 ca = a.Length;
                for (ia = 0; (ia < ca); ia = (ia + 1)) {
                    // Since the array is typed XmlElement[], every non-null entry is an XmlNode
                    // and passes this test, so the invalid-any exception cannot be reached for
                    // this element type.
                    if ((((a[ia]) is System.Xml.XmlNode) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// The children are written in the fixed order Position, MoveStatus, Error, Extension.
        /// AnyAttr is written first, for the same open-start-tag reason as in Write6.
        /// </summary>
        private void Write4_FocusStatus20(string n, string ns, Ion.Services.Web.OnVif.Common.FocusStatus20 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.FocusStatus20))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("FocusStatus20", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                System.Int32 ia = 0;
                System.Int32 ca = a.Length;
                for (ia = 0; (ia < ca); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = a[ia];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            // XmlConvert.ToString produces invariant XSD text whatever the thread culture; for
            // example, 0.25f becomes "0.25", never "0,25". The raw write skips escaping, which the
            // digits do not need. Position is written on every call.
            this.WriteElementStringRaw("Position", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Position))));
            // Write1 turns the enum into its text. An undefined value throws before anything is
            // written for this child.
            this.WriteElementString("MoveStatus", "http://www.onvif.org/ver10/schema", this.Write1_MoveStatus(o.MoveStatus));
            // Error is passed as a plain string and escaped normally.
            this.WriteElementString("Error", "http://www.onvif.org/ver10/schema", o.Error);
            this.Write3_FocusStatus20Extension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Follows the same pattern as Write5: the elements in Any are copied verbatim into this
        /// Extension, in order.
        /// </summary>
        private void Write3_FocusStatus20Extension(string n, string ns, Ion.Services.Web.OnVif.Common.FocusStatus20Extension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Common.FocusStatus20Extension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("FocusStatus20Extension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = o.Any;
            if ((a != null)) {
                System.Int32 ia = 0;
                System.Int32 ca = a.Length;
                for (ia = 0; (ia < ca); ia = (ia + 1)) {
                    if ((((a[ia]) is System.Xml.XmlNode) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Converts the enum to its exact name. An undefined value throws. For example,
        /// (MoveStatus)7 is cast to long and formatted as "7" with the invariant culture for the
        /// exception message, together with the enum's full type name.
        /// </summary>
        private string Write1_MoveStatus(Ion.Services.Web.OnVif.Common.MoveStatus v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.MoveStatus.IDLE:
                    s = "IDLE";
                    break;
                case Ion.Services.Web.OnVif.Common.MoveStatus.MOVING:
                    s = "MOVING";
                    break;
                case Ion.Services.Web.OnVif.Common.MoveStatus.UNKNOWN:
                    s = "UNKNOWN";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.MoveStatus");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    
    public class XmlSerializationReaderGetStatusResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// id2_Item holds the imaging wsdl namespace and id6_Item holds the ver10 schema namespace.
        /// Status is matched in the former, and every name below Status in the latter. These are
        /// the same NameTable atoms as the reader's names, so reference comparison works.
        /// </summary>
        private string id10_Position;

        private string id12_Error;

        private string id4_Status;

        private string id7_FocusStatus20;

        private string id1_GetStatusResponse;

        private string id8_Extension;

        private string id2_Item;

        private string id3_Item;

        private string id9_ImagingStatus20Extension;

        private string id5_ImagingStatus20;

        private string id6_Item;

        private string id13_FocusStatus20Extension;

        private string id11_MoveStatus;

        /// <summary>
        /// MoveToContent skips the prolog and whitespace. Only a GetStatusResponse element in the
        /// imaging namespace is parsed. Any other element throws, and a node that is not an element
        /// goes to UnknownNode and leaves the result null.
        /// </summary>
        public object Read8_GetStatusResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetStatusResponse)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                {
                    o = this.Read7_GetStatusResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/imaging/wsdl:GetStatusResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Read8 passes false for both flags, so the nil and xsi:type branches stay inactive on
        /// that path.
        /// </summary>
        private Ion.Services.Web.OnVif.Imaging.GetStatusResponse Read7_GetStatusResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Imaging.GetStatusResponse o;
            o = new Ion.Services.Web.OnVif.Imaging.GetStatusResponse();
            // Allows Status only once. A second Status element is reported through UnknownNode and
            // does not overwrite the first.
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Status must be in the imaging namespace. A Status element in the schema
                    // namespace fails this test and goes to UnknownNode.
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_Status)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.Status = this.Read6_ImagingStatus20(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/imaging/wsdl:Status");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/imaging/wsdl:Status");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Unlike Read7, this method keeps every attribute other than a namespace declaration: each
        /// one is collected into AnyAttr and none is rejected.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingStatus20 Read6_ImagingStatus20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id5_ImagingStatus20)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImagingStatus20 o;
            o = new Ion.Services.Web.OnVif.Common.ImagingStatus20();
            System.Xml.XmlAttribute[] attrAnyAttr = null;       int n = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode turns the attribute under the reader into an XmlAttribute
                    // owned by the reader's document, so it outlives the reader's position.
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttr);
                    // EnsureArrayIndex grows the array when index n is past its end, and n counts
                    // the attributes stored so far. For example, three extra attributes leave n at
                    // 3, and ShrinkArray trims the array to exactly those 3 entries.
                    attrAnyAttr = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(attrAnyAttr, n, typeof(System.Xml.XmlAttribute))));
                    attrAnyAttr[n++] = anyAttr;
                }
            }
            // AnyAttr is set before the empty-element check so that a self-closing element such as
            // <Status a="1"/> keeps its attribute when the method returns early.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attrAnyAttr, n, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attrAnyAttr, n, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // FocusStatus20 and Extension may appear in any order, and each is taken once.
                    // For example, Extension followed by FocusStatus20 reads both, but a second
                    // FocusStatus20 goes to UnknownNode.
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id7_FocusStatus20)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o.FocusStatus20 = this.Read4_FocusStatus20(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id8_Extension)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Extension = this.Read5_ImagingStatus20Extension(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:FocusStatus20, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:FocusStatus20, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attrAnyAttr, n, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Rejects attributes. Every child element, whatever its name or namespace, is captured
        /// whole into Any. Content that is not an element, such as text, goes to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingStatus20Extension Read5_ImagingStatus20Extension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id9_ImagingStatus20Extension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImagingStatus20Extension o;
            o = new Ion.Services.Web.OnVif.Common.ImagingStatus20Extension();
            System.Xml.XmlElement[] arrayAny = null;       int n = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(arrayAny, n, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Grows the array as needed. ReadXmlNode reads the whole child subtree and
                    // moves the reader past it, which keeps CheckReaderCount satisfied.
                    arrayAny = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(arrayAny, n, typeof(System.Xml.XmlElement))));
                    arrayAny[n++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Trims the array to the n elements actually read.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(arrayAny, n, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Position, MoveStatus, Error and Extension may come in any order, each at most once. A
        /// repeat or unknown child goes to UnknownNode. As in Read6, attributes are collected into
        /// AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FocusStatus20 Read4_FocusStatus20(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id7_FocusStatus20)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FocusStatus20 o;
            o = new Ion.Services.Web.OnVif.Common.FocusStatus20();
            System.Xml.XmlAttribute[] attrAnyAttr = null;       int n = 0;
            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(anyAttr);
                    attrAnyAttr = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(attrAnyAttr, n, typeof(System.Xml.XmlAttribute))));
                    attrAnyAttr[n++] = anyAttr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attrAnyAttr, n, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attrAnyAttr, n, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id10_Position)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // XmlConvert.ToSingle parses invariant XSD text. For example, "0.25" gives
                        // 0.25f, while "0,25" throws a FormatException instead of being read under
                        // the local culture.
                        o.Position = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(this.Reader.LocalName) == (object)(this.id11_MoveStatus)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // The text must match an enum name exactly, so "idle" throws in Read1.
                            o.MoveStatus = this.Read1_MoveStatus(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id12_Error)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                // Error is stored as the element's text, unchanged.
                                o.Error = this.Reader.ReadElementString();
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id8_Extension)) 
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // Both this element and the Extension under ImagingStatus20
                                    // are named Extension in the same namespace. Which reader
                                    // handles it depends only on the parent being read, so here it
                                    // goes to Read3 and yields a FocusStatus20Extension.
                                    o.Extension = this.Read3_FocusStatus20Extension(false, false);
                                    paramsRead[3] = true;
                                }
                                else {
                                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:MoveStatus" +
                                            ", http://www.onvif.org/ver10/schema:Error, http://www.onvif.org/ver10/schema:Extension");
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:MoveStatus" +
                            ", http://www.onvif.org/ver10/schema:Error, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attrAnyAttr, n, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Follows the same pattern as Read5: attributes are rejected, and every child element is
        /// captured whole into Any, in document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FocusStatus20Extension Read3_FocusStatus20Extension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id13_FocusStatus20Extension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FocusStatus20Extension o;
            o = new Ion.Services.Web.OnVif.Common.FocusStatus20Extension();
            System.Xml.XmlElement[] arrayAny = null;       int n = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(arrayAny, n, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    arrayAny = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(arrayAny, n, typeof(System.Xml.XmlElement))));
                    arrayAny[n++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(arrayAny, n, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive against the three names. For example, "Idle" or
        /// "IDLE " (with a trailing space) throws an unknown-constant exception naming MoveStatus.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MoveStatus Read1_MoveStatus(string s) {
            switch (s) {
                case "IDLE":
                    return Ion.Services.Web.OnVif.Common.MoveStatus.IDLE;
                case "MOVING":
                    return Ion.Services.Web.OnVif.Common.MoveStatus.MOVING;
                case "UNKNOWN":
                    return Ion.Services.Web.OnVif.Common.MoveStatus.UNKNOWN;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.MoveStatus));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// The base reader calls this during initialization, before any Read method, so the
        /// reference comparisons above find these atoms.
        /// </summary>
        protected override void InitIDs() {
            this.id10_Position = this.Reader.NameTable.Add("Position");
            this.id12_Error = this.Reader.NameTable.Add("Error");
            this.id4_Status = this.Reader.NameTable.Add("Status");
            this.id7_FocusStatus20 = this.Reader.NameTable.Add("FocusStatus20");
            this.id1_GetStatusResponse = this.Reader.NameTable.Add("GetStatusResponse");
            this.id8_Extension = this.Reader.NameTable.Add("Extension");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver20/imaging/wsdl");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id9_ImagingStatus20Extension = this.Reader.NameTable.Add("ImagingStatus20Extension");
            this.id5_ImagingStatus20 = this.Reader.NameTable.Add("ImagingStatus20");
            this.id6_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id13_FocusStatus20Extension = this.Reader.NameTable.Add("FocusStatus20Extension");
            this.id11_MoveStatus = this.Reader.NameTable.Add("MoveStatus");
        }
    }
    
    
    /// <summary>
    /// Connects XmlSerializer to this file's reader and writer. The base serializer asks
    /// CreateReader and CreateWriter for a new instance for each operation.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetStatusResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetStatusResponse();
        }
    }
    
    
    /// <summary>
    /// Serialize and Deserialize cast the instances made by XmlSerializer1, so they depend on those
    /// factory methods returning the GetStatusResponse reader and writer.
    /// </summary>
    public sealed class GetStatusResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement moves the reader to content first, so it can advance past whitespace or
        /// comments. It then checks both the local name and the namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetStatusResponse", "http://www.onvif.org/ver20/imaging/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetStatusResponse)(writer)).Write8_GetStatusResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetStatusResponse)(reader)).Read8_GetStatusResponse();
        }
    }
    
    /// <summary>
    /// Lets XmlSerializer find the GetStatusResponse mapping. Each table maps one key, built from
    /// the type name and namespace, to a read method name, a write method name or a serializer
    /// instance.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader on every access, so callers share no reader state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetStatusResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetStatusResponse();
            }
        }
        
        /// <summary>
        /// Built on first access and cached afterwards. The key must be exactly the same as in
        /// WriteMethods and TypedSerializers so that lookups for one type find all three entries.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Imaging.GetStatusResponse:http://www.onvif.org/ver20/im" +
                        "aging/wsdl::False:"] = "Read8_GetStatusResponse";
                    // The second null check keeps a table that another thread may have stored in
                    // the meantime. Both tables have the same contents, so either one is correct.
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Imaging.GetStatusResponse:http://www.onvif.org/ver20/im" +
                        "aging/wsdl::False:"] = "Write8_GetStatusResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// The cached table holds one GetStatusResponseSerializer instance that is reused, whereas
        /// GetSerializer creates a new one on every call.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Imaging.GetStatusResponse:http://www.onvif.org/ver20/im" +
                            "aging/wsdl::False:", new GetStatusResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact GetStatusResponse type is accepted. The GetStatus request type and any
        /// subclass return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Imaging.GetStatusResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns null for every type except GetStatusResponse, so callers must check the result.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Imaging.GetStatusResponse))) {
                return new GetStatusResponseSerializer();
            }
            return null;
        }
    }
}
