/*
 * Turns an XML SetImagingSettings request into an
 * Ion.Services.Web.OnVif.Imaging.SetImagingSettings object graph by walking the base class's
 * XmlReader, with one private reader method per schema type. Read25_SetImagingSettings checks the
 * root element and hands off to Read24_SetImagingSettings, which descends through
 * Read23_ImagingSettings20 into the backlight, exposure, focus, wide dynamic range, white balance
 * and extension readers; small switch methods map mode text to enum values. Every method compares
 * names against the id fields by reference, so InitIDs must fill those fields from the same
 * reader's NameTable before any Read method runs. Child elements may appear in any order, and each
 * known one is taken at most once. Leftover elements go either to UnknownNode or, in the extension
 * types, into an Any array as raw XmlElement nodes.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Imaging.Serializers.SetImagingSettings
{
    /// <summary>
    /// Builds on XmlSerializationReader, which supplies Reader, Document, UnknownNode,
    /// ReadEndElement, ReaderCount, the array helpers and the exception factories used below. The
    /// reader is held as instance state that every method moves forward, so one instance serves one
    /// read at a time.
    /// </summary>
    public class XmlSerializationReaderSetImagingSettings : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Each id field holds a string atomized into Reader.NameTable by InitIDs. The Read methods
        /// compare Reader.LocalName and Reader.NamespaceURI to these fields with (object) reference
        /// equality. That works because the reader reports names atomized in that same table. If a
        /// field is still null, or the reader uses another name table, every comparison fails and
        /// each element falls through to UnknownNode or an exception.
        /// </summary>
        private string id37_Exposure20;
        private string id36_FocusConfiguration20Extension;
        private string id27_CrGain;
        private string id3_Item;
        private string id13_Exposure;
        private string id52_right;
        private string id9_BacklightCompensation;
        private string id41_MaxExposureTime;
        private string id17_WideDynamicRange;
        private string id18_WhiteBalance;
        private string id47_Gain;
        private string id46_ExposureTime;
        private string id11_ColorSaturation;
        private string id29_WhiteBalance20Extension;
        private string id4_VideoSourceToken;
        private string id50_bottom;
        private string id19_Extension;
        private string id5_ImagingSettings;
        private string id23_Mode;
        private string id20_ImagingSettingsExtension20;
        private string id31_FocusConfiguration20;
        private string id34_NearLimit;
        private string id6_ForcePersistence;
        private string id24_Level;
        private string id25_ImageStabilizationExtension;
        private string id10_Brightness;
        private string id26_WhiteBalance20;
        private string id39_Window;
        private string id40_MinExposureTime;
        private string id21_ImageStabilization;
        private string id12_Contrast;
        private string id42_MinGain;
        private string id1_SetImagingSettings;
        private string id38_Priority;
        private string id33_DefaultSpeed;
        private string id45_MaxIris;
        private string id16_Sharpness;
        private string id15_IrCutFilter;
        private string id48_Iris;
        private string id7_ImagingSettings20;
        private string id32_AutoFocusMode;
        private string id53_left;
        private string id8_Item;
        private string id49_Rectangle;
        private string id35_FarLimit;
        private string id30_WideDynamicRange20;
        private string id43_MaxGain;
        private string id22_ImagingSettingsExtension202;
        private string id51_top;
        private string id54_BacklightCompensation20;
        private string id44_MinIris;
        private string id28_CbGain;
        private string id2_Item;
        private string id14_Focus;

        /// <summary>
        /// Entry point. Returns the deserialized SetImagingSettings typed as object, or null when
        /// no element is found after MoveToContent; a root with the wrong name throws.
        /// </summary>
        public object Read25_SetImagingSettings()
        {
            object result = null;
            // MoveToContent skips the XML declaration, comments, processing instructions and
            // whitespace, so the test below sees the root element rather than prolog nodes.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // The root must match both the local name in id1_SetImagingSettings and the
                // namespace in id2_Item. An element with the right name in another namespace, or
                // any other element, goes to the else branch and is rejected rather than skipped.
                if (((object)Reader.LocalName == (object)this.id1_SetImagingSettings && (object)Reader.NamespaceURI == (object)this.id2_Item))
                {
                    // Read24_SetImagingSettings expects Reader on this start tag. It is called
                    // with isNullable and checkType false, so xsi:nil and xsi:type are not
                    // interpreted on the root.
                    result = Read24_SetImagingSettings(false, false);
                }
                else
                {
                    // CreateUnknownNodeException builds an InvalidOperationException that
                    // describes the current node. Throwing it here ends deserialization of the
                    // whole request.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // Reached when the content is not an element, for example an empty stream where
                // NodeType is None. UnknownNode deals with the node, and result stays null, so the
                // caller receives null instead of an exception.
                UnknownNode(null, @"http://www.onvif.org/ver20/imaging/wsdl:SetImagingSettings");
            }
            return (object)result;
        }

        /// <summary>
        /// Fills a new SetImagingSettings from three children: VideoSourceToken as raw text,
        /// ImagingSettings through Read23_ImagingSettings20, and ForcePersistence as an xs:boolean.
        /// Reader must sit on the element's start tag. On return it sits past the matching end tag,
        /// or past the element itself when it is self-closing.
        /// </summary>
        private Ion.Services.Web.OnVif.Imaging.SetImagingSettings Read24_SetImagingSettings(bool isNullable, bool checkType)
        {
            // Each caller here passes false for both flags, so GetXsiType and ReadNull are
            // skipped. An xsi:type or xsi:nil attribute is then treated by the attribute loop
            // below like any other attribute.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // When checkType is set, a missing xsi:type, or one whose name is id3_Item in
                // namespace id2_Item, is accepted. Any other declared type throws before an object
                // is created.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            // isNull can only be true if isNullable was set and ReadNull found xsi:nil true. The
            // method then returns null and builds no object.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Imaging.SetImagingSettings o = new Ion.Services.Web.OnVif.Imaging.SetImagingSettings();
            // One flag per known child: 0 for VideoSourceToken, 1 for ImagingSettings and 2 for
            // ForcePersistence. Once a flag is set, a repeat of that element fails its branch and
            // goes to UnknownNode, so the first occurrence wins.
            var paramsRead = new bool[3];
            // This type stores no attributes. Namespace declarations are passed over, and every
            // other attribute goes to UnknownNode with the object passed for context.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            // MoveToElement brings the reader back from the last attribute to the element node,
            // where IsEmptyElement and ReadStartElement apply.
            Reader.MoveToElement();
            // A self-closing <SetImagingSettings/> has no end tag. Skip steps past it, and the
            // object is returned with VideoSourceToken and ImagingSettings null and
            // ForcePersistenceSpecified false.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            // ReadStartElement consumes the start tag. MoveToContent then lands on the first child
            // element, the end tag or significant text.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 feed CheckReaderCount. The base class uses them to
            // detect passes in which the reader stopped moving forward, so a malformed stream
            // cannot keep the loop spinning.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop runs until the parent's end tag (EndElement) or the end of input (None).
            // Each branch must consume the node it handles; otherwise the next pass would see the
            // same node again.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Every pass tests all three names, so the children can come in any order.
                    // They must be in the namespace held by id2_Item, not the one in id8_Item that
                    // the nested settings use.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_VideoSourceToken && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // ReadElementString returns the element's text and moves past its end tag.
                        // An empty <VideoSourceToken/> yields an empty string, while an element
                        // child inside the token makes the reader throw.
                        o.VideoSourceToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_ImagingSettings && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // Read23_ImagingSettings20 consumes the whole ImagingSettings subtree and
                        // returns with Reader past its end tag, so this loop can continue from the
                        // next sibling.
                        o.ImagingSettings = Read23_ImagingSettings20(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_ForcePersistence && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // The Specified flag marks the optional boolean as present before the text
                        // is converted. XmlConvert.ToBoolean accepts true, false, 1 and 0, with
                        // surrounding whitespace allowed. Text such as True or yes throws
                        // FormatException, which aborts the read.
                        o.ForcePersistenceSpecified = true;
                        o.ForcePersistence = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // An unexpected or repeated element does not fail the read. UnknownNode
                        // receives it together with the list of expected qualified names, consumes
                        // it, and the loop carries on.
                        UnknownNode((object)o, @"http://www.onvif.org/ver20/imaging/wsdl:VideoSourceToken, http://www.onvif.org/ver20/imaging/wsdl:ImagingSettings, http://www.onvif.org/ver20/imaging/wsdl:ForcePersistence");
                    }
                }
                else
                {
                    // Non-element content between the children, such as text or CDATA, also goes
                    // to UnknownNode, so the reader moves past it.
                    UnknownNode((object)o, @"http://www.onvif.org/ver20/imaging/wsdl:VideoSourceToken, http://www.onvif.org/ver20/imaging/wsdl:ImagingSettings, http://www.onvif.org/ver20/imaging/wsdl:ForcePersistence");
                }
                // Skips whitespace and comments after each child, so the while test sees the next
                // element or the closing tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            // The base-class ReadEndElement consumes the closing tag and leaves Reader on the node
            // that follows, ready for the caller.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads ImagingSettings20. Attributes other than namespace declarations are kept in
        /// AnyAttr. Eleven optional children, in the namespace held by id8_Item, are matched by
        /// name: complex ones go to their own reader, and scalar ones are parsed as float or enum
        /// with a Specified flag set.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingSettings20 Read23_ImagingSettings20(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id7_ImagingSettings20 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImagingSettings20 o = new Ion.Services.Web.OnVif.Common.ImagingSettings20();
            // attrs grows through EnsureArrayIndex, which allocates 32 slots on first use and
            // doubles the array when it is full, while attrsCount tracks the real length. For
            // example, 33 extra attributes grow the array from 32 to 64 slots, and ShrinkArray
            // later trims it to 33.
            System.Xml.XmlAttribute[] attrs = null;
            int attrsCount = 0;
            // The flags are indexed in the order of the tests below, from BacklightCompensation at
            // 0 to Extension at 10. A set flag sends any repeat of that element to UnknownNode.
            var paramsRead = new bool[12];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Document.ReadNode turns the current attribute into an XmlAttribute from the
                    // base class's XmlDocument, keeping its prefix, namespace and value. The
                    // reader stays on the attribute, so MoveToNextAttribute can continue.
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    // The base class gets to handle a WSDL arrayType declaration among the
                    // captured attributes before the attribute is stored.
                    ParseWsdlArrayType(a);
                    attrs = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrs, attrsCount, typeof(System.Xml.XmlAttribute));
                    attrs[attrsCount++] = a;
                }
            }
            // ShrinkArray with isNullable true returns null when nothing was captured, so a plain
            // element leaves AnyAttr null rather than an empty array.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // For a self-closing element only the captured attributes survive. Every Specified
                // flag stays false and every nested object stays null.
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id9_BacklightCompensation && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // A complex child is handled by its own reader, which expects Reader on
                        // the child's start tag and returns with Reader past the child's end tag.
                        // No Specified flag is used; a missing child simply leaves the property
                        // null.
                        o.BacklightCompensation = Read4_BacklightCompensation20(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id10_Brightness && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // The float children share one pattern: set the flag, then parse with
                        // XmlConvert.ToSingle, which uses the XML Schema lexical form. Values such
                        // as 0.5, -1E2, INF and NaN parse. A culture form like 0,5 throws
                        // FormatException in any culture and aborts the whole read.
                        o.BrightnessSpecified = true;
                        o.Brightness = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id11_ColorSaturation && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.ColorSaturationSpecified = true;
                        o.ColorSaturation = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id12_Contrast && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.ContrastSpecified = true;
                        o.Contrast = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id13_Exposure && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // Read8_Exposure20 covers the mode, priority, window and every exposure
                        // bound. Its own checks apply to the Exposure element only; nothing here
                        // compares it with other children.
                        o.Exposure = Read8_Exposure20(false, false);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id14_Focus && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.Focus = Read11_FocusConfiguration20(false, false);
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id15_IrCutFilter && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.IrCutFilterSpecified = true;
                        // IrCutFilter text is mapped by Read12_IrCutFilterMode, which accepts only
                        // an exact ON, OFF or AUTO. If that call throws, IrCutFilterSpecified is
                        // already true, but the exception still ends deserialization.
                        o.IrCutFilter = Read12_IrCutFilterMode(Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else if (!paramsRead[7] && ((object)Reader.LocalName == (object)id16_Sharpness && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.SharpnessSpecified = true;
                        o.Sharpness = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if (!paramsRead[8] && ((object)Reader.LocalName == (object)id17_WideDynamicRange && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // The child is called WideDynamicRange in the XML, but its contents are
                        // read as the WideDynamicRange20 type.
                        o.WideDynamicRange = Read14_WideDynamicRange20(false, false);
                        paramsRead[8] = true;
                    }
                    else if (!paramsRead[9] && ((object)Reader.LocalName == (object)id18_WhiteBalance && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.WhiteBalance = Read17_WhiteBalance20(false, false);
                        paramsRead[9] = true;
                    }
                    else if (!paramsRead[10] && ((object)Reader.LocalName == (object)id19_Extension && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // Read22_ImagingSettingsExtension20 keeps unrecognised children as raw
                        // XmlElement nodes, so extension content is preserved rather than dropped
                        // at this level.
                        o.Extension = Read22_ImagingSettingsExtension20(false, false);
                        paramsRead[10] = true;
                    }
                    else
                    {
                        // Elements outside this list, including repeats and children in another
                        // namespace, are consumed by UnknownNode. The expected-names string is
                        // passed on for anything that reports the unknown node.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:BacklightCompensation, http://www.onvif.org/ver10/schema:Brightness, http://www.onvif.org/ver10/schema:ColorSaturation, http://www.onvif.org/ver10/schema:Contrast, http://www.onvif.org/ver10/schema:Exposure, http://www.onvif.org/ver10/schema:Focus, http://www.onvif.org/ver10/schema:IrCutFilter, http://www.onvif.org/ver10/schema:Sharpness, http://www.onvif.org/ver10/schema:WideDynamicRange, http://www.onvif.org/ver10/schema:WhiteBalance, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:BacklightCompensation, http://www.onvif.org/ver10/schema:Brightness, http://www.onvif.org/ver10/schema:ColorSaturation, http://www.onvif.org/ver10/schema:Contrast, http://www.onvif.org/ver10/schema:Exposure, http://www.onvif.org/ver10/schema:Focus, http://www.onvif.org/ver10/schema:IrCutFilter, http://www.onvif.org/ver10/schema:Sharpness, http://www.onvif.org/ver10/schema:WideDynamicRange, http://www.onvif.org/ver10/schema:WhiteBalance, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            // attrs is filled only in the attribute loop, so this stores the same set of
            // attributes that was captured before the children were read.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads ImagingSettingsExtension20. ImageStabilization and a nested Extension are read
        /// into typed properties, and every other child element is kept whole in Any in document
        /// order. Attributes are reported to UnknownNode and not stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20 Read22_ImagingSettingsExtension20(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id20_ImagingSettingsExtension20 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20 o = new Ion.Services.Web.OnVif.Common.ImagingSettingsExtension20();
            // anys collects the unmatched child elements and grows like the attribute arrays
            // elsewhere: 32 slots at first, doubled when full. ShrinkArray leaves Any null when
            // nothing was collected.
            System.Xml.XmlElement[] anys = null;
            int anysCount = 0;
            var paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // A self-closing extension element has nothing to collect, so Any is set from the
                // null array, which ShrinkArray passes back as null.
                o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Once ImageStabilization has been read, its flag is set. A second
                    // ImageStabilization then fails this test, drops to the else branch and is
                    // stored in Any instead of being discarded.
                    if (!paramsRead[1] && ((object)Reader.LocalName == (object)id21_ImageStabilization && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.ImageStabilization = Read20_ImageStabilization(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id19_Extension && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.Extension = Read21_ImagingSettingsExtension202(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Any child element that matches neither name ends up here, whatever its
                        // namespace. ReadXmlNode reads its whole subtree into an XmlElement and
                        // leaves the reader past it. The cast holds because the enclosing test
                        // already confirmed an element node.
                        anys = (System.Xml.XmlElement[])EnsureArrayIndex(anys, anysCount, typeof(System.Xml.XmlElement));
                        anys[anysCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Text or CDATA directly inside the extension is not kept in Any; UnknownNode
                    // consumes it with the two expected names.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:ImageStabilization, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads ImagingSettingsExtension202, which has no named members. Every child element,
        /// whatever its name or namespace, is stored in Any. Attributes other than namespace
        /// declarations go to UnknownNode. Other content is passed to UnknownNode with no expected
        /// names.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202 Read21_ImagingSettingsExtension202(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id22_ImagingSettingsExtension202 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202 o = new Ion.Services.Web.OnVif.Common.ImagingSettingsExtension202();
            System.Xml.XmlElement[] anys = null;
            int anysCount = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        // anysCount only ever increases, so Any holds the children in the order
                        // they appeared in the document.
                        anys = (System.Xml.XmlElement[])EnsureArrayIndex(anys, anysCount, typeof(System.Xml.XmlElement));
                        anys[anysCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            // A loop that met no child elements leaves anys null, and Any ends up null rather than
            // an empty array.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads ImageStabilization: Mode as an enum, Level as a float, and a nested Extension.
        /// Attributes other than namespace declarations are captured in AnyAttr, in the same way as
        /// in Read23_ImagingSettings20.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImageStabilization Read20_ImageStabilization(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id21_ImageStabilization && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImageStabilization o = new Ion.Services.Web.OnVif.Common.ImageStabilization();
            System.Xml.XmlAttribute[] attrs = null;
            int attrsCount = 0;
            var paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    attrs = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrs, attrsCount, typeof(System.Xml.XmlAttribute));
                    attrs[attrsCount++] = a;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id23_Mode && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // Mode gets no Specified assignment here, so when Mode is absent the
                        // property keeps whatever a new ImageStabilization holds. Level, by
                        // contrast, records its presence in LevelSpecified.
                        o.Mode = Read18_ImageStabilizationMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id24_Level && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.LevelSpecified = true;
                        o.Level = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id19_Extension && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // Read19_ImageStabilizationExtension stores every child it finds in Any,
                        // so this slot accepts content of any shape.
                        o.Extension = Read19_ImageStabilizationExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Repeats of Mode, Level or Extension also arrive here, because their
                        // flags are already set.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads ImageStabilizationExtension by storing each child element as a raw XmlElement in
        /// Any, in document order. It has no named members. Stray attributes and non-element
        /// content go to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImageStabilizationExtension Read19_ImageStabilizationExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id25_ImageStabilizationExtension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ImageStabilizationExtension o = new Ion.Services.Web.OnVif.Common.ImageStabilizationExtension();
            System.Xml.XmlElement[] anys = null;
            int anysCount = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        // The element's name and namespace are not checked; whatever appears is
                        // kept verbatim for later use.
                        anys = (System.Xml.XmlElement[])EnsureArrayIndex(anys, anysCount, typeof(System.Xml.XmlElement));
                        anys[anysCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps the text of an ImageStabilization Mode element to the enum by exact, case-sensitive
        /// match against OFF, ON, AUTO and Extended. Any other text, including auto or a padded
        /// value such as ' ON', throws the exception built by CreateUnknownConstantException, which
        /// ends the read.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ImageStabilizationMode Read18_ImageStabilizationMode(string s)
        {
            switch (s)
            {
                case @"OFF": return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.OFF;
                case @"ON": return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.ON;
                case @"AUTO": return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.AUTO;
                case @"Extended": return Ion.Services.Web.OnVif.Common.ImageStabilizationMode.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ImageStabilizationMode));
            }
        }

        /// <summary>
        /// Reads WhiteBalance20: Mode through Read15_WhiteBalanceMode, CrGain and CbGain as floats,
        /// each with its Specified flag, and an Extension. Extra attributes are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WhiteBalance20 Read17_WhiteBalance20(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id26_WhiteBalance20 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.WhiteBalance20 o = new Ion.Services.Web.OnVif.Common.WhiteBalance20();
            System.Xml.XmlAttribute[] attrs = null;
            int attrsCount = 0;
            var paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    attrs = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrs, attrsCount, typeof(System.Xml.XmlAttribute));
                    attrs[attrsCount++] = a;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id23_Mode && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // Mode and Extension set no Specified flag; only CrGain and CbGain record
                        // their presence that way.
                        o.Mode = Read15_WhiteBalanceMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id27_CrGain && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // For example, <CrGain>128</CrGain> sets CrGainSpecified true and CrGain
                        // to 128f. No range is checked, so a negative gain is stored as sent.
                        o.CrGainSpecified = true;
                        o.CrGain = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id28_CbGain && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.CbGainSpecified = true;
                        o.CbGain = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id19_Extension && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.Extension = Read16_WhiteBalance20Extension(false, false);
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // Elements in another namespace, such as a Mode child with a different
                        // prefix binding, fail the reference comparison and are consumed here.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:CrGain, http://www.onvif.org/ver10/schema:CbGain, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:CrGain, http://www.onvif.org/ver10/schema:CbGain, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads WhiteBalance20Extension by keeping every child element, in order, as a raw
        /// XmlElement in Any. Attributes and non-element content are passed to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WhiteBalance20Extension Read16_WhiteBalance20Extension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id29_WhiteBalance20Extension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.WhiteBalance20Extension o = new Ion.Services.Web.OnVif.Common.WhiteBalance20Extension();
            System.Xml.XmlElement[] anys = null;
            int anysCount = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        anys = (System.Xml.XmlElement[])EnsureArrayIndex(anys, anysCount, typeof(System.Xml.XmlElement));
                        anys[anysCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Only the exact text AUTO or MANUAL is accepted. Lower-case, padded or empty text throws
        /// through CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WhiteBalanceMode Read15_WhiteBalanceMode(string s)
        {
            switch (s)
            {
                case @"AUTO": return Ion.Services.Web.OnVif.Common.WhiteBalanceMode.AUTO;
                case @"MANUAL": return Ion.Services.Web.OnVif.Common.WhiteBalanceMode.MANUAL;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.WhiteBalanceMode));
            }
        }

        /// <summary>
        /// Reads WideDynamicRange20, which has only Mode and Level children. Attributes other than
        /// namespace declarations go to UnknownNode and are not stored, and there is no extension
        /// slot, so any other child is consumed by UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WideDynamicRange20 Read14_WideDynamicRange20(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id30_WideDynamicRange20 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.WideDynamicRange20 o = new Ion.Services.Web.OnVif.Common.WideDynamicRange20();
            // Two flags: 0 for Mode and 1 for Level.
            var paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id23_Mode && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // Read13_WideDynamicMode throws on anything but ON or OFF. A failure here
                        // aborts the whole request, not just this child.
                        o.Mode = Read13_WideDynamicMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id24_Level && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.LevelSpecified = true;
                        o.Level = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Accepts only the exact strings ON and OFF; any other text, including an empty string
        /// from &lt;Mode/&gt;, throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.WideDynamicMode Read13_WideDynamicMode(string s)
        {
            switch (s)
            {
                case @"OFF": return Ion.Services.Web.OnVif.Common.WideDynamicMode.OFF;
                case @"ON": return Ion.Services.Web.OnVif.Common.WideDynamicMode.ON;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.WideDynamicMode));
            }
        }

        /// <summary>
        /// Maps IrCutFilter text to its enum by exact match on ON, OFF or AUTO. A value like Auto
        /// throws through CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IrCutFilterMode Read12_IrCutFilterMode(string s)
        {
            switch (s)
            {
                case @"ON": return Ion.Services.Web.OnVif.Common.IrCutFilterMode.ON;
                case @"OFF": return Ion.Services.Web.OnVif.Common.IrCutFilterMode.OFF;
                case @"AUTO": return Ion.Services.Web.OnVif.Common.IrCutFilterMode.AUTO;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IrCutFilterMode));
            }
        }

        /// <summary>
        /// Reads FocusConfiguration20: AutoFocusMode through Read9_AutoFocusMode, DefaultSpeed,
        /// NearLimit and FarLimit as floats, and Extension through
        /// Read10_FocusConfiguration20Extension. Extra attributes go to AnyAttr. Values are stored
        /// as given; nothing here checks that NearLimit is below FarLimit.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FocusConfiguration20 Read11_FocusConfiguration20(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id31_FocusConfiguration20 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FocusConfiguration20 o = new Ion.Services.Web.OnVif.Common.FocusConfiguration20();
            System.Xml.XmlAttribute[] attrs = null;
            int attrsCount = 0;
            // The flags run in the order of the tests below, from AutoFocusMode at 0 to Extension
            // at 4.
            var paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    attrs = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrs, attrsCount, typeof(System.Xml.XmlAttribute));
                    attrs[attrsCount++] = a;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id32_AutoFocusMode && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // AutoFocusMode gets no Specified assignment; when the element is absent
                        // the property keeps the value a new FocusConfiguration20 starts with.
                        o.AutoFocusMode = Read9_AutoFocusMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id33_DefaultSpeed && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.DefaultSpeedSpecified = true;
                        o.DefaultSpeed = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id34_NearLimit && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // For example, <NearLimit>0.5</NearLimit> and <FarLimit>0.2</FarLimit> are
                        // both accepted as sent, even though the near limit is larger.
                        o.NearLimitSpecified = true;
                        o.NearLimit = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id35_FarLimit && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.FarLimitSpecified = true;
                        o.FarLimit = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id19_Extension && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.Extension = Read10_FocusConfiguration20Extension(false, false);
                        paramsRead[4] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AutoFocusMode, http://www.onvif.org/ver10/schema:DefaultSpeed, http://www.onvif.org/ver10/schema:NearLimit, http://www.onvif.org/ver10/schema:FarLimit, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:AutoFocusMode, http://www.onvif.org/ver10/schema:DefaultSpeed, http://www.onvif.org/ver10/schema:NearLimit, http://www.onvif.org/ver10/schema:FarLimit, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(attrs, attrsCount, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads FocusConfiguration20Extension by collecting each child element verbatim into Any.
        /// Attributes and non-element content go to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension Read10_FocusConfiguration20Extension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id36_FocusConfiguration20Extension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension o = new Ion.Services.Web.OnVif.Common.FocusConfiguration20Extension();
            System.Xml.XmlElement[] anys = null;
            int anysCount = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        anys = (System.Xml.XmlElement[])EnsureArrayIndex(anys, anysCount, typeof(System.Xml.XmlElement));
                        anys[anysCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(anys, anysCount, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Accepts only the exact strings AUTO and MANUAL for AutoFocusMode; anything else throws
        /// and stops deserialization.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AutoFocusMode Read9_AutoFocusMode(string s)
        {
            switch (s)
            {
                case @"AUTO": return Ion.Services.Web.OnVif.Common.AutoFocusMode.AUTO;
                case @"MANUAL": return Ion.Services.Web.OnVif.Common.AutoFocusMode.MANUAL;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.AutoFocusMode));
            }
        }

        /// <summary>
        /// Reads Exposure20, the largest type here: Mode, Priority, a Window rectangle and nine
        /// float limits and values, all optional and in any order. No cross-check is made, so a
        /// MinExposureTime above MaxExposureTime, or a Gain outside MinGain to MaxGain, is stored
        /// exactly as sent. Attributes other than namespace declarations go to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Exposure20 Read8_Exposure20(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id37_Exposure20 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Exposure20 o = new Ion.Services.Web.OnVif.Common.Exposure20();
            // Twelve flags for twelve children, in the order tested below, from Mode at 0 to Iris
            // at 11.
            var paramsRead = new bool[12];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id23_Mode && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.Mode = Read5_ExposureMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id38_Priority && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // PrioritySpecified is set before conversion. Read6_ExposurePriority
                        // accepts only LowNoise or FrameRate, and any other text throws.
                        o.PrioritySpecified = true;
                        o.Priority = Read6_ExposurePriority(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id39_Window && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // Read7_Rectangle takes its values from the attributes of Window. There is
                        // no Specified flag, so an absent Window leaves the property null.
                        o.Window = Read7_Rectangle(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id40_MinExposureTime && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // The nine float children share one pattern. For example,
                        // <MinExposureTime>33.3</MinExposureTime> sets MinExposureTimeSpecified
                        // true and MinExposureTime to 33.3f.
                        o.MinExposureTimeSpecified = true;
                        o.MinExposureTime = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id41_MaxExposureTime && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.MaxExposureTimeSpecified = true;
                        o.MaxExposureTime = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id42_MinGain && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.MinGainSpecified = true;
                        o.MinGain = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id43_MaxGain && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.MaxGainSpecified = true;
                        o.MaxGain = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else if (!paramsRead[7] && ((object)Reader.LocalName == (object)id44_MinIris && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.MinIrisSpecified = true;
                        o.MinIris = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if (!paramsRead[8] && ((object)Reader.LocalName == (object)id45_MaxIris && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.MaxIrisSpecified = true;
                        o.MaxIris = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[8] = true;
                    }
                    else if (!paramsRead[9] && ((object)Reader.LocalName == (object)id46_ExposureTime && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.ExposureTimeSpecified = true;
                        o.ExposureTime = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[9] = true;
                    }
                    else if (!paramsRead[10] && ((object)Reader.LocalName == (object)id47_Gain && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.GainSpecified = true;
                        o.Gain = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[10] = true;
                    }
                    else if (!paramsRead[11] && ((object)Reader.LocalName == (object)id48_Iris && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        o.IrisSpecified = true;
                        o.Iris = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[11] = true;
                    }
                    else
                    {
                        // The expected-names string lists all twelve children; it is passed on to
                        // UnknownNode for reporting only and does not change how the node is
                        // consumed.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Window, http://www.onvif.org/ver10/schema:MinExposureTime, http://www.onvif.org/ver10/schema:MaxExposureTime, http://www.onvif.org/ver10/schema:MinGain, http://www.onvif.org/ver10/schema:MaxGain, http://www.onvif.org/ver10/schema:MinIris, http://www.onvif.org/ver10/schema:MaxIris, http://www.onvif.org/ver10/schema:ExposureTime, http://www.onvif.org/ver10/schema:Gain, http://www.onvif.org/ver10/schema:Iris");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Window, http://www.onvif.org/ver10/schema:MinExposureTime, http://www.onvif.org/ver10/schema:MaxExposureTime, http://www.onvif.org/ver10/schema:MinGain, http://www.onvif.org/ver10/schema:MaxGain, http://www.onvif.org/ver10/schema:MinIris, http://www.onvif.org/ver10/schema:MaxIris, http://www.onvif.org/ver10/schema:ExposureTime, http://www.onvif.org/ver10/schema:Gain, http://www.onvif.org/ver10/schema:Iris");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Rectangle whose data lies entirely in the bottom, top, right and left
        /// attributes. They are matched by local name and by the namespace held in id3_Item. Any
        /// content inside the element is consumed and never stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Rectangle Read7_Rectangle(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id49_Rectangle && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Rectangle o = new Ion.Services.Web.OnVif.Common.Rectangle();
            var paramsRead = new bool[4];
            // The attributes may come in any order. A repeated attribute fails its flag test and
            // reaches the last branch, where it is reported to UnknownNode. The first occurrence
            // wins.
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[0] && ((object)Reader.LocalName == (object)id50_bottom && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // Here the value is stored before the Specified flag, so a FormatException
                    // from ToSingle leaves bottomSpecified false. For example, bottom='0.25' gives
                    // bottom 0.25f and bottomSpecified true.
                    o.bottom = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.bottomSpecified = true;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id51_top && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.top = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.topSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id52_right && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.right = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.rightSpecified = true;
                    paramsRead[2] = true;
                }
                else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id53_left && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.left = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.leftSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o, @":bottom, :top, :right, :left");
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // Rectangle allows no child content: each element or text node inside it goes to
                // UnknownNode with no expected names.
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        UnknownNode((object)o, "");
                    }
                }
                else
                {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps Priority text to ExposurePriority by exact match on LowNoise or FrameRate. Case
        /// matters, so lownoise throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ExposurePriority Read6_ExposurePriority(string s)
        {
            switch (s)
            {
                case @"LowNoise": return Ion.Services.Web.OnVif.Common.ExposurePriority.LowNoise;
                case @"FrameRate": return Ion.Services.Web.OnVif.Common.ExposurePriority.FrameRate;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ExposurePriority));
            }
        }

        /// <summary>
        /// Maps an Exposure Mode to ExposureMode: only AUTO and MANUAL are accepted, and any other
        /// text throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ExposureMode Read5_ExposureMode(string s)
        {
            switch (s)
            {
                case @"AUTO": return Ion.Services.Web.OnVif.Common.ExposureMode.AUTO;
                case @"MANUAL": return Ion.Services.Web.OnVif.Common.ExposureMode.MANUAL;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.ExposureMode));
            }
        }

        /// <summary>
        /// Reads BacklightCompensation20: Mode through Read3_BacklightCompensationMode and Level as
        /// a float. There is no AnyAttr, so stray attributes go to UnknownNode, and there is no
        /// extension slot for extra children.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.BacklightCompensation20 Read4_BacklightCompensation20(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id54_BacklightCompensation20 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id8_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.BacklightCompensation20 o = new Ion.Services.Web.OnVif.Common.BacklightCompensation20();
            var paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }

            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id23_Mode && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // Mode gets no Specified assignment; an absent Mode leaves the property as
                        // a new BacklightCompensation20 holds it.
                        o.Mode = Read3_BacklightCompensationMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id24_Level && (object)Reader.NamespaceURI == (object)id8_Item))
                    {
                        // For example, <Level>0.75</Level> sets LevelSpecified true and Level to
                        // 0.75f. An absent Level leaves LevelSpecified false.
                        o.LevelSpecified = true;
                        o.Level = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Level");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Accepts only the exact strings OFF and ON; any other text, such as AUTO, throws through
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.BacklightCompensationMode Read3_BacklightCompensationMode(string s)
        {
            switch (s)
            {
                case @"OFF": return Ion.Services.Web.OnVif.Common.BacklightCompensationMode.OFF;
                case @"ON": return Ion.Services.Web.OnVif.Common.BacklightCompensationMode.ON;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.BacklightCompensationMode));
            }
        }

        /// <summary>
        /// Adds nothing: no per-type read callbacks are registered with the base class for this
        /// reader.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Atomizes every element, attribute, type and namespace name used by the Read methods into
        /// Reader.NameTable. The base class calls this once it has the reader, before
        /// Read25_SetImagingSettings runs. NameTable.Add returns the stored instance when the
        /// string is already present, so each field holds the same object the reader reports, which
        /// the reference comparisons depend on.
        /// </summary>
        protected override void InitIDs()
        {
            id37_Exposure20 = Reader.NameTable.Add(@"Exposure20");
            id36_FocusConfiguration20Extension = Reader.NameTable.Add(@"FocusConfiguration20Extension");
            id27_CrGain = Reader.NameTable.Add(@"CrGain");
            // id3_Item serves two purposes: it is the accepted xsi:type name in
            // Read24_SetImagingSettings, and it is the namespace every Rectangle attribute must
            // carry.
            id3_Item = Reader.NameTable.Add(@"");
            id13_Exposure = Reader.NameTable.Add(@"Exposure");
            id52_right = Reader.NameTable.Add(@"right");
            id9_BacklightCompensation = Reader.NameTable.Add(@"BacklightCompensation");
            id41_MaxExposureTime = Reader.NameTable.Add(@"MaxExposureTime");
            id17_WideDynamicRange = Reader.NameTable.Add(@"WideDynamicRange");
            id18_WhiteBalance = Reader.NameTable.Add(@"WhiteBalance");
            id47_Gain = Reader.NameTable.Add(@"Gain");
            id46_ExposureTime = Reader.NameTable.Add(@"ExposureTime");
            id11_ColorSaturation = Reader.NameTable.Add(@"ColorSaturation");
            id29_WhiteBalance20Extension = Reader.NameTable.Add(@"WhiteBalance20Extension");
            id4_VideoSourceToken = Reader.NameTable.Add(@"VideoSourceToken");
            id50_bottom = Reader.NameTable.Add(@"bottom");
            id19_Extension = Reader.NameTable.Add(@"Extension");
            id5_ImagingSettings = Reader.NameTable.Add(@"ImagingSettings");
            id23_Mode = Reader.NameTable.Add(@"Mode");
            id20_ImagingSettingsExtension20 = Reader.NameTable.Add(@"ImagingSettingsExtension20");
            id31_FocusConfiguration20 = Reader.NameTable.Add(@"FocusConfiguration20");
            id34_NearLimit = Reader.NameTable.Add(@"NearLimit");
            id6_ForcePersistence = Reader.NameTable.Add(@"ForcePersistence");
            id24_Level = Reader.NameTable.Add(@"Level");
            id25_ImageStabilizationExtension = Reader.NameTable.Add(@"ImageStabilizationExtension");
            id10_Brightness = Reader.NameTable.Add(@"Brightness");
            id26_WhiteBalance20 = Reader.NameTable.Add(@"WhiteBalance20");
            id39_Window = Reader.NameTable.Add(@"Window");
            id40_MinExposureTime = Reader.NameTable.Add(@"MinExposureTime");
            id21_ImageStabilization = Reader.NameTable.Add(@"ImageStabilization");
            id12_Contrast = Reader.NameTable.Add(@"Contrast");
            id42_MinGain = Reader.NameTable.Add(@"MinGain");
            id1_SetImagingSettings = Reader.NameTable.Add(@"SetImagingSettings");
            id38_Priority = Reader.NameTable.Add(@"Priority");
            id33_DefaultSpeed = Reader.NameTable.Add(@"DefaultSpeed");
            id45_MaxIris = Reader.NameTable.Add(@"MaxIris");
            id16_Sharpness = Reader.NameTable.Add(@"Sharpness");
            id15_IrCutFilter = Reader.NameTable.Add(@"IrCutFilter");
            id48_Iris = Reader.NameTable.Add(@"Iris");
            id7_ImagingSettings20 = Reader.NameTable.Add(@"ImagingSettings20");
            id32_AutoFocusMode = Reader.NameTable.Add(@"AutoFocusMode");
            id53_left = Reader.NameTable.Add(@"left");
            // id8_Item is the namespace for every settings element below the request's direct
            // children; id2_Item, added further down, covers only the request root and its three
            // direct children.
            id8_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id49_Rectangle = Reader.NameTable.Add(@"Rectangle");
            id35_FarLimit = Reader.NameTable.Add(@"FarLimit");
            id30_WideDynamicRange20 = Reader.NameTable.Add(@"WideDynamicRange20");
            id43_MaxGain = Reader.NameTable.Add(@"MaxGain");
            id22_ImagingSettingsExtension202 = Reader.NameTable.Add(@"ImagingSettingsExtension202");
            id51_top = Reader.NameTable.Add(@"top");
            id54_BacklightCompensation20 = Reader.NameTable.Add(@"BacklightCompensation20");
            id44_MinIris = Reader.NameTable.Add(@"MinIris");
            id28_CbGain = Reader.NameTable.Add(@"CbGain");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/imaging/wsdl");
            id14_Focus = Reader.NameTable.Add(@"Focus");
        }

    }
}
