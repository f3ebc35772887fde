/*
 * Deserializes an ONVIF PTZ GetConfigurationResponse XML message into the Ptz and Common model
 * objects. It walks an XmlReader with recursive-descent Read methods, one per schema type.
 * Read75_GetConfigurationResponse is the only public entry: it checks the root element and hands
 * off to Read74, which descends through Read73 (PTZConfiguration) into the speed, limits, range
 * and extension readers, each consuming exactly its own element from start tag to end tag. Every
 * name test compares strings by reference against fields that InitIDs fills from Reader.NameTable,
 * so InitIDs must have run on the same reader before any Read method is called. Unrecognized nodes
 * are either skipped through the base UnknownNode handling or, in the extension-style types, kept
 * as raw XmlElement and XmlAttribute arrays.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationResponse {
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System;
    using Ion.Services.Web.OnVif.Ptz;
    
    
    /// <summary>
    /// Provides methods for reading (deserializing) data. You can
    /// use this class directly when you want to control the deserialization
    /// process (for example, deserializing data from a particular namespace
    /// into a specific type).
    /// </summary>
    public class XmlSerializationReaderGetConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Atomized "space" from InitIDs; matched as an attribute name by Read58_Vector1D and
        /// Read57_Vector2D.
        /// </summary>
        private string id42_space;
        
        /// <summary>
        /// Atomized "DefaultContinuousPanTiltVelocitySpace" from InitIDs; matched as a
        /// PTZConfiguration child in Read73.
        /// </summary>
        private string id14_Item;
        
        /// <summary>
        /// Atomized string from InitIDs, compared as the NamespaceURI of the token, x, y and space
        /// attributes and as the expected xsi:type name in Read74.
        /// </summary>
        private string id3_Item;
        
        /// <summary>
        /// Atomized "URI" from InitIDs; child name shared by Space1DDescription and
        /// Space2DDescription.
        /// </summary>
        private string id30_URI;
        
        /// <summary>
        /// Atomized "Space1DDescription"; used only in the xsi:type check of Read63.
        /// </summary>
        private string id29_Space1DDescription;
        
        /// <summary>
        /// Atomized "token"; the one named attribute of PTZConfiguration.
        /// </summary>
        private string id6_token;
        
        /// <summary>
        /// Atomized "Reverse"; both the child name inside PTControlDirection and the xsi:type name
        /// checked by Read68.
        /// </summary>
        private string id25_Reverse;
        
        /// <summary>
        /// Atomized "PTZConfigurationExtension"; used only in the xsi:type check of Read72.
        /// </summary>
        private string id21_PTZConfigurationExtension;
        
        /// <summary>
        /// Atomized "PTZConfiguration"; the child element of GetConfigurationResponse and the
        /// xsi:type name in Read73.
        /// </summary>
        private string id4_PTZConfiguration;
        
        /// <summary>
        /// Atomized "Extension"; one name reused for three different children, resolved by which
        /// Read method is running (Read73, Read72 or Read70).
        /// </summary>
        private string id20_Extension;
        
        /// <summary>
        /// Atomized "DefaultAbsoluteZoomPositionSpace"; a PTZConfiguration child.
        /// </summary>
        private string id11_Item;
        
        /// <summary>
        /// Atomized "PanTiltLimits"; PTZConfiguration child and xsi:type name for Read62.
        /// </summary>
        private string id18_PanTiltLimits;
        
        /// <summary>
        /// Atomized "DefaultPTZTimeout"; PTZConfiguration child read as plain text.
        /// </summary>
        private string id17_DefaultPTZTimeout;
        
        /// <summary>
        /// Atomized "x"; attribute name for both vector readers.
        /// </summary>
        private string id41_x;
        
        /// <summary>
        /// Atomized "y"; attribute name read only by Read57_Vector2D.
        /// </summary>
        private string id44_y;
        
        /// <summary>
        /// Atomized "Space2DDescription"; used only in the xsi:type check of Read61.
        /// </summary>
        private string id35_Space2DDescription;
        
        /// <summary>
        /// Atomized "Vector1D"; used only in the xsi:type check of Read58.
        /// </summary>
        private string id40_Vector1D;

        /// <summary>
        /// Atomized "Name"; first PTZConfiguration child tested in Read73.
        /// </summary>
        private string id7_Name;
        
        /// <summary>
        /// Atomized "Vector2D"; used only in the xsi:type check of Read57.
        /// </summary>
        private string id43_Vector2D;
        
        /// <summary>
        /// Atomized "Mode"; the enum-valued child of both Reverse and EFlip.
        /// </summary>
        private string id27_Mode;
        
        /// <summary>
        /// Atomized "Range"; the single child of ZoomLimits and of PanTiltLimits, read as a 1D or
        /// 2D description respectively.
        /// </summary>
        private string id28_Range;
        
        /// <summary>
        /// Atomized "XRange"; FloatRange child of both space description types.
        /// </summary>
        private string id31_XRange;
        
        /// <summary>
        /// Atomized "ZoomLimits"; PTZConfiguration child and xsi:type name for Read64.
        /// </summary>
        private string id19_ZoomLimits;
        
        /// <summary>
        /// Atomized "DefaultContinuousZoomVelocitySpace"; a PTZConfiguration child.
        /// </summary>
        private string id15_Item;
        
        /// <summary>
        /// Atomized "GetConfigurationResponse"; the only root element name Read75 accepts.
        /// </summary>
        private string id1_GetConfigurationResponse;
        
        /// <summary>
        /// Atomized "PTControlDirection"; child of PTZConfigurationExtension and xsi:type name for
        /// Read70.
        /// </summary>
        private string id22_PTControlDirection;
        
        /// <summary>
        /// Atomized "PTControlDirectionExtension"; used only in the xsi:type check of Read69.
        /// </summary>
        private string id26_PTControlDirectionExtension;
        
        /// <summary>
        /// Atomized "PTZSpeed"; used only in the xsi:type check of Read59.
        /// </summary>
        private string id37_PTZSpeed;
        
        /// <summary>
        /// Atomized PTZ service namespace from InitIDs; applies only to the root element and its
        /// direct PTZConfiguration child.
        /// </summary>
        private string id2_Item;
        
        /// <summary>
        /// Atomized "Max"; FloatRange child.
        /// </summary>
        private string id34_Max;
        
        /// <summary>
        /// Atomized "NodeToken"; PTZConfiguration child stored as text without whitespace handling.
        /// </summary>
        private string id9_NodeToken;
        
        /// <summary>
        /// Atomized common schema namespace from InitIDs; every element below PTZConfiguration, and
        /// every xsi:type except Read74's, is matched in it.
        /// </summary>
        private string id5_Item;
        
        /// <summary>
        /// Atomized "DefaultPTZSpeed"; PTZConfiguration child read by Read59.
        /// </summary>
        private string id16_DefaultPTZSpeed;
        
        /// <summary>
        /// Atomized "PanTilt"; PTZSpeed child read as a Vector2D.
        /// </summary>
        private string id38_PanTilt;
        
        /// <summary>
        /// Atomized "DefaultRelativeZoomTranslationSpace"; a PTZConfiguration child.
        /// </summary>
        private string id13_Item;
        
        /// <summary>
        /// Atomized "FloatRange"; used only in the xsi:type check of Read60.
        /// </summary>
        private string id32_FloatRange;

        /// <summary>
        /// Atomized "Zoom"; PTZSpeed child read as a Vector1D.
        /// </summary>
        private string id39_Zoom;
        
        /// <summary>
        /// Atomized "UseCount"; PTZConfiguration child converted to int.
        /// </summary>
        private string id8_UseCount;
        
        /// <summary>
        /// Atomized "DefaultAbsolutePantTiltPositionSpace"; a PTZConfiguration child.
        /// </summary>
        private string id10_Item;
        
        /// <summary>
        /// Atomized "EFlip"; PTControlDirection child and xsi:type name for Read66.
        /// </summary>
        private string id24_EFlip;
        
        /// <summary>
        /// Atomized "PTZConfigurationExtension2"; used only in the xsi:type check of Read71.
        /// </summary>
        private string id23_PTZConfigurationExtension2;
        
        /// <summary>
        /// Atomized "Min"; FloatRange child.
        /// </summary>
        private string id33_Min;
        
        /// <summary>
        /// Atomized "DefaultRelativePanTiltTranslationSpace"; a PTZConfiguration child.
        /// </summary>
        private string id12_Item;

        /// <summary>
        /// Atomized "YRange"; FloatRange child present only in Space2DDescription.
        /// </summary>
        private string id36_YRange;
        
        /// <summary>
        /// Public entry point. MoveToContent skips the XML declaration, whitespace and comments to
        /// the first content node. That node must be a GetConfigurationResponse element in the
        /// namespace held by id2_Item. Any other element throws, while a non-element node goes to
        /// UnknownNode and the method returns null. The result is typed as object, so callers cast
        /// it to GetConfigurationResponse.
        /// </summary>
        public object Read75_GetConfigurationResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The (object) casts force reference equality. This is valid only because
                // LocalName and NamespaceURI come atomized from Reader.NameTable, the same table
                // InitIDs filled; an equal string from another table would never match.
                if (((object)(Reader.LocalName) == (object)(this.id1_GetConfigurationResponse)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read74_GetConfigurationResponse(false, false);
                }
                else {
                    // A root element with a different name or namespace is a hard failure, unlike
                    // unknown nodes deeper down, which are merely skipped.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the first content node is not an element. The string names the
                // expected element for the unknown-node report, and o stays null.
                this.UnknownNode(((object)(null)), "http://www.onvif.org/ver20/ptz/wsdl:GetConfigurationResponse");
            }

            return o;
        }
        
        /// <summary>
        /// Reads one GetConfigurationResponse element. Its only expected child is a single
        /// PTZConfiguration in the namespace held by id2_Item, whereas all of that child's
        /// descendants use the schema namespace held by id5_Item.
        /// </summary>
        private Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse Read74_GetConfigurationResponse(bool isNullable, bool checkType) {
            // Every Read method below starts with this prelude. With checkType, the xsi:type
            // attribute is fetched and must match this type's qualified name, or
            // CreateUnknownTypeException is thrown. With isNullable, an xsi:nil element yields
            // null. Every call in this class passes false for both flags.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            
            if (checkType && (xsiType != null)) 
            {
                    if (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            // A nil element returns null before any object is created or any attribute is
            // inspected.
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse o = new Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse();
            // Holds one flag per expected child, so only the first PTZConfiguration element is
            // bound; a repeated one falls through to UnknownNode and is skipped.
            bool[] paramsRead = new bool[1];
            // This element declares no attributes, so every attribute except namespace
            // declarations is reported through UnknownNode. IsXmlnsAttribute keeps xmlns and
            // xmlns:prefix declarations out of that report.
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Returns from the last attribute to the element node, since IsEmptyElement and
            // ReadStartElement must be evaluated on the element itself.
            Reader.MoveToElement();
            // A self-closing element has no end tag for ReadEndElement to consume. Skip moves past
            // it, and the object is returned with PTZConfiguration unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // Consumes the start tag. MoveToContent then skips whitespace and comments, so the
            // loop starts on the first child or on the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 feed CheckReaderCount. It compares
            // base.ReaderCount with its previous value to detect a loop pass that consumed
            // nothing, so a stuck reader cannot spin the loop forever.
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // Runs until the parent's end tag or the end of input. Each pass must consume at least
            // one node, through a nested Read method, ReadElementString, ReadXmlNode or
            // UnknownNode.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Children are matched by local name and namespace rather than by position, so
                    // their order in the document does not matter. Every Read method below follows
                    // the same scheme.
                    if (((!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id4_PTZConfiguration)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        o.PTZConfiguration = this.Read73_PTZConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        // The string lists the expected elements for the unknown-node report; the
                        // offending element is then skipped.
                        this.UnknownNode(o, "http://www.onvif.org/ver20/ptz/wsdl:PTZConfiguration");
                    }
                }
                else {
                    // Text, CDATA and other non-element content inside the element is also routed
                    // to UnknownNode and skipped.
                    this.UnknownNode(o, "http://www.onvif.org/ver20/ptz/wsdl:PTZConfiguration");
                }

                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            // Consumes the GetConfigurationResponse end tag, leaving the reader on whatever
            // follows it.
            ReadEndElement();

            return o;
        }
        
        /// <summary>
        /// Reads a PTZConfiguration. It takes the token attribute, keeps every other non-namespace
        /// attribute raw in AnyAttr, and accepts fourteen known child elements in the schema
        /// namespace held by id5_Item. Scalar children are read as text, and complex ones are
        /// delegated to Read59, Read62, Read64 and Read72.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZConfiguration Read73_PTZConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                // The xsi:type namespace checked here is id5_Item, even though the caller matched
                // the element itself in id2_Item.
                if (((object)(xsiType.Name) != (object)(this.id4_PTZConfiguration)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) 
            {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZConfiguration o = new Ion.Services.Web.OnVif.Common.PTZConfiguration();
            System.Xml.XmlAttribute[] attributes = null;
            int attributeCount = 0;
            // Indexes in use are 0 Name, 1 UseCount, 2 the token attribute, 3 NodeToken, 4 to 9
            // the six Default...Space values, 10 DefaultPTZSpeed, 11 DefaultPTZTimeout, 12
            // PanTiltLimits, 13 ZoomLimits and 14 Extension.
            bool[] paramsRead = new bool[16];
            while (Reader.MoveToNextAttribute()) 
            {
                // token is matched only as an attribute whose namespace is the string held by
                // id3_Item. Any other non-xmlns attribute, including a token in another namespace,
                // is captured into AnyAttr instead.
                if (!paramsRead[2]
                    && ((object)(Reader.LocalName) == (object)(this.id6_token)) 
                    && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the current attribute into an XmlAttribute owned by
                    // the reader's Document. ParseWsdlArrayType lets the base class interpret a
                    // wsdl:arrayType attribute before it is stored.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns the same array when index attributeCount fits, and
                    // a larger copy otherwise, so the buffer grows on demand starting from null.
                    // attributeCount counts the slots actually filled.
                    attributes = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(attributes, attributeCount, typeof(System.Xml.XmlAttribute))));
                    attributes[attributeCount++] = attr;
                }
            }
            // ShrinkArray trims the buffer to attributeCount entries. With nothing collected and
            // the nullable argument true, AnyAttr becomes null rather than an empty array.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(attributes, attributeCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) 
            {
                Reader.Skip();
                // Set again on this early exit so the self-closing case returns the same AnyAttr
                // as the full path.
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(attributes, attributeCount, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) 
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) 
                {
                    // Each branch tests its paramsRead flag first, so a second Name element skips
                    // this branch and lands in UnknownNode rather than overwriting the first
                    // value.
                    if(!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id7_Name)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))
                    {
                        // ReadElementString returns the text of a simple element and advances past
                        // its end tag. An element that contains child elements makes it throw.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id8_UseCount)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))))
                    {
                        // XmlConvert.ToInt32 follows XML Schema rules and ignores the current
                        // culture. " 7 " yields 7, while "7.0" or "2147483648" throws, which
                        // aborts the whole deserialization.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if(!paramsRead[3]
                                && ((object)(Reader.LocalName) == (object)(this.id9_NodeToken)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.NodeToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if(!paramsRead[4]
                                && ((object)(Reader.LocalName) == (object)(this.id10_Item)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // The six Default...Space values are stored as strings. CollapseWhitespace
                        // normalizes their surrounding whitespace, so " uri " is stored as "uri".
                        o.DefaultAbsolutePantTiltPositionSpace = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if(!paramsRead[5]
                                && ((object)(Reader.LocalName) == (object)(this.id11_Item)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.DefaultAbsoluteZoomPositionSpace = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if(!paramsRead[6]
                                && ((object)(Reader.LocalName) == (object)(this.id12_Item)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.DefaultRelativePanTiltTranslationSpace = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else if(!paramsRead[7]
                                && ((object)(Reader.LocalName) == (object)(this.id13_Item)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.DefaultRelativeZoomTranslationSpace = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if(!paramsRead[8]
                                && ((object)(Reader.LocalName) == (object)(this.id14_Item)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.DefaultContinuousPanTiltVelocitySpace = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[8] = true;
                    }
                    else if(!paramsRead[9]
                                && ((object)(Reader.LocalName) == (object)(this.id15_Item)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.DefaultContinuousZoomVelocitySpace = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[9] = true;
                    }
                    else if(!paramsRead[10]
                                && ((object)(Reader.LocalName) == (object)(this.id16_DefaultPTZSpeed)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // Complex children delegate to their own Read method, which consumes the
                        // whole subtree including its end tag, so the loop resumes at the next
                        // sibling.
                        o.DefaultPTZSpeed = this.Read59_PTZSpeed(false, false);
                        paramsRead[10] = true;
                    }
                    else if(!paramsRead[11]
                                && ((object)(Reader.LocalName) == (object)(this.id17_DefaultPTZTimeout)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // DefaultPTZTimeout stays a string rather than being converted to a
                        // TimeSpan; only its whitespace is normalized here.
                        o.DefaultPTZTimeout = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[11] = true;
                    }
                    else if(!paramsRead[12]
                                && ((object)(Reader.LocalName) == (object)(this.id18_PanTiltLimits)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.PanTiltLimits = this.Read62_PanTiltLimits(false, false);
                        paramsRead[12] = true;
                    }
                    else if(!paramsRead[13]
                                && ((object)(Reader.LocalName) == (object)(this.id19_ZoomLimits)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.ZoomLimits = this.Read64_ZoomLimits(false, false);
                        paramsRead[13] = true;
                    }
                    else if(!paramsRead[14]
                                && ((object)(Reader.LocalName) == (object)(this.id20_Extension)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))
                    {
                        // Extension here is a PTZConfigurationExtension read by Read72, not the
                        // Extension types of PTControlDirection; the same atomized name is reused
                        // at each level.
                        o.Extension = this.Read72_PTZConfigurationExtension(false, false);
                        paramsRead[14] = true;
                    }
                    else
                    {
                        // A repeated or unrecognized child element is skipped. Unlike the
                        // extension types, PTZConfiguration keeps no raw copy of unknown elements.
                        this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:NodeToken, http://www.onvif.org/ver10/schema:DefaultAbsolutePantTiltPositionSpace, http://www.onvif.org/ver10/schema:DefaultAbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:DefaultRelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:DefaultRelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:DefaultContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:DefaultContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:DefaultPTZSpeed, http://www.onvif.org/ver10/schema:DefaultPTZTimeout, http://www.onvif.org/ver10/schema:PanTiltLimits, http://www.onvif.org/ver10/schema:ZoomLimits, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else 
                {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:NodeToken, http://www.onvif.org/ver10/schema:DefaultAbsolutePantTiltPositionSpace, http://www.onvif.org/ver10/schema:DefaultAbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:DefaultRelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:DefaultRelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:DefaultContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:DefaultContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:DefaultPTZSpeed, http://www.onvif.org/ver10/schema:DefaultPTZTimeout, http://www.onvif.org/ver10/schema:PanTiltLimits, http://www.onvif.org/ver10/schema:ZoomLimits, http://www.onvif.org/ver10/schema:Extension");
                }

                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Assigned once more after the children are read, with the same buffer and count that
            // the attribute loop produced.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(attributes, attributeCount, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZConfigurationExtension. It takes an optional PTControlDirection and an
        /// optional nested Extension (PTZConfigurationExtension2), and keeps every other child
        /// element raw in Any instead of skipping it.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZConfigurationExtension Read72_PTZConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                    if (((object)(xsiType.Name) != (object)(this.id21_PTZConfigurationExtension)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o = new Ion.Services.Web.OnVif.Common.PTZConfigurationExtension();
            
            System.Xml.XmlElement[] anys = null;
            
            int anyCount = 0;
            
            // Only indexes 1 (PTControlDirection) and 2 (Extension) are tested below.
            bool[] paramsRead = new bool[3];
            
            // No attributes are declared here. Non-namespace attributes go to UnknownNode and are
            // not kept.
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // An empty element still has Any set through ShrinkArray, which yields null
                // because anys was never allocated.
                o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) 
                {
                    // Only the first PTControlDirection is bound; a second one fails the flag test
                    // and is stored in Any as an XmlElement.
                    if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id22_PTControlDirection)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.PTControlDirection = this.Read70_PTControlDirection(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id20_Extension)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))
                    {
                        o.Extension = this.Read71_PTZConfigurationExtension2(false, false);
                        paramsRead[2] = true;
                    }
                    else 
                    {
                        // ReadXmlNode(false) reads the current element and its whole subtree into
                        // an XmlElement and advances past it. EnsureArrayIndex grows anys first,
                        // so anyCount can index the new slot. For example, three unknown children
                        // leave anyCount at 3, and Any is trimmed to length 3.
                        anys = ((System.Xml.XmlElement[])(base.EnsureArrayIndex(anys, anyCount, typeof(System.Xml.XmlElement))));
                        anys[anyCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else 
                {
                    // Only non-element nodes such as stray text reach UnknownNode here, because
                    // every element is consumed by the branches above.
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:PTControlDirection, http://www.onvif.org/ver10/schema:Extension");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the collected elements to anyCount before the end tag is consumed.
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads PTZConfigurationExtension2, which has no named members. Every child element is
        /// captured in Any, and every non-element child is skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 Read71_PTZConfigurationExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                    if (((object)(xsiType.Name) != (object)(this.id23_PTZConfigurationExtension2)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o = new Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2();
            System.Xml.XmlElement[] anys = null;
            int anyCount = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Attributes are not kept for this type; each non-namespace attribute is
                    // reported and ignored.
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) 
                {
                    // Every element is kept whatever its name or namespace, so this loop never
                    // rejects an element.
                    anys = ((System.Xml.XmlElement[])(base.EnsureArrayIndex(anys, anyCount, typeof(System.Xml.XmlElement))));
                    anys[anyCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else 
                {
                    // The empty expected-name string reflects that this type lists no expected
                    // children.
                    this.UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads PTControlDirection. It takes optional EFlip, Reverse and Extension children and
        /// keeps all non-namespace attributes raw in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTControlDirection Read70_PTControlDirection(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id22_PTControlDirection)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.PTControlDirection o = new Ion.Services.Web.OnVif.Common.PTControlDirection();
            System.Xml.XmlAttribute[] attributes = null;
            int attributeCount = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Unknown attributes are materialized and stored exactly as in Read73, through
                    // Document.ReadNode, ParseWsdlArrayType and a growing buffer.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attributes = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attributes, attributeCount, typeof(System.Xml.XmlAttribute))));
                    attributes[attributeCount++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attributes, attributeCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attributes, attributeCount, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id24_EFlip)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // EFlip and Reverse each have their own reader, Read66 and Read68, and
                        // only the first occurrence of each is bound.
                        o.EFlip = this.Read66_EFlip(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id25_Reverse)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.Reverse = this.Read68_Reverse(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id20_Extension)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))
                    {
                        o.Extension = this.Read69_PTControlDirectionExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Unknown child elements are skipped here rather than kept, since this
                        // type collects extra attributes but not extra elements.
                        this.UnknownNode(o, "http://www.onvif.org/ver10/schema:EFlip, http://www.onvif.org/ver10/schema:Reverse, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else 
                {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:EFlip, http://www.onvif.org/ver10/schema:Reverse, http://www.onvif.org/ver10/schema:Extension");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(attributes, attributeCount, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads PTControlDirectionExtension, which has no named members. Every non-namespace
        /// attribute goes to AnyAttr and every child element goes to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTControlDirectionExtension Read69_PTControlDirectionExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id26_PTControlDirectionExtension)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o = new Ion.Services.Web.OnVif.Common.PTControlDirectionExtension();
            System.Xml.XmlElement[] anys = null;
            int anyCount = 0;
            System.Xml.XmlAttribute[] anyAttributes = null;
            int anyAttributeCount = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) 
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttributes = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute))));
                    anyAttributes[anyAttributeCount++] = attr;
                }
            }
            // Any and AnyAttr are both assigned after the attribute loop and again on each exit
            // path, so both reflect what was collected however the method returns. Any is still
            // null at this point because no child has been read.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is captured whatever its name; only non-element nodes
                    // reach UnknownNode.
                    anys = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(anys, anyCount, typeof(System.Xml.XmlElement))));
                    anys[anyCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(o, "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
            // Consumes the end tag only after both arrays have been trimmed and assigned.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Reverse element. The first Mode child becomes the Mode enum, any further element
        /// (including a second Mode) is kept in Any, and all non-namespace attributes are kept in
        /// AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Reverse Read68_Reverse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id25_Reverse)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.Reverse o = new Ion.Services.Web.OnVif.Common.Reverse();
            System.Xml.XmlElement[] anys = null;
            int anyCount = 0;
            System.Xml.XmlAttribute[] anyAttributes = null;
            int anyAttributeCount = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttributes = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute))));
                    anyAttributes[anyAttributeCount++] = attr;
                }
            }
            // Any is still null here because no child has been read yet; it is reassigned with the
            // collected elements after the loop.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id27_Mode)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))
                    {
                        // ReadElementString consumes the element, and Read67_ReverseMode maps its
                        // exact text. No whitespace is trimmed, so " ON " fails the match and
                        // throws.
                        o.Mode = this.Read67_ReverseMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        // Elements other than the first Mode are kept raw rather than skipped,
                        // unlike in Read70.
                        anys = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(anys, anyCount, typeof(System.Xml.XmlElement))));
                        anys[anyCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Mode");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps the text of a Reverse Mode element to ReverseMode by exact, case-sensitive match.
        /// "AUTO" gives ReverseMode.AUTO, while "auto" or an empty string reaches the default case.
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
                    // CreateUnknownConstantException builds an exception naming the bad value and
                    // the enum type; throwing it aborts the entire read.
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ReverseMode));
            }
        }
        
        /// <summary>
        /// Reads an EFlip element with the same layout as Reverse: the first Mode child becomes the
        /// enum, other elements go to Any, and non-namespace attributes go to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EFlip Read66_EFlip(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id24_EFlip)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.EFlip o = new Ion.Services.Web.OnVif.Common.EFlip();
            System.Xml.XmlElement[] anys = null;
            int anyCount = 0;
            System.Xml.XmlAttribute[] anyAttributes = null;
            int anyAttributeCount = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttributes = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute))));
                    anyAttributes[anyAttributeCount++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id27_Mode)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))
                    {
                        // Mode text is mapped by Read65_EFlipMode, which accepts fewer values than
                        // the Reverse mapping.
                        o.Mode = this.Read65_EFlipMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        // Any element after the first Mode, whatever its name, is preserved in
                        // Any.
                        anys = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(anys, anyCount, typeof(System.Xml.XmlElement))));
                        anys[anyCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Mode");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttributes, anyAttributeCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(anys, anyCount, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps EFlip Mode text by exact match, accepting only OFF, ON and Extended. "AUTO", which
        /// is valid for ReverseMode, throws here.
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
        /// Reads ZoomLimits, whose single Range child is a one-dimensional space description read
        /// by Read63. Other attributes and children are skipped through UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ZoomLimits Read64_ZoomLimits(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id19_ZoomLimits)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.ZoomLimits o = new Ion.Services.Web.OnVif.Common.ZoomLimits();
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing ZoomLimits is returned with Range unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id28_Range)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // The Range name is shared with PanTiltLimits; here it is read as a
                        // Space1DDescription.
                        o.Range = this.Read63_Space1DDescription(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Range");
                    }
                }
                else {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Range");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Space1DDescription: a whitespace-normalized URI string and an XRange FloatRange.
        /// Read61 handles the two-dimensional form with the same URI and XRange handling.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Space1DDescription Read63_Space1DDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id29_Space1DDescription)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.Space1DDescription o = new Ion.Services.Web.OnVif.Common.Space1DDescription();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id30_URI)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // The URI is stored as a trimmed string; it is not parsed or validated as
                        // a URI.
                        o.URI = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id31_XRange)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // XRange delegates to Read60, which consumes the whole FloatRange subtree.
                        o.XRange = this.Read60_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        // Unknown children, including any YRange, are skipped, since only
                        // Space2DDescription accepts YRange.
                        this.UnknownNode(o, "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                    }
                }
                else {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a FloatRange whose Min and Max children are converted to float. The values are
        /// stored exactly as read, with no ordering check between them, so Min 1 and Max -1 come
        /// back unchanged.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FloatRange Read60_FloatRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id32_FloatRange)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.FloatRange o = new Ion.Services.Web.OnVif.Common.FloatRange();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing FloatRange keeps whatever Min and Max a newly constructed FloatRange
            // holds.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id33_Min))
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // XmlConvert.ToSingle follows XML Schema float syntax and ignores the
                        // current culture. "0.5" gives 0.5, and "INF" and "NaN" are accepted,
                        // while "0,5" throws a FormatException.
                        o.Min = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id34_Max)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) 
                    {
                        // Max is converted the same way as Min, and only its first occurrence is
                        // bound.
                        o.Max = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else 
                    {
                        this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else 
                {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }

                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            ReadEndElement();

            return o;
        }
        
        /// <summary>
        /// Reads PanTiltLimits, whose single Range child is a two-dimensional space description
        /// read by Read61. Other attributes and children are skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PanTiltLimits Read62_PanTiltLimits(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id18_PanTiltLimits)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.PanTiltLimits o = new Ion.Services.Web.OnVif.Common.PanTiltLimits();
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id28_Range)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))
                    {
                        // The same Range name as in ZoomLimits, but read here as a
                        // Space2DDescription with an additional YRange.
                        o.Range = this.Read61_Space2DDescription(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Range");
                    }
                }
                else {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:Range");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Space2DDescription. It takes a URI string plus XRange and YRange, both of which
        /// are FloatRange values read by Read60. Each child binds once, in any order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Space2DDescription Read61_Space2DDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id35_Space2DDescription)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.Space2DDescription o = new Ion.Services.Web.OnVif.Common.Space2DDescription();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id30_URI)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))
                    {
                        o.URI = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id31_XRange)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.XRange = this.Read60_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if(!paramsRead[2]
                                && ((object)(Reader.LocalName) == (object)(this.id36_YRange)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // YRange reuses the same FloatRange reader as XRange; the two are kept
                        // apart only by their paramsRead flags, 1 and 2.
                        o.YRange = this.Read60_FloatRange(false, false);
                        paramsRead[2] = true;
                    }
                    else 
                    {
                        // Unknown or repeated children are skipped through UnknownNode and are not
                        // kept.
                        this.UnknownNode(o, "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                    }
                }
                else 
                {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                }

                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZSpeed. Its PanTilt child is read as a Vector2D and its Zoom child as a
        /// Vector1D, and either may be absent, leaving that property unset.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZSpeed Read59_PTZSpeed(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id37_PTZSpeed)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.PTZSpeed o = new Ion.Services.Web.OnVif.Common.PTZSpeed();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id38_PanTilt)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        // Vector data is carried in attributes, so Read57 does its work in the
                        // attribute loop and then skips any element content.
                        o.PanTilt = this.Read57_Vector2D(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id39_Zoom)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item))) 
                    {
                        o.Zoom = this.Read58_Vector1D(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(o, "http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                    }
                }
                else {
                    this.UnknownNode(o, "http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Vector1D whose data lives entirely in attributes: x as a float and space as a
        /// whitespace-normalized string, both matched in the namespace held by id3_Item. Any
        /// content inside the element is skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Vector1D Read58_Vector1D(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id40_Vector1D)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.Vector1D o = new Ion.Services.Web.OnVif.Common.Vector1D();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) 
            {
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id41_x)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) 
                {
                    // The same culture-independent float conversion as in Read60, so a malformed x
                    // throws and aborts the read.
                    o.x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id42_space)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) 
                {
                    // space is stored as a trimmed string and is not checked against any list of
                    // spaces.
                    o.space = this.CollapseWhitespace(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Any other non-namespace attribute is reported with the expected list ":x,
                    // :space" and then ignored.
                    this.UnknownNode(o, ":x, :space");
                }
            }
            Reader.MoveToElement();
            // The usual Vector1D form is self-closing, so after the attributes this early return
            // is the normal path.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Vector1D has no child content, so element and non-element nodes alike are
                // skipped through UnknownNode; both branches behave the same.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(o, "");
                }
                else {
                    this.UnknownNode(o, "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Vector2D, which works like Vector1D but adds a y attribute. x and y are
        /// converted to float, space is whitespace-normalized, and any element content is skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Vector2D Read57_Vector2D(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType && (xsiType != null)) 
            {
                if (((object)(xsiType.Name) != (object)(this.id43_Vector2D)) 
                    || ((object)(xsiType.Namespace) != (object)(this.id5_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }

            Ion.Services.Web.OnVif.Common.Vector2D o = new Ion.Services.Web.OnVif.Common.Vector2D();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id41_x)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))
                {
                    // x and y are converted independently, so a vector with only y present leaves
                    // x at the value a new Vector2D holds.
                    o.x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id44_y)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) 
                {
                    o.y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id42_space)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) 
                {
                    o.space = this.CollapseWhitespace(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Unexpected attributes are reported with the list ":x, :y, :space" and
                    // ignored.
                    this.UnknownNode(o, ":x, :y, :space");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Any child element is skipped, since all of Vector2D's data is carried in
                    // attributes.
                    this.UnknownNode(o, "");
                }
                else {
                    this.UnknownNode(o, "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered; every nested type in this reader is dispatched through a
        /// direct method call.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every element, attribute, type and namespace name that the Read methods test to
        /// Reader.NameTable, and stores the atomized instances it returns. The reference
        /// comparisons elsewhere depend on these exact instances, so a new name test needs its
        /// string added here as well. The order of the assignments does not matter.
        /// </summary>
        protected override void InitIDs() {
            this.id42_space = Reader.NameTable.Add("space");
            this.id14_Item = Reader.NameTable.Add("DefaultContinuousPanTiltVelocitySpace");
            // Used both as an attribute namespace and as the type name checked in Read74; any
            // change to this value affects every attribute match in the class.
            this.id3_Item = Reader.NameTable.Add("");
            this.id30_URI = Reader.NameTable.Add("URI");
            this.id29_Space1DDescription = Reader.NameTable.Add("Space1DDescription");
            this.id6_token = Reader.NameTable.Add("token");
            this.id25_Reverse = Reader.NameTable.Add("Reverse");
            this.id21_PTZConfigurationExtension = Reader.NameTable.Add("PTZConfigurationExtension");
            this.id4_PTZConfiguration = Reader.NameTable.Add("PTZConfiguration");
            this.id20_Extension = Reader.NameTable.Add("Extension");
            this.id11_Item = Reader.NameTable.Add("DefaultAbsoluteZoomPositionSpace");
            this.id18_PanTiltLimits = Reader.NameTable.Add("PanTiltLimits");
            this.id17_DefaultPTZTimeout = Reader.NameTable.Add("DefaultPTZTimeout");
            this.id41_x = Reader.NameTable.Add("x");
            this.id44_y = Reader.NameTable.Add("y");
            this.id35_Space2DDescription = Reader.NameTable.Add("Space2DDescription");
            this.id40_Vector1D = Reader.NameTable.Add("Vector1D");
            this.id7_Name = Reader.NameTable.Add("Name");
            this.id43_Vector2D = Reader.NameTable.Add("Vector2D");
            this.id27_Mode = Reader.NameTable.Add("Mode");
            this.id28_Range = Reader.NameTable.Add("Range");
            this.id31_XRange = Reader.NameTable.Add("XRange");
            this.id19_ZoomLimits = Reader.NameTable.Add("ZoomLimits");
            this.id15_Item = Reader.NameTable.Add("DefaultContinuousZoomVelocitySpace");
            this.id1_GetConfigurationResponse = Reader.NameTable.Add("GetConfigurationResponse");
            this.id22_PTControlDirection = Reader.NameTable.Add("PTControlDirection");
            this.id26_PTControlDirectionExtension = Reader.NameTable.Add("PTControlDirectionExtension");
            this.id37_PTZSpeed = Reader.NameTable.Add("PTZSpeed");
            // The namespace for the root element and its direct PTZConfiguration child only.
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/ptz/wsdl");
            this.id34_Max = Reader.NameTable.Add("Max");
            this.id9_NodeToken = Reader.NameTable.Add("NodeToken");
            // The namespace for every nested element and for the xsi:type checks of all types
            // other than GetConfigurationResponse.
            this.id5_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id16_DefaultPTZSpeed = Reader.NameTable.Add("DefaultPTZSpeed");
            this.id38_PanTilt = Reader.NameTable.Add("PanTilt");
            this.id13_Item = Reader.NameTable.Add("DefaultRelativeZoomTranslationSpace");
            this.id32_FloatRange = Reader.NameTable.Add("FloatRange");
            this.id39_Zoom = Reader.NameTable.Add("Zoom");
            this.id8_UseCount = Reader.NameTable.Add("UseCount");
            this.id10_Item = Reader.NameTable.Add("DefaultAbsolutePantTiltPositionSpace");
            this.id24_EFlip = Reader.NameTable.Add("EFlip");
            this.id23_PTZConfigurationExtension2 = Reader.NameTable.Add("PTZConfigurationExtension2");
            this.id33_Min = Reader.NameTable.Add("Min");
            this.id12_Item = Reader.NameTable.Add("DefaultRelativePanTiltTranslationSpace");
            this.id36_YRange = Reader.NameTable.Add("YRange");
        }
    }
}
