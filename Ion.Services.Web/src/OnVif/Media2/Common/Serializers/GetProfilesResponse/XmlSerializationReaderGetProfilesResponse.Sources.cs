/*
 * Builds typed video, audio and lens configuration objects from an XmlReader sitting on each
 * object's start tag, as private steps of the larger XmlSerializationReader partial class. Every
 * object reader follows the same path: an optional xsi:type check and nil check, then the
 * attributes, then either the empty-element shortcut or a loop over child elements that ends with
 * ReadEndElement. Nested types are read by calling the matching ReadNN method for a child element,
 * so VideoSourceConfiguration descends through Read81_Item, Read80_Item, Read77_LensDescription
 * and Read79_SceneOrientation. The methods share the base class Reader, its Document (used to
 * capture unmatched nodes) and the id fields that are compared by reference against reader names.
 * Each method expects the reader on the element's start tag and, once it returns, the reader is
 * past that element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse {
    public partial class XmlSerializationReaderGetProfilesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Reads one VideoRateControl2 element. ConstantBitRate comes from an attribute, and
        /// FrameRateLimit and BitrateLimit come from child elements. Anything else is kept in
        /// AnyAttr or Any rather than dropped. isNullable lets an xsi:nil element yield null, and
        /// checkType turns an xsi:type naming another type into an error.
        /// </summary>
        private VideoRateControl2 Read68_VideoRateControl2(bool isNullable, bool checkType) {
            // The xsi:type attribute is read first, while the reader still sits on the start tag
            // and before the attribute loop moves it.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            // Only a caller that passes isNullable true gets xsi:nil handling; with false, nil is
            // not treated specially here.
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                // Only the exact type name in the id21_Item namespace passes, so with checkType
                // true the element must carry no xsi:type or exactly this one.
                if (((xsiType.Name != this.id116_VideoRateControl2) 
                            || (xsiType.Namespace != this.id21_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            // ReadNull has already consumed the whole nil element, so returning null leaves the
            // reader on the following node.
            if ((isNull == true)) {
                return null;
            }
            VideoRateControl2 o = new VideoRateControl2();
            // a_0 and ca_0 collect unmatched child elements, and paa_0 and pca_0 collect unmatched
            // attributes. Each count is the next free slot in its array.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] paa_0 = null;
            int pca_0 = 0;
            // paris records which single-valued members have already been filled. A repeated
            // attribute or element then does not overwrite the first value; it falls through to
            // the catch-all branch instead.
            System.Collections.Generic.List<string> paris = new System.Collections.Generic.List<string>();
            while (Reader.MoveToNextAttribute()) {
                // Names are compared by reference, not by string content, which only matches when
                // the id fields hold the same atomized strings that the reader's name table
                // returns.
                if (!paris.Contains("ConstantBitRate") && ((object)(Reader.LocalName) == (object)(this.id117_ConstantBitRate)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0; any other text throws a
                    // FormatException and aborts the whole read.
                    o.ConstantBitRate = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    // The Specified flag is set only when the attribute is present, so a consumer
                    // can tell an explicit false from an absent attribute.
                    o.ConstantBitRateSpecified = true;
                    paris.Add("ConstantBitRate");
                }
                else {
                    // Namespace declarations are skipped. Every other unmatched attribute,
                    // including a second ConstantBitRate, is captured as an XmlAttribute for
                    // AnyAttr.
                    if ((IsXmlnsAttribute(Reader.Name) == false)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        // Gives the base reader a chance to handle the attribute if it is a WSDL
                        // arrayType attribute, before it is stored.
                        this.ParseWsdlArrayType(attr);
                        // EnsureArrayIndex returns the same array while there is room at pca_0 and
                        // a larger copy once it is full, so the result must be reassigned before
                        // storing.
                        paa_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paa_0, pca_0, typeof(System.Xml.XmlAttribute))));
                        paa_0[pca_0++] = attr;
                    }
                }
            }
            ((VideoRateControl2)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ((VideoRateControl2)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_0, pca_0, typeof(System.Xml.XmlAttribute), true)));
            // Returns from the attributes to the element node, where IsEmptyElement and
            // ReadStartElement below are meaningful.
            Reader.MoveToElement();
            // A self-closing element has no children, so Skip consumes it whole. Any stays null
            // because ShrinkArray with true returns null when nothing was collected.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                ((VideoRateControl2)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_0, pca_0, typeof(System.Xml.XmlAttribute), true)));
                ((VideoRateControl2)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            // ReadStartElement steps inside the element, and MoveToContent skips whitespace,
            // comments and processing instructions to the first child or to the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations1 and readerCount1 feed CheckReaderCount, which checks that the
            // reader keeps advancing, so a node that is never consumed raises an error instead of
            // looping forever.
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            // The loop ends at this element's end tag, or at None if the input runs out.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Children may come in any order. Each known name is accepted once and matched
                    // in the id21_Item namespace, while the attribute above was matched in
                    // id3_Item.
                    if (!paris.Contains("FrameRateLimit") && ((object)(Reader.LocalName) == (object)(this.id118_FrameRateLimit)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // ToSingle parses invariant-culture text, so 25.5 reads as 25.5 on any
                        // locale and INF or NaN are accepted, while 25,5 throws.
                        o.FrameRateLimit = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paris.Add("FrameRateLimit");
                    }
                    else {
                        if (!paris.Contains("BitrateLimit") && ((object)(Reader.LocalName) == (object)(this.id119_BitrateLimit)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                            // ToInt32 throws on text outside the Int32 range, so a BitrateLimit of
                            // 4294967295 fails the read rather than wrapping.
                            o.BitrateLimit = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paris.Add("BitrateLimit");
                        }
                        else {
                            // Any other element, including a repeated FrameRateLimit or
                            // BitrateLimit, is appended here and ends up in Any.
                            a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                            // ReadXmlNode consumes the whole child subtree and returns it as a
                            // node of the shared Document.
                            a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Text, CDATA and other non-element content is handed to UnknownNode together
                    // with the expected names. UnknownNode consumes it, and it is not stored on
                    // the object.
                    UnknownNode(((VideoRateControl2)o), "http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/schema:BitrateLimit");
                }
                // Moving to content before the check lets the loop condition see the next child or
                // the end tag rather than whitespace.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ((VideoRateControl2)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_0, pca_0, typeof(System.Xml.XmlAttribute), true)));
            ((VideoRateControl2)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing tag so the caller resumes on the node after this element; Any
            // and AnyAttr were trimmed to their exact counts just before.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads VideoResolution2 with Width and Height children. It has no known attributes, so
        /// every non-namespace attribute goes to AnyAttr.
        /// </summary>
        private VideoResolution2 Read67_VideoResolution2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                // Only the exact type name in the id21_Item namespace is accepted when checkType
                // is true.
                if (((xsiType.Name != this.id120_VideoResolution2) 
                            || (xsiType.Namespace != this.id21_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            VideoResolution2 o = new VideoResolution2();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] paa_2 = null;
            int pca_2 = 0;
            // For two Width elements holding 640 and then 800, the first sets Width to 640 and
            // marks it in paris. The second is kept in Any, so Width stays 640.
            System.Collections.Generic.List<string> paris = new System.Collections.Generic.List<string>();
            while (Reader.MoveToNextAttribute()) {
                // With no typed attributes to match, this branch handles every attribute except
                // namespace declarations.
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    paa_2 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paa_2, pca_2, typeof(System.Xml.XmlAttribute))));
                    paa_2[pca_2++] = attr;
                }
            }
            ((VideoResolution2)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ((VideoResolution2)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing element, Width and Height are never assigned, and nothing on the
            // object records that they were absent.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                ((VideoResolution2)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
                ((VideoResolution2)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paris.Contains("Width") && ((object)(Reader.LocalName) == (object)(this.id121_Width)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // ReadElementString returns the text and moves past the end tag. An
                        // element holding child elements, or non-numeric text, makes the read
                        // throw.
                        o.Width = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paris.Add("Width");
                    }
                    else {
                        if (!paris.Contains("Height") && ((object)(Reader.LocalName) == (object)(this.id122_Height)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                            o.Height = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paris.Add("Height");
                        }
                        else {
                            // Unmatched or repeated children are stored as raw XmlElement nodes,
                            // growing a_2 as needed.
                            a_2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                            a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Non-element content is consumed by UnknownNode and not kept.
                    UnknownNode(((VideoResolution2)o), "http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                Reader.MoveToContent();
                // Confirms that the reader advanced during this iteration.
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            ((VideoResolution2)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
            ((VideoResolution2)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            // Leaves the reader after this element's end tag for the caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads AudioSourceConfiguration. token comes from an attribute, Name, UseCount and
        /// SourceToken come from child elements, and unmatched nodes are kept in AnyAttr and Any.
        /// </summary>
        private AudioSourceConfiguration Read66_AudioSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((xsiType.Name != this.id123_AudioSourceConfiguration) 
                            || (xsiType.Namespace != this.id21_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            AudioSourceConfiguration o = new AudioSourceConfiguration();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] paa_2 = null;
            int pca_2 = 0;
            System.Collections.Generic.List<string> paris = new System.Collections.Generic.List<string>();
            while (Reader.MoveToNextAttribute()) {
                // Only the first token attribute in the id3_Item namespace is taken; any other
                // attribute is captured for AnyAttr.
                if ((((paris.Contains("token") == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id6_token))) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // token is copied as raw text with no conversion, so an empty attribute value
                    // gives an empty string.
                    o.token = Reader.Value;
                    paris.Add("token");
                }
                else {
                    if ((IsXmlnsAttribute(Reader.Name) == false)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        this.ParseWsdlArrayType(attr);
                        paa_2 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paa_2, pca_2, typeof(System.Xml.XmlAttribute))));
                        paa_2[pca_2++] = attr;
                    }
                }
            }
            ((AudioSourceConfiguration)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ((AudioSourceConfiguration)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                ((AudioSourceConfiguration)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
                ((AudioSourceConfiguration)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paris.Contains("Name") && ((object)(Reader.LocalName) == (object)(this.id8_Name)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // Name is taken as a plain string, and an empty Name element gives an
                        // empty string.
                        o.Name = Reader.ReadElementString();
                        paris.Add("Name");
                    }
                    else {
                        if (!paris.Contains("UseCount") && ((object)(Reader.LocalName) == (object)(this.id22_UseCount)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                            // UseCount text such as 3 becomes 3, and text like three or 3.0 throws
                            // a FormatException.
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paris.Add("UseCount");
                        }
                        else {
                            if (!paris.Contains("SourceToken") && ((object)(Reader.LocalName) == (object)(this.id124_SourceToken)) 
                                            && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                                // SourceToken is copied as text, like Name.
                                o.SourceToken = Reader.ReadElementString();
                                paris.Add("SourceToken");
                            }
                            else {
                                // Elements other than the three known names, or repeats of them,
                                // go to Any as raw XML.
                                a_2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                                a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                            }
                        }
                    }
                }
                else {
                    // The expected-name list passed here only shapes the report for the unknown
                    // node; the node is still consumed.
                    UnknownNode(((AudioSourceConfiguration)o), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount," +
                            " http://www.onvif.org/ver10/schema:SourceToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            ((AudioSourceConfiguration)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
            ((AudioSourceConfiguration)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing tag after the loop has reached it.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads VideoSourceConfiguration. It handles token, Name, UseCount and SourceToken the
        /// same way as the audio reader, plus Bounds and Extension child objects that are read by
        /// nested calls.
        /// </summary>
        private VideoSourceConfiguration Read82_VideoSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((xsiType.Name != this.id125_VideoSourceConfiguration) 
                            || (xsiType.Namespace != this.id21_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            VideoSourceConfiguration o = new VideoSourceConfiguration();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] paa_2 = null;
            int pca_2 = 0;
            System.Collections.Generic.List<string> paris = new System.Collections.Generic.List<string>();
            while (Reader.MoveToNextAttribute()) {
                // Same single-use token match as the audio reader; repeats fall through to
                // AnyAttr.
                if (!paris.Contains("token") && ((object)(Reader.LocalName) == (object)(this.id6_token)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.token = Reader.Value;
                    paris.Add("token");
                }
                else {
                    if ((IsXmlnsAttribute(Reader.Name) == false)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        this.ParseWsdlArrayType(attr);
                        paa_2 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paa_2, pca_2, typeof(System.Xml.XmlAttribute))));
                        paa_2[pca_2++] = attr;
                    }
                }
            }
            ((VideoSourceConfiguration)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
            ((VideoSourceConfiguration)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element returns with Bounds and Extension unset and with Any left
            // null.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                ((VideoSourceConfiguration)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
                ((VideoSourceConfiguration)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paris.Contains("Name") && ((object)(Reader.LocalName) == (object)(this.id8_Name)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        o.Name = Reader.ReadElementString();
                        paris.Add("Name");
                    }
                    else {
                        if (!paris.Contains("UseCount") && ((object)(Reader.LocalName) == (object)(this.id22_UseCount)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paris.Add("UseCount");
                        }
                        else {
                            if (!paris.Contains("SourceToken") && ((object)(Reader.LocalName) == (object)(this.id124_SourceToken)) 
                                            && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                                o.SourceToken = Reader.ReadElementString();
                                paris.Add("SourceToken");
                            }
                            else {
                                if (!paris.Contains("Bounds") && ((object)(Reader.LocalName) == (object)(this.id126_Bounds)) 
                                                && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                                    // Bounds is handed to Read71_IntRectangle with isNullable
                                    // false and checkType true, and is marked in paris so that a
                                    // second Bounds lands in Any.
                                    o.Bounds = this.Read71_IntRectangle(false, true);
                                    paris.Add("Bounds");
                                }
                                else {
                                    if (!paris.Contains("Extension") && ((object)(Reader.LocalName) == (object)(this.id34_Extension)) 
                                                    && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                                        // Extension is read by Read81_Item, which starts the
                                        // VideoSourceConfigurationExtension chain.
                                        o.Extension = this.Read81_Item(false, true);
                                        paris.Add("Extension");
                                    }
                                    else {
                                        // Elements matching none of the five known names, or
                                        // repeating one, are kept in Any.
                                        a_4 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement))));
                                        a_4[ca_4++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element content between children is consumed by UnknownNode and dropped.
                    UnknownNode(((VideoSourceConfiguration)o), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount," +
                            " http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:Bounds, http://www" +
                            ".onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                // Guards against a loop iteration that consumed nothing.
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            ((VideoSourceConfiguration)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_2, pca_2, typeof(System.Xml.XmlAttribute), true)));
            ((VideoSourceConfiguration)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
            // Finishes on the element's end tag.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads VideoSourceConfigurationExtension. Unlike the readers above, it has nothing to
        /// collect unmatched nodes into, so unknown attributes and elements are handed to
        /// UnknownNode and discarded.
        /// </summary>
        private VideoSourceConfigurationExtension Read81_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((xsiType.Name != this.id127_Item) 
                            || (xsiType.Namespace != this.id21_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            VideoSourceConfigurationExtension o = new VideoSourceConfigurationExtension();
            System.Collections.Generic.List<string> paris = new System.Collections.Generic.List<string>();
            while (Reader.MoveToNextAttribute()) {
                // Every non-namespace attribute is reported through UnknownNode, and none is kept
                // because this method has no attribute array.
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((VideoSourceConfigurationExtension)o));
                }
            }
            Reader.MoveToElement();
            // An empty element returns an object whose Rotate and Extension are left unset.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paris.Contains("Rotate") && ((object)(Reader.LocalName) == (object)(this.id128_Rotate)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // Rotate is read by Read74_Rotate once. A second Rotate is not stored and
                        // reaches UnknownNode.
                        o.Rotate = this.Read74_Rotate(false, true);
                        paris.Add("Rotate");
                    }
                    else {
                        if (!paris.Contains("Extension") && ((object)(Reader.LocalName) == (object)(this.id34_Extension)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                            // The nested Extension is read by Read80_Item, the next level of the
                            // chain.
                            o.Extension = this.Read80_Item(false, true);
                            paris.Add("Extension");
                        }
                        else {
                            // Unrecognised elements, including repeats of Rotate or Extension, are
                            // consumed and dropped here, whereas the other readers keep them in
                            // Any.
                            UnknownNode(((VideoSourceConfigurationExtension)o), "http://www.onvif.org/ver10/schema:Rotate, http://www.onvif.org/ver10/schema:" +
                                    "Extension");
                        }
                    }
                }
                else {
                    // Non-element content is handled the same way as unknown elements.
                    UnknownNode(((VideoSourceConfigurationExtension)o), "http://www.onvif.org/ver10/schema:Rotate, http://www.onvif.org/ver10/schema:Ex" +
                            "tension");
                }
                Reader.MoveToContent();
                // Stops the loop from spinning if nothing was consumed.
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Consumes the extension's end tag.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads VideoSourceConfigurationExtension2. It collects any number of LensDescription
        /// children into an array, takes at most one SceneOrientation, and keeps other elements in
        /// Any; attributes are reported and discarded.
        /// </summary>
        private VideoSourceConfigurationExtension2 Read80_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((xsiType.Name != this.id129_Item) 
                            || (xsiType.Namespace != this.id21_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            VideoSourceConfigurationExtension2 o = new VideoSourceConfigurationExtension2();
            // a_6 collects LensDescription objects and a_7 collects unmatched elements. Both are
            // trimmed with ShrinkArray at each exit so the array lengths equal their counts.
            LensDescription[] a_6 = null;
            int ca_6 = 0;
            System.Xml.XmlElement[] a_7 = null;
            int ca_7 = 0;
            System.Collections.Generic.List<string> paris = new System.Collections.Generic.List<string>();
            while (Reader.MoveToNextAttribute()) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    // Attributes have nowhere to be stored here and are discarded through
                    // UnknownNode.
                    UnknownNode(((VideoSourceConfigurationExtension2)o));
                }
            }
            Reader.MoveToElement();
            // An empty element gets null LensDescription and Any, since ShrinkArray with true
            // returns null when nothing was collected.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                ((VideoSourceConfigurationExtension2)o).LensDescription = ((LensDescription[])(this.ShrinkArray(a_6, ca_6, typeof(LensDescription), true)));
                ((VideoSourceConfigurationExtension2)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // LensDescription has no paris check because it repeats; three LensDescription
                    // children give ca_6 of 3 and a three-element array.
                    if (((object)(Reader.LocalName) == (object)(this.id130_LensDescription) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item)))) {
                        a_6 = ((LensDescription[])(this.EnsureArrayIndex(a_6, ca_6, typeof(LensDescription))));
                        // Each item is read by Read77_LensDescription, which consumes the child
                        // element up to its end tag before the loop continues.
                        a_6[ca_6++] = this.Read77_LensDescription(false, true);
                    }
                    else {
                        if (!paris.Contains("SceneOrientation") && ((object)(Reader.LocalName) == (object)(this.id131_SceneOrientation)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                            // SceneOrientation is read once by Read79_SceneOrientation, and a
                            // second one lands in Any as raw XML.
                            o.SceneOrientation = this.Read79_SceneOrientation(false, true);
                            paris.Add("SceneOrientation");
                        }
                        else {
                            // Elements other than LensDescription and SceneOrientation are kept in
                            // Any in document order.
                            a_7 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlElement))));
                            a_7[ca_7++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Non-element content is consumed by UnknownNode and dropped.
                    UnknownNode(((VideoSourceConfigurationExtension2)o), "http://www.onvif.org/ver10/schema:LensDescription, http://www.onvif.org/ver10/" +
                            "schema:SceneOrientation");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            ((VideoSourceConfigurationExtension2)o).LensDescription = ((LensDescription[])(this.ShrinkArray(a_6, ca_6, typeof(LensDescription), true)));
            ((VideoSourceConfigurationExtension2)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true)));
            // Reached only after both arrays are trimmed; consumes the end tag.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads SceneOrientation, with Mode as an enumeration and Orientation as a string. Like
        /// Read81_Item, it discards unknown attributes and elements instead of keeping them.
        /// </summary>
        private SceneOrientation Read79_SceneOrientation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((xsiType.Name != this.id131_SceneOrientation) 
                            || (xsiType.Namespace != this.id21_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            SceneOrientation o = new SceneOrientation();
            System.Collections.Generic.List<string> paris = new System.Collections.Generic.List<string>();
            while (Reader.MoveToNextAttribute()) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    // Attributes are reported and dropped, since the method has no attribute
                    // array.
                    UnknownNode(((SceneOrientation)o));
                }
            }
            Reader.MoveToElement();
            // A self-closing element returns with Mode and Orientation unset.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paris.Contains("Mode") && ((object)(Reader.LocalName) == (object)(this.id84_Mode)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // The Mode text goes through Read78_SceneOrientationMode, so anything
                        // other than the two exact constants aborts the read with an exception.
                        o.Mode = this.Read78_SceneOrientationMode(Reader.ReadElementString());
                        paris.Add("Mode");
                    }
                    else {
                        if (!paris.Contains("Orientation") && ((object)(Reader.LocalName) == (object)(this.id132_Orientation)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                            // Orientation is copied as free text with no validation.
                            o.Orientation = Reader.ReadElementString();
                            paris.Add("Orientation");
                        }
                        else {
                            // Unknown or repeated elements are consumed and not kept.
                            UnknownNode(((SceneOrientation)o), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Orie" +
                                    "ntation");
                        }
                    }
                }
                else {
                    UnknownNode(((SceneOrientation)o), "http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Orientation");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            // Consumes the SceneOrientation end tag.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps the element text to SceneOrientationMode by exact, case-sensitive comparison with
        /// no trimming, so manual, or MANUAL with surrounding spaces, throws.
        /// </summary>
        private SceneOrientationMode Read78_SceneOrientationMode(string s) {
            switch (s) {
                case "MANUAL":
                    return SceneOrientationMode.MANUAL;
                case "AUTO":
                    return SceneOrientationMode.AUTO;
                default:
                    // CreateUnknownConstantException builds an error naming the bad text and the
                    // enum type, and the error is thrown here rather than returned.
                    throw this.CreateUnknownConstantException(s, typeof(SceneOrientationMode));
            }
        }
        
        /// <summary>
        /// Reads LensDescription. FocalLength comes from an attribute, and the children are an
        /// optional Offset, any number of Projection elements and an optional XFactor. Unmatched
        /// nodes are kept in Any and AnyAttr.
        /// </summary>
        private LensDescription Read77_LensDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((xsiType.Name != this.id130_LensDescription) 
                            || (xsiType.Namespace != this.id21_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            LensDescription o = new LensDescription();
            // a_6 collects LensProjection objects for Projection, a_7 collects unmatched elements,
            // and paa_6 collects unmatched attributes.
            LensProjection[] a_6 = null;
            int ca_6 = 0;
            System.Xml.XmlElement[] a_7 = null;
            int ca_7 = 0;
            System.Xml.XmlAttribute[] paa_6 = null;
            int pca_6 = 0;
            System.Collections.Generic.List<string> paris = new System.Collections.Generic.List<string>();
            while (Reader.MoveToNextAttribute()) {
                if (!paris.Contains("FocalLength") && ((object)(Reader.LocalName) == (object)(this.id133_FocalLength)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    // FocalLength uses ToSingle, and FocalLengthSpecified records that it was
                    // present; an attribute value of 4.5 sets both the value and the flag.
                    o.FocalLength = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.FocalLengthSpecified = true;
                    paris.Add("FocalLength");
                }
                else {
                    if ((IsXmlnsAttribute(Reader.Name) == false)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        this.ParseWsdlArrayType(attr);
                        paa_6 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paa_6, pca_6, typeof(System.Xml.XmlAttribute))));
                        paa_6[pca_6++] = attr;
                    }
                }
            }
            ((LensDescription)o).Projection = ((LensProjection[])(this.ShrinkArray(a_6, ca_6, typeof(LensProjection), true)));
            ((LensDescription)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true)));
            ((LensDescription)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_6, pca_6, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                // A self-closing element leaves Offset and XFactor unassigned and returns
                // Projection, Any and AnyAttr as null when nothing was collected.
                Reader.Skip();
                ((LensDescription)o).Projection = ((LensProjection[])(this.ShrinkArray(a_6, ca_6, typeof(LensProjection), true)));
                ((LensDescription)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_6, pca_6, typeof(System.Xml.XmlAttribute), true)));
                ((LensDescription)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paris.Contains("Offset") && ((object)(Reader.LocalName) == (object)(this.id134_Offset)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                        // Offset is read by Read75_LensOffset once; a repeat goes to Any.
                        o.Offset = this.Read75_LensOffset(false, true);
                        paris.Add("Offset");
                    }
                    else {
                        // Projection repeats, so it has no paris entry, and each occurrence is
                        // appended through Read76_LensProjection.
                        if (((object)(Reader.LocalName) == (object)(this.id135_Projection) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item)))) {
                            a_6 = ((LensProjection[])(this.EnsureArrayIndex(a_6, ca_6, typeof(LensProjection))));
                            a_6[ca_6++] = this.Read76_LensProjection(false, true);
                        }
                        else {
                            if (!paris.Contains("XFactor") && ((object)(Reader.LocalName) == (object)(this.id136_XFactor)) 
                                            && ((object)(Reader.NamespaceURI) == (object)(this.id21_Item))) {
                                // XFactor text such as 1.5 becomes 1.5, and a second XFactor is
                                // kept in Any rather than replacing it.
                                o.XFactor = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                                paris.Add("XFactor");
                            }
                            else {
                                // Elements other than Offset, Projection and XFactor are kept in
                                // Any as raw XML.
                                a_7 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlElement))));
                                a_7[ca_7++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                            }
                        }
                    }
                }
                else {
                    // Non-element content between children is consumed and dropped.
                    UnknownNode(((LensDescription)o), "http://www.onvif.org/ver10/schema:Offset, http://www.onvif.org/ver10/schema:Projec" +
                            "tion, http://www.onvif.org/ver10/schema:XFactor");
                }
                Reader.MoveToContent();
                // Confirms that the reader advanced during this iteration.
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            ((LensDescription)o).Projection = ((LensProjection[])(this.ShrinkArray(a_6, ca_6, typeof(LensProjection), true)));
            ((LensDescription)o).AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paa_6, pca_6, typeof(System.Xml.XmlAttribute), true)));
            ((LensDescription)o).Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true)));
            // Consumes the LensDescription end tag so Read80_Item can continue with the next
            // sibling.
            ReadEndElement();
            return o;
        }
    }
}
