/*
 * Reads a GetAudioDecoderConfigurationOptionsResponse XML document into the object model by
 * hand-walking an XmlReader. Read4_Item is the entry point: it checks the root element and hands
 * off to Read3_Item, which collects each Options child through Read2_Item. Read2_Item fills one
 * AudioEncoder2ConfigurationOptions with its Encoding, BitrateList and SampleRateList.
 * Unrecognised child elements and attributes go into the Any and AnyAttr arrays. Every name check
 * relies on the atomized strings that InitIDs places in the reader's NameTable, so InitIDs must
 * run before any Read method.
 */
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioDecoderConfigurationOptionsResponse
{
    public class XmlSerializationReaderGetAudioDecoderConfigurationOptionsResponse : XmlSerializationReader
    {
        /// <summary>
        /// Each id field holds the NameTable instance of a name or namespace added in InitIDs. The
        /// Read methods compare these by reference against the reader's LocalName and NamespaceURI,
        /// which is only correct because the reader hands back strings from that same table.
        /// </summary>
        private string id10_SampleRateList;
        private string id9_Items;
        private string id6_Item;
        private string id5_Item;
        private string id7_Encoding;
        private string id8_BitrateList;
        private string id3_Item;
        private string id4_Options;
        private string id2_Item;
        private string id1_Item;

        /// <summary>
        /// Returns the parsed response, or null when the reader is not positioned on an element
        /// after skipping to content.
        /// </summary>
        public object Read4_Item()
        {
            object result = null;
            base.Reader.MoveToContent();
            if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Only the expected root name in the media wsdl namespace is accepted; any other
                // root element throws rather than being skipped.
                if (((object)base.Reader.LocalName == (object)id1_Item) && ((object)base.Reader.NamespaceURI == (object)id2_Item))
                {
                    result = Read3_Item(false, true);
                }
                else
                {
                    throw base.CreateUnknownNodeException();
                }
            }
            else
            {
                // A non-element node here, such as the end of input, is passed to UnknownNode, and
                // the method returns null.
                UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:GetAudioDecoderConfigurationOptionsResponse");
            }
            return result;
        }

        /// <summary>
        /// Builds the response object from the current element, gathering repeated Options children
        /// into the Options array. With isNullable false, an xsi:nil on the root is not honoured.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse Read3_Item(bool isNullable, bool checkType)
        {
            // An xsi:type attribute is allowed only if it names the expected type in the media
            // wsdl namespace; otherwise CreateUnknownTypeException is thrown before any content is
            // read.
            System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null) && ((object)xsiType.Name != (object)id3_Item || (object)xsiType.Namespace != (object)id2_Item))
                    throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse o = new Ion.Services.Web.OnVif.Media2.GetAudioDecoderConfigurationOptionsResponse();
            Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[] a_0_0 = null;
            int num = 0;
            bool[] paramsRead = new bool[1];
            // The response element defines no attributes of its own, so every attribute other than
            // an xmlns declaration is reported through UnknownNode.
            while (base.Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(base.Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            base.Reader.MoveToElement();
            // An empty element such as <GetAudioDecoderConfigurationOptionsResponse/> has no
            // children, so Options is set from a null array and stays null instead of becoming an
            // empty array.
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                o.Options = (Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])ShrinkArray(a_0_0, num, typeof(Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions), true);
                return o;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int read1_Items = 0;
            int whileIterations1 = ReaderCount;
            // The loop consumes children until the matching end tag. Stopping on None keeps a
            // truncated document from looping past end of input.
            while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (((object)base.Reader.LocalName == (object)id4_Options) && ((object)base.Reader.NamespaceURI == (object)id2_Item))
                    {
                        // EnsureArrayIndex grows the buffer whenever num reaches its capacity, so
                        // any number of Options elements can be appended.
                        a_0_0 = (Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])EnsureArrayIndex(a_0_0, num, typeof(Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions));
                        a_0_0[num++] = Read2_Item(false, true);
                    }
                    else
                    {
                        // Elements other than Options, and non-element content, are handed to
                        // UnknownNode with the expected name and are skipped.
                        UnknownNode(o, "http://www.onvif.org/ver20/media/wsdl:Options");
                    }
                }
                else
                {
                    UnknownNode(o, "http://www.onvif.org/ver20/media/wsdl:Options");
                }
                base.Reader.MoveToContent();
                // CheckReaderCount fails if an iteration did not advance the reader, which guards
                // this loop against spinning forever on input it cannot consume.
                CheckReaderCount(ref read1_Items, ref whileIterations1);
            }
            // ShrinkArray trims the buffer to the count actually read. For example, three Options
            // elements give a length-3 array. Because isNullable is true, zero Options give null.
            o.Options = (Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions[])ShrinkArray(a_0_0, num, typeof(Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds one AudioEncoder2ConfigurationOptions from the current element. Known children
        /// fill Encoding, BitrateList and SampleRateList, and all other elements and attributes are
        /// kept as raw XML in Any and AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions Read2_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null) && ((object)xsiType.Name != (object)id5_Item || (object)xsiType.Namespace != (object)id6_Item))
                    throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions o = new Ion.Services.Web.OnVif.Common.AudioEncoder2ConfigurationOptions();
            int[] a_0_0 = null;
            int num = 0;
            int[] a_4_0 = null;
            int num1 = 0;
            System.Xml.XmlElement[] a_5_0 = null;
            int num2 = 0;
            System.Xml.XmlAttribute[] a_9_0 = null;
            int num3 = 0;
            bool[] paramsRead = new bool[5];
            // Every non-xmlns attribute is materialised as an XmlAttribute through
            // Document.ReadNode and appended to AnyAttr, so attributes from any namespace survive
            // the round trip.
            while (base.Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(base.Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_9_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_9_0, num3, typeof(System.Xml.XmlAttribute));
                    a_9_0[num3++] = attr;
                }
            }
            // The arrays are assigned before the content is read, so the object is fully populated
            // even when the empty-element path returns early. At this point BitrateList and
            // SampleRateList are still null.
            o.BitrateList = (int[])ShrinkArray(a_0_0, num, typeof(int), true);
            o.SampleRateList = (int[])ShrinkArray(a_4_0, num1, typeof(int), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_5_0, num2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9_0, num3, typeof(System.Xml.XmlAttribute), true);
            base.Reader.MoveToElement();
            // For an empty element only the attribute-derived AnyAttr can hold data. Any stays
            // null because isNullable is true.
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9_0, num3, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_5_0, num2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int read2_Items = 0;
            int whileIterations2 = ReaderCount;
            while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Encoding is taken only once. A second Encoding element fails the paramsRead
                    // check, falls through to the final else branch, and ends up in Any.
                    if (!paramsRead[0] && ((object)base.Reader.LocalName == (object)id7_Encoding) && ((object)base.Reader.NamespaceURI == (object)id6_Item))
                    {
                        o.Encoding = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((object)base.Reader.LocalName == (object)id8_BitrateList && (object)base.Reader.NamespaceURI == (object)id6_Item)
                    {
                        // An xsi:nil BitrateList leaves the property untouched. Unlike Encoding, a
                        // repeated BitrateList is read again and replaces the earlier list.
                        if (!ReadNull())
                        {
                            int[] a_1_0_0 = null;
                            int num4 = 0;
                            // An empty <BitrateList/> skips the inner loop, so ShrinkArray below
                            // receives a null buffer with count 0.
                            if ((base.Reader.IsEmptyElement))
                            {
                                base.Reader.Skip();
                            }
                            else
                            {
                                base.Reader.ReadStartElement();
                                base.Reader.MoveToContent();
                                int read3_Items = 0;
                                int whileIterations3 = ReaderCount;
                                while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
                                {
                                    if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if (((object)base.Reader.LocalName == (object)id9_Items) && ((object)base.Reader.NamespaceURI == (object)id6_Item))
                                        {
                                            a_1_0_0 = (int[])EnsureArrayIndex(a_1_0_0, num4, typeof(int));
                                            // Each Items value is parsed as a 32-bit integer. For
                                            // example, "64000" gives 64000. Non-numeric or
                                            // out-of-range text makes XmlConvert.ToInt32 throw,
                                            // which aborts the whole read.
                                            a_1_0_0[num4++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        }
                                        else
                                        {
                                            UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
                                    }
                                    base.Reader.MoveToContent();
                                    CheckReaderCount(ref read3_Items, ref whileIterations3);
                                }
                                ReadEndElement();
                            }
                            // isNullable is false here, so a present but empty BitrateList becomes
                            // a zero-length array, not null. A missing or nil one stays null.
                            o.BitrateList = (int[])ShrinkArray(a_1_0_0, num4, typeof(int), false);
                        }
                    }
                    else if ((object)base.Reader.LocalName == (object)id10_SampleRateList && (object)base.Reader.NamespaceURI == (object)id6_Item)
                    {
                        // SampleRateList follows exactly the same rules as BitrateList, including
                        // nil handling, empty-element handling and replacement on repetition.
                        if (!ReadNull())
                        {
                            int[] a_5_0_0 = null;
                            int num5 = 0;
                            if ((base.Reader.IsEmptyElement))
                            {
                                base.Reader.Skip();
                            }
                            else
                            {
                                base.Reader.ReadStartElement();
                                base.Reader.MoveToContent();
                                int read4_Items = 0;
                                int whileIterations4 = ReaderCount;
                                while (base.Reader.NodeType != System.Xml.XmlNodeType.EndElement && base.Reader.NodeType != System.Xml.XmlNodeType.None)
                                {
                                    if (base.Reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        if (((object)base.Reader.LocalName == (object)id9_Items) && ((object)base.Reader.NamespaceURI == (object)id6_Item))
                                        {
                                            a_5_0_0 = (int[])EnsureArrayIndex(a_5_0_0, num5, typeof(int));
                                            // Sample-rate items share the Items element name and
                                            // the schema namespace with bitrate items; they are
                                            // distinguished only by which parent list is being
                                            // read.
                                            a_5_0_0[num5++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        }
                                        else
                                        {
                                            UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
                                        }
                                    }
                                    else
                                    {
                                        UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
                                    }
                                    base.Reader.MoveToContent();
                                    CheckReaderCount(ref read4_Items, ref whileIterations4);
                                }
                                ReadEndElement();
                            }
                            o.SampleRateList = (int[])ShrinkArray(a_5_0_0, num5, typeof(int), false);
                        }
                    }
                    else
                    {
                        // Any element not matched above, whether from another namespace or an
                        // unexpected name, is read whole via ReadXmlNode and appended to Any in
                        // document order.
                        a_5_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_5_0, num2, typeof(System.Xml.XmlElement));
                        a_5_0[num2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content such as text between children is skipped through
                    // UnknownNode, listing the three known element names.
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:BitrateList, http://www.onvif.org/ver10/schema:SampleRateList");
                }
                base.Reader.MoveToContent();
                CheckReaderCount(ref read2_Items, ref whileIterations2);
            }
            // The final arrays are trimmed to the counts read, so with isNullable true, no extra
            // elements or attributes yield null rather than empty arrays.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9_0, num3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_5_0, num2, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds each name and namespace to the reader's NameTable and keeps the returned instance.
        /// This must happen before reading, or the reference comparisons in the Read methods would
        /// never match.
        /// </summary>
        protected override void InitIDs()
        {
            id10_SampleRateList = Reader.NameTable.Add(@"SampleRateList");
            id9_Items = Reader.NameTable.Add(@"Items");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id5_Item = Reader.NameTable.Add(@"AudioEncoder2ConfigurationOptions");
            id7_Encoding = Reader.NameTable.Add(@"Encoding");
            id8_BitrateList = Reader.NameTable.Add(@"BitrateList");
            id3_Item = Reader.NameTable.Add(@"");
            id4_Options = Reader.NameTable.Add(@"Options");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            id1_Item = Reader.NameTable.Add(@"GetAudioDecoderConfigurationOptionsResponse");
        }
    }
}
