/*
 * Reads a PullMessages element in the ONVIF events namespace into a new PullMessages object.
 * Read3_PullMessages moves to the first content node, requires it to be that element, and calls
 * Read2_PullMessages. Read2 reports any attribute other than a namespace declaration as unknown,
 * then walks the child elements. The first Timeout and the first MessageLimit fill their
 * properties, and every other child element is collected into Any. The name fields compared
 * throughout are set in InitIDs; until it runs they are null and no element name would match.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessages
{
    public class XmlSerializationReaderPullMessages : System.Xml.Serialization.XmlSerializationReader
    {
        public object Read3_PullMessages()
        {
            object o = null;
            Reader.MoveToContent();
            // If the first content node is not an element, for example at end of input,
            // UnknownNode is reported and null is returned.
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if ((Reader.LocalName == id1_PullMessages)
                            && (Reader.NamespaceURI == id2_Item))
                {
                    {
                        o = Read2_PullMessages(false, false);
                    }
                }
                else
                {
                    // An element with a different name or namespace throws instead of returning
                    // null.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/events/wsdl:PullMessages");
            }
            return o;
        }

        Ion.Services.Web.OnVif.Event.PullMessages Read2_PullMessages(bool isNullable, bool checkType)
        {
            // Read3 passes false for both flags, so on that path neither xsi:nil nor xsi:type is
            // read.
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
            Ion.Services.Web.OnVif.Event.PullMessages o;
            o = new Ion.Services.Web.OnVif.Event.PullMessages();
            global::System.Xml.XmlElement[] a_2 = null;
            int ia_2 = 0;
            // Slot 0 marks Timeout as read and slot 1 marks MessageLimit. A repeated element of
            // either name falls through to Any, so with two Timeout children the first sets
            // Timeout and the second lands in Any.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing element leaves Timeout and MessageLimit at their defaults and returns
            // at once, after setting Any from the empty collection.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_2, ia_2, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int n_4 = 0;
            // The reader count is passed to CheckReaderCount on each pass, letting the base class
            // detect a pass that did not advance the reader.
            int readerCount_0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (Reader.NodeType != System.Xml.XmlNodeType.None)))
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if ((!(paramsRead[0])) 
                                && (Reader.LocalName == id4_Timeout)
                                && (Reader.NamespaceURI == id2_Item))
                    {
                        // Timeout is kept as text with its whitespace collapsed; it is not parsed
                        // into a duration here.
                        o.Timeout = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!(paramsRead[1])) 
                                && (Reader.LocalName == id5_MessageLimit)
                                && (Reader.NamespaceURI == id2_Item))
                    {
                        // XmlConvert.ToInt32 throws FormatException on non-integer text and
                        // OverflowException on values outside the Int32 range.
                        o.MessageLimit = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        // EnsureArrayIndex grows the array when ia_2 reaches its length, and ia_2
                        // counts the stored elements so ShrinkArray can later trim to exactly that
                        // many.
                        a_2 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ia_2, typeof(global::System.Xml.XmlElement))));
                        a_2[ia_2++] = ((global::System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else
                {
                    // MoveToContent skips whitespace and comments, so text or CDATA between
                    // children is what reaches UnknownNode.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/events/wsdl:Timeout, http://www.onvif.org/ver10/events/wsdl:MessageLimit");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref n_4, ref readerCount_0);
            }
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_2, ia_2, typeof(global::System.Xml.XmlElement), true)));
            // Consumes the closing tag, leaving the reader just after the PullMessages element.
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/events/wsdl");
            id1_PullMessages = Reader.NameTable.Add(@"PullMessages");
            id5_MessageLimit = Reader.NameTable.Add(@"MessageLimit");
            id4_Timeout = Reader.NameTable.Add(@"Timeout");
            id3_Item = Reader.NameTable.Add(@"");
        }
        string id2_Item;

        string id1_PullMessages;

        string id5_MessageLimit;

        string id4_Timeout;

        string id3_Item;
    }
}
