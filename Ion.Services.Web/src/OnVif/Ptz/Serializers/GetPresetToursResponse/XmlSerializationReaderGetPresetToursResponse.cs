/*
 * Reads an XML GetPresetToursResponse into a GetPresetToursResponse object whose PresetTour
 * entries carry status, starting condition, tour spots, speeds, vectors and extension data. Read19
 * checks the root element and hands it to Read18, which loops over PresetTour children. Each Read
 * method consumes exactly one element from the shared Reader and calls the lower Read methods for
 * its nested elements, so objects are built bottom-up while the cursor only moves forward. Names
 * are matched by reference against strings that InitIDs places in the reader's NameTable, so
 * InitIDs must run on that reader before any Read call. Unrecognised nodes go to UnknownNode or,
 * where a type has them, into Any and AnyAttr arrays.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetToursResponse
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public class XmlSerializationReaderGetPresetToursResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// These fields hold the names and namespace URIs that InitIDs adds to Reader.NameTable.
        /// Each Read method compares Reader.LocalName and Reader.NamespaceURI against them with
        /// object reference equality. That only matches because the reader returns the same
        /// atomized string instances from its own name table; an equal string built anywhere else
        /// would not compare equal. Until InitIDs has run they are null, and every name comparison
        /// fails.
        /// </summary>
        private string id1_GetPresetToursResponse;
        /// <summary>
        /// Namespace that the response wrapper and its direct PresetTour children must carry;
        /// Read19 and Read18 compare against it.
        /// </summary>
        private string id2_Item;
        /// <summary>
        /// Namespace that the token, x, y and space attributes must carry to be recognised, and the
        /// type name Read18 would accept for xsi:type; an attribute with one of those local names
        /// in any other namespace is treated as unknown.
        /// </summary>
        private string id3_Item;
        private string id4_PresetTour;
        /// <summary>
        /// Namespace for every element below PresetTour and for the xsi:type checks of the nested
        /// types. PresetTour itself is matched in id2_Item, while its own children are matched
        /// here.
        /// </summary>
        private string id5_Item;
        private string id6_token;
        private string id7_Name;
        private string id8_Status;
        private string id9_AutoStart;
        private string id10_StartingCondition;
        private string id11_TourSpot;
        private string id12_Extension;
        private string id13_PTZPresetTourExtension;
        private string id14_PTZPresetTourSpot;
        private string id15_PresetDetail;
        private string id16_Speed;
        private string id17_StayTime;
        private string id18_PTZPresetTourSpotExtension;
        private string id19_PTZSpeed;
        private string id20_PanTilt;
        private string id21_Zoom;
        private string id22_Vector1D;
        private string id23_x;
        private string id24_space;
        private string id25_Vector2D;
        private string id26_y;
        private string id27_PTZPresetTourPresetDetail;
        private string id28_Home;
        private string id29_PTZPosition;
        private string id30_TypeExtension;
        private string id31_PresetToken;
        private string id32_PTZPresetTourTypeExtension;
        private string id33_PTZVector;
        private string id34_PTZPresetTourStartingCondition;
        private string id35_RecurringTime;
        private string id36_RecurringDuration;
        private string id37_Direction;
        /// <summary>
        /// Holds the type name for the starting-condition extension; Read14_Item compares xsi:type
        /// against it when checkType is true.
        /// </summary>
        private string id38_Item;
        private string id39_PTZPresetTourStatus;
        private string id40_State;
        private string id41_CurrentTourSpot;
        private string id42_PTZPresetTourStatusExtension;
        
        /// <remarks/>
        public object Read19_GetPresetToursResponse()
        {
            // The result stays null on the path where the reader is not on an element after
            // MoveToContent, so that path returns null instead of throwing.
            object o = null;
            // Moves past non-content nodes such as whitespace and comments, so the element check
            // sees the first real node of the input.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                // Both the local name and the namespace must match. A GetPresetToursResponse in
                // another namespace, or any other root element, takes the throw below and is
                // rejected rather than skipped.
                if (((object) Reader.LocalName == (object)this.id1_GetPresetToursResponse) && ((object) Reader.NamespaceURI == (object)this.id2_Item))
                {
                    // Both flags are false, so the root gets no xsi:nil handling and no xsi:type
                    // check; Read18 starts directly on its attributes.
                    o = this.Read18_GetPresetToursResponse(false, false);
                }
                else
                {
                    throw this.CreateUnknownNodeException();
                }
            }
            else
            {
                // Reached for non-element content, such as text or the end of input; the expected
                // qualified name is passed along so it can be reported.
                this.UnknownNode(null, "http://www.onvif.org/ver20/ptz/wsdl:GetPresetToursResponse");
            }
            return ((object)(o));
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse Read18_GetPresetToursResponse(bool isNullable, bool checkType)
        {
            // Every call in this class passes false for both isNullable and checkType, so
            // GetXsiType and ReadNull are not called on the current paths and the type block below
            // is skipped. The same holds for each Read method that takes these two flags.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) 
            {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id3_Item && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id2_Item)) {
            }
            else
                throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
            }
            // With isNullable false, isNull can only be false here. If a caller passed true and
            // the element had xsi:nil, the method would return null before reading any attribute.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse o;
            o = new Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse();
            // a_3 is a growable buffer and ca_3 counts the tours stored in it. It stays null until
            // the first PresetTour child is read.
            Ion.Services.Web.OnVif.Common.PresetTour[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[1];
            // The wrapper has no attributes of its own, so each attribute that is not an xmlns
            // declaration is reported through UnknownNode. The loop leaves the reader on an
            // attribute, which is why MoveToElement follows.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // Returns the cursor from the last attribute to the element itself; IsEmptyElement and
            // ReadStartElement both need the reader on the element.
            Reader.MoveToElement();
            // A self-closing <GetPresetToursResponse/> has no end tag, so Skip consumes it and
            // ReadEndElement must not run. No tours were read, so ShrinkArray gets a null buffer
            // with isNullable true and PresetTour ends up null, not an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.PresetTour = (Ion.Services.Web.OnVif.Common.PresetTour[])(object) ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.PresetTour), true);
                return o;
            }
            // ReadStartElement consumes the start tag; MoveToContent then skips whitespace and
            // comments so the loop begins on the first child or on the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations_3 and readerCount_3 feed CheckReaderCount. It uses them to check
            // that the loop keeps moving the reader forward, so a pass that consumes nothing fails
            // the read instead of spinning forever.
            int whileIterations_3 = 0;
            int readerCount_3 = ReaderCount;
            // The loop runs until the wrapper's end tag. It also stops on NodeType None, which is
            // what the reader reports once the input has run out.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Only PresetTour in the wsdl namespace is accepted here. Its own children are
                    // then matched by Read17 in the schema namespace.
                    if (((object) Reader.LocalName == (object)this.id4_PresetTour) && ((object) Reader.NamespaceURI == (object)this.id2_Item)) {
                        // EnsureArrayIndex hands back a buffer large enough for index ca_3,
                        // growing it when needed, so the post-increment store stays in range.
                        // Example: three PresetTour children leave ca_3 at 3 in a buffer that may
                        // be larger; ShrinkArray later trims it to exactly three entries.
                        a_3 = (Ion.Services.Web.OnVif.Common.PresetTour[])EnsureArrayIndex(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.PresetTour)); a_3[ca_3++] = this.Read17_PresetTour(false, false);
                    }
                    else {
                        // A PresetTour in another namespace, or any other element, is consumed by
                        // UnknownNode. Consuming it is what lets the loop advance to the next
                        // sibling.
                        UnknownNode((object)o, "http://www.onvif.org/ver20/ptz/wsdl:PresetTour");
                    }
                }
                else {
                    // Non-element content between tours, such as stray text, is consumed here in
                    // the same way.
                    UnknownNode((object)o, "http://www.onvif.org/ver20/ptz/wsdl:PresetTour");
                }
                // Skips whitespace after each child, so the loop condition next sees an element or
                // the closing tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_3, ref readerCount_3);
            }
            // Trims the buffer to ca_3 entries. When there were no tours the buffer was never
            // created, so the property becomes null.
            o.PresetTour = (Ion.Services.Web.OnVif.Common.PresetTour[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.PresetTour), true);
            // Consumes the wrapper's end tag, leaving the caller positioned just after the whole
            // response element.
            ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.PresetTour Read17_PresetTour(bool isNullable, bool checkType)
        {
            // As in Read18, checkType is false in every call here, so xsiType stays null. The
            // block below would compare a given xsi:type against PresetTour in the schema
            // namespace only if a caller asked for it.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType) 
            {
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id4_PresetTour && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
            }
            else
                throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
            }
            // Not taken on current paths because isNullable is false; the tour object is always
            // created.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PresetTour o;
            o = new Ion.Services.Web.OnVif.Common.PresetTour();
            // a_11 collects TourSpot children, which may repeat. a_13 collects extra attributes
            // for AnyAttr. Both stay null until their first item arrives, so a tour without spots
            // or extra attributes gets null for those members.
            Ion.Services.Web.OnVif.Common.PTZPresetTourSpot[] a_11 = null;
            int ca_11 = 0;
System.Xml.XmlAttribute[] a_13 = null;int ca_13 = 0;
            // paramsRead marks single-valued members already set. Slot 0 is Name, 1 Status, 2
            // AutoStart, 3 StartingCondition, 5 Extension and 6 the token attribute. A second
            // occurrence of any of them fails its guard and falls through to the unknown-node
            // handling.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute is recognised only in the namespace held in id3_Item. A
                // token attribute in any other namespace takes the else branch and ends up in
                // AnyAttr instead.
                if (!paramsRead[6] && ((object) Reader.LocalName == (object)this.id6_token) && ((object) Reader.NamespaceURI == (object)this.id3_Item)) {
                    o.@token = @Reader.Value;
                    paramsRead[6] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the current attribute into a standalone
                    // XmlAttribute, so it can be kept in AnyAttr after the reader moves on.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    // Each extra attribute passes through ParseWsdlArrayType before it is
                    // appended, so AnyAttr keeps the attributes in the order they appear on the
                    // element.
                    ParseWsdlArrayType(attr);
                    a_13 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_13, ca_13, typeof(System.Xml.XmlAttribute)); a_13[ca_13++] = attr;
                }
            }
            o.TourSpot = (Ion.Services.Web.OnVif.Common.PTZPresetTourSpot[])ShrinkArray(a_11, ca_11, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourSpot), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For <PresetTour token="t1"/> the tour keeps only its token and any extra attributes.
            // TourSpot stays null, and Name, Status and the other members keep their defaults.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.TourSpot = (Ion.Services.Web.OnVif.Common.PTZPresetTourSpot[])ShrinkArray(a_11, ca_11, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourSpot), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_11 = 0;
            int readerCount_11 = ReaderCount;
            // Children may come in any order, and each pass dispatches on the current element's
            // name. Example: Name, TourSpot, TourSpot, AutoStart sets Name, appends two spots so
            // ca_11 becomes 2, then sets AutoStart.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id7_Name) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                        // Name is the element's text content. ReadElementString throws if the
                        // element holds child elements instead of plain text, which aborts the
                        // whole response.
                        o.@Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)this.id8_Status) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                            // Status is read as a nested object by Read12, which consumes the
                            // whole Status subtree including its end tag.
                            o.@Status = this.Read12_PTZPresetTourStatus(false, false);
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && ((object) Reader.LocalName == (object)this.id9_AutoStart) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                            // XmlConvert.ToBoolean accepts true, false, 1 and 0, with surrounding
                            // whitespace allowed. Any other text, such as yes, throws a
                            // FormatException that ends the whole read.
                            o.@AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && ((object) Reader.LocalName == (object)this.id10_StartingCondition) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                            // StartingCondition is handed to Read15, which reads its recurring
                            // settings, direction and extension.
                            o.@StartingCondition = this.Read15_PTZPresetTourStartingCondition(false, false);
                            paramsRead[3] = true;
                        }
                        else if (((object) Reader.LocalName == (object)this.id11_TourSpot) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                            a_11 = (Ion.Services.Web.OnVif.Common.PTZPresetTourSpot[])EnsureArrayIndex(a_11, ca_11, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourSpot)); a_11[ca_11++] = this.Read10_PTZPresetTourSpot(false, false);
                        }
                        else if (!paramsRead[5] && ((object) Reader.LocalName == (object)this.id12_Extension) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                            // The tour's Extension is read by Read16, which keeps its children as
                            // raw XmlElement nodes.
                            o.@Extension = this.Read16_PTZPresetTourExtension(false, false);
                            paramsRead[5] = true;
                        }
                        else {
                            // A duplicate of a member that is already set, or any unexpected
                            // element, lands here and is consumed by UnknownNode while the first
                            // value stays in place. Example: a second Name element is reported,
                            // not assigned.
                            UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:AutoStart, http://www.onvif.org/ver10/schema:StartingCondition, http://www.onvif.org/ver10/schema:TourSpot, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                    else {
                        // Non-element content between the tour's children, such as stray text, is
                        // consumed here.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Status, http://www.onvif.org/ver10/schema:AutoStart, http://www.onvif.org/ver10/schema:StartingCondition, http://www.onvif.org/ver10/schema:TourSpot, http://www.onvif.org/ver10/schema:Extension");
                    }
                    // After each child, MoveToContent skips whitespace so the loop condition sees
                    // the next child or the end tag; CheckReaderCount then confirms the reader
                    // moved.
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations_11, ref readerCount_11);
                }
                // The spot and attribute buffers are trimmed to their counts here, giving
                // exact-length arrays, or null where nothing was collected.
                o.TourSpot = (Ion.Services.Web.OnVif.Common.PTZPresetTourSpot[])ShrinkArray(a_11, ca_11, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourSpot), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
                // Consumes </PresetTour>, so Read18 resumes on the next sibling.
                ReadEndElement();
                return o;
            }
            
            /// <remarks/>
            private Ion.Services.Web.OnVif.Common.PTZPresetTourExtension Read16_PTZPresetTourExtension(bool isNullable, bool checkType)
            {
                // Keeps the tour's Extension content as raw XML without interpreting it; the
                // extension's own attributes are reported rather than kept.
                System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = this.ReadNull();
                if (checkType) 
                {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id13_PTZPresetTourExtension && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                }
                if (isNull) return null;
                Ion.Services.Web.OnVif.Common.PTZPresetTourExtension o;
                o = new Ion.Services.Web.OnVif.Common.PTZPresetTourExtension();
                // a_1 gathers every child element of Extension, whatever its name or namespace.
                System.Xml.XmlElement[] a_1 = null;
                int ca_1 = 0;
                bool[] paramsRead = new bool[1];
                // Attributes on the Extension element itself are not stored; each one that is not
                // an xmlns declaration goes to UnknownNode.
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                // <Extension/> yields an extension object whose Any is null.
                if (Reader.IsEmptyElement) {
                    Reader.Skip();
                    o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations_1 = 0;
                int readerCount_1 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // ReadXmlNode(false) reads the whole child subtree as one XmlElement and
                        // moves past it, so nested markup inside an extension is preserved as it
                        // was.
                        a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                    else {
                        // Text placed directly inside Extension is not kept; UnknownNode consumes
                        // it.
                        UnknownNode((object)o, "");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                }
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                ReadEndElement();
                return o;
            }
            
            /// <remarks/>
            private Ion.Services.Web.OnVif.Common.PTZPresetTourSpot Read10_PTZPresetTourSpot(bool isNullable, bool checkType)
            {
                // Read10 serves both the TourSpot entries of a tour and CurrentTourSpot inside a
                // status, so a change here affects both places.
                System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = this.ReadNull();
                if (checkType) 
                {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id14_PTZPresetTourSpot && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                }
                if (isNull) return null;
                Ion.Services.Web.OnVif.Common.PTZPresetTourSpot o;
                o = new Ion.Services.Web.OnVif.Common.PTZPresetTourSpot();
// a_14 collects every non-xmlns attribute of the spot for AnyAttr; the spot recognises no named
// attributes.
System.Xml.XmlAttribute[] a_14 = null;
                int ca_14 = 0;
                // Slot 0 marks PresetDetail, 1 Speed, 2 StayTime and 3 Extension; each of these
                // may appear once.
                bool[] paramsRead = new bool[5];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                        ParseWsdlArrayType(attr);
                        a_14 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_14, ca_14, typeof(System.Xml.XmlAttribute)); a_14[ca_14++] = attr;
                    }
                }
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
                Reader.MoveToElement();
                // <TourSpot/> or <CurrentTourSpot/> with no children gives a spot that has only
                // its extra attributes; PresetDetail, Speed and StayTime stay unset.
                if (Reader.IsEmptyElement) {
                    Reader.Skip();
                    o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations_14 = 0;
                int readerCount_14 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id15_PresetDetail) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                            // PresetDetail chooses which preset the spot refers to; Read7 works
                            // out which of its alternatives is present.
                            o.@PresetDetail = this.Read7_PTZPresetTourPresetDetail(false, false);
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)this.id16_Speed) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                // Speed is read by Read8, whose PanTilt and Zoom come from Read3
                                // and Read4.
                                o.@Speed = this.Read8_PTZSpeed(false, false);
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && ((object) Reader.LocalName == (object)this.id17_StayTime) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                // StayTime is stored as a string after CollapseWhitespace, not
                                // parsed as a duration. Example: a value written as PT10S with
                                // spaces around it is stored as PT10S, and the text is not checked
                                // against duration syntax here.
                                o.@StayTime = this.CollapseWhitespace(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && ((object) Reader.LocalName == (object)this.id12_Extension) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                // The spot's Extension is read by Read9 as raw child elements.
                                o.@Extension = this.Read9_PTZPresetTourSpotExtension(false, false);
                                paramsRead[3] = true;
                            }
                            else {
                                // A repeated PresetDetail, Speed, StayTime or Extension, or any
                                // unknown element, is consumed here; the first value read stays.
                                UnknownNode((object)o, "http://www.onvif.org/ver10/schema:PresetDetail, http://www.onvif.org/ver10/schema:Speed, http://www.onvif.org/ver10/schema:StayTime, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                        else {
                            // Non-element content inside the spot, such as stray text, is consumed
                            // here.
                            UnknownNode((object)o, "http://www.onvif.org/ver10/schema:PresetDetail, http://www.onvif.org/ver10/schema:Speed, http://www.onvif.org/ver10/schema:StayTime, http://www.onvif.org/ver10/schema:Extension");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations_14, ref readerCount_14);
                    }
                    // Only AnyAttr needs trimming here; the spot has no repeating child elements.
                    o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
                    ReadEndElement();
                    return o;
                }
                
                /// <remarks/>
                private Ion.Services.Web.OnVif.Common.PTZPresetTourSpotExtension Read9_PTZPresetTourSpotExtension(bool isNullable, bool checkType)
                {
                    // Works like Read16, but for the spot's Extension: children are kept raw in
                    // Any, and attributes on Extension itself are reported and dropped.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType) 
                    {
                    if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id18_PTZPresetTourSpotExtension && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                    }
                    else
                        throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                    }
                    if (isNull) return null;
                    Ion.Services.Web.OnVif.Common.PTZPresetTourSpotExtension o;
                    o = new Ion.Services.Web.OnVif.Common.PTZPresetTourSpotExtension();
                    System.Xml.XmlElement[] a_1 = null;
                    int ca_1 = 0;
                    bool[] paramsRead = new bool[1];
                    while (Reader.MoveToNextAttribute()) {
                        // Each attribute that is not an xmlns declaration is reported, not stored.
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode((object)o);
                        }
                    }
                    Reader.MoveToElement();
                    // An empty <Extension/> on a spot gives Any as null.
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations_1 = 0;
                    int readerCount_1 = ReaderCount;
                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                            // Each child element, whatever its name, is stored whole as an
                            // XmlElement through ReadXmlNode.
                            a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                        else {
                            // Text directly inside the spot's Extension is consumed and not kept.
                            UnknownNode((object)o, "");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                    }
                    o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                    ReadEndElement();
                    return o;
                }
                
                /// <remarks/>
                private Ion.Services.Web.OnVif.Common.PTZSpeed Read8_PTZSpeed(bool isNullable, bool checkType)
                {
                    // Used only for a spot's Speed. It has the same shape as Read5 but builds a
                    // PTZSpeed.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = this.ReadNull();
                    if (checkType) 
                    {
                    if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id19_PTZSpeed && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                    }
                    else
                        throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                    }
                    if (isNull) return null;
                    Ion.Services.Web.OnVif.Common.PTZSpeed o;
                    o = new Ion.Services.Web.OnVif.Common.PTZSpeed();
                    // Slot 0 marks PanTilt and slot 1 marks Zoom.
                    bool[] paramsRead = new bool[2];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            // PTZSpeed takes no attributes; each non-xmlns attribute is reported
                            // as unknown.
                            UnknownNode((object)o);
                        }
                    }
                    Reader.MoveToElement();
                    // <Speed/> gives a PTZSpeed with PanTilt and Zoom left null; there are no
                    // arrays to finalize.
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations_1 = 0;
                    int readerCount_1 = ReaderCount;
                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                            if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id20_PanTilt) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                // PanTilt is a two-component vector whose values Read3 takes from
                                // attributes.
                                o.@PanTilt = this.Read3_Vector2D(false, false);
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((object) Reader.LocalName == (object)this.id21_Zoom) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                    // Zoom is a one-component vector whose values Read4 takes from
                                    // attributes.
                                    o.@Zoom = this.Read4_Vector1D(false, false);
                                    paramsRead[1] = true;
                                }
                                else {
                                    // A second PanTilt or Zoom, or any other element, is consumed
                                    // here and the first value is kept.
                                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                                }
                            }
                            else {
                                UnknownNode((object)o, "http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                            }
                            Reader.MoveToContent();
                            CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                        }
                        // Consumes </Speed> so Read10 continues with the spot's next child.
                        ReadEndElement();
                        return o;
                    }
                    
                    /// <remarks/>
                    private Ion.Services.Web.OnVif.Common.Vector1D Read4_Vector1D(bool isNullable, bool checkType)
                    {
                        // Reads a one-component vector used for Zoom in both PTZSpeed and
                        // PTZVector; all of its data comes from attributes.
                        System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                        bool isNull = false;
                        if (isNullable) isNull = this.ReadNull();
                        if (checkType) 
                        {
                        if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id22_Vector1D && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                        }
                        else
                            throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                        }
                        if (isNull) return null;
                        Ion.Services.Web.OnVif.Common.Vector1D o;
                        o = new Ion.Services.Web.OnVif.Common.Vector1D();
                        // Slot 0 marks the x attribute and slot 1 marks space.
                        bool[] paramsRead = new bool[2];
                        while (Reader.MoveToNextAttribute()) {
                            if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id23_x) && ((object) Reader.NamespaceURI == (object)this.id3_Item)) {
                                // XmlConvert.ToSingle parses with XML rules rather than the
                                // current culture. Example: 0.5 reads as one half on any machine,
                                // INF and NaN are accepted, and 0,5 throws a FormatException that
                                // aborts the read.
                                o.@x = System.Xml.XmlConvert.ToSingle(@Reader.Value);
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((object) Reader.LocalName == (object)this.id24_space) && ((object) Reader.NamespaceURI == (object)this.id3_Item)) {
                                    // space is kept as a whitespace-collapsed string and is not
                                    // checked against any list of known spaces.
                                    o.@space = this.CollapseWhitespace(@Reader.Value);
                                    paramsRead[1] = true;
                                }
                                else if (!IsXmlnsAttribute(Reader.Name)) {
                                    // Any other attribute, including x in another namespace, is
                                    // reported together with the names this element expects.
                                    UnknownNode((object)o, ":x, :space");
                                }
                            }
                            Reader.MoveToElement();
                            // The usual form <Zoom x="0.5"/> ends here, so the child loop below
                            // only runs for elements with content.
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                                return o;
                            }
                            Reader.ReadStartElement();
                            Reader.MoveToContent();
                            int whileIterations_1 = 0;
                            int readerCount_1 = ReaderCount;
                            // Vector1D has no child content, so every child node, element or text
                            // alike, is handed to UnknownNode and consumed.
                            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                    UnknownNode((object)o, "");
                                }
                                else {
                                    UnknownNode((object)o, "");
                                }
                                Reader.MoveToContent();
                                CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                            }
                            // Consumes the closing tag of a non-empty vector element.
                            ReadEndElement();
                            return o;
                        }
                        
                        /// <remarks/>
                        private Ion.Services.Web.OnVif.Common.Vector2D Read3_Vector2D(bool isNullable, bool checkType)
                        {
                            // Reads a two-component vector used for PanTilt in both PTZSpeed and
                            // PTZVector; x, y and space all come from attributes.
                            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                            bool isNull = false;
                            if (isNullable) isNull = this.ReadNull();
                            if (checkType) 
                            {
                            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id25_Vector2D && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                            }
                            else
                                throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                            }
                            if (isNull) return null;
                            Ion.Services.Web.OnVif.Common.Vector2D o;
                            o = new Ion.Services.Web.OnVif.Common.Vector2D();
                            // Slot 0 marks x, 1 marks y and 2 marks space.
                            bool[] paramsRead = new bool[3];
                            while (Reader.MoveToNextAttribute()) {
                                if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id23_x) && ((object) Reader.NamespaceURI == (object)this.id3_Item)) {
                                    // Parsed with XML number rules as in Read4, so the decimal
                                    // separator is always a dot.
                                    o.@x = System.Xml.XmlConvert.ToSingle(@Reader.Value);
                                    paramsRead[0] = true;
                                }
                                else if (!paramsRead[1] && ((object) Reader.LocalName == (object)this.id26_y) && ((object) Reader.NamespaceURI == (object)this.id3_Item)) {
                                        // y follows the same parsing rules as x. If y is absent it
                                        // keeps the type's default value, and nothing records that
                                        // it was missing.
                                        o.@y = System.Xml.XmlConvert.ToSingle(@Reader.Value);
                                        paramsRead[1] = true;
                                    }
                                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)this.id24_space) && ((object) Reader.NamespaceURI == (object)this.id3_Item)) {
                                            // space is stored after whitespace collapsing and is
                                            // not validated here.
                                            o.@space = this.CollapseWhitespace(@Reader.Value);
                                            paramsRead[2] = true;
                                        }
                                        else if (!IsXmlnsAttribute(Reader.Name)) {
                                            // Other non-xmlns attributes are reported with the
                                            // names this element expects.
                                            UnknownNode((object)o, ":x, :y, :space");
                                        }
                                    }
                                    Reader.MoveToElement();
                                    // The usual form <PanTilt x="0.1" y="-0.2"/> ends here.
                                    if (Reader.IsEmptyElement) {
                                        Reader.Skip();
                                        return o;
                                    }
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    int whileIterations_1 = 0;
                                    int readerCount_1 = ReaderCount;
                                    // Any child content of a Vector2D is reported and consumed,
                                    // never stored.
                                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                            UnknownNode((object)o, "");
                                        }
                                        else {
                                            UnknownNode((object)o, "");
                                        }
                                        Reader.MoveToContent();
                                        CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                                    }
                                    ReadEndElement();
                                    return o;
                                }
                                
                                /// <remarks/>
                                private Ion.Services.Web.OnVif.Common.PTZPresetTourPresetDetail Read7_PTZPresetTourPresetDetail(bool isNullable, bool checkType)
                                {
                                    // Reads the preset choice of a spot. Exactly one of Home,
                                    // PTZPosition, TypeExtension or PresetToken fills Item, and
                                    // everything else is kept as raw XML.
                                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                                    bool isNull = false;
                                    if (isNullable) isNull = this.ReadNull();
                                    if (checkType) 
                                    {
                                    if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id27_PTZPresetTourPresetDetail && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                                    }
                                    else
                                        throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                                    }
                                    if (isNull) return null;
                                    Ion.Services.Web.OnVif.Common.PTZPresetTourPresetDetail o;
                                    o = new Ion.Services.Web.OnVif.Common.PTZPresetTourPresetDetail();
                                    // a_5 collects child elements that did not become Item, and
                                    // a_7 collects extra attributes for AnyAttr.
                                    System.Xml.XmlElement[] a_5 = null;
                                    int ca_5 = 0;
System.Xml.XmlAttribute[] a_7 = null;int ca_7 = 0;
                                    // Only slot 0 is tested: Home, PTZPosition, TypeExtension and
                                    // PresetToken share it because they are alternatives for the
                                    // single Item member.
                                    bool[] paramsRead = new bool[3];
                                    while (Reader.MoveToNextAttribute()) {
                                        if (!IsXmlnsAttribute(Reader.Name)) {
                                            System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                                            ParseWsdlArrayType(attr);
                                            a_7 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlAttribute)); a_7[ca_7++] = attr;
                                        }
                                    }
                                    o.Any = (System.Xml.XmlElement[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlElement), true);
                                    o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
                                    Reader.MoveToElement();
                                    // <PresetDetail/> gives Item null and both arrays null, apart
                                    // from any extra attributes that were collected.
                                    if (Reader.IsEmptyElement) {
                                        Reader.Skip();
                                        o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
                                        o.Any = (System.Xml.XmlElement[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlElement), true);
                                        return o;
                                    }
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    int whileIterations_5 = 0;
                                    int readerCount_5 = ReaderCount;
                                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                            // The first of the four alternatives sets Item and
                                            // marks slot 0. Any later one fails its guard and
                                            // drops to the final else, where it is stored in Any.
                                            // Example: PresetToken followed by Home sets Item to
                                            // the token text and puts the Home element into Any.
                                            if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id28_Home) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                // Home is boxed as a bool, so Item's runtime type
                                                // shows which alternative was present: bool for
                                                // Home, PTZVector for PTZPosition,
                                                // PTZPresetTourTypeExtension for TypeExtension,
                                                // string for PresetToken.
                                                o.@Item = ((bool)System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString()));
                                                paramsRead[0] = true;
                                            }
                                            else if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id29_PTZPosition) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                    // PTZPosition is read as a full PTZVector with its
                                                    // optional PanTilt and Zoom.
                                                    o.@Item = this.Read5_PTZVector(false, false);
                                                    paramsRead[0] = true;
                                                }
                                                else if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id30_TypeExtension) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                    // TypeExtension is read by Read6, which keeps its
                                                    // children as raw XML.
                                                    o.@Item = this.Read6_PTZPresetTourTypeExtension(false, false);
                                                    paramsRead[0] = true;
                                                }
                                                else if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id31_PresetToken) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                    // PresetToken is stored as the raw element text,
                                                    // without whitespace collapsing.
                                                    o.@Item = Reader.ReadElementString();
                                                    paramsRead[0] = true;
                                                }
                                                else {
                                                    // Unlike the other element types here, unmatched
                                                    // elements are not reported but kept whole in Any
                                                    // through ReadXmlNode, in document order.
                                                    a_5 = (System.Xml.XmlElement[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlElement)); a_5[ca_5++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                                }
                                            }
                                        else {
                                            // Only non-element content inside PresetDetail reaches
                                            // UnknownNode in this method.
                                            UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Home, http://www.onvif.org/ver10/schema:PTZPosition, http://www.onvif.org/ver10/schema:TypeExtension, http://www.onvif.org/ver10/schema:PresetToken");
                                        }
                                        Reader.MoveToContent();
                                        CheckReaderCount(ref whileIterations_5, ref readerCount_5);
                                    }
                                    // Both buffers are trimmed to their counts; either one becomes
                                    // null when nothing was collected.
                                    o.Any = (System.Xml.XmlElement[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlElement), true);
                                    o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
                                    ReadEndElement();
                                    return o;
                                }
                                
                                /// <remarks/>
                                private Ion.Services.Web.OnVif.Common.PTZPresetTourTypeExtension Read6_PTZPresetTourTypeExtension(bool isNullable, bool checkType)
                                {
                                    // Keeps the children of TypeExtension as raw XmlElement nodes;
                                    // attributes on the element itself are reported rather than
                                    // stored.
                                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                                    bool isNull = false;
                                    if (isNullable) isNull = this.ReadNull();
                                    if (checkType) 
                                    {
                                    if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id32_PTZPresetTourTypeExtension && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                                    }
                                    else
                                        throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                                    }
                                    if (isNull) return null;
                                    Ion.Services.Web.OnVif.Common.PTZPresetTourTypeExtension o;
                                    o = new Ion.Services.Web.OnVif.Common.PTZPresetTourTypeExtension();
                                    System.Xml.XmlElement[] a_1 = null;
                                    int ca_1 = 0;
                                    bool[] paramsRead = new bool[1];
                                    while (Reader.MoveToNextAttribute()) {
                                        if (!IsXmlnsAttribute(Reader.Name)) {
                                            // Attributes of TypeExtension that are not xmlns
                                            // declarations are reported and dropped.
                                            UnknownNode((object)o);
                                        }
                                    }
                                    Reader.MoveToElement();
                                    // An empty <TypeExtension/> still sets Item to an extension
                                    // object, with Any null.
                                    if (Reader.IsEmptyElement) {
                                        Reader.Skip();
                                        o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                                        return o;
                                    }
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    int whileIterations_1 = 0;
                                    int readerCount_1 = ReaderCount;
                                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                            // Every child element, whatever its name, is captured
                                            // whole as XML.
                                            a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                        }
                                        else {
                                            // Text directly inside TypeExtension is consumed and
                                            // not kept.
                                            UnknownNode((object)o, "");
                                        }
                                        Reader.MoveToContent();
                                        CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                                    }
                                    o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                                    ReadEndElement();
                                    return o;
                                }
                                
                                /// <remarks/>
                                private Ion.Services.Web.OnVif.Common.PTZVector Read5_PTZVector(bool isNullable, bool checkType)
                                {
                                    // Reads the PTZPosition alternative of a preset detail; it
                                    // mirrors Read8, so positions and speeds share the Read3 and
                                    // Read4 vector rules.
                                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                                    bool isNull = false;
                                    if (isNullable) isNull = this.ReadNull();
                                    if (checkType) 
                                    {
                                    if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id33_PTZVector && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                                    }
                                    else
                                        throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                                    }
                                    if (isNull) return null;
                                    Ion.Services.Web.OnVif.Common.PTZVector o;
                                    o = new Ion.Services.Web.OnVif.Common.PTZVector();
                                    // Slot 0 marks PanTilt and slot 1 marks Zoom.
                                    bool[] paramsRead = new bool[2];
                                    while (Reader.MoveToNextAttribute()) {
                                        if (!IsXmlnsAttribute(Reader.Name)) {
                                            // PTZVector takes no attributes; each non-xmlns
                                            // attribute is reported.
                                            UnknownNode((object)o);
                                        }
                                    }
                                    Reader.MoveToElement();
                                    // <PTZPosition/> gives a vector with both components null.
                                    if (Reader.IsEmptyElement) {
                                        Reader.Skip();
                                        return o;
                                    }
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    int whileIterations_1 = 0;
                                    int readerCount_1 = ReaderCount;
                                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                            if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id20_PanTilt) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                // PanTilt is read by Read3 from the x, y and space
                                                // attributes.
                                                o.@PanTilt = this.Read3_Vector2D(false, false);
                                                paramsRead[0] = true;
                                            }
                                            else if (!paramsRead[1] && ((object) Reader.LocalName == (object)this.id21_Zoom) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                    // Zoom is read by Read4 from the x and space
                                                    // attributes.
                                                    o.@Zoom = this.Read4_Vector1D(false, false);
                                                    paramsRead[1] = true;
                                                }
                                                else {
                                                    // A duplicate PanTilt or Zoom, or any unknown
                                                    // element, is consumed and the first value kept.
                                                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                                                }
                                            }
                                            else {
                                                UnknownNode((object)o, "http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                                            }
                                            Reader.MoveToContent();
                                            CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                                        }
                                        // Consumes </PTZPosition> so Read7 continues with the next
                                        // child.
                                        ReadEndElement();
                                        return o;
                                    }
                                    
                                    /// <remarks/>
                                    private Ion.Services.Web.OnVif.Common.PTZPresetTourStartingCondition Read15_PTZPresetTourStartingCondition(bool isNullable, bool checkType)
                                    {
                                        // Reads when and how a tour starts, including its
                                        // recurrence, direction and an extension, and keeps any
                                        // extra attributes.
                                        System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                                        bool isNull = false;
                                        if (isNullable) isNull = this.ReadNull();
                                        if (checkType) 
                                        {
                                        if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id34_PTZPresetTourStartingCondition && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                                        }
                                        else
                                            throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                                        }
                                        if (isNull) return null;
                                        Ion.Services.Web.OnVif.Common.PTZPresetTourStartingCondition o;
                                        o = new Ion.Services.Web.OnVif.Common.PTZPresetTourStartingCondition();
                                        // a_5 collects every non-xmlns attribute of the starting
                                        // condition for AnyAttr.
                                        System.Xml.XmlAttribute[] a_5 = null;
                                        int ca_5 = 0;
                                        // Slot 0 marks RecurringTime, 1 RecurringDuration, 2
                                        // Direction and 3 Extension.
                                        bool[] paramsRead = new bool[5];
                                        while (Reader.MoveToNextAttribute()) {
                                            if (!IsXmlnsAttribute(Reader.Name)) {
                                                System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                                                ParseWsdlArrayType(attr);
                                                a_5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute)); a_5[ca_5++] = attr;
                                            }
                                        }
                                        o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                                        Reader.MoveToElement();
                                        // An empty starting condition leaves both Specified flags
                                        // false, so RecurringTime and Direction keep their
                                        // defaults and are marked as absent.
                                        if (Reader.IsEmptyElement) {
                                            Reader.Skip();
                                            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                                            return o;
                                        }
                                        Reader.ReadStartElement();
                                        Reader.MoveToContent();
                                        int whileIterations_5 = 0;
                                        int readerCount_5 = ReaderCount;
                                        while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                                if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id35_RecurringTime) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                    // The Specified flag is set before parsing, so an
                                                    // absent RecurringTime can be told apart from an
                                                    // explicit 0. XmlConvert.ToInt32 throws a
                                                    // FormatException on non-numeric text and an
                                                    // OverflowException beyond the Int32 range, for
                                                    // example 3000000000, and either ends the whole
                                                    // read.
                                                    o.@RecurringTimeSpecified = true;
                                                    o.@RecurringTime = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                    paramsRead[0] = true;
                                                }
                                                else if (!paramsRead[1] && ((object) Reader.LocalName == (object)this.id36_RecurringDuration) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                        // RecurringDuration is stored as a
                                                        // whitespace-collapsed string; it is not parsed as a
                                                        // duration here.
                                                        o.@RecurringDuration = this.CollapseWhitespace(Reader.ReadElementString());
                                                        paramsRead[1] = true;
                                                    }
                                                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)this.id37_Direction) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                        // Direction is read without whitespace collapsing
                                                        // and mapped by Read13, which rejects any text that
                                                        // is not an exact match.
                                                        o.@DirectionSpecified = true;
                                                        o.@Direction = this.Read13_PTZPresetTourDirection(Reader.ReadElementString());
                                                        paramsRead[2] = true;
                                                    }
                                                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)this.id12_Extension) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                        // The condition's Extension is read by Read14_Item
                                                        // as raw child elements.
                                                        o.@Extension = this.Read14_Item(false, false);
                                                        paramsRead[3] = true;
                                                    }
                                                    else {
                                                        // A repeated or unknown element inside the starting
                                                        // condition is consumed here, and the first value
                                                        // stays.
                                                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:RecurringTime, http://www.onvif.org/ver10/schema:RecurringDuration, http://www.onvif.org/ver10/schema:Direction, http://www.onvif.org/ver10/schema:Extension");
                                                    }
                                                }
                                                else {
                                                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:RecurringTime, http://www.onvif.org/ver10/schema:RecurringDuration, http://www.onvif.org/ver10/schema:Direction, http://www.onvif.org/ver10/schema:Extension");
                                                }
                                                Reader.MoveToContent();
                                                CheckReaderCount(ref whileIterations_5, ref readerCount_5);
                                            }
                                            // Trims the extra-attribute buffer, or leaves AnyAttr
                                            // null when there were none.
                                            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                                            ReadEndElement();
                                            return o;
                                        }
                                        
                                        /// <remarks/>
                                        private Ion.Services.Web.OnVif.Common.PTZPresetTourStartingConditionExtension Read14_Item(bool isNullable, bool checkType)
                                        {
                                            // Keeps the children of the starting condition's
                                            // Extension as raw XmlElement nodes; its own
                                            // attributes are reported and dropped.
                                            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                                            bool isNull = false;
                                            if (isNullable) isNull = this.ReadNull();
                                            if (checkType) 
                                            {
                                            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id38_Item && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                                            }
                                            else
                                                throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                                            }
                                            if (isNull) return null;
                                            Ion.Services.Web.OnVif.Common.PTZPresetTourStartingConditionExtension o;
                                            o = new Ion.Services.Web.OnVif.Common.PTZPresetTourStartingConditionExtension();
                                            System.Xml.XmlElement[] a_1 = null;
                                            int ca_1 = 0;
                                            bool[] paramsRead = new bool[1];
                                            while (Reader.MoveToNextAttribute()) {
                                                if (!IsXmlnsAttribute(Reader.Name)) {
                                                    // Attributes on this Extension element that are not
                                                    // xmlns declarations go to UnknownNode.
                                                    UnknownNode((object)o);
                                                }
                                            }
                                            Reader.MoveToElement();
                                            // An empty Extension gives an object with Any null.
                                            if (Reader.IsEmptyElement) {
                                                Reader.Skip();
                                                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                                                return o;
                                            }
                                            Reader.ReadStartElement();
                                            Reader.MoveToContent();
                                            int whileIterations_1 = 0;
                                            int readerCount_1 = ReaderCount;
                                            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                                    // Each child element is stored whole, whatever its
                                                    // name or namespace.
                                                    a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                                }
                                                else {
                                                    // Text directly inside this Extension is consumed
                                                    // and not stored.
                                                    UnknownNode((object)o, "");
                                                }
                                                Reader.MoveToContent();
                                                CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                                            }
                                            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                                            ReadEndElement();
                                            return o;
                                        }
                                        
                                        /// <remarks/>
                                        private Ion.Services.Web.OnVif.Common.PTZPresetTourDirection Read13_PTZPresetTourDirection(string s)
                                        {
                                            // Matching is exact and case-sensitive on the raw
                                            // element text. Forward, Backward and Extended map to
                                            // their enum members, while forward, or Forward with a
                                            // surrounding space, reaches the default case and
                                            // throws.
                                            switch (s)
                                            {
                                                case "Forward":
                                                    return Ion.Services.Web.OnVif.Common.PTZPresetTourDirection.@Forward;
                                                
                                                case "Backward":
                                                    return Ion.Services.Web.OnVif.Common.PTZPresetTourDirection.@Backward;
                                                case "Extended":
                                                    return Ion.Services.Web.OnVif.Common.PTZPresetTourDirection.@Extended;
                                            default:
                                                
                                                // CreateUnknownConstantException builds an exception
                                                // naming the bad value and the enum type; throwing
                                                // it ends the whole response read.
                                                throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourDirection));
                                        } }
                                        
                                        /// <remarks/>
                                        private Ion.Services.Web.OnVif.Common.PTZPresetTourStatus Read12_PTZPresetTourStatus(bool isNullable, bool checkType)
                                        {
                                            // Reads a tour's current state, the spot it is on and
                                            // an extension, and keeps any extra attributes.
                                            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                                            bool isNull = false;
                                            if (isNullable) isNull = this.ReadNull();
                                            if (checkType) 
                                            {
                                            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id39_PTZPresetTourStatus && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                                            }
                                            else
                                                throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                                            }
                                            if (isNull) return null;
                                            Ion.Services.Web.OnVif.Common.PTZPresetTourStatus o;
                                            o = new Ion.Services.Web.OnVif.Common.PTZPresetTourStatus();
                                            // a_4 collects non-xmlns attributes of the status for
                                            // AnyAttr.
                                            System.Xml.XmlAttribute[] a_4 = null;
                                            int ca_4 = 0;
                                            // Slot 0 marks State, 1 CurrentTourSpot and 2
                                            // Extension.
                                            bool[] paramsRead = new bool[4];
                                            while (Reader.MoveToNextAttribute()) {
                                                if (!IsXmlnsAttribute(Reader.Name)) {
                                                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                                                    ParseWsdlArrayType(attr);
                                                    a_4 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute)); a_4[ca_4++] = attr;
                                                }
                                            }
                                            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
                                            Reader.MoveToElement();
                                            // An empty <Status/> gives a status whose State keeps
                                            // its default value and whose CurrentTourSpot is null.
                                            if (Reader.IsEmptyElement) {
                                                Reader.Skip();
                                                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
                                                return o;
                                            }
                                            Reader.ReadStartElement();
                                            Reader.MoveToContent();
                                            int whileIterations_4 = 0;
                                            int readerCount_4 = ReaderCount;
                                            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)this.id40_State) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                        // State text goes to Read1 without whitespace
                                                        // collapsing, so a padded value such as Idle with a
                                                        // trailing space is rejected there.
                                                        o.@State = this.Read1_PTZPresetTourState(Reader.ReadElementString());
                                                        paramsRead[0] = true;
                                                    }
                                                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)this.id41_CurrentTourSpot) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                            // CurrentTourSpot reuses Read10, the reader for
                                                            // TourSpot entries, so it gets the same
                                                            // PresetDetail, Speed, StayTime and AnyAttr
                                                            // handling.
                                                            o.@CurrentTourSpot = this.Read10_PTZPresetTourSpot(false, false);
                                                            paramsRead[1] = true;
                                                        }
                                                        else if (!paramsRead[2] && ((object) Reader.LocalName == (object)this.id12_Extension) && ((object) Reader.NamespaceURI == (object)this.id5_Item)) {
                                                            // The status Extension is read by Read11 as raw
                                                            // child elements.
                                                            o.@Extension = this.Read11_PTZPresetTourStatusExtension(false, false);
                                                            paramsRead[2] = true;
                                                        }
                                                        else {
                                                            // A repeated or unknown element inside Status is
                                                            // consumed here, and the first value stays.
                                                            UnknownNode((object)o, "http://www.onvif.org/ver10/schema:State, http://www.onvif.org/ver10/schema:CurrentTourSpot, http://www.onvif.org/ver10/schema:Extension");
                                                        }
                                                    }
                                                    else {
                                                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:State, http://www.onvif.org/ver10/schema:CurrentTourSpot, http://www.onvif.org/ver10/schema:Extension");
                                                    }
                                                    Reader.MoveToContent();
                                                    CheckReaderCount(ref whileIterations_4, ref readerCount_4);
                                                }
                                                // Trims the status's extra attributes, or leaves
                                                // AnyAttr null when there were none.
                                                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
                                                ReadEndElement();
                                                return o;
                                            }
                                            
                                            /// <remarks/>
                                            private Ion.Services.Web.OnVif.Common.PTZPresetTourStatusExtension Read11_PTZPresetTourStatusExtension(bool isNullable, bool checkType)
                                            {
                                                // Keeps the children of the status Extension as raw
                                                // XmlElement nodes; its own attributes are reported
                                                // and dropped.
                                                System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                                                bool isNull = false;
                                                if (isNullable) isNull = this.ReadNull();
                                                if (checkType) 
                                                {
                                                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)this.id42_PTZPresetTourStatusExtension && (object) ((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)this.id5_Item)) {
                                                }
                                                else
                                                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)(xsiType)));
                                                }
                                                if (isNull) return null;
                                                Ion.Services.Web.OnVif.Common.PTZPresetTourStatusExtension o;
                                                o = new Ion.Services.Web.OnVif.Common.PTZPresetTourStatusExtension();
                                                System.Xml.XmlElement[] a_1 = null;
                                                int ca_1 = 0;
                                                bool[] paramsRead = new bool[1];
                                                while (Reader.MoveToNextAttribute()) {
                                                    if (!IsXmlnsAttribute(Reader.Name)) {
                                                        // Attributes on this Extension element that are not
                                                        // xmlns declarations are reported, not stored.
                                                        UnknownNode((object)o);
                                                    }
                                                }
                                                Reader.MoveToElement();
                                                // An empty Extension on a status gives an object
                                                // with Any null.
                                                if (Reader.IsEmptyElement) {
                                                    Reader.Skip();
                                                    o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                                                    return o;
                                                }
                                                Reader.ReadStartElement();
                                                Reader.MoveToContent();
                                                int whileIterations_1 = 0;
                                                int readerCount_1 = ReaderCount;
                                                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                                                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                                                        // Each child element is captured whole through
                                                        // ReadXmlNode.
                                                        a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                                    }
                                                    else {
                                                        // Text directly inside this Extension is consumed
                                                        // and not stored.
                                                        UnknownNode((object)o, "");
                                                    }
                                                    Reader.MoveToContent();
                                                    CheckReaderCount(ref whileIterations_1, ref readerCount_1);
                                                }
                                                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                                                ReadEndElement();
                                                return o;
                                            }
                                            
                                            /// <remarks/>
                                            private Ion.Services.Web.OnVif.Common.PTZPresetTourState Read1_PTZPresetTourState(string s)
                                            {
                                                // Maps the exact, case-sensitive text Idle, Touring,
                                                // Paused or Extended to the enum. Any other value
                                                // falls out of the switch to the throw below; for
                                                // example Stopped or idle aborts the read.
                                                switch (s)
                                                {
                                                    case "Idle":
                                                        return Ion.Services.Web.OnVif.Common.PTZPresetTourState.@Idle;
                                                    
                                                    case "Touring":
                                                        return Ion.Services.Web.OnVif.Common.PTZPresetTourState.@Touring;
                                                    
                                                    case "Paused":
                                                        return Ion.Services.Web.OnVif.Common.PTZPresetTourState.@Paused;
                                                    case "Extended":
                                                        return Ion.Services.Web.OnVif.Common.PTZPresetTourState.@Extended;
                                                    }
                                                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourState));
                                                }
                                                
                                                /// <remarks/>
                                                protected override void InitCallbacks()
                                                {
                                                }
                                                
                                                /// <remarks/>
                                                protected override void InitIDs()
                                                {
                                                    // Each name and namespace is added to
                                                    // Reader.NameTable and the returned instance is
                                                    // kept. NameTable.Add returns the instance already
                                                    // stored for equal text, which is what lets the Read
                                                    // methods compare names by reference. These values
                                                    // belong to the current Reader's table, so they need
                                                    // to be set before Read19 runs.
                                                    this.id1_GetPresetToursResponse = Reader.NameTable.Add(@"GetPresetToursResponse");
                                                    // Namespace matched for the response wrapper and for
                                                    // the PresetTour elements directly under it.
                                                    this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/ptz/wsdl");
                                                    this.id3_Item = Reader.NameTable.Add(@"");
                                                    // Used both as the element name Read18 looks for and
                                                    // as the type name Read17 would accept for xsi:type.
                                                    this.id4_PresetTour = Reader.NameTable.Add(@"PresetTour");
                                                    // Namespace matched for every element from a tour's
                                                    // Name downward and for the type names of the nested
                                                    // objects.
                                                    this.id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
                                                    this.id6_token = Reader.NameTable.Add(@"token");
                                                    this.id7_Name = Reader.NameTable.Add(@"Name");
                                                    this.id8_Status = Reader.NameTable.Add(@"Status");
                                                    this.id9_AutoStart = Reader.NameTable.Add(@"AutoStart");
                                                    this.id10_StartingCondition = Reader.NameTable.Add(@"StartingCondition");
                                                    this.id11_TourSpot = Reader.NameTable.Add(@"TourSpot");
                                                    this.id12_Extension = Reader.NameTable.Add(@"Extension");
                                                    this.id13_PTZPresetTourExtension = Reader.NameTable.Add(@"PTZPresetTourExtension");
                                                    this.id14_PTZPresetTourSpot = Reader.NameTable.Add(@"PTZPresetTourSpot");
                                                    this.id15_PresetDetail = Reader.NameTable.Add(@"PresetDetail");
                                                    this.id16_Speed = Reader.NameTable.Add(@"Speed");
                                                    this.id17_StayTime = Reader.NameTable.Add(@"StayTime");
                                                    this.id18_PTZPresetTourSpotExtension = Reader.NameTable.Add(@"PTZPresetTourSpotExtension");
                                                    this.id19_PTZSpeed = Reader.NameTable.Add(@"PTZSpeed");
                                                    this.id20_PanTilt = Reader.NameTable.Add(@"PanTilt");
                                                    this.id21_Zoom = Reader.NameTable.Add(@"Zoom");
                                                    this.id22_Vector1D = Reader.NameTable.Add(@"Vector1D");
                                                    this.id23_x = Reader.NameTable.Add(@"x");
                                                    this.id24_space = Reader.NameTable.Add(@"space");
                                                    this.id25_Vector2D = Reader.NameTable.Add(@"Vector2D");
                                                    this.id26_y = Reader.NameTable.Add(@"y");
                                                    this.id27_PTZPresetTourPresetDetail = Reader.NameTable.Add(@"PTZPresetTourPresetDetail");
                                                    this.id28_Home = Reader.NameTable.Add(@"Home");
                                                    this.id29_PTZPosition = Reader.NameTable.Add(@"PTZPosition");
                                                    this.id30_TypeExtension = Reader.NameTable.Add(@"TypeExtension");
                                                    this.id31_PresetToken = Reader.NameTable.Add(@"PresetToken");
                                                    this.id32_PTZPresetTourTypeExtension = Reader.NameTable.Add(@"PTZPresetTourTypeExtension");
                                                    this.id33_PTZVector = Reader.NameTable.Add(@"PTZVector");
                                                    this.id34_PTZPresetTourStartingCondition = Reader.NameTable.Add(@"PTZPresetTourStartingCondition");
                                                    this.id35_RecurringTime = Reader.NameTable.Add(@"RecurringTime");
                                                    this.id36_RecurringDuration = Reader.NameTable.Add(@"RecurringDuration");
                                                    this.id37_Direction = Reader.NameTable.Add(@"Direction");
                                                    this.id38_Item = Reader.NameTable.Add(@"PTZPresetTourStartingConditionExtension");
                                                    this.id39_PTZPresetTourStatus = Reader.NameTable.Add(@"PTZPresetTourStatus");
                                                    this.id40_State = Reader.NameTable.Add(@"State");
                                                    this.id41_CurrentTourSpot = Reader.NameTable.Add(@"CurrentTourSpot");
                                                    this.id42_PTZPresetTourStatusExtension = Reader.NameTable.Add(@"PTZPresetTourStatusExtension");
                                                }
                                            }
                                            }

#pragma warning restore 1591
