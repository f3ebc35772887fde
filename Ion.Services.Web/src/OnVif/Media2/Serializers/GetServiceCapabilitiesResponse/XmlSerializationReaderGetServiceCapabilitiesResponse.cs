/*
 * Reads an ONVIF Media2 GetServiceCapabilitiesResponse XML element into an object graph. Read6
 * checks the root element and passes it to Read5. Read5 builds the response and hands its
 * Capabilities child to Read4. Read4 reads boolean attributes and passes ProfileCapabilities and
 * StreamingCapabilities children to Read2 and Read3. Names are compared by reference against
 * strings that InitIDs adds to the reader's name table, so InitIDs must run before any Read
 * method; unrecognized attributes and child elements on the capability types are kept in AnyAttr
 * and Any. The serializer classes and XmlSerializerContract expose this reader and a matching
 * writer through the XmlSerializer machinery.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using Ion.Services.Web.OnVif.Media2.Common;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetServiceCapabilitiesResponse
{
    /// <summary>
    /// Turns the XmlReader position into GetServiceCapabilitiesResponse objects, one method per
    /// type in the graph, each consuming exactly its own element from start tag to end tag.
    /// </summary>
    public class XmlSerializationReaderGetServiceCapabilitiesResponse : XmlSerializationReader
    {
        /// <summary>
        /// Each id field holds the name-table instance of one local name or namespace; the (object)
        /// casts below compare references, which is only valid because the reader returns names
        /// from the same table these were added to.
        /// </summary>
        string id20_AutoStartMulticast;
        string id12_SourceMask;
        string id19_RTSPWebSocketUri;
        string id22_ConfigurationsSupported;
        /// <summary>
        /// The Media2 wsdl namespace URI; every recognized child element and every accepted
        /// xsi:type must be in it.
        /// </summary>
        string id2_Item;
        string id5_Capabilities2;
        string id8_VideoSourceMode;
        string id15_RTSPStreaming;
        string id6_SnapshotUri;
        string id16_RTPMulticast;
        string id11_Mask;
        string id4_Capabilities;
        string id1_GetServiceCapabilitiesResponse;
        string id9_OSD;
        string id10_TemporaryOSDText;
        string id21_MaximumNumberOfProfiles;
        string id17_RTP_RTSP_TCP;
        /// <summary>
        /// Compared as the namespace of every recognized attribute and as the accepted xsi:type
        /// name on the response root.
        /// </summary>
        string id3_Item;
        string id14_StreamingCapabilities;
        string id13_ProfileCapabilities;
        string id18_NonAggregateControl;
        string id7_Rotation;

        /// <summary>
        /// Entry point reached through Deserialize; returns null when the first content node is not
        /// an element, after passing it to UnknownNode.
        /// </summary>
        public object Read6_GetServiceCapabilitiesResponse()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Any other root element name or namespace throws instead of being skipped, so a
                // mismatched document fails here.
                if (((object)Reader.LocalName == (object)id1_GetServiceCapabilitiesResponse) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    o = Read5_GetServiceCapabilitiesResponse(false, true);
                else
                    throw CreateUnknownNodeException();
            }
            else
                UnknownNode(null, "http://www.onvif.org/ver20/media/wsdl:GetServiceCapabilitiesResponse");
            return o;
        }

        /// <summary>
        /// Called with isNullable false, so xsi:nil is never read here; checkType true makes any
        /// xsi:type attribute go through the name check below.
        /// </summary>
        Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse Read5_GetServiceCapabilitiesResponse(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // An absent xsi:type or one matching id3_Item in the wsdl namespace is accepted;
                // every other type name throws.
                if (xsiType == null || ((object)xsiType.Name == (object)id3_Item && (object)xsiType.Namespace == (object)id2_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse o;
            o = new Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse();
            // Single flag so only the first Capabilities element is read; a second one falls
            // through to UnknownNode.
            bool[] paramsRead = new bool[1];
            // The response element has no declared attributes, so every attribute except namespace
            // declarations is reported through UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                    UnknownNode((object)o);
            }
            Reader.MoveToElement();
            // A self-closing element yields a response whose Capabilities stays at its default.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Stops at the closing tag or at end of input, so a truncated document ends the loop
            // instead of spinning.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_Capabilities) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.Capabilities = Read4_Capabilities2(false, true);
                        paramsRead[0] = true;
                    }
                    else
                        UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Capabilities");
                }
                else
                    UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Capabilities");
                Reader.MoveToContent();
                // Gives the base class the iteration count and the reader count captured before
                // the loop, so it can detect an iteration that did not advance the reader.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the caller resumes after this element.
            ReadEndElement();

            return o;
        }
        /// <summary>
        /// Reads the Capabilities element: seven boolean attributes, two known child elements, and
        /// everything else kept in AnyAttr and Any.
        /// </summary>
        Capabilities2 Read4_Capabilities2(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id5_Capabilities2 && (object)xsiType.Namespace == (object)id2_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Capabilities2 o;
            o = new Capabilities2();
            // a_6 and ca_6 collect unknown child elements, a_13 and ca_13 unknown attributes;
            // EnsureArrayIndex grows each array when the count reaches its length and ShrinkArray
            // later trims it to the count.
            XmlElement[] a_6 = null;
            int ca_6 = 0;
            XmlAttribute[] a_13 = null;
            int ca_13 = 0;
            // Slots 0 and 1 track the two child elements and slots 3 to 9 the seven attributes,
            // each member being read at most once.
            bool[] paramsRead = new bool[11];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[3] && ((object)Reader.LocalName == (object)id6_SnapshotUri) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0, so SnapshotUri="1" sets
                    // SnapshotUri to true and SnapshotUriSpecified to true; any other text throws
                    // a FormatException.
                    o.SnapshotUri = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    // The Specified flag records that the attribute was present, since false alone
                    // cannot tell an absent attribute from an explicit false.
                    o.SnapshotUriSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id7_Rotation) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.Rotation = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.RotationSpecified = true;
                    paramsRead[4] = true;
                }
                else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id8_VideoSourceMode) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.VideoSourceMode = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.VideoSourceModeSpecified = true;
                    paramsRead[5] = true;
                }
                else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id9_OSD) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.OSD = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.OSDSpecified = true;
                    paramsRead[6] = true;
                }
                else if (!paramsRead[7] && ((object)Reader.LocalName == (object)id10_TemporaryOSDText) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.TemporaryOSDText = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.TemporaryOSDTextSpecified = true;
                    paramsRead[7] = true;
                }
                else if (!paramsRead[8] && ((object)Reader.LocalName == (object)id11_Mask) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.Mask = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.MaskSpecified = true;
                    paramsRead[8] = true;
                }
                else if (!paramsRead[9] && ((object)Reader.LocalName == (object)id12_SourceMask) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.SourceMask = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.SourceMaskSpecified = true;
                    paramsRead[9] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    XmlAttribute attr = (XmlAttribute)Document.ReadNode(Reader);
                    // Each kept attribute goes through ParseWsdlArrayType before it is appended to
                    // a_13.
                    ParseWsdlArrayType(attr);
                    a_13 = (XmlAttribute[])EnsureArrayIndex(a_13, ca_13, typeof(XmlAttribute));  a_13[ca_13++] = attr;
                }
            }
            // Assigned as soon as attributes are done so the self-closing path below already
            // carries them; a_6 is still empty here.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_6, ca_6, typeof(XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(XmlAttribute), true);
            Reader.MoveToElement();
            // Self-closing Capabilities: no children are read, so ProfileCapabilities and
            // StreamingCapabilities stay null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_6, ca_6, typeof(XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // ProfileCapabilities and StreamingCapabilities are matched only in the wsdl
                    // namespace; the same names in another namespace end up in Any.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id13_ProfileCapabilities) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.ProfileCapabilities = Read2_ProfileCapabilities1(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id14_StreamingCapabilities) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.StreamingCapabilities = Read3_StreamingCapabilities(false, true);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        // Every other child element, including a repeated ProfileCapabilities or
                        // StreamingCapabilities, is read whole as an XmlElement and appended to
                        // Any.
                        a_6 = (XmlElement[])EnsureArrayIndex(a_6, ca_6, typeof(XmlElement));  a_6[ca_6++] = (XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:ProfileCapabilities, http://www.onvif.org/ver20/media/wsdl:StreamingCapabilities");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Reassigned after the loop because children read in the loop may have grown a_6 since
            // the first assignment.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_6, ca_6, typeof(XmlElement), true);
            ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads StreamingCapabilities: five boolean attributes with Specified flags, one string
        /// attribute, and no known child elements.
        /// </summary>
        StreamingCapabilities Read3_StreamingCapabilities(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id14_StreamingCapabilities && (object)xsiType.Namespace == (object)id2_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            StreamingCapabilities o;
            o = new StreamingCapabilities();
            XmlElement[] a_7 = null;
            int ca_7 = 0;
            XmlAttribute[] a_15 = null;
            int ca_15 = 0;
            // Slots 1 to 6 track the six known attributes, each read at most once.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[1] && ((object)Reader.LocalName == (object)id15_RTSPStreaming) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.RTSPStreaming = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.RTSPStreamingSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id16_RTPMulticast) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.RTPMulticast = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.RTPMulticastSpecified = true;
                    paramsRead[2] = true;
                }
                else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id17_RTP_RTSP_TCP) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // Same boolean rule as the others: RTP_RTSP_TCP="false" sets the value false
                    // and the Specified flag true.
                    o.RTP_RTSP_TCP = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.RTP_RTSP_TCPSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id18_NonAggregateControl) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.NonAggregateControl = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.NonAggregateControlSpecified = true;
                    paramsRead[4] = true;
                }
                else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id19_RTSPWebSocketUri) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // The URI is kept as a string normalized by CollapseWhitespace and has no
                    // Specified flag; when the attribute is absent the property keeps its default.
                    o.RTSPWebSocketUri = CollapseWhitespace(Reader.Value);
                    paramsRead[5] = true;
                }
                else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id20_AutoStartMulticast) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.AutoStartMulticast = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.AutoStartMulticastSpecified = true;
                    paramsRead[6] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Unrecognized attributes are kept as XmlAttribute nodes in a_15 and end up in
                    // AnyAttr.
                    XmlAttribute attr = (XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_15 = (XmlAttribute[])EnsureArrayIndex(a_15, ca_15, typeof(XmlAttribute));  a_15[ca_15++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_15, ca_15, typeof(XmlAttribute), true);
            Reader.MoveToElement();
            // Self-closing element: the attribute-derived state is final, so the object is
            // returned without entering the child loop.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_15, ca_15, typeof(XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            // With no declared child elements, every child element is appended to Any and every
            // other node type goes to UnknownNode with an empty list of expected names.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        a_7 = (XmlElement[])EnsureArrayIndex(a_7, ca_7, typeof(XmlElement));  a_7[ca_7++] = (XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, "");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Reassigned so elements appended in the loop are included in the final arrays.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_15, ca_15, typeof(XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(XmlElement), true);
            ReadEndElement();
            return o;
        }
        /// <summary>
        /// Reads ProfileCapabilities: an integer attribute, a whitespace-separated list attribute,
        /// and arbitrary child elements kept in Any.
        /// </summary>
        ProfileCapabilities1 Read2_ProfileCapabilities1(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id13_ProfileCapabilities && (object)xsiType.Namespace == (object)id2_Item)) { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            ProfileCapabilities1 o;
            o = new ProfileCapabilities1();
            XmlElement[] a_3 = null;
            int ca_3 = 0;
            string[] a_5 = null;
            int ca_5 = 0;
            XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            // Slot 1 guards MaximumNumberOfProfiles.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[1] && ((object)Reader.LocalName == (object)id21_MaximumNumberOfProfiles) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    // XmlConvert.ToInt32 parses "8" to 8; non-numeric text or a value outside the
                    // Int32 range throws.
                    o.MaximumNumberOfProfiles = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.MaximumNumberOfProfilesSpecified = true;
                    paramsRead[1] = true;
                }
                else if ((object)Reader.LocalName == (object)id22_ConfigurationsSupported && (object)Reader.NamespaceURI == (object)id3_Item)
                {
                    // Split(null) splits on any whitespace character, so "VideoSource
                    // VideoEncoder" gives two entries, while two consecutive spaces between them
                    // give three entries with an empty middle one, and every entry is kept.
                    string[] vals = Reader.Value.Split(null);
                    for (int i = 0; i < vals.Length; i++)
                    {
                        {
                            a_5 = (string[])EnsureArrayIndex(a_5, ca_5, typeof(string));  a_5[ca_5++] = vals[i];
                        }
                    }
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    XmlAttribute attr = (XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_6 = (XmlAttribute[])EnsureArrayIndex(a_6, ca_6, typeof(XmlAttribute));  a_6[ca_6++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(XmlElement), true);
            // The list is trimmed to its count and assigned before the empty-element check, so a
            // self-closing element still keeps its ConfigurationsSupported tokens.
            o.ConfigurationsSupported = (string[])ShrinkArray(a_5, ca_5, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.ConfigurationsSupported = (string[])ShrinkArray(a_5, ca_5, typeof(string), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            // Child elements are never interpreted here; each one is read as an XmlElement into
            // Any, and other nodes go to UnknownNode.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        a_3 = (XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(XmlElement));  a_3[ca_3++] = (XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, "");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Final assignment of all three arrays after child elements have been read, then the
            // closing tag is consumed.
            o.ConfigurationsSupported = (string[])ShrinkArray(a_5, ca_5, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No id-to-object callbacks are needed for this graph, so nothing is registered.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds each name to the reader's name table and stores the returned instance; the
        /// reference comparisons in the Read methods depend on these exact instances.
        /// </summary>
        protected override void InitIDs()
        {
            id20_AutoStartMulticast = Reader.NameTable.Add(@"AutoStartMulticast");
            id12_SourceMask = Reader.NameTable.Add(@"SourceMask");
            id19_RTSPWebSocketUri = Reader.NameTable.Add(@"RTSPWebSocketUri");
            id22_ConfigurationsSupported = Reader.NameTable.Add(@"ConfigurationsSupported");
            // The namespace string here must match the literal namespaces used in CanDeserialize
            // and the contract keys, or lookups and matches will disagree.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            id5_Capabilities2 = Reader.NameTable.Add(@"Capabilities2");
            id8_VideoSourceMode = Reader.NameTable.Add(@"VideoSourceMode");
            id15_RTSPStreaming = Reader.NameTable.Add(@"RTSPStreaming");
            id6_SnapshotUri = Reader.NameTable.Add(@"SnapshotUri");
            id16_RTPMulticast = Reader.NameTable.Add(@"RTPMulticast");
            id11_Mask = Reader.NameTable.Add(@"Mask");
            id4_Capabilities = Reader.NameTable.Add(@"Capabilities");
            id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add(@"GetServiceCapabilitiesResponse");
            id9_OSD = Reader.NameTable.Add(@"OSD");
            id10_TemporaryOSDText = Reader.NameTable.Add(@"TemporaryOSDText");
            id21_MaximumNumberOfProfiles = Reader.NameTable.Add(@"MaximumNumberOfProfiles");
            id17_RTP_RTSP_TCP = Reader.NameTable.Add(@"RTP_RTSP_TCP");
            id3_Item = Reader.NameTable.Add(@"");
            id14_StreamingCapabilities = Reader.NameTable.Add(@"StreamingCapabilities");
            id13_ProfileCapabilities = Reader.NameTable.Add(@"ProfileCapabilities");
            id18_NonAggregateControl = Reader.NameTable.Add(@"NonAggregateControl");
            id7_Rotation = Reader.NameTable.Add(@"Rotation");
        }
    }

    /// <summary>
    /// Base serializer that ties the reader class in this namespace to
    /// XmlSerializationWriterGetServiceCapabilitiesResponse; each CreateReader and CreateWriter
    /// call returns a new instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetServiceCapabilitiesResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetServiceCapabilitiesResponse();
        }
    }

    /// <summary>
    /// Concrete serializer for GetServiceCapabilitiesResponse; the casts in Serialize and
    /// Deserialize rely on CreateWriter and CreateReader from the base.
    /// </summary>
    public sealed class GetServiceCapabilitiesResponseSerializer : XmlSerializer1
    {

        /// <summary>
        /// Reports whether the reader is at a GetServiceCapabilitiesResponse start tag in the wsdl
        /// namespace; IsStartElement first moves past whitespace, comments and processing
        /// instructions.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }

        /// <summary>
        /// Hands the whole object to the writer's Write6 method, which produces the root element.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse)writer).Write6_GetServiceCapabilitiesResponse(objectToSerialize);
        }

        /// <summary>
        /// Returns the result of Read6, which is null when the document's first content node is not
        /// an element.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse)reader).Read6_GetServiceCapabilitiesResponse();
        }
    }

    /// <summary>
    /// Lookup tables that map a key built from the response type and the wsdl namespace to method
    /// names and serializer instances, plus direct type checks for the same single type.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        global::System.Collections.Hashtable readMethods = null;
        /// <summary>
        /// Built lazily on first access; the table is filled in a local before being published to
        /// the field.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read6_GetServiceCapabilitiesResponse";
                    // The field is set only if it is still null, so whichever table was stored
                    // first is the one every later caller gets.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        global::System.Collections.Hashtable writeMethods = null;
        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Maps to the writer's Write6 method name, using the same key as the read
                    // table.
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write6_GetServiceCapabilitiesResponse";

                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        global::System.Collections.Hashtable typedSerializers = null;

        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Each Add goes into a fresh table, so the single key cannot collide; the
                    // stored serializer instance is shared by every caller of this table.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetServiceCapabilitiesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            // Only the exact GetServiceCapabilitiesResponse type is accepted; derived types return
            // false.
            if (type == typeof(Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // A new serializer is created on every call, and any other type yields null rather
            // than an exception.
            if (type == typeof(Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse)) return new GetServiceCapabilitiesResponseSerializer();
            return null;
        }

        public override XmlSerializationReader Reader
        {
            // Each access creates a new reader, so reader state is never shared between
            // deserializations.
            get { return new XmlSerializationReaderGetServiceCapabilitiesResponse(); }
        }

        public override XmlSerializationWriter Writer
        {
            // Each access likewise returns a new writer instance.
            get { return new XmlSerializationWriterGetServiceCapabilitiesResponse(); }
        }
    }
}
