/*
 * Turns an ONVIF media GetVideoEncoderConfigurationOptionsResponse XML element into its object
 * model. Read7_Item checks the root element. Read6_Item passes each Options child to Read5_Item,
 * which reads nested ranges and resolutions through Read2_FloatRange, Read4_IntRange and
 * Read3_VideoResolution2. All of these methods share the base class Reader and the id fields that
 * InitIDs fills from the reader's name table, so element and attribute names can be compared by
 * reference instead of by content. Repeated items are collected into arrays that grow with
 * EnsureArrayIndex and are trimmed to their real count with ShrinkArray once reading stops.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationOptionsResponse {
    public class XmlSerializationReaderGetVideoEncoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Entry point for reading. MoveToContent skips whitespace, comments and the XML
        /// declaration to reach the first content node. A root element with the expected name and
        /// namespace is read. A root element with any other name throws. Any node that is not an
        /// element is reported as unknown, and the method then returns null.
        /// </summary>
        public object Read7_Item() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                // Comparing by reference works because InitIDs stored the atomized names from
                // Reader.NameTable, and the reader hands back those same string instances for
                // matching names. A name read from a different name table would never match here.
                if (((object) Reader.LocalName == (object)id1_Item) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                    // The root is read with isNullable false, so xsi:nil is never consulted. Any
                    // xsi:type on the root is still checked against the expected type.
                    o = Read6_Item(false, true);
                }
                else
                    throw CreateUnknownNodeException();
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver20/media/wsdl:GetVideoEncoderConfigurationOptionsResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// Builds the response object. An unexpected xsi:type throws. Every attribute other than an
        /// xmlns declaration is reported as unknown. Each Options child in the media wsdl namespace
        /// is read through Read5_Item and appended in document order, and any other child is
        /// reported as unknown.
        /// </summary>
        global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse Read6_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object) xsiType.Name == (object)id3_Item && (object) xsiType.Namespace == (object)id2_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            // Read7_Item passes isNullable false, so isNull stays false on that path. This early
            // return is reached only by a nullable call whose element carries xsi:nil.
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse o;
            o = new global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse();
            global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions[] options = null;
            int optionsCount = 0;
            // Attributes have to be walked while the reader is still on the start tag. Namespace
            // declarations are skipped silently, and everything else goes to UnknownNode, which
            // raises the serializer's unknown-node event.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // Returns the reader from the last attribute to its owning element, so that
            // IsEmptyElement and ReadStartElement look at the element itself.
            Reader.MoveToElement();
            // A self-closing response element has no children and no end tag, so it is skipped
            // whole. ShrinkArray is called with nullable true on an array that was never
            // allocated, so Options ends up null rather than an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Options = ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions[])ShrinkArray(options, optionsCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Loops over the child nodes until the closing tag, or until the input runs out. The
            // MoveToContent call at the bottom of the loop skips whitespace and comments, so only
            // elements and text reach the checks below.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((object) Reader.LocalName == (object)id4_Options) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                        // EnsureArrayIndex makes sure there is room at index optionsCount and
                        // enlarges the array when it is full. For example, three Options children
                        // leave optionsCount at 3, and ShrinkArray later trims the array to
                        // exactly three entries.
                        options = (global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions[])EnsureArrayIndex(options, optionsCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions));
                        options[optionsCount++] = Read5_Item(false, true);
                    }
                    else {
                        UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Options");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Options");
                }
                Reader.MoveToContent();
                // CheckReaderCount checks periodically that the reader has moved since its last
                // check, and throws if it has not. This stops a node that no branch consumes from
                // making the loop spin forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.@Options = ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions[])ShrinkArray(options, optionsCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions), true));
            // Consumes the closing tag, so the caller finds the reader just past this element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one video encoder options element. The GovLengthRange, FrameRatesSupported and
        /// ProfilesSupported attributes each give a list, ConstantBitRateSupported gives a flag,
        /// and any other attributes are kept in AnyAttr. The Encoding, QualityRange and
        /// BitrateRange children are each taken once, every ResolutionsAvailable child is appended,
        /// and any other child element is kept in Any as an XmlElement.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions Read5_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object) xsiType.Name == (object)id5_Item && (object) xsiType.Namespace == (object)id6_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions o;
            o = new global::Ion.Services.Web.OnVif.Common.VideoEncoder2ConfigurationOptions();
            global::Ion.Services.Web.OnVif.Common.VideoResolution2[] resolutions = null;
            int resolutionsCount = 0;
            System.Xml.XmlElement[] anyElements = null;
            int anyElementsCount = 0;
            int[] govLengthRange = null;
            int govLengthRangeCount = 0;
            float[] frameRates = null;
            int frameRatesCount = 0;
            string[] profiles = null;
            int profilesCount = 0;
            System.Xml.XmlAttribute[] anyAttributes = null;
            int anyAttributesCount = 0;
            // paramsRead records which single-valued members have already been filled. This method
            // sets only indices 0, 1, 3 and 8. Once a flag is set, a repeat of that member no
            // longer matches its branch and falls through to the catch-all branch further down.
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute()) {
                if (((object) Reader.LocalName == (object)id7_GovLengthRange) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    // Split(null) splits on whitespace characters. For example, GovLengthRange="1
                    // 30" gives the tokens "1" and "30". Each token is converted with
                    // XmlConvert.ToInt32 and appended, leaving govLengthRangeCount at 2 and a
                    // final GovLengthRange of [1, 30].
                    string[] paramsList = (Reader.Value).Split(null);
                    for (int i = 0; i < paramsList.Length; i++) {
                        govLengthRange = (int[])EnsureArrayIndex(govLengthRange, govLengthRangeCount, typeof(int));
                        govLengthRange[govLengthRangeCount++] = System.Xml.XmlConvert.ToInt32(paramsList[i]);
                    }
                }
                else if (((object) Reader.LocalName == (object)id8_FrameRatesSupported) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    // Same token handling as GovLengthRange, but for floats. XmlConvert.ToSingle
                    // parses the culture-invariant XML Schema form, so "25 12.5" becomes [25,
                    // 12.5] whatever the thread culture is.
                    string[] paramsList = (Reader.Value).Split(null);
                    for (int i = 0; i < paramsList.Length; i++) {
                        frameRates = (float[])EnsureArrayIndex(frameRates, frameRatesCount, typeof(float));
                        frameRates[frameRatesCount++] = System.Xml.XmlConvert.ToSingle(paramsList[i]);
                    }
                }
                else if (((object) Reader.LocalName == (object)id9_ProfilesSupported) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    // Profile tokens are stored as the raw strings, in the order they appear in
                    // the attribute value.
                    string[] paramsList = (Reader.Value).Split(null);
                    for (int i = 0; i < paramsList.Length; i++) {
                        profiles = (string[])EnsureArrayIndex(profiles, profilesCount, typeof(string));
                        profiles[profilesCount++] = ((string)paramsList[i]);
                    }
                }
                else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id10_ConstantBitRateSupported) && ((object) Reader.NamespaceURI == (object)id3_Item)) {
                    o.@ConstantBitRateSupported = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.@ConstantBitRateSupportedSpecified = true;
                    paramsRead[8] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                        ParseWsdlArrayType(attr);
                        anyAttributes = (System.Xml.XmlAttribute[])EnsureArrayIndex(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute));
                        anyAttributes[anyAttributesCount++] = ((System.Xml.XmlAttribute)attr);
                }
            }
            // Properties built from attributes are assigned as soon as the attribute pass ends.
            // Both exit paths below repeat these assignments, so the final values also include
            // anything collected from child elements.
            o.@ResolutionsAvailable = ((global::Ion.Services.Web.OnVif.Common.VideoResolution2[])ShrinkArray(resolutions, resolutionsCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution2), true));
            o.@Any = ((System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true));
            o.@GovLengthRange = ((int[])ShrinkArray(govLengthRange, govLengthRangeCount, typeof(int), true));
            o.@FrameRatesSupported = ((float[])ShrinkArray(frameRates, frameRatesCount, typeof(float), true));
            o.@ProfilesSupported = ((string[])ShrinkArray(profiles, profilesCount, typeof(string), true));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true));
            Reader.MoveToElement();
            // A self-closing options element has no children, so only attribute data is set.
            // Encoding, QualityRange and BitrateRange keep whatever values the constructor gave
            // them.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@ResolutionsAvailable = ((global::Ion.Services.Web.OnVif.Common.VideoResolution2[])ShrinkArray(resolutions, resolutionsCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution2), true));
                o.@GovLengthRange = ((int[])ShrinkArray(govLengthRange, govLengthRangeCount, typeof(int), true));
                o.@FrameRatesSupported = ((float[])ShrinkArray(frameRates, frameRatesCount, typeof(float), true));
                o.@ProfilesSupported = ((string[])ShrinkArray(profiles, profilesCount, typeof(string), true));
                o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true));
                o.@Any = ((System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // ReadElementString returns the element's text and moves the reader past its
                    // end tag. For that reason the MoveToContent at the bottom of the loop starts
                    // from the next sibling.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id11_Encoding) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Encoding = ((string)Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id12_QualityRange) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@QualityRange = Read2_FloatRange(false, true);
                        paramsRead[1] = true;
                    }
                    else if (((object) Reader.LocalName == (object)id13_ResolutionsAvailable) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        resolutions = (global::Ion.Services.Web.OnVif.Common.VideoResolution2[])EnsureArrayIndex(resolutions, resolutionsCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution2));
                        resolutions[resolutionsCount++] = Read3_VideoResolution2(false, true);
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id14_BitrateRange) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@BitrateRange = Read4_IntRange(false, true);
                        paramsRead[3] = true;
                    }
                    else {
                        anyElements = (System.Xml.XmlElement[])EnsureArrayIndex(anyElements, anyElementsCount, typeof(System.Xml.XmlElement));
                        anyElements[anyElementsCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Non-element content, such as text directly inside the options element, is
                    // reported as unknown together with the list of expected element names.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:QualityRange, http://www.onvif.org/ver10/schema:ResolutionsAvailable, http://www.onvif.org/ver10/schema:BitrateRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims every collected array to its count. An array that was never allocated becomes
            // null.
            o.@ResolutionsAvailable = ((global::Ion.Services.Web.OnVif.Common.VideoResolution2[])ShrinkArray(resolutions, resolutionsCount, typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution2), true));
            o.@GovLengthRange = ((int[])ShrinkArray(govLengthRange, govLengthRangeCount, typeof(int), true));
            o.@FrameRatesSupported = ((float[])ShrinkArray(frameRates, frameRatesCount, typeof(float), true));
            o.@ProfilesSupported = ((string[])ShrinkArray(profiles, profilesCount, typeof(string), true));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true));
            o.@Any = ((System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an integer range whose Min and Max children are converted with XmlConvert.ToInt32.
        /// Attributes, other child elements and repeats of Min or Max are all reported as unknown.
        /// A missing child leaves its property at the value the constructor set.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.IntRange Read4_IntRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object) xsiType.Name == (object)id15_IntRange && (object) xsiType.Namespace == (object)id6_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.IntRange o;
            o = new global::Ion.Services.Web.OnVif.Common.IntRange();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing range element such as an empty BitrateRange returns an object with
            // neither Min nor Max read.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id16_Min) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // XmlConvert.ToInt32 throws on text that is not an integer or does not fit
                        // in Int32. For example, "3000000000" overflows, and the exception ends
                        // the whole read.
                        o.@Min = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id17_Max) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Max = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one resolution, converting its Width and Height children with XmlConvert.ToInt32.
        /// Unlike the range readers, it keeps unknown attributes in AnyAttr, and it keeps unknown
        /// or repeated child elements in Any instead of reporting them.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.VideoResolution2 Read3_VideoResolution2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object) xsiType.Name == (object)id18_VideoResolution2 && (object) xsiType.Namespace == (object)id6_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.VideoResolution2 o;
            o = new global::Ion.Services.Web.OnVif.Common.VideoResolution2();
            System.Xml.XmlElement[] anyElements = null;
            int anyElementsCount = 0;
            System.Xml.XmlAttribute[] anyAttributes = null;
            int anyAttributesCount = 0;
            bool[] paramsRead = new bool[4];
            // Every attribute that is not a namespace declaration is captured rather than
            // reported, so extension attributes on a resolution are preserved.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                        ParseWsdlArrayType(attr);
                        anyAttributes = (System.Xml.XmlAttribute[])EnsureArrayIndex(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute));
                        anyAttributes[anyAttributesCount++] = ((System.Xml.XmlAttribute)attr);
                }
            }
            o.@Any = ((System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true));
                o.@Any = ((System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // For example, a Width child of 1920 and a Height child of 1080 set Width 1920
                    // and Height 1080. A second Width fails the paramsRead guard and lands in Any.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id19_Width) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Width = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id20_Height) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Height = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        anyElements = (System.Xml.XmlElement[])EnsureArrayIndex(anyElements, anyElementsCount, typeof(System.Xml.XmlElement));
                        anyElements[anyElementsCount++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])ShrinkArray(anyAttributes, anyAttributesCount, typeof(System.Xml.XmlAttribute), true));
            o.@Any = ((System.Xml.XmlElement[])ShrinkArray(anyElements, anyElementsCount, typeof(System.Xml.XmlElement), true));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Same structure as Read4_IntRange, but Min and Max are parsed with XmlConvert.ToSingle.
        /// For example, a QualityRange with Min 0 and Max 100 gives a FloatRange of 0 to 100.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.FloatRange Read2_FloatRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object) xsiType.Name == (object)id21_FloatRange && (object) xsiType.Namespace == (object)id6_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.FloatRange o;
            o = new global::Ion.Services.Web.OnVif.Common.FloatRange();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id16_Min) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        // XmlConvert.ToSingle accepts the XML Schema float forms, including INF
                        // and NaN, and it ignores the current culture.
                        o.@Min = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id17_Max) && ((object) Reader.NamespaceURI == (object)id6_Item)) {
                        o.@Max = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No callbacks are registered. Every type is read by the explicit Read methods in this
        /// class.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Each id field holds the name-table instance of an element, attribute, type or namespace
        /// name that is compared above. The fields stay null until InitIDs runs, and every
        /// reference comparison depends on that having happened.
        /// </summary>
        string id3_Item;
        string id18_VideoResolution2;
        string id2_Item;
        string id5_Item;
        string id19_Width;
        string id14_BitrateRange;
        string id9_ProfilesSupported;
        string id8_FrameRatesSupported;
        string id20_Height;
        string id12_QualityRange;
        string id16_Min;
        string id6_Item;
        string id13_ResolutionsAvailable;
        string id1_Item;
        string id10_ConstantBitRateSupported;
        string id7_GovLengthRange;
        string id11_Encoding;
        string id15_IntRange;
        string id4_Options;
        string id21_FloatRange;
        string id17_Max;

        /// <summary>
        /// The base reader calls InitIDs once it has a reader. NameTable.Add returns the already
        /// stored instance when the name is present, so these fields end up as the same string
        /// objects the reader returns for matching names.
        /// </summary>
        protected override void InitIDs() {
            id3_Item = Reader.NameTable.Add("");
            id18_VideoResolution2 = Reader.NameTable.Add("VideoResolution2");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/media/wsdl");
            id5_Item = Reader.NameTable.Add("VideoEncoder2ConfigurationOptions");
            id19_Width = Reader.NameTable.Add("Width");
            id14_BitrateRange = Reader.NameTable.Add("BitrateRange");
            id9_ProfilesSupported = Reader.NameTable.Add("ProfilesSupported");
            id8_FrameRatesSupported = Reader.NameTable.Add("FrameRatesSupported");
            id20_Height = Reader.NameTable.Add("Height");
            id12_QualityRange = Reader.NameTable.Add("QualityRange");
            id16_Min = Reader.NameTable.Add("Min");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id13_ResolutionsAvailable = Reader.NameTable.Add("ResolutionsAvailable");
            id1_Item = Reader.NameTable.Add("GetVideoEncoderConfigurationOptionsResponse");
            id10_ConstantBitRateSupported = Reader.NameTable.Add("ConstantBitRateSupported");
            id7_GovLengthRange = Reader.NameTable.Add("GovLengthRange");
            id11_Encoding = Reader.NameTable.Add("Encoding");
            id15_IntRange = Reader.NameTable.Add("IntRange");
            id4_Options = Reader.NameTable.Add("Options");
            id21_FloatRange = Reader.NameTable.Add("FloatRange");
            id17_Max = Reader.NameTable.Add("Max");
        }
    }

    /// <summary>
    /// Base serializer for this response. CreateReader and CreateWriter give the base XmlSerializer
    /// a fresh reader or writer on every call, so no parsing or writing state carries over between
    /// calls.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetVideoEncoderConfigurationOptionsResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetVideoEncoderConfigurationOptionsResponse();
        }
    }
}
