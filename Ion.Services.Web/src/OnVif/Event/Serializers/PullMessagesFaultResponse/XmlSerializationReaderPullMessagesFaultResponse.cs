/*
 * Reads a PullMessagesFaultResponse element in the ONVIF events namespace into a new object.
 * Read3_PullMessagesFaultResponse requires that element as the first content node and calls Read2,
 * which reports any non-namespace attribute as unknown. Read2 then walks the children: the first
 * MaxTimeout and the first MaxMessageLimit fill their properties, and all other child elements are
 * gathered into Any. InitIDs sets the name fields used in every comparison; they are null until it
 * runs.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessagesFaultResponse
{
    public class XmlSerializationReaderPullMessagesFaultResponse : System.Xml.Serialization.XmlSerializationReader
    {
        public object Read3_PullMessagesFaultResponse()
        {
            object o = null;
            Reader.MoveToContent();
            // A first content node that is not an element is passed to UnknownNode and the method
            // returns null.
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if ((Reader.LocalName == id1_PullMessagesFaultResponse)
                            && (Reader.NamespaceURI == id2_Item))
                {
                    {
                        o = Read2_PullMessagesFaultResponse(false, false);
                    }
                }
                else
                {
                    // A start element with another name or namespace throws rather than returning
                    // null.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/events/wsdl:PullMessagesFaultResponse");
            }
            return o;
        }

        Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse Read2_PullMessagesFaultResponse(bool isNullable, bool checkType)
        {
            // The entry point passes false for both flags, so xsi:nil and xsi:type are skipped on
            // that path.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (!(xsiType == null))
                {
                    if ((xsiType.Name != id3_Item)
                                || (xsiType.Namespace != id2_Item))
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse o;
            o = new Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse();
            global::System.Xml.XmlElement[] a_2 = null;
            int ia_2 = 0;
            // Slot 0 is set after MaxTimeout and slot 1 after MaxMessageLimit. A second
            // MaxMessageLimit child therefore goes into Any and does not overwrite the first
            // value.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // For a self-closing element both properties keep their defaults, and Any is set from
            // the empty collection before returning.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_2, ia_2, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int n_4 = 0;
            // CheckReaderCount receives the pass counter and the reader position on each loop,
            // letting the base class notice a pass that left the reader where it was.
            int readerCount_0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if ((!(paramsRead[0])) 
                                && (Reader.LocalName == id4_MaxTimeout)
                                && (Reader.NamespaceURI == id2_Item))
                    {
                        // MaxTimeout is stored as whitespace-collapsed text without parsing.
                        o.MaxTimeout = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!(paramsRead[1])) 
                                && (Reader.LocalName == id5_MaxMessageLimit)
                                && (Reader.NamespaceURI == id2_Item))
                    {
                        // Text that is not a valid Int32 throws FormatException, and a number
                        // outside the Int32 range throws OverflowException.
                        o.MaxMessageLimit = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        // Unmatched child elements are appended in document order; ia_2 holds the
                        // count, and ShrinkArray uses it to trim the array.
                        a_2 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ia_2, typeof(global::System.Xml.XmlElement))));
                        a_2[ia_2++] = ((global::System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else
                {
                    // Text or CDATA between children reaches here, because MoveToContent has
                    // already skipped whitespace and comments.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/events/wsdl:MaxTimeout, http://www.onvif.org/ver10/events/wsdl:MaxMessageLimit");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref n_4, ref readerCount_0);
            }
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_2, ia_2, typeof(global::System.Xml.XmlElement), true)));
            // Reading the end tag leaves the reader positioned after the fault-response element.
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/events/wsdl");
            id4_MaxTimeout = Reader.NameTable.Add(@"MaxTimeout");
            id1_PullMessagesFaultResponse = Reader.NameTable.Add(@"PullMessagesFaultResponse");
            id5_MaxMessageLimit = Reader.NameTable.Add(@"MaxMessageLimit");
            id3_Item = Reader.NameTable.Add(@"");
        }
        string id2_Item;

        string id4_MaxTimeout;

        string id1_PullMessagesFaultResponse;

        string id5_MaxMessageLimit;

        string id3_Item;
    }
}
