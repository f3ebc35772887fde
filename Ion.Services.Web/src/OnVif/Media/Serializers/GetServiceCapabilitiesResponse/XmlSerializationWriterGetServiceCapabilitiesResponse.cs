/*
 * Turns an ONVIF media GetServiceCapabilitiesResponse object into XML and back, mapping its
 * Capabilities tree of profile and streaming flags onto elements and attributes in the media WSDL
 * namespace. The writer goes down from the response to Capabilities and then to
 * ProfileCapabilities and StreamingCapabilities. It writes a flag only when its Specified
 * companion is set and copies extension attributes and elements through unchanged. The reader
 * walks the same tree, setting each value together with its Specified flag and collecting
 * unrecognised attributes and elements into AnyAttr and Any. Its name comparisons depend on the
 * atomized strings that InitIDs stores, and GetServiceCapabilitiesResponseSerializer joins the
 * reader and writer to XmlSerializer.
 */
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetServiceCapabilitiesResponse
{
    /// <summary>
    /// Writes by fixed recursion with no shared state. Each WriteN method takes the element name,
    /// the namespace and the value, then whether a null value gets an xsi:nil element and whether
    /// an xsi:type attribute is written.
    /// </summary>
    public class XmlSerializationWriterGetServiceCapabilitiesResponse : XmlSerializationWriter
    {
        /// <summary>
        /// Public entry for a whole document. A null argument yields a single empty
        /// GetServiceCapabilitiesResponse element rather than nothing, so there is always one root.
        /// Any other argument is cast, so an object of another type throws InvalidCastException.
        /// </summary>
        public void Write6_GetServiceCapabilitiesResponse(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // TopLevelElement tells the base writer that the next element is the document root.
            TopLevelElement();
            // Both flags are false here, so an exact type match is required and no xsi:type is
            // written.
            Write5_GetServiceCapabilitiesResponse(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse)o), false, false);
        }

        private void Write5_GetServiceCapabilitiesResponse(String n, String ns, global::Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse o, Boolean isNullable, Boolean needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The exact-type check rejects subclasses: an instance of a type derived from
            // GetServiceCapabilitiesResponse throws, because this class has no method for a
            // derived type's extra members.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // The response has a single child, Capabilities, written in the same namespace as the
            // response.
            Write4_Capabilities1(@"Capabilities", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.Capabilities1)o.Capabilities), false, false);
            WriteEndElement(o);
        }

        private void Write4_Capabilities1(String n, String ns, global::Ion.Services.Web.OnVif.Common.Capabilities1 o, Boolean isNullable, Boolean needType)
        {
            // The only caller passes isNullable false, so a null Capabilities is simply left out
            // and the response comes out as an empty element with no children.
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Capabilities1)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Capabilities", @"http://www.onvif.org/ver10/media/wsdl");
            // Every attribute must be written before any child element, because the underlying
            // XmlWriter cannot add attributes once element content has started. That is why the
            // two flags and AnyAttr come before ProfileCapabilities. For example, SnapshotUri true
            // with SnapshotUriSpecified true and RotationSpecified false writes SnapshotUri="true"
            // and no Rotation attribute at all.
            if (o.@SnapshotUriSpecified)
            {
                WriteAttribute(@"SnapshotUri", @"", XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@SnapshotUri)));
            }
            if (o.@RotationSpecified)
            {
                WriteAttribute(@"Rotation", @"", XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@Rotation)));
            }
            {
                // Extension attributes are copied in array order after the known flags; a null
                // AnyAttr writes none.
                XmlAttribute[] a = (XmlAttribute[])o.@AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        XmlAttribute ai = (XmlAttribute)a[i];
                        WriteXmlAttribute(ai, o);
                    }
                }
            }
            // ProfileCapabilities comes first, then StreamingCapabilities, and each is left out
            // when null since isNullable is false. Extension elements follow both, so the output
            // order is fixed however the object was built.
            Write2_ProfileCapabilities1(@"ProfileCapabilities", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.ProfileCapabilities1)o.@ProfileCapabilities), false, false);
            Write3_StreamingCapabilities(@"StreamingCapabilities", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.StreamingCapabilities)o.@StreamingCapabilities), false, false);
            {
                // Null entries in Any are skipped. Every other entry is written as a literal copy
                // carrying its own name and namespace.
                XmlElement[] a = (XmlElement[])o.@Any;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null)
                        {
                            if (a[i] is XmlElement)
                            {
                                WriteElementLiteral(((XmlElement)a[i]), "", null, false, true);
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Same shape as Write4_Capabilities1, but with four optional boolean attributes and no
        /// typed children, so everything inside the element comes from Any.
        /// </summary>
        private void Write3_StreamingCapabilities(String n, String ns, global::Ion.Services.Web.OnVif.Common.StreamingCapabilities o, Boolean isNullable, Boolean needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.StreamingCapabilities)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"StreamingCapabilities", @"http://www.onvif.org/ver10/media/wsdl");
            // A flag is written only when its Specified companion is true. A flag left false with
            // Specified true is still written, as RTPMulticast="false".
            if (o.@RTPMulticastSpecified)
            {
                WriteAttribute(@"RTPMulticast", @"", XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@RTPMulticast)));
            }
            if (o.@RTP_TCPSpecified)
            {
                WriteAttribute(@"RTP_TCP", @"", XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@RTP_TCP)));
            }
            if (o.@RTP_RTSP_TCPSpecified)
            {
                WriteAttribute(@"RTP_RTSP_TCP", @"", XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@RTP_RTSP_TCP)));
            }
            if (o.@NonAggregateControlSpecified)
            {
                WriteAttribute(@"NonAggregateControl", @"", XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@NonAggregateControl)));
            }
            {
                XmlAttribute[] a = (XmlAttribute[])o.@AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        XmlAttribute ai = (XmlAttribute)a[i];
                        WriteXmlAttribute(ai, o);
                    }
                }
            }
            {
                XmlElement[] a = (XmlElement[])o.@Any;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null)
                        {
                            if (a[i] is XmlElement)
                            {
                                WriteElementLiteral(((XmlElement)a[i]), "", null, false, true);
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// MaximumNumberOfProfiles is the only typed value here. XmlConvert writes it in invariant
        /// form, so 8 becomes MaximumNumberOfProfiles="8" whatever the thread culture.
        /// </summary>
        private void Write2_ProfileCapabilities1(String n, String ns, global::Ion.Services.Web.OnVif.Common.ProfileCapabilities1 o, Boolean isNullable, Boolean needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ProfileCapabilities1)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ProfileCapabilities", @"http://www.onvif.org/ver10/media/wsdl");
            if (o.@MaximumNumberOfProfilesSpecified)
            {
                WriteAttribute(@"MaximumNumberOfProfiles", @"", XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@MaximumNumberOfProfiles)));
            }
            {
                XmlAttribute[] a = (XmlAttribute[])o.@AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        XmlAttribute ai = (XmlAttribute)a[i];
                        WriteXmlAttribute(ai, o);
                    }
                }
            }
            {
                XmlElement[] a = (XmlElement[])o.@Any;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null)
                        {
                            if (a[i] is XmlElement)
                            {
                                WriteElementLiteral(((XmlElement)a[i]), "", null, false, true);
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// No type callbacks are registered, so each type in this tree is handled by the fixed
        /// WriteN methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// Mirrors the writer. When a ReadN method returns an object, it has entered on the matching
    /// start element and leaves the reader just past that element's end, so the parent loop can go
    /// on with the next sibling.
    /// </summary>
    public class XmlSerializationReaderGetServiceCapabilitiesResponse : XmlSerializationReader
    {
        /// <summary>
        /// Names atomized in InitIDs through the reader's NameTable. Several Read methods compare
        /// them with reader names by reference, which works only because the reader returns strings
        /// from that same table.
        /// </summary>
        private string id2_Item;
        private string id5_SnapshotUri;
        private string id4_Capabilities;
        private string id8_StreamingCapabilities;
        private string id3_Item;
        private string id10_RTP_TCP;
        private string id9_RTPMulticast;
        private string id13_MaximumNumberOfProfiles;
        private string id12_NonAggregateControl;
        private string id7_ProfileCapabilities;
        private string id1_GetServiceCapabilitiesResponse;
        private string id11_RTP_RTSP_TCP;
        private string id6_Rotation;

        /// <summary>
        /// Entry point for Deserialize. It skips to the first content node. A root element with
        /// another name or namespace throws, while a non-element position is passed to UnknownNode
        /// and null is returned.
        /// </summary>
        public object Read6_GetServiceCapabilitiesResponse()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if (Reader.LocalName == id1_GetServiceCapabilitiesResponse && Reader.NamespaceURI == id2_Item)
                {
                    o = Read5_GetServiceCapabilitiesResponse(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetServiceCapabilitiesResponse");
            }
            return (object)o;
        }

        private global::Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse Read5_GetServiceCapabilitiesResponse(bool isNullable, bool checkType)
        {
            // The only caller passes false for both flags, so no xsi:type or xsi:nil is read and a
            // new object is always created.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse o;
            o = new global::Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse();
            // paramsRead[0] records that Capabilities has been read. A second Capabilities child
            // does not overwrite the first; it goes to UnknownNode instead.
            System.Boolean[] paramsRead = new System.Boolean[1];
            // The response carries no attributes of its own. Namespace declarations are skipped,
            // and any other attribute is reported through UnknownNode without being stored.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing response element yields an object whose Capabilities stays null. Skip
            // moves past that element so the caller sees the following node.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // CheckReaderCount guards this loop against spinning when an iteration does not
            // advance the reader.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop stops at the response's end tag or at end of input. Text or unexpected
            // elements inside are handed to UnknownNode along with the expected name.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && Reader.LocalName == id4_Capabilities && Reader.NamespaceURI == id2_Item)
                    {
                        o.@Capabilities = Read4_Capabilities1(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Capabilities");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ReadEndElement consumes the closing tag, so the reader is past this element when the
            // method returns.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one Capabilities element: first its attributes, while the reader sits on the
        /// element, then its children. Each known value sets both the value and its Specified flag,
        /// so writing the object back reproduces only the attributes that were present.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Capabilities1 Read4_Capabilities1(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id4_Capabilities && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.Capabilities1 o;
            o = new global::Ion.Services.Web.OnVif.Common.Capabilities1();
            // The element and attribute buffers grow through EnsureArrayIndex as items arrive,
            // with a separate count each. ShrinkArray trims a buffer to its count and gives null
            // when nothing was collected, since the buffer is then still null.
            global::System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int ca = 0;
            // Indices 0 and 1 track the ProfileCapabilities and StreamingCapabilities children;
            // indices 3 and 4 track the SnapshotUri and Rotation attributes.
            System.Boolean[] paramsRead = new System.Boolean[6];
            while (Reader.MoveToNextAttribute())
            {
                // Attribute values are whitespace-collapsed and then parsed by
                // XmlConvert.ToBoolean, which accepts true, false, 1 and 0. So Rotation=" 1 " sets
                // Rotation true and RotationSpecified true, while any other text throws
                // FormatException.
                if (!paramsRead[3] && ((object)Reader.LocalName == (object)id5_SnapshotUri && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@SnapshotUri = System.Xml.XmlConvert.ToBoolean(CollapseWhitespace(Reader.Value));
                    o.@SnapshotUriSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id6_Rotation && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@Rotation = System.Xml.XmlConvert.ToBoolean(CollapseWhitespace(Reader.Value));
                    o.@RotationSpecified = true;
                    paramsRead[4] = true;
                }
                else if (IsXmlnsAttribute(Reader.Name))
                {
                }
                else
                {
                    // Every other non-namespace attribute is read as an XmlAttribute node, passed
                    // through ParseWsdlArrayType, and appended to the extension attribute buffer.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    attrs = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrs, ca, typeof(System.Xml.XmlAttribute));
                    attrs[ca++] = attr;
                }
            }
            // The extension arrays are set here and again on each exit path. Any is still null at
            // this point because no children have been read yet.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing Capabilities element has only attributes, so the object returns with
            // ProfileCapabilities, StreamingCapabilities and Any all null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            // The first ProfileCapabilities and the first StreamingCapabilities are read into
            // typed members, in either order. Every other element, including a repeat of either,
            // is kept as a raw XmlElement in Any. For example, the children ProfileCapabilities,
            // StreamingCapabilities, ProfileCapabilities fill both members and leave Any with
            // length 1.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && Reader.LocalName == id7_ProfileCapabilities && Reader.NamespaceURI == id2_Item)
                    {
                        o.@ProfileCapabilities = Read2_ProfileCapabilities1(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && Reader.LocalName == id8_StreamingCapabilities && Reader.NamespaceURI == id2_Item)
                    {
                        o.@StreamingCapabilities = Read3_StreamingCapabilities(false, false);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        {
                            a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                        }
                    }
                }
                else
                {
                    // Non-element content such as text is not stored; it is reported through
                    // UnknownNode with both expected names.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:ProfileCapabilities, http://www.onvif.org/ver10/media/wsdl:StreamingCapabilities");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Set again after the loop, so that Any now includes the extension elements gathered
            // above.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Follows the pattern of Read4_Capabilities1, with four boolean attributes tracked by
        /// paramsRead[1] to paramsRead[4]. There are no typed children, so every child element ends
        /// up in Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.StreamingCapabilities Read3_StreamingCapabilities(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id8_StreamingCapabilities && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.StreamingCapabilities o;
            o = new global::Ion.Services.Web.OnVif.Common.StreamingCapabilities();
            global::System.Xml.XmlElement[] a_5 = null;
            int ca_5 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int ca = 0;
            System.Boolean[] paramsRead = new System.Boolean[6];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[1] && ((object)Reader.LocalName == (object)id9_RTPMulticast && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@RTPMulticast = System.Xml.XmlConvert.ToBoolean(CollapseWhitespace(Reader.Value));
                    o.@RTPMulticastSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id10_RTP_TCP && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@RTP_TCP = System.Xml.XmlConvert.ToBoolean(CollapseWhitespace(Reader.Value));
                    o.@RTP_TCPSpecified = true;
                    paramsRead[2] = true;
                }
                else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id11_RTP_RTSP_TCP && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@RTP_RTSP_TCP = System.Xml.XmlConvert.ToBoolean(CollapseWhitespace(Reader.Value));
                    o.@RTP_RTSP_TCPSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id12_NonAggregateControl && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@NonAggregateControl = System.Xml.XmlConvert.ToBoolean(CollapseWhitespace(Reader.Value));
                    o.@NonAggregateControlSpecified = true;
                    paramsRead[4] = true;
                }
                else if (IsXmlnsAttribute(Reader.Name))
                {
                }
                else
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    attrs = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrs, ca, typeof(System.Xml.XmlAttribute));
                    attrs[ca++] = attr;
                }
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_5, ca_5, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_5, ca_5, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            // Each child element, whatever its name, is captured whole by ReadXmlNode, which also
            // moves the reader past it.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        a_5 = (System.Xml.XmlElement[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlElement)); a_5[ca_5++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_5, ca_5, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads ProfileCapabilities: one integer attribute plus extension attributes and elements,
        /// in the same steps as the other Read methods.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ProfileCapabilities1 Read2_ProfileCapabilities1(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id7_ProfileCapabilities && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.ProfileCapabilities1 o;
            o = new global::Ion.Services.Web.OnVif.Common.ProfileCapabilities1();
            global::System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int ca = 0;
            System.Boolean[] paramsRead = new System.Boolean[3];
            while (Reader.MoveToNextAttribute())
            {
                // The value is whitespace-collapsed and parsed by XmlConvert.ToInt32, so " 8 "
                // gives 8. Non-numeric text throws FormatException, and a value outside the Int32
                // range throws OverflowException.
                if (!paramsRead[1] && ((object)Reader.LocalName == (object)id13_MaximumNumberOfProfiles && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@MaximumNumberOfProfiles = System.Xml.XmlConvert.ToInt32(CollapseWhitespace(Reader.Value));
                    o.@MaximumNumberOfProfilesSpecified = true;
                    paramsRead[1] = true;
                }
                else if (IsXmlnsAttribute(Reader.Name))
                {
                }
                else
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    attrs = (System.Xml.XmlAttribute[])EnsureArrayIndex(attrs, ca, typeof(System.Xml.XmlAttribute));
                    attrs[ca++] = attr;
                }
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray((System.Array)attrs, ca, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray((System.Array)a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No read callbacks are registered.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Must run before any Read method, because those methods compare against these fields.
        /// Adding a string to the name table returns the stored instance, so equal strings always
        /// map to the same reference.
        /// </summary>
        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id5_SnapshotUri = Reader.NameTable.Add(@"SnapshotUri");
            id4_Capabilities = Reader.NameTable.Add(@"Capabilities");
            id8_StreamingCapabilities = Reader.NameTable.Add(@"StreamingCapabilities");
            id3_Item = Reader.NameTable.Add(@"");
            id10_RTP_TCP = Reader.NameTable.Add(@"RTP_TCP");
            id9_RTPMulticast = Reader.NameTable.Add(@"RTPMulticast");
            id13_MaximumNumberOfProfiles = Reader.NameTable.Add(@"MaximumNumberOfProfiles");
            id12_NonAggregateControl = Reader.NameTable.Add(@"NonAggregateControl");
            id7_ProfileCapabilities = Reader.NameTable.Add(@"ProfileCapabilities");
            id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add(@"GetServiceCapabilitiesResponse");
            id11_RTP_RTSP_TCP = Reader.NameTable.Add(@"RTP_RTSP_TCP");
            id6_Rotation = Reader.NameTable.Add(@"Rotation");
        }
    }

    /// <summary>
    /// Supplies a new reader and writer each time the base XmlSerializer asks for one, so no parse
    /// state carries over between calls.
    /// </summary>
    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetServiceCapabilitiesResponse();
        }

        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetServiceCapabilitiesResponse();
        }
    }

    /// <summary>
    /// Typed serializer for the response. The casts in Serialize and Deserialize rely on
    /// XmlSerializer1 creating exactly these reader and writer classes.
    /// </summary>
    public sealed class GetServiceCapabilitiesResponseSerializer : XmlSerializer1
    {
        public override bool CanDeserialize(XmlReader xmlReader)
        {
            // IsStartElement first skips to content and then checks both the local name and the
            // namespace, so an element with the same name in another namespace is refused.
            return xmlReader.IsStartElement(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }

        protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse)writer).Write6_GetServiceCapabilitiesResponse(objectToSerialize);
        }

        protected override object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse)reader).Read6_GetServiceCapabilitiesResponse();
        }
    }
}
