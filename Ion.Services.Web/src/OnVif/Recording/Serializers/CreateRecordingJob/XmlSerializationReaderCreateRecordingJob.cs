/*
 * Builds a CreateRecordingJob object graph from a CreateRecordingJob XML element by walking an
 * XmlReader recursively. Read9 checks the root element and passes it to Read8, which reads the
 * JobConfiguration child through Read7. Read7 reads the scalar settings and every Source through
 * Read5. Read5 in turn uses Read2 for the source token, Read3 for each track and Read4 for its
 * extension, while Read6 reads the configuration extension. Each read method has the same shape:
 * check xsi:type, create the object, scan attributes, return early on an empty element, consume
 * children one by one, then consume the end tag. Names are compared by reference against strings
 * that InitIDs interns in the reader's NameTable, so InitIDs must have run on the same reader
 * first.
 */
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Recording;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Recording.Serializers.CreateRecordingJob
{
    /// <summary>
    /// Holds one interned string per element name, attribute name, type name or namespace that the
    /// read methods match against. Every one of these fields is null until InitIDs fills it.
    /// </summary>
    public class XmlSerializationReaderCreateRecordingJob : System.Xml.Serialization.XmlSerializationReader
    {

        private string id7_RecordingToken;

        private string id12_Item;

        private string id16_Tracks;

        private string id8_Mode;

        private string id9_Priority;

        private string id22_Type;

        private string id23_Token;

        private string id5_RecordingJobConfiguration;

        private string id10_Source;

        /// <summary>
        /// InitIDs sets this to the recording WSDL namespace URI. The root element, its
        /// JobConfiguration child and the root's xsi:type check are matched against it.
        /// </summary>
        private string id2_Item;

        private string id11_Extension;

        private string id20_Destination;

        private string id18_RecordingJobTrack;

        /// <summary>
        /// InitIDs sets this to the ver10 schema namespace URI. Every element read below
        /// JobConfiguration, and every xsi:type check from Read7 down, is matched against it.
        /// </summary>
        private string id6_Item;

        private string id13_RecordingJobSource;

        private string id14_SourceToken;

        private string id21_SourceReference;

        private string id17_RecordingJobSourceExtension;

        private string id3_Item;

        private string id15_AutoCreateReceiver;

        private string id19_SourceTag;

        private string id4_JobConfiguration;

        private string id1_CreateRecordingJob;

        /// <summary>
        /// Public entry point, reached through CreateRecordingJobSerializer.Deserialize. It returns
        /// the root object, or null when no element is found at the content position.
        /// </summary>
        public object Read9_CreateRecordingJob()
        {
            object o = null;
            // MoveToContent skips whitespace, comments, processing instructions and the XML
            // declaration, so the test below sees the first real node.
            Reader.MoveToContent();
            if (((Reader.NodeType == System.Xml.XmlNodeType.Element)))
            {
                // Casting to object makes == compare references. This only matches because the
                // reader returns the same atomized instances that InitIDs stored; equal text from
                // another NameTable would never match.
                if (((object)(Reader.LocalName) == (object)(id1_CreateRecordingJob) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))
                {
                    o = Read8_CreateRecordingJob(false, true);
                }
                else
                {
                    // A root element with any other local name or namespace stops deserialization
                    // with an exception rather than being skipped.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // Non-element content at the root is passed to UnknownNode, and o stays null.
                UnknownNode(null, @"http://www.onvif.org/ver10/recording/wsdl:CreateRecordingJob");
            }
            return (object)o;
        }

        /// <summary>
        /// Reads the CreateRecordingJob element itself. Read9 calls it with isNullable false, so
        /// xsi:nil is never checked here. It also passes checkType true, so a mismatched xsi:type
        /// is rejected.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Recording.CreateRecordingJob Read8_CreateRecordingJob(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // A missing xsi:type passes. A present one must match both the expected type name
                // and namespace field exactly, or CreateUnknownTypeException is thrown. The same
                // rule appears in every read method below.
                if (!(xsiType == null) && ((object)(xsiType.Name) != (object)(id3_Item) || (object)(xsiType.Namespace) != (object)(id2_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            // Only reachable when isNullable was true and ReadNull found the element marked nil.
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Recording.CreateRecordingJob o;
            o = new global::Ion.Services.Web.OnVif.Recording.CreateRecordingJob();
            // One flag per mapped member. After JobConfiguration has been read once, a second
            // JobConfiguration falls through to UnknownNode, so the first occurrence wins.
            bool[] paramsRead = new bool[1];
            // Attributes on this element carry no data. Namespace declarations are ignored and any
            // other attribute is reported to UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            // MoveToElement returns from the last attribute to the owning element, so
            // IsEmptyElement and ReadStartElement act on the element and not on an attribute.
            Reader.MoveToElement();
            // For an empty element such as <CreateRecordingJob/>, Skip consumes it and the object
            // is returned with JobConfiguration unassigned.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount compares ReaderCount with this snapshot to detect a pass that did
            // not advance the reader, which would otherwise loop forever on malformed input.
            int readerCount0 = ReaderCount;
            // The loop stops at this element's end tag or at end of input. Each pass consumes
            // exactly one child node.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((Reader.NodeType != System.Xml.XmlNodeType.None))))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (((!paramsRead[0]) && (object)(Reader.LocalName) == (object)(id4_JobConfiguration) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))
                    {
                        // Read7 consumes the whole JobConfiguration subtree, including its end
                        // tag, before the flag is set.
                        o.JobConfiguration = Read7_RecordingJobConfiguration(false, true);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/recording/wsdl:JobConfiguration");
                    }
                }
                else
                {
                    // Text or other non-element content between children is also passed to
                    // UnknownNode, which moves past it.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/recording/wsdl:JobConfiguration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag, leaving the reader after the element for the caller.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobConfiguration: RecordingToken, Mode and Priority at most once each,
        /// any number of Source children in document order, and one Extension. Unlike the root
        /// element, extra attributes are kept and end up in AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration Read7_RecordingJobConfiguration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null) && ((object)(xsiType.Name) != (object)(id5_RecordingJobConfiguration) || (object)(xsiType.Namespace) != (object)(id6_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration();
            // a_10_0 and ca_10_0 are a growable buffer and its fill count for Source items. a_13
            // and ca_13 do the same for extra attributes.
            global::Ion.Services.Web.OnVif.Common.RecordingJobSource[] a_10_0 = null;
            int ca_10_0 = 0;
            System.Xml.XmlAttribute[] a_13 = null;
            int ca_13 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Document.ReadNode copies the current attribute into an XmlAttribute.
                    // ParseWsdlArrayType is applied to it before it is stored.
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    // EnsureArrayIndex returns the same array if index ca_13 fits, or a larger
                    // copy if it does not, so the post-increment store never runs past the end.
                    a_13 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_13, ca_13, typeof(System.Xml.XmlAttribute)); a_13[ca_13++] = a;
                }
            }
            // ShrinkArray trims each buffer to its count. When nothing was collected the buffer is
            // still null, and because the last argument is true the property stays null rather
            // than becoming an empty array.
            o.Source = (global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])ShrinkArray(a_10_0, ca_10_0, typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSource), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty element keeps only what the attributes supplied. RecordingToken, Mode,
            // Priority and Extension are left unassigned.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Source = (global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])ShrinkArray(a_10_0, ca_10_0, typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSource), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((Reader.NodeType != System.Xml.XmlNodeType.None))))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Each single-valued child is accepted only while its flag is unset. With two
                    // <Mode> elements the first is kept and the second goes to UnknownNode.
                    if (((!paramsRead[0]) && (object)(Reader.LocalName) == (object)(id7_RecordingToken) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                    {
                        // ReadElementString returns the element's text and moves past its end tag.
                        // It throws if the element contains child elements.
                        o.RecordingToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else
                    {
                        if (((!paramsRead[1]) && (object)(Reader.LocalName) == (object)(id8_Mode) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                        {
                            o.Mode = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else
                        {
                            if (((!paramsRead[2]) && (object)(Reader.LocalName) == (object)(id9_Priority) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                            {
                                // XmlConvert.ToInt32 parses the xs:int form: "10" gives 10 and
                                // surrounding whitespace is allowed, while "1.5" or a value beyond
                                // Int32 range throws.
                                o.Priority = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else
                            {
                                // Source has no paramsRead check, so every Source element is
                                // appended. With three Source children, ca_10_0 ends at 3 and the
                                // buffer is trimmed to three elements after the loop.
                                if (((object)(Reader.LocalName) == (object)(id10_Source) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                                {
                                    a_10_0 = (global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])EnsureArrayIndex(a_10_0, ca_10_0, typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSource)); a_10_0[ca_10_0++] = Read5_RecordingJobSource(false, true);
                                }
                                else
                                {
                                    if (((!paramsRead[4]) && (object)(Reader.LocalName) == (object)(id11_Extension) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                                    {
                                        // Read6 keeps the extension's child elements as raw XML
                                        // instead of mapping them.
                                        o.Extension = Read6_Item(false, true);
                                        paramsRead[4] = true;
                                    }
                                    else
                                    {
                                        // Unmatched elements, including repeats of single-valued
                                        // ones, are passed to UnknownNode. The text lists the
                                        // expected element names.
                                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Extension");
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Final assignment: Source now holds every Source child collected by the loop, and
            // AnyAttr holds the extra attributes.
            o.Source = (global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])ShrinkArray(a_10_0, ca_10_0, typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSource), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobConfigurationExtension, whose content is open. Every child element,
        /// whatever its name or namespace, is captured whole as an XmlElement in Any, while
        /// attributes other than namespace declarations are discarded through UnknownNode.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension Read6_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null) && ((object)(xsiType.Name) != (object)(id12_Item) || (object)(xsiType.Namespace) != (object)(id6_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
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
                // An empty extension element leaves Any null, because no elements were collected.
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((Reader.NodeType != System.Xml.XmlNodeType.None))))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    {
                        // There is no name test here: ReadXmlNode(false) builds the full subtree
                        // of the current element and advances past it, so element order in Any
                        // matches document order.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Text between the captured elements is not kept and is passed to UnknownNode.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one RecordingJobSource: SourceToken through Read2, an optional AutoCreateReceiver
        /// flag, any number of Tracks through Read3, and an Extension through Read4. Extra
        /// attributes go to AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.RecordingJobSource Read5_RecordingJobSource(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null) && ((object)(xsiType.Name) != (object)(id13_RecordingJobSource) || (object)(xsiType.Namespace) != (object)(id6_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.RecordingJobSource o;
            o = new global::Ion.Services.Web.OnVif.Common.RecordingJobSource();
            global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a_7_0 = null;
            int ca_7_0 = 0;
            System.Xml.XmlAttribute[] a_19 = null;
            int ca_19 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    a_19 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_19, ca_19, typeof(System.Xml.XmlAttribute)); a_19[ca_19++] = a;
                }
            }
            o.Tracks = (global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])ShrinkArray(a_7_0, ca_7_0, typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobTrack), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_19, ca_19, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Tracks = (global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])ShrinkArray(a_7_0, ca_7_0, typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobTrack), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_19, ca_19, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((Reader.NodeType != System.Xml.XmlNodeType.None))))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (((!paramsRead[0]) && (object)(Reader.LocalName) == (object)(id14_SourceToken) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                    {
                        // SourceToken is a structured element, so Read2 reads both its attributes
                        // and children instead of taking plain text.
                        o.SourceToken = Read2_SourceReference(false, true);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        if (((!paramsRead[1]) && (object)(Reader.LocalName) == (object)(id15_AutoCreateReceiver) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                        {
                            // AutoCreateReceiverSpecified records that the element was present,
                            // since the boolean alone cannot tell an absent element from an
                            // explicit false. XmlConvert.ToBoolean accepts only true, false, 1 and
                            // 0.
                            o.AutoCreateReceiverSpecified = true;
                            o.AutoCreateReceiver = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else
                        {
                            // Tracks, like Source in Read7, can repeat and is appended without a
                            // flag, one Read3 result per element.
                            if (((object)(Reader.LocalName) == (object)(id16_Tracks) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                            {
                                a_7_0 = (global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])EnsureArrayIndex(a_7_0, ca_7_0, typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)); a_7_0[ca_7_0++] = Read3_RecordingJobTrack(false, true);
                            }
                            else
                            {
                                if (((!paramsRead[3]) && (object)(Reader.LocalName) == (object)(id11_Extension) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                                {
                                    o.Extension = Read4_RecordingJobSourceExtension(false, true);
                                    paramsRead[3] = true;
                                }
                                else
                                {
                                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCreateReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/schema:Extension");
                                }
                            }
                        }
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCreateReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Tracks becomes the trimmed list of tracks, in document order, or null if there were
            // none.
            o.Tracks = (global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])ShrinkArray(a_7_0, ca_7_0, typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobTrack), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_19, ca_19, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Same open-content reading as Read6, applied to RecordingJobSourceExtension. All child
        /// elements are kept in Any and other attributes are discarded.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension Read4_RecordingJobSourceExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null) && ((object)(xsiType.Name) != (object)(id17_RecordingJobSourceExtension) || (object)(xsiType.Namespace) != (object)(id6_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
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
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((Reader.NodeType != System.Xml.XmlNodeType.None))))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    {
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RecordingJobTrack. SourceTag and Destination are taken once each. Any other
        /// child element, including a repeated SourceTag or Destination, is stored whole in Any
        /// instead of being skipped, and extra attributes go to AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.RecordingJobTrack Read3_RecordingJobTrack(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null) && ((object)(xsiType.Name) != (object)(id18_RecordingJobTrack) || (object)(xsiType.Namespace) != (object)(id6_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.RecordingJobTrack o;
            o = new global::Ion.Services.Web.OnVif.Common.RecordingJobTrack();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    a_5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute)); a_5[ca_5++] = a;
                }
            }
            // Any is still null at this point, since elements are only collected later. This
            // assignment matters only until the final one after the loop.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((Reader.NodeType != System.Xml.XmlNodeType.None))))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (((!paramsRead[0]) && (object)(Reader.LocalName) == (object)(id19_SourceTag) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                    {
                        o.SourceTag = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else
                    {
                        if (((!paramsRead[1]) && (object)(Reader.LocalName) == (object)(id20_Destination) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                        {
                            o.Destination = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else
                        {
                            {
                                // Catch-all branch: every element not matched above lands in Any,
                                // so unexpected children survive a read-then-write round trip as
                                // raw XML.
                                a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement)); a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                            }
                        }
                    }
                }
                else
                {
                    // Only non-element nodes reach UnknownNode here, because every element is
                    // either mapped or captured.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:SourceTag, http://www.onvif.org/ver10/schema:Destination");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a SourceReference. It is the one type here with a mapped attribute: Type comes
        /// from the attributes and Token from a child element. Everything else ends up in AnyAttr
        /// or Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.SourceReference Read2_SourceReference(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null) && ((object)(xsiType.Name) != (object)(id21_SourceReference) || (object)(xsiType.Namespace) != (object)(id6_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.SourceReference o;
            o = new global::Ion.Services.Web.OnVif.Common.SourceReference();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                // The Type attribute is matched by the id22_Type name and the id3_Item namespace.
                // Any other non-xmlns attribute is kept in AnyAttr.
                if (((!paramsRead[2]) && (object)(Reader.LocalName) == (object)(id22_Type) && (object)(Reader.NamespaceURI) == (object)(id3_Item)))
                {
                    // CollapseWhitespace normalizes whitespace in the attribute value before it is
                    // stored in Type.
                    o.Type = CollapseWhitespace(Reader.Value);
                    paramsRead[2] = true;
                }
                else
                {
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                        ParseWsdlArrayType(a);
                        a_5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute)); a_5[ca_5++] = a;
                    }
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((Reader.NodeType != System.Xml.XmlNodeType.None))))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (((!paramsRead[0]) && (object)(Reader.LocalName) == (object)(id23_Token) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))
                    {
                        // Only the first Token is mapped. A second Token element fails the flag
                        // test and is captured in Any with the other unmatched children.
                        o.Token = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else
                    {
                        {
                            a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement)); a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                        }
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Token");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            // ReadEndElement consumes </SourceToken> so that Read5's loop continues with the next
            // sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Registers nothing, so no read callbacks take part in deserialization.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Interns every name the read methods compare against into Reader.NameTable and keeps the
        /// returned instances. The reference comparisons above only work if these are the reader's
        /// own atomized strings, so this must run against the same reader before any Read method.
        /// </summary>
        protected override void InitIDs()
        {
            id7_RecordingToken = Reader.NameTable.Add(@"RecordingToken");
            id12_Item = Reader.NameTable.Add(@"RecordingJobConfigurationExtension");
            id16_Tracks = Reader.NameTable.Add(@"Tracks");
            id8_Mode = Reader.NameTable.Add(@"Mode");
            id9_Priority = Reader.NameTable.Add(@"Priority");
            id22_Type = Reader.NameTable.Add(@"Type");
            id23_Token = Reader.NameTable.Add(@"Token");
            id5_RecordingJobConfiguration = Reader.NameTable.Add(@"RecordingJobConfiguration");
            id10_Source = Reader.NameTable.Add(@"Source");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/recording/wsdl");
            id11_Extension = Reader.NameTable.Add(@"Extension");
            id20_Destination = Reader.NameTable.Add(@"Destination");
            id18_RecordingJobTrack = Reader.NameTable.Add(@"RecordingJobTrack");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id13_RecordingJobSource = Reader.NameTable.Add(@"RecordingJobSource");
            id14_SourceToken = Reader.NameTable.Add(@"SourceToken");
            id21_SourceReference = Reader.NameTable.Add(@"SourceReference");
            id17_RecordingJobSourceExtension = Reader.NameTable.Add(@"RecordingJobSourceExtension");
            id3_Item = Reader.NameTable.Add(@"");
            id15_AutoCreateReceiver = Reader.NameTable.Add(@"AutoCreateReceiver");
            id19_SourceTag = Reader.NameTable.Add(@"SourceTag");
            id4_JobConfiguration = Reader.NameTable.Add(@"JobConfiguration");
            id1_CreateRecordingJob = Reader.NameTable.Add(@"CreateRecordingJob");
        }
    }
}
