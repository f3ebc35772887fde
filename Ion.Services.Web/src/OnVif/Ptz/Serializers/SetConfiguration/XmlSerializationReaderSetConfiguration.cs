/*
 * Turns a SetConfiguration request body in XML into a SetConfiguration object graph, using the
 * XmlSerializer reader base class. Read75_SetConfiguration is the public entry point: it checks
 * the root element, then passes control down a chain of private ReadNN methods. Each of these
 * builds one object type and calls the next method for each nested element, from PTZConfiguration
 * through limits, speeds, ranges and vectors. Every element, attribute and namespace name is
 * compared by object reference against strings that InitIDs adds to the reader's name table, so
 * InitIDs must have run on the same reader before any read. Each object reader follows the same
 * steps: xsi:type and nil checks, then attributes, then an early return for an empty element, then
 * a loop over the children in any order, then the end tag.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.SetConfiguration {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using Ion.Services.Web.OnVif.Ptz;
    using Ion.Services.Web.OnVif.Common;
    
    
    /// <summary>
    /// The ReadNN methods share the idNN fields and the base class's Reader. Each one leaves the
    /// reader just past the element it consumed, so the caller's loop can go on with the next
    /// sibling without repositioning.
    /// </summary>
    public class XmlSerializationReaderSetConfiguration : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idNN field holds the name-table instance of one element name, attribute name, type
        /// name or namespace, set in InitIDs. The read methods compare these with == on object
        /// references, which works only because XmlReader returns those same interned instances for
        /// LocalName and NamespaceURI.
        /// </summary>
        private string id43_space;
        
        private string id15_Item;
        
        /// <summary>
        /// The namespace that the token, x, y and space attributes must carry to be matched. It is
        /// also the type name that Read74_SetConfiguration tests an xsi:type against.
        /// </summary>
        private string id3_Item;
        
        private string id31_URI;
        
        private string id30_Space1DDescription;
        
        private string id7_token;
        
        private string id26_Reverse;
        
        private string id22_PTZConfigurationExtension;
        
        private string id4_PTZConfiguration;
        
        private string id21_Extension;
        
        private string id12_Item;
        
        private string id19_PanTiltLimits;
        
        private string id18_DefaultPTZTimeout;
        
        private string id5_ForcePersistence;
        
        private string id45_y;
        
        private string id36_Space2DDescription;
        
        private string id41_Vector1D;
        
        private string id8_Name;
        
        private string id44_Vector2D;
        
        private string id28_Mode;
        
        private string id29_Range;
        
        private string id32_XRange;
        
        private string id20_ZoomLimits;
        
        private string id16_Item;
        
        private string id42_x;
        
        private string id23_PTControlDirection;
        
        private string id27_PTControlDirectionExtension;
        
        private string id38_PTZSpeed;
        
        private string id1_SetConfiguration;
        
        /// <summary>
        /// The namespace of the SetConfiguration root and of its two direct children,
        /// PTZConfiguration and ForcePersistence; nothing deeper in the tree is matched against it.
        /// </summary>
        private string id2_Item;
        
        private string id35_Max;
        
        private string id10_NodeToken;
        
        /// <summary>
        /// The namespace for every element below PTZConfiguration, and for the xsi:type checks of
        /// all the schema types read here.
        /// </summary>
        private string id6_Item;
        
        private string id17_DefaultPTZSpeed;
        
        private string id39_PanTilt;
        
        private string id14_Item;
        
        private string id33_FloatRange;
        
        private string id40_Zoom;
        
        private string id9_UseCount;
        
        private string id11_Item;
        
        private string id25_EFlip;
        
        private string id24_PTZConfigurationExtension2;
        
        private string id34_Min;
        
        private string id13_Item;
        
        private string id37_YRange;
        
        /// <summary>
        /// Reads the root. After MoveToContent skips non-content nodes such as whitespace and
        /// comments, the current node must be SetConfiguration in the namespace held by id2_Item,
        /// or an exception is thrown. If no element is found at all, the node goes to UnknownNode
        /// and null is returned.
        /// </summary>
        public object Read75_SetConfiguration() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both the local name and the namespace must match. A SetConfiguration element in
                // another namespace is rejected exactly like an element with a wrong name.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_SetConfiguration) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Every ReadNN call in this class passes false for both isNullable and
                    // checkType, so the xsi:nil and xsi:type branches at the top of each reader
                    // are never taken in the calls shown here.
                    o = this.Read74_SetConfiguration(false, false);
                }
                else {
                    // Any other root element throws at once; the reader does not try to skip it
                    // and look further.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the input holds no element at the top level, for example when it
                // has ended. UnknownNode lets the base class report and consume the node, and o
                // stays null.
                this.UnknownNode(null, @"http://www.onvif.org/ver20/ptz/wsdl:SetConfiguration");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds SetConfiguration. Any attribute that is not a namespace declaration is reported
        /// and ignored. Then the PTZConfiguration and ForcePersistence children are read in
        /// whichever order they appear.
        /// </summary>
        private Ion.Services.Web.OnVif.Ptz.SetConfiguration Read74_SetConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // With checkType on, an xsi:type naming anything other than this exact type name and
            // namespace throws, rather than producing some other object.
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            // The new object starts with its constructed values; members whose elements never
            // appear keep them.
            Ion.Services.Web.OnVif.Ptz.SetConfiguration o = new Ion.Services.Web.OnVif.Ptz.SetConfiguration();
            // One flag per member. Once a member has been read, its flag turns true, so a repeated
            // element no longer matches its branch and drops to UnknownNode. The first value stays
            // in place.
            bool[] paramsRead = new bool[2];
            // Attributes are walked before the content. Only xmlns declarations pass without a
            // report.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Returns from the attribute list to the element node, which IsEmptyElement and
            // ReadStartElement both need.
            this.Reader.MoveToElement();
            // A self-closing SetConfiguration has no end tag, so Skip consumes it. The object
            // returns with PTZConfiguration unset and ForcePersistence as constructed.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            // Moves past the start tag. MoveToContent then skips whitespace and comments, so the
            // loop test sees the first real child or the end tag.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // whileIterations and readerCount let CheckReaderCount, at the bottom of the loop,
            // compare ReaderCount across passes. A pass that fails to advance the reader can then
            // be caught instead of repeating forever.
            int whileIterations21 = 0;
            int readerCount21 = this.ReaderCount;
            // Runs until this element's closing tag. None means the input has ended, which also
            // ends the loop.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each branch tests its flag first, then the local name, then the namespace. A
                    // child is accepted only in the namespace held by id2_Item.
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_PTZConfiguration))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // Consumes the whole PTZConfiguration subtree and leaves the reader on the
                        // next sibling, ready for the next pass.
                        Ion.Services.Web.OnVif.Common.PTZConfiguration _pTZConfiguration = this.Read73_PTZConfiguration(false, false);
                        o.PTZConfiguration = _pTZConfiguration;
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id5_ForcePersistence))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // ReadElementString returns the text and moves past the end tag.
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0, with surrounding
                        // whitespace allowed, and throws a FormatException for anything else, such
                        // as yes.
                        bool _forcePersistence = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        o.ForcePersistence = _forcePersistence;
                        paramsRead[1] = true;
                    }
                    else {
                        // Reached for an unexpected element or for a second copy of a member
                        // already read. The string lists the expected names for the base class's
                        // report, and the node is consumed, so its data never reaches the object.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/ptz/wsdl:PTZConfiguration, http://www.onvif.org/ver20/ptz/wsdl:ForcePersistence");
                    }
                }
                else {
                    // Non-element content, such as stray text between the children, is reported
                    // and consumed in the same way.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/ptz/wsdl:PTZConfiguration, http://www.onvif.org/ver20/ptz/wsdl:ForcePersistence");
                }
                // Skips whitespace and comments after each child, so the loop test always looks at
                // real content.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations21, ref readerCount21);
            }
            // Consumes the closing SetConfiguration tag and leaves the reader for the caller.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds PTZConfiguration. The token attribute is stored directly, and every other
        /// non-xmlns attribute is kept as an XmlAttribute in AnyAttr. Up to fourteen child elements
        /// in the schema namespace fill the named members, each at most once and in any order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZConfiguration Read73_PTZConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id4_PTZConfiguration) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZConfiguration o = new Ion.Services.Web.OnVif.Common.PTZConfiguration();
            // A growable buffer for unrecognised attributes, with attrCount8 as the number of
            // slots in use. It stays null until the first such attribute appears.
            System.Xml.XmlAttribute[] attr8 = null;
            int attrCount8 = 0;
            // Index 2 is the token attribute, and the element branches use 0, 1 and 3 through 14.
            // Attributes and elements therefore share one flag array without clashing.
            bool[] paramsRead = new bool[16];
            while (this.Reader.MoveToNextAttribute()) {
                // token is matched by local name and by the namespace in id3_Item. A token
                // attribute in any other namespace is kept in AnyAttr like every other
                // unrecognised attribute.
                if (((paramsRead[2] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id7_token) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // The token value is stored as written, without trimming.
                    o.token = this.Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode builds an XmlAttribute from the reader's current
                    // attribute. Unrecognised attributes therefore reach the object instead of
                    // being dropped.
                    System.Xml.XmlAttribute attr9 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    // Lets the base class process the attribute if it is a wsdl:arrayType
                    // attribute, before the node is stored.
                    this.ParseWsdlArrayType(attr9);
                    // EnsureArrayIndex returns the same array while index attrCount8 fits, and a
                    // larger copy holding the old entries when it does not. The append on the next
                    // line therefore never runs past the end, and a null buffer gets its first
                    // allocation here.
                    attr8 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(attr8, attrCount8, typeof(System.Xml.XmlAttribute))));
                    attr8[attrCount8++] = attr9;
                }
            }
            // ShrinkArray trims the buffer to attrCount8 entries; for example, a larger buffer
            // holding 3 attributes becomes a 3-element array. If no attributes were collected, the
            // buffer is still null, and because isNullable is true, AnyAttr stays null rather than
            // becoming an empty array.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr8, attrCount8, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // For an empty element, Skip consumes it and the object returns with only token and
            // AnyAttr filled in.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr8, attrCount8, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            // From here on, attributes are done and only children remain.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations22 = 0;
            int readerCount22 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child of PTZConfiguration must be in the schema namespace held by
                    // id6_Item. A correctly named element in the PTZ namespace is treated as
                    // unknown.
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id8_Name))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Name keeps its text exactly, including any surrounding whitespace.
                        // ReadElementString throws if the element has child elements instead of
                        // plain text.
                        string _name = this.Reader.ReadElementString();
                        o.Name = _name;
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id9_UseCount))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // XmlConvert.ToInt32 throws for non-numeric text or for a value outside
                        // the Int32 range, such as 3000000000, and that aborts the whole
                        // deserialization.
                        int _useCount = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        o.UseCount = _useCount;
                        paramsRead[1] = true;
                    }
                    else if ((((paramsRead[3] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id10_NodeToken))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // NodeToken is also stored untrimmed, unlike the space members below.
                        string _nodeToken = this.Reader.ReadElementString();
                        o.NodeToken = _nodeToken;
                        paramsRead[3] = true;
                    }
                    else if ((((paramsRead[4] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id11_Item))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The default space members pass through CollapseWhitespace, so
                        // surrounding whitespace is removed before the value is stored. For
                        // example, a padded value is stored without its leading and trailing
                        // spaces.
                        string _defaultAbsolutePantTiltPositionSpace = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.DefaultAbsolutePantTiltPositionSpace = _defaultAbsolutePantTiltPositionSpace;
                        paramsRead[4] = true;
                    }
                    else if ((((paramsRead[5] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id12_Item))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // This member gets the same whitespace handling as the pan-tilt position
                        // space; only the member name and flag index differ.
                        string _defaultAbsoluteZoomPositionSpace = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.DefaultAbsoluteZoomPositionSpace = _defaultAbsoluteZoomPositionSpace;
                        paramsRead[5] = true;
                    }
                    else if ((((paramsRead[6] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id13_Item))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Relative translation spaces are read as plain strings; the text is not
                        // checked against any list of known spaces.
                        string _defaultRelativePanTiltTranslationSpace = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.DefaultRelativePanTiltTranslationSpace = _defaultRelativePanTiltTranslationSpace;
                        paramsRead[6] = true;
                    }
                    else if ((((paramsRead[7] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id14_Item))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        string _defaultRelativeZoomTranslationSpace = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.DefaultRelativeZoomTranslationSpace = _defaultRelativeZoomTranslationSpace;
                        paramsRead[7] = true;
                    }
                    else if ((((paramsRead[8] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id15_Item))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The continuous velocity spaces follow the same pattern, with flags 8 and
                        // 9.
                        string _defaultContinuousPanTiltVelocitySpace = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.DefaultContinuousPanTiltVelocitySpace = _defaultContinuousPanTiltVelocitySpace;
                        paramsRead[8] = true;
                    }
                    else if ((((paramsRead[9] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id16_Item))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        string _defaultContinuousZoomVelocitySpace = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.DefaultContinuousZoomVelocitySpace = _defaultContinuousZoomVelocitySpace;
                        paramsRead[9] = true;
                    }
                    else if ((((paramsRead[10] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id17_DefaultPTZSpeed))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // DefaultPTZSpeed is a nested structure. Read59_PTZSpeed consumes its
                        // whole subtree, and its vectors take their numbers from attributes.
                        Ion.Services.Web.OnVif.Common.PTZSpeed _defaultPTZSpeed = this.Read59_PTZSpeed(false, false);
                        o.DefaultPTZSpeed = _defaultPTZSpeed;
                        paramsRead[10] = true;
                    }
                    else if ((((paramsRead[11] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id18_DefaultPTZTimeout))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The timeout is kept as a whitespace-trimmed string. No duration parsing
                        // happens here, so malformed text is accepted and stored as it is.
                        string _defaultPTZTimeout = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.DefaultPTZTimeout = _defaultPTZTimeout;
                        paramsRead[11] = true;
                    }
                    else if ((((paramsRead[12] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id19_PanTiltLimits))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // PanTiltLimits and ZoomLimits both contain a Range child. Each goes
                        // through its own reader, so that Range becomes a two-dimensional or a
                        // one-dimensional description.
                        Ion.Services.Web.OnVif.Common.PanTiltLimits _panTiltLimits = this.Read62_PanTiltLimits(false, false);
                        o.PanTiltLimits = _panTiltLimits;
                        paramsRead[12] = true;
                    }
                    else if ((((paramsRead[13] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id20_ZoomLimits))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        Ion.Services.Web.OnVif.Common.ZoomLimits _zoomLimits = this.Read64_ZoomLimits(false, false);
                        o.ZoomLimits = _zoomLimits;
                        paramsRead[13] = true;
                    }
                    else if ((((paramsRead[14] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id21_Extension))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The extension element has its own reader, which keeps foreign child
                        // elements instead of rejecting them.
                        Ion.Services.Web.OnVif.Common.PTZConfigurationExtension _extension = this.Read72_PTZConfigurationExtension(false, false);
                        o.Extension = _extension;
                        paramsRead[14] = true;
                    }
                    else {
                        // Unknown or repeated elements are reported with the full list of accepted
                        // names and then consumed, so they never reach the object.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:NodeToken, http://www.onvif.org/ver10/schema:DefaultAbsolutePantTiltPositionSpace, http://www.onvif.org/ver10/schema:DefaultAbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:DefaultRelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:DefaultRelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:DefaultContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:DefaultContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:DefaultPTZSpeed, http://www.onvif.org/ver10/schema:DefaultPTZTimeout, http://www.onvif.org/ver10/schema:PanTiltLimits, http://www.onvif.org/ver10/schema:ZoomLimits, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:NodeToken, http://www.onvif.org/ver10/schema:DefaultAbsolutePantTiltPositionSpace, http://www.onvif.org/ver10/schema:DefaultAbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:DefaultRelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:DefaultRelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:DefaultContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:DefaultContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:DefaultPTZSpeed, http://www.onvif.org/ver10/schema:DefaultPTZTimeout, http://www.onvif.org/ver10/schema:PanTiltLimits, http://www.onvif.org/ver10/schema:ZoomLimits, http://www.onvif.org/ver10/schema:Extension");
                }
                // As in every loop here, the reader moves to the next content node before the
                // progress check.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations22, ref readerCount22);
            }
            // AnyAttr is assigned again after the loop. No attribute is collected during the loop,
            // so it receives the same trimmed array as before.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr8, attrCount8, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the closing PTZConfiguration tag, returning control to Read74 at the next
            // sibling.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds PTZConfigurationExtension. PTControlDirection and Extension are read into their
        /// members, and every other child element, from any namespace, is kept whole in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZConfigurationExtension Read72_PTZConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id22_PTZConfigurationExtension) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o = new Ion.Services.Web.OnVif.Common.PTZConfigurationExtension();
            // A growable buffer for foreign child elements, counted by anyCount20.
            System.Xml.XmlElement[] any20 = null;
            int anyCount20 = 0;
            // Only indices 1 and 2 are tested below, one for each named member.
            bool[] paramsRead = new bool[3];
            // Attributes are not stored on this type. Each non-xmlns attribute is reported and
            // ignored.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                // With no children, Any is set from a null buffer and so stays null.
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any20, anyCount20, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations23 = 0;
            int readerCount23 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A second PTControlDirection fails the flag check and is kept in Any as raw
                    // XML rather than being reported.
                    if ((((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id23_PTControlDirection))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        Ion.Services.Web.OnVif.Common.PTControlDirection _pTControlDirection = this.Read70_PTControlDirection(false, false);
                        o.PTControlDirection = _pTControlDirection;
                        paramsRead[1] = true;
                    }
                    else if ((((paramsRead[2] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id21_Extension))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The nested Extension is a PTZConfigurationExtension2, which holds only
                        // raw elements.
                        Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 _extension = this.Read71_PTZConfigurationExtension2(false, false);
                        o.Extension = _extension;
                        paramsRead[2] = true;
                    }
                    else {
                        // The catch-all branch: ReadXmlNode(false) reads the current element and
                        // its whole subtree into an XmlElement and advances past it, while the
                        // buffer grows as needed.
                        any20 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(any20, anyCount20, typeof(System.Xml.XmlElement))));
                        any20[anyCount20++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element content are reported and consumed; only elements
                    // can go into Any.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:PTControlDirection, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations23, ref readerCount23);
            }
            // Trims the collected elements to anyCount20; for example, two foreign elements give a
            // two-entry array.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any20, anyCount20, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds PTZConfigurationExtension2, which has no named members. Attributes are reported
        /// and ignored, and every child element is kept in Any in document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 Read71_PTZConfigurationExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id24_PTZConfigurationExtension2) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o = new Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2();
            System.Xml.XmlElement[] any21 = null;
            int anyCount21 = 0;
            // Declared like the others, but no flag is tested here, because nothing is matched by
            // name.
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any21, anyCount21, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations24 = 0;
            int readerCount24 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is kept, whatever its name or namespace. A repeated
                    // element is simply kept twice.
                    any21 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(any21, anyCount21, typeof(System.Xml.XmlElement))));
                    any21[anyCount21++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // The expected list is empty because no particular element is required here.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations24, ref readerCount24);
            }
            // If no child elements were found, Any stays null rather than becoming an empty array.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any21, anyCount21, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds PTControlDirection from its EFlip, Reverse and Extension children. Unlike the
        /// extension readers, it reports and consumes unlisted child elements, while it keeps every
        /// non-xmlns attribute in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTControlDirection Read70_PTControlDirection(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id23_PTControlDirection) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTControlDirection o = new Ion.Services.Web.OnVif.Common.PTControlDirection();
            System.Xml.XmlAttribute[] attr10 = null;
            int attrCount10 = 0;
            // Only the first three flags are used, one for each named child.
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr11 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr11);
                    attr10 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(attr10, attrCount10, typeof(System.Xml.XmlAttribute))));
                    attr10[attrCount10++] = attr11;
                }
            }
            // Attributes are stored before the empty-element check, so a self-closing element
            // still carries them.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr10, attrCount10, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr10, attrCount10, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations25 = 0;
            int readerCount25 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id25_EFlip))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // EFlip and Reverse each go through a reader that accepts a Mode child and
                        // keeps any other child element as raw XML.
                        Ion.Services.Web.OnVif.Common.EFlip _eFlip = this.Read66_EFlip(false, false);
                        o.EFlip = _eFlip;
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id26_Reverse))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        Ion.Services.Web.OnVif.Common.Reverse _reverse = this.Read68_Reverse(false, false);
                        o.Reverse = _reverse;
                        paramsRead[1] = true;
                    }
                    else if ((((paramsRead[2] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id21_Extension))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Extension here is a PTControlDirectionExtension, whose reader keeps all
                        // of its content.
                        Ion.Services.Web.OnVif.Common.PTControlDirectionExtension _extension = this.Read69_PTControlDirectionExtension(false, false);
                        o.Extension = _extension;
                        paramsRead[2] = true;
                    }
                    else {
                        // A second EFlip, Reverse or Extension is reported and consumed here, so
                        // the first occurrence wins.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:EFlip, http://www.onvif.org/ver10/schema:Reverse, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:EFlip, http://www.onvif.org/ver10/schema:Reverse, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations25, ref readerCount25);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr10, attrCount10, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds PTControlDirectionExtension as an open container with no named members. Every
        /// non-xmlns attribute goes to AnyAttr and every child element goes to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTControlDirectionExtension Read69_PTControlDirectionExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id27_PTControlDirectionExtension) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o = new Ion.Services.Web.OnVif.Common.PTControlDirectionExtension();
            // Two separate buffers, one for child elements and one for attributes, each with its
            // own count.
            System.Xml.XmlElement[] any22 = null;
            int anyCount22 = 0;
            System.Xml.XmlAttribute[] attr12 = null;
            int attrCount12 = 0;
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr13 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr13);
                    attr12 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(attr12, attrCount12, typeof(System.Xml.XmlAttribute))));
                    attr12[attrCount12++] = attr13;
                }
            }
            // Any is set here from the element buffer, which is still null because no content has
            // been read yet. It is set again after the loop, once elements have been collected.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any22, anyCount22, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr12, attrCount12, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                // On the empty-element path both arrays are set again before returning. No
                // elements were collected, so Any stays null.
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr12, attrCount12, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any22, anyCount22, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations26 = 0;
            int readerCount26 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is kept, whatever its name or namespace.
                    any22 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(any22, anyCount22, typeof(System.Xml.XmlElement))));
                    any22[anyCount22++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Non-element content, such as text, is reported and consumed.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations26, ref readerCount26);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr12, attrCount12, typeof(System.Xml.XmlAttribute), true)));
            // Final values: only the attributes seen before the content, and the elements gathered
            // in the loop.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any22, anyCount22, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds Reverse. A Mode child is converted to ReverseMode, other child elements are kept
        /// in Any, and non-xmlns attributes are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Reverse Read68_Reverse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id26_Reverse) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Reverse o = new Ion.Services.Web.OnVif.Common.Reverse();
            System.Xml.XmlElement[] any23 = null;
            int anyCount23 = 0;
            System.Xml.XmlAttribute[] attr14 = null;
            int attrCount14 = 0;
            // Only index 0, for Mode, is tested; the other slots are not used here.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr15 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr15);
                    attr14 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(attr14, attrCount14, typeof(System.Xml.XmlAttribute))));
                    attr14[attrCount14++] = attr15;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any23, anyCount23, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr14, attrCount14, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr14, attrCount14, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any23, anyCount23, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations27 = 0;
            int readerCount27 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The raw element text goes to Read67_ReverseMode without trimming. A
                        // value such as ON with surrounding spaces therefore does not match, and
                        // it throws.
                        Ion.Services.Web.OnVif.Common.ReverseMode _mode = this.Read67_ReverseMode(this.Reader.ReadElementString());
                        o.Mode = _mode;
                        paramsRead[0] = true;
                    }
                    else {
                        // Any child other than the first Mode in the schema namespace is kept
                        // here, including a second Mode.
                        any23 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(any23, anyCount23, typeof(System.Xml.XmlElement))));
                        any23[anyCount23++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content is reported with Mode given as the expected name.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations27, ref readerCount27);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr14, attrCount14, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any23, anyCount23, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps the exact text of a Reverse Mode element to the enum. Matching is case-sensitive,
        /// so on or Auto reach the default branch, which throws an exception naming the value and
        /// the ReverseMode type.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ReverseMode Read67_ReverseMode(string s) {
            switch (s) {
                case "OFF":
                    return Ion.Services.Web.OnVif.Common.ReverseMode.OFF;
                case "ON":
                    return Ion.Services.Web.OnVif.Common.ReverseMode.ON;
                case "AUTO":
                    return Ion.Services.Web.OnVif.Common.ReverseMode.AUTO;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.ReverseMode.Extended;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ReverseMode));
            }
        }
        
        /// <summary>
        /// Builds EFlip the same way Reverse is built. Mode goes through Read65_EFlipMode, other
        /// child elements go into Any, and non-xmlns attributes go into AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EFlip Read66_EFlip(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id25_EFlip) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.EFlip o = new Ion.Services.Web.OnVif.Common.EFlip();
            System.Xml.XmlElement[] any24 = null;
            int anyCount24 = 0;
            System.Xml.XmlAttribute[] attr16 = null;
            int attrCount16 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr17 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr17);
                    attr16 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(attr16, attrCount16, typeof(System.Xml.XmlAttribute))));
                    attr16[attrCount16++] = attr17;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any24, anyCount24, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr16, attrCount16, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr16, attrCount16, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any24, anyCount24, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations28 = 0;
            int readerCount28 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id28_Mode))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // As with Reverse, the text is not trimmed before it is converted.
                        Ion.Services.Web.OnVif.Common.EFlipMode _mode = this.Read65_EFlipMode(this.Reader.ReadElementString());
                        o.Mode = _mode;
                        paramsRead[0] = true;
                    }
                    else {
                        // A second Mode, or any other element, is preserved here instead of being
                        // rejected.
                        any24 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(any24, anyCount24, typeof(System.Xml.XmlElement))));
                        any24[anyCount24++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations28, ref readerCount28);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(attr16, attrCount16, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any24, anyCount24, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps EFlip mode text to the enum with exact, case-sensitive matching. Only three
        /// spellings are accepted, so AUTO, which Reverse allows, throws here.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EFlipMode Read65_EFlipMode(string s) {
            switch (s) {
                case "OFF":
                    return Ion.Services.Web.OnVif.Common.EFlipMode.OFF;
                case "ON":
                    return Ion.Services.Web.OnVif.Common.EFlipMode.ON;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.EFlipMode.Extended;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.EFlipMode));
            }
        }
        
        /// <summary>
        /// Builds ZoomLimits from one Range child, read as a Space1DDescription. Attributes and any
        /// other content are reported and consumed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ZoomLimits Read64_ZoomLimits(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id20_ZoomLimits) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ZoomLimits o = new Ion.Services.Web.OnVif.Common.ZoomLimits();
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
            int whileIterations29 = 0;
            int readerCount29 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id29_Range))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // In this context Range is one-dimensional; the same element name under
                        // PanTiltLimits is read as a Space2DDescription.
                        Ion.Services.Web.OnVif.Common.Space1DDescription _range = this.Read63_Space1DDescription(false, false);
                        o.Range = _range;
                        paramsRead[0] = true;
                    }
                    else {
                        // A second Range, or any other element, is reported and consumed, so only
                        // the first Range is kept.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Range");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Range");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations29, ref readerCount29);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds Space1DDescription from URI text and an XRange, each at most once. A YRange here
        /// counts as unknown and is consumed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Space1DDescription Read63_Space1DDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id30_Space1DDescription) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Space1DDescription o = new Ion.Services.Web.OnVif.Common.Space1DDescription();
            bool[] paramsRead = new bool[2];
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
            int whileIterations30 = 0;
            int readerCount30 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id31_URI))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The URI is whitespace-trimmed but is not checked as a URI; any text is
                        // accepted.
                        string _uRI = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.URI = _uRI;
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id32_XRange))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // XRange shares Read60_FloatRange with the two-dimensional description, so
                        // both follow the same float rules.
                        Ion.Services.Web.OnVif.Common.FloatRange _xRange = this.Read60_FloatRange(false, false);
                        o.XRange = _xRange;
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations30, ref readerCount30);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds FloatRange from Min and Max children, each parsed with XmlConvert.ToSingle. No
        /// check relates Min to Max, so Min 5 with Max 1 is stored as given, and a missing child
        /// leaves that member as constructed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FloatRange Read60_FloatRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id33_FloatRange) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FloatRange o = new Ion.Services.Web.OnVif.Common.FloatRange();
            bool[] paramsRead = new bool[2];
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
            int whileIterations31 = 0;
            int readerCount31 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id34_Min))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // XmlConvert.ToSingle uses the invariant XML number format. For example,
                        // -1.5 parses, -1,5 throws a FormatException, and INF, -INF and NaN are
                        // accepted.
                        float _min = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        o.Min = _min;
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id35_Max))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Max is parsed the same way; an overflowing or malformed value aborts the
                        // whole read.
                        float _max = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        o.Max = _max;
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations31, ref readerCount31);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds PanTiltLimits from one Range child, read as a Space2DDescription. Any other
        /// element, attribute or text is reported and consumed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PanTiltLimits Read62_PanTiltLimits(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id19_PanTiltLimits) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PanTiltLimits o = new Ion.Services.Web.OnVif.Common.PanTiltLimits();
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
            int whileIterations32 = 0;
            int readerCount32 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id29_Range))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Here Range carries both axes, so it goes to the two-dimensional reader.
                        Ion.Services.Web.OnVif.Common.Space2DDescription _range = this.Read61_Space2DDescription(false, false);
                        o.Range = _range;
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Range");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Range");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations32, ref readerCount32);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds Space2DDescription from URI, XRange and YRange, each read at most once and in any
        /// order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Space2DDescription Read61_Space2DDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id36_Space2DDescription) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Space2DDescription o = new Ion.Services.Web.OnVif.Common.Space2DDescription();
            bool[] paramsRead = new bool[3];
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
            int whileIterations33 = 0;
            int readerCount33 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id31_URI))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        string _uRI = this.CollapseWhitespace(this.Reader.ReadElementString());
                        o.URI = _uRI;
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id32_XRange))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // XRange and YRange are independent FloatRange objects; nothing checks
                        // that they agree.
                        Ion.Services.Web.OnVif.Common.FloatRange _xRange = this.Read60_FloatRange(false, false);
                        o.XRange = _xRange;
                        paramsRead[1] = true;
                    }
                    else if ((((paramsRead[2] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id37_YRange))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // YRange uses the same FloatRange reader as XRange, so the same parsing
                        // rules apply to both axes.
                        Ion.Services.Web.OnVif.Common.FloatRange _yRange = this.Read60_FloatRange(false, false);
                        o.YRange = _yRange;
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations33, ref readerCount33);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds PTZSpeed from an optional PanTilt vector and an optional Zoom vector. Whichever
        /// is absent stays unset on the new object.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZSpeed Read59_PTZSpeed(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id38_PTZSpeed) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZSpeed o = new Ion.Services.Web.OnVif.Common.PTZSpeed();
            bool[] paramsRead = new bool[2];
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
            int whileIterations34 = 0;
            int readerCount34 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id39_PanTilt))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // PanTilt carries its numbers as attributes, which Read57_Vector2D reads
                        // before looking at any content.
                        Ion.Services.Web.OnVif.Common.Vector2D _panTilt = this.Read57_Vector2D(false, false);
                        o.PanTilt = _panTilt;
                        paramsRead[0] = true;
                    }
                    else if ((((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id40_Zoom))) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Zoom has a single axis, so it uses the one-dimensional vector reader.
                        Ion.Services.Web.OnVif.Common.Vector1D _zoom = this.Read58_Vector1D(false, false);
                        o.Zoom = _zoom;
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations34, ref readerCount34);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds Vector1D entirely from attributes: x is parsed as a float and space is
        /// whitespace-trimmed. Any content inside the element is reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Vector1D Read58_Vector1D(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id41_Vector1D) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Vector1D o = new Ion.Services.Web.OnVif.Common.Vector1D();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                // x and space are matched only in the namespace held by id3_Item. The same names
                // in another namespace are reported as unknown.
                if (((paramsRead[0] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id42_x) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // An attribute such as x="0.25" gives 0.25f; text that is not an XML float
                    // throws.
                    float _x = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    o.x = _x;
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id43_space) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // space is stored as a trimmed string and is not compared against any known
                    // list.
                    string _space = this.CollapseWhitespace(this.Reader.Value);
                    o.space = _space;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Extra attributes are reported with the expected names and otherwise ignored.
                    // Unlike PTZConfiguration, Vector1D keeps no AnyAttr.
                    this.UnknownNode(((object)(o)), ":x, :space");
                }
            }
            this.Reader.MoveToElement();
            // A self-closing vector element returns here, with its attributes already applied.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations35 = 0;
            int readerCount35 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Any content inside a vector, whether element or text, is reported and consumed;
                // both branches do the same thing.
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations35, ref readerCount35);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds Vector2D from x, y and space attributes. Content inside the element is reported
        /// and consumed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Vector2D Read57_Vector2D(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id44_Vector2D) || (object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Vector2D o = new Ion.Services.Web.OnVif.Common.Vector2D();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id42_x) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    float _x = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    o.x = _x;
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id45_y) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // y parses like x. A missing y leaves that member as constructed, so x="1"
                    // alone sets only x.
                    float _y = System.Xml.XmlConvert.ToSingle(this.Reader.Value);
                    o.y = _y;
                    paramsRead[1] = true;
                }
                else if (((paramsRead[2] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id43_space) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // The space attribute takes flag 2 here, because y occupies flag 1.
                    string _space = this.CollapseWhitespace(this.Reader.Value);
                    o.space = _space;
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Unknown attributes are reported and ignored.
                    this.UnknownNode(((object)(o)), ":x, :y, :space");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations36 = 0;
            int readerCount36 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Vectors take no child elements; anything inside is reported and consumed.
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations36, ref readerCount36);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Left empty: this reader registers no callbacks, so objects are built only through the
        /// ReadNN methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name this reader compares to the reader's name table and keeps the returned
        /// instance. XmlReader hands back the table's instances for LocalName and NamespaceURI, so
        /// the reference comparisons in the ReadNN methods succeed only for strings added here on
        /// this same reader. This must run before any read.
        /// </summary>
        protected override void InitIDs() {
            this.id43_space = this.Reader.NameTable.Add("space");
            this.id15_Item = this.Reader.NameTable.Add("DefaultContinuousPanTiltVelocitySpace");
            // Adding an existing string returns the existing instance, so each field ends up
            // holding the one shared instance for its text.
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id31_URI = this.Reader.NameTable.Add("URI");
            this.id30_Space1DDescription = this.Reader.NameTable.Add("Space1DDescription");
            this.id7_token = this.Reader.NameTable.Add("token");
            this.id26_Reverse = this.Reader.NameTable.Add("Reverse");
            this.id22_PTZConfigurationExtension = this.Reader.NameTable.Add("PTZConfigurationExtension");
            this.id4_PTZConfiguration = this.Reader.NameTable.Add("PTZConfiguration");
            this.id21_Extension = this.Reader.NameTable.Add("Extension");
            this.id12_Item = this.Reader.NameTable.Add("DefaultAbsoluteZoomPositionSpace");
            this.id19_PanTiltLimits = this.Reader.NameTable.Add("PanTiltLimits");
            this.id18_DefaultPTZTimeout = this.Reader.NameTable.Add("DefaultPTZTimeout");
            this.id5_ForcePersistence = this.Reader.NameTable.Add("ForcePersistence");
            this.id45_y = this.Reader.NameTable.Add("y");
            this.id36_Space2DDescription = this.Reader.NameTable.Add("Space2DDescription");
            this.id41_Vector1D = this.Reader.NameTable.Add("Vector1D");
            this.id8_Name = this.Reader.NameTable.Add("Name");
            this.id44_Vector2D = this.Reader.NameTable.Add("Vector2D");
            this.id28_Mode = this.Reader.NameTable.Add("Mode");
            this.id29_Range = this.Reader.NameTable.Add("Range");
            this.id32_XRange = this.Reader.NameTable.Add("XRange");
            this.id20_ZoomLimits = this.Reader.NameTable.Add("ZoomLimits");
            this.id16_Item = this.Reader.NameTable.Add("DefaultContinuousZoomVelocitySpace");
            this.id42_x = this.Reader.NameTable.Add("x");
            this.id23_PTControlDirection = this.Reader.NameTable.Add("PTControlDirection");
            this.id27_PTControlDirectionExtension = this.Reader.NameTable.Add("PTControlDirectionExtension");
            this.id38_PTZSpeed = this.Reader.NameTable.Add("PTZSpeed");
            this.id1_SetConfiguration = this.Reader.NameTable.Add("SetConfiguration");
            // The PTZ wsdl namespace, used only for the root and its direct children.
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver20/ptz/wsdl");
            this.id35_Max = this.Reader.NameTable.Add("Max");
            this.id10_NodeToken = this.Reader.NameTable.Add("NodeToken");
            // The schema namespace, used for every element below PTZConfiguration and for all
            // schema type checks.
            this.id6_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id17_DefaultPTZSpeed = this.Reader.NameTable.Add("DefaultPTZSpeed");
            this.id39_PanTilt = this.Reader.NameTable.Add("PanTilt");
            this.id14_Item = this.Reader.NameTable.Add("DefaultRelativeZoomTranslationSpace");
            this.id33_FloatRange = this.Reader.NameTable.Add("FloatRange");
            this.id40_Zoom = this.Reader.NameTable.Add("Zoom");
            this.id9_UseCount = this.Reader.NameTable.Add("UseCount");
            this.id11_Item = this.Reader.NameTable.Add("DefaultAbsolutePantTiltPositionSpace");
            this.id25_EFlip = this.Reader.NameTable.Add("EFlip");
            this.id24_PTZConfigurationExtension2 = this.Reader.NameTable.Add("PTZConfigurationExtension2");
            this.id34_Min = this.Reader.NameTable.Add("Min");
            this.id13_Item = this.Reader.NameTable.Add("DefaultRelativePanTiltTranslationSpace");
            this.id37_YRange = this.Reader.NameTable.Add("YRange");
        }
    }
}
