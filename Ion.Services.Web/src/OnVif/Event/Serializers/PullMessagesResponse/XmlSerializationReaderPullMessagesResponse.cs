/*
 * Turns the XML body of an ONVIF PullMessagesResponse into a PullMessagesResponse object. Read9
 * checks the root element and Read8 reads the response's times and notification messages. Read7
 * reads each message, and Read5, Read6, Read2, Read3 and Read4 read endpoint references, topics,
 * addresses, reference parameters and metadata. Element and namespace names are compared by
 * reference against strings that InitIDs adds to the reader's NameTable, so InitIDs must run
 * before any read method. Every read method reads attributes first and returns early for an empty
 * element. It then loops over child nodes up to the closing tag, passing unexpected nodes to
 * UnknownNode and keeping open-content nodes as raw XML.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessagesResponse
{
    using Ion.Services.Web.OnVif.Common;
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    public class XmlSerializationReaderPullMessagesResponse : XmlSerializationReader
    {
        /// <summary>
        /// Each id field holds the NameTable instance of one element, type or namespace name. The
        /// reader returns names atomized in the same table, so comparing a name with one of these
        /// fields by reference is an exact string match. Until InitIDs fills the fields they are
        /// null, and no node matches any of them.
        /// </summary>
        private string id10_Topic;
        private string id9_SubscriptionReference;
        private string id7_Item;
        private string id21_TopicExpressionType;
        private string id22_Dialect;
        private string id20_AttributedURIType;
        private string id18_MetadataType;
        private string id8_NotificationMessageHolderType;
        private string id5_TerminationTime;
        private string id1_PullMessagesResponse;
        private string id3_Item;
        private string id11_ProducerReference;
        private string id2_Item;
        private string id16_ReferenceParameters;
        private string id4_CurrentTime;
        private string id14_Item;
        private string id19_ReferenceParametersType;
        private string id15_Address;
        private string id17_Metadata;
        private string id6_NotificationMessage;
        private string id12_Message;
        private string id13_EndpointReferenceType;

        /// <summary>
        /// This is the entry point. It returns the response object, or null when no element is
        /// found at the content position.
        /// </summary>
        public object Read9_PullMessagesResponse()
        {
            object result = null;
            // MoveToContent skips the XML declaration, comments and whitespace, so the check below
            // sees the first real node.
            base.Reader.MoveToContent();
            if (base.Reader.NodeType == XmlNodeType.Element)
            {
                // The root must be PullMessagesResponse in the ONVIF events namespace. Any other
                // element stops the read with an exception rather than returning null.
                if ((((object) base.Reader.LocalName) == ((object) this.id1_PullMessagesResponse)) && (((object) base.Reader.NamespaceURI) == ((object) this.id2_Item)))
                {
                    result = this.Read8_PullMessagesResponse(false, false);
                }
                else
                {
                    throw base.CreateUnknownNodeException();
                }
            }
            else
            {
                // This branch is reached when no element follows, for example at the end of the
                // input. The node goes to UnknownNode and null is returned.
                base.UnknownNode(null, "http://www.onvif.org/ver10/events/wsdl:PullMessagesResponse");
            }
            return result;
        }

        /// <summary>
        /// Reads one PullMessagesResponse element. Every caller in this class passes false for
        /// isNullable and checkType, so the xsi:nil and xsi:type branches never run here. The two
        /// times come from the ONVIF events namespace, and the messages come from the
        /// WS-BaseNotification namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Event.PullMessagesResponse Read8_PullMessagesResponse(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if ((checkType && (xsiType != null)) && ((((object) xsiType.Name) != ((object) this.id3_Item)) || (((object) xsiType.Namespace) != ((object) this.id2_Item))))
            {
                throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull)
            {
                return null;
            }
            Ion.Services.Web.OnVif.Event.PullMessagesResponse response = new Ion.Services.Web.OnVif.Event.PullMessagesResponse();
            // messages grows through EnsureArrayIndex while length counts the filled slots.
            // ShrinkArray trims the array to length at the end.
            NotificationMessageHolderType[] messages = null;
            int length = 0;
            bool[] flagArray = new bool[3];
            // The response has no mapped attributes, so every attribute that is not an xmlns
            // declaration goes to UnknownNode.
            while (base.Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(base.Reader.Name))
                {
                    base.UnknownNode(response, null);
                }
            }
            base.Reader.MoveToElement();
            // An empty element has no children. With isNullable true, ShrinkArray on the
            // still-null array leaves NotificationMessage null, and neither time is assigned.
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                response.NotificationMessage = (NotificationMessageHolderType[]) base.ShrinkArray(messages, length, typeof(NotificationMessageHolderType), true);
                return response;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            // The iteration count and the reader count taken here are what CheckReaderCount
            // updates on each pass.
            int readerCount = base.ReaderCount;
            // The loop ends at this element's end tag, or when the input runs out (NodeType None).
            while ((base.Reader.NodeType != XmlNodeType.EndElement) && (base.Reader.NodeType != XmlNodeType.None))
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    // flagArray[0] and flagArray[1] let CurrentTime and TerminationTime be taken
                    // once each. A second CurrentTime fails this test and falls through to
                    // UnknownNode. ToDateTime throws on text it cannot parse, which ends the whole
                    // read.
                    if (!flagArray[0] && (((object) base.Reader.LocalName) == ((object) this.id4_CurrentTime)) && (((object) base.Reader.NamespaceURI) == ((object) this.id2_Item)))
                    {
                        response.CurrentTime = XmlSerializationReader.ToDateTime(base.Reader.ReadElementString());
                        flagArray[0] = true;
                    }
                    else if (!flagArray[1] && (((object) base.Reader.LocalName) == ((object) this.id5_TerminationTime)) && (((object) base.Reader.NamespaceURI) == ((object) this.id2_Item)))
                    {
                        response.TerminationTime = XmlSerializationReader.ToDateTime(base.Reader.ReadElementString());
                        flagArray[1] = true;
                    }
                    else if ((((object) base.Reader.LocalName) == ((object) this.id6_NotificationMessage)) && (((object) base.Reader.NamespaceURI) == ((object) this.id7_Item)))
                    {
                        // NotificationMessage has no flag, so any number of them is collected. For
                        // example, three NotificationMessage children give length 3 and, after
                        // ShrinkArray, an array of exactly three.
                        messages = (NotificationMessageHolderType[]) base.EnsureArrayIndex(messages, length, typeof(NotificationMessageHolderType));
                        messages[length++] = this.Read7_NotificationMessageHolderType(false, false);
                    }
                    else
                    {
                        // Elements with any other name or namespace go to UnknownNode, which moves
                        // past them. The string lists the expected names for its unknown-node
                        // reporting.
                        base.UnknownNode(response, "http://www.onvif.org/ver10/events/wsdl:CurrentTime, http://www.onvif.org/ver10/events/wsdl:TerminationTime, http://docs.oasis-open.org/wsn/b-2:NotificationMessage");
                    }
                }
                else
                {
                    base.UnknownNode(response, "http://www.onvif.org/ver10/events/wsdl:CurrentTime, http://www.onvif.org/ver10/events/wsdl:TerminationTime, http://docs.oasis-open.org/wsn/b-2:NotificationMessage");
                }
                base.Reader.MoveToContent();
                // CheckReaderCount tracks whether each pass moved the reader, so the base class
                // can stop a loop that no longer advances.
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            response.NotificationMessage = (NotificationMessageHolderType[]) base.ShrinkArray(messages, length, typeof(NotificationMessageHolderType), true);
            // ReadEndElement consumes the closing tag, leaving the caller's reader on whatever
            // follows this element.
            base.ReadEndElement();
            return response;
        }

        /// <summary>
        /// Reads one NotificationMessage. SubscriptionReference, Topic, ProducerReference and
        /// Message are each taken at most once, in any order, all from the WS-BaseNotification
        /// namespace. A repeat or any other child goes to UnknownNode. An empty element returns an
        /// object with none of the four assigned.
        /// </summary>
        private NotificationMessageHolderType Read7_NotificationMessageHolderType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if ((checkType && (xsiType != null)) && ((((object) xsiType.Name) != ((object) this.id8_NotificationMessageHolderType)) || (((object) xsiType.Namespace) != ((object) this.id7_Item))))
            {
                throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull)
            {
                return null;
            }
            NotificationMessageHolderType type = new NotificationMessageHolderType();
            // There is one flag per mapped child, in the order of the checks below.
            bool[] flagArray = new bool[4];
            while (base.Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(base.Reader.Name))
                {
                    base.UnknownNode(type, null);
                }
            }
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                return type;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while ((base.Reader.NodeType != XmlNodeType.EndElement) && (base.Reader.NodeType != XmlNodeType.None))
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    if (!flagArray[0] && (((object) base.Reader.LocalName) == ((object) this.id9_SubscriptionReference)) && (((object) base.Reader.NamespaceURI) == ((object) this.id7_Item)))
                    {
                        // Subscription and producer references share Read5 because both are
                        // endpoint references.
                        type.SubscriptionReference = this.Read5_EndpointReferenceType(false, false);
                        flagArray[0] = true;
                    }
                    else if (!flagArray[1] && (((object) base.Reader.LocalName) == ((object) this.id10_Topic)) && (((object) base.Reader.NamespaceURI) == ((object) this.id7_Item)))
                    {
                        type.Topic = this.Read6_TopicExpressionType(false, false);
                        flagArray[1] = true;
                    }
                    else if (!flagArray[2] && (((object) base.Reader.LocalName) == ((object) this.id11_ProducerReference)) && (((object) base.Reader.NamespaceURI) == ((object) this.id7_Item)))
                    {
                        type.ProducerReference = this.Read5_EndpointReferenceType(false, false);
                        flagArray[2] = true;
                    }
                    else if (!flagArray[3] && (((object) base.Reader.LocalName) == ((object) this.id12_Message)) && (((object) base.Reader.NamespaceURI) == ((object) this.id7_Item)))
                    {
                        // ReadXmlNode(true) treats Message as a wrapper: it consumes the Message
                        // tags and returns the node inside. The cast requires that inner node to
                        // be an element, and the payload stays as raw XML.
                        type.Message = (XmlElement) base.ReadXmlNode(true);
                        flagArray[3] = true;
                    }
                    else
                    {
                        base.UnknownNode(type, "http://docs.oasis-open.org/wsn/b-2:SubscriptionReference, http://docs.oasis-open.org/wsn/b-2:Topic, http://docs.oasis-open.org/wsn/b-2:ProducerReference, http://docs.oasis-open.org/wsn/b-2:Message");
                    }
                }
                else
                {
                    base.UnknownNode(type, "http://docs.oasis-open.org/wsn/b-2:SubscriptionReference, http://docs.oasis-open.org/wsn/b-2:Topic, http://docs.oasis-open.org/wsn/b-2:ProducerReference, http://docs.oasis-open.org/wsn/b-2:Message");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            base.ReadEndElement();
            return type;
        }

        /// <summary>
        /// Reads a WS-Addressing endpoint reference. Address, ReferenceParameters and Metadata are
        /// each mapped once. Every other child element, including a second Address, is kept in Any,
        /// and every attribute that is not an xmlns declaration is kept in AnyAttr.
        /// </summary>
        private EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if ((checkType && (xsiType != null)) && ((((object) xsiType.Name) != ((object) this.id13_EndpointReferenceType)) || (((object) xsiType.Namespace) != ((object) this.id14_Item))))
            {
                throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull)
            {
                return null;
            }
            EndpointReferenceType type = new EndpointReferenceType();
            XmlElement[] destinationArray = null;
            int length = 0;
            XmlAttribute[] attributeArray = null;
            int attributeCount = 0;
            bool[] flagArray = new bool[5];
            while (base.Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(base.Reader.Name))
                {
                    // Document.ReadNode copies the current attribute into an XmlAttribute of the
                    // serializer's document. ParseWsdlArrayType lets the base class handle it when
                    // it is a WSDL arrayType attribute.
                    XmlAttribute attribute = (XmlAttribute) base.Document.ReadNode(base.Reader);
                    base.ParseWsdlArrayType(attribute);
                    attributeArray = (XmlAttribute[]) base.EnsureArrayIndex(attributeArray, attributeCount, typeof(XmlAttribute));
                    attributeArray[attributeCount++] = attribute;
                }
            }
            // Any and AnyAttr are assigned here and again on each exit path. The later assignment
            // replaces this one, so the final arrays reflect everything read.
            type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                // An empty element has no body, so Any stays empty and Address,
                // ReferenceParameters and Metadata are not assigned. Only the attributes gathered
                // above are kept.
                base.Reader.Skip();
                type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
                type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
                return type;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while ((base.Reader.NodeType != XmlNodeType.EndElement) && (base.Reader.NodeType != XmlNodeType.None))
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    if (!flagArray[0] && (((object) base.Reader.LocalName) == ((object) this.id15_Address)) && (((object) base.Reader.NamespaceURI) == ((object) this.id14_Item)))
                    {
                        type.Address = this.Read2_AttributedURIType(false, false);
                        flagArray[0] = true;
                    }
                    else if (!flagArray[1] && (((object) base.Reader.LocalName) == ((object) this.id16_ReferenceParameters)) && (((object) base.Reader.NamespaceURI) == ((object) this.id14_Item)))
                    {
                        type.ReferenceParameters = this.Read3_ReferenceParametersType(false, false);
                        flagArray[1] = true;
                    }
                    else if (!flagArray[2] && (((object) base.Reader.LocalName) == ((object) this.id17_Metadata)) && (((object) base.Reader.NamespaceURI) == ((object) this.id14_Item)))
                    {
                        type.Metadata = this.Read4_MetadataType(false, false);
                        flagArray[2] = true;
                    }
                    else
                    {
                        // ReadXmlNode(false) copies an unmatched element whole and moves past it.
                        // For example, an Address, a foreign element and a second Address give
                        // Address set and Any holding two elements.
                        destinationArray = (XmlElement[]) base.EnsureArrayIndex(destinationArray, length, typeof(XmlElement));
                        destinationArray[length++] = (XmlElement) base.ReadXmlNode(false);
                    }
                }
                else
                {
                    // Text placed directly inside the endpoint reference is not kept.
                    base.UnknownNode(type, "http://www.w3.org/2005/08/addressing:Address, http://www.w3.org/2005/08/addressing:ReferenceParameters, http://www.w3.org/2005/08/addressing:Metadata");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // The attributes were all read before the body, so only Any can have grown since the
            // first assignment.
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
            type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
            base.ReadEndElement();
            return type;
        }

        /// <summary>
        /// Reads WS-Addressing Metadata as fully open content. Every attribute that is not an xmlns
        /// declaration goes to AnyAttr and every child element goes to Any. Any other node, such as
        /// text, goes to UnknownNode.
        /// </summary>
        private MetadataType Read4_MetadataType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if ((checkType && (xsiType != null)) && ((((object) xsiType.Name) != ((object) this.id18_MetadataType)) || (((object) xsiType.Namespace) != ((object) this.id14_Item))))
            {
                throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull)
            {
                return null;
            }
            MetadataType type = new MetadataType();
            XmlElement[] destinationArray = null;
            int length = 0;
            XmlAttribute[] attributeArray = null;
            int attributeCount = 0;
            while (base.Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute attribute = (XmlAttribute) base.Document.ReadNode(base.Reader);
                    base.ParseWsdlArrayType(attribute);
                    attributeArray = (XmlAttribute[]) base.EnsureArrayIndex(attributeArray, attributeCount, typeof(XmlAttribute));
                    attributeArray[attributeCount++] = attribute;
                }
            }
            type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
                type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
                return type;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while ((base.Reader.NodeType != XmlNodeType.EndElement) && (base.Reader.NodeType != XmlNodeType.None))
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    destinationArray = (XmlElement[]) base.EnsureArrayIndex(destinationArray, length, typeof(XmlElement));
                    // For example, two child elements give length 2, and after ShrinkArray an Any
                    // array of exactly those two elements in document order.
                    destinationArray[length++] = (XmlElement) base.ReadXmlNode(false);
                }
                else
                {
                    base.UnknownNode(type, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
            type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
            base.ReadEndElement();
            return type;
        }

        /// <summary>
        /// Reads ReferenceParameters with the same open-content handling as Read4. No child element
        /// is interpreted, and all of them land in Any.
        /// </summary>
        private ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if ((checkType && (xsiType != null)) && ((((object) xsiType.Name) != ((object) this.id19_ReferenceParametersType)) || (((object) xsiType.Namespace) != ((object) this.id14_Item))))
            {
                throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull)
            {
                return null;
            }
            ReferenceParametersType type = new ReferenceParametersType();
            XmlElement[] destinationArray = null;
            int length = 0;
            XmlAttribute[] attributeArray = null;
            int attributeCount = 0;
            while (base.Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute attribute = (XmlAttribute) base.Document.ReadNode(base.Reader);
                    base.ParseWsdlArrayType(attribute);
                    attributeArray = (XmlAttribute[]) base.EnsureArrayIndex(attributeArray, attributeCount, typeof(XmlAttribute));
                    attributeArray[attributeCount++] = attribute;
                }
            }
            type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
                type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
                return type;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while ((base.Reader.NodeType != XmlNodeType.EndElement) && (base.Reader.NodeType != XmlNodeType.None))
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    destinationArray = (XmlElement[]) base.EnsureArrayIndex(destinationArray, length, typeof(XmlElement));
                    destinationArray[length++] = (XmlElement) base.ReadXmlNode(false);
                }
                else
                {
                    base.UnknownNode(type, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
            type.Any = (XmlElement[]) base.ShrinkArray(destinationArray, length, typeof(XmlElement), true);
            base.ReadEndElement();
            return type;
        }

        /// <summary>
        /// Reads an attributed URI. Extra attributes go to AnyAttr, and the element's text,
        /// trimmed, becomes Value. Child elements are not mapped and go to UnknownNode.
        /// </summary>
        private AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if ((checkType && (xsiType != null)) && ((((object) xsiType.Name) != ((object) this.id20_AttributedURIType)) || (((object) xsiType.Namespace) != ((object) this.id14_Item))))
            {
                throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull)
            {
                return null;
            }
            AttributedURIType type = new AttributedURIType();
            XmlAttribute[] attributeArray = null;
            int length = 0;
            while (base.Reader.MoveToNextAttribute())
            {
                if (!this.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute attribute = (XmlAttribute) base.Document.ReadNode(base.Reader);
                    base.ParseWsdlArrayType(attribute);
                    attributeArray = (XmlAttribute[]) base.EnsureArrayIndex(attributeArray, length, typeof(XmlAttribute));
                    attributeArray[length++] = attribute;
                }
            }
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, length, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, length, typeof(XmlAttribute), true);
                return type;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while ((base.Reader.NodeType != XmlNodeType.EndElement) && (base.Reader.NodeType != XmlNodeType.None))
            {
                // trimmedText is reset on every pass, so Value holds the last trimmed text run. For
                // example, text split by a comment keeps only the part after the comment.
                string trimmedText = null;
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    base.UnknownNode(type, "");
                }
                else if ((base.Reader.NodeType == XmlNodeType.Text) || (base.Reader.NodeType == XmlNodeType.CDATA) || (base.Reader.NodeType == XmlNodeType.Whitespace) || (base.Reader.NodeType == XmlNodeType.SignificantWhitespace))
                {
                    // ReadString is given null, so it returns only the current text run with
                    // nothing prepended, and Trim strips the surrounding whitespace. For example,
                    // the text " abc " gives Value "abc". An element without text leaves Value
                    // unassigned.
                    trimmedText = this.ReadString(trimmedText).Trim();
                    type.Value = trimmedText;
                }
                else
                {
                    base.UnknownNode(type, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, length, typeof(XmlAttribute), true);
            base.ReadEndElement();
            return type;
        }

        /// <summary>
        /// Reads a topic expression. The Dialect attribute is mapped and other attributes go to
        /// AnyAttr. The body is kept as mixed content: element and text nodes share one Any array
        /// in document order.
        /// </summary>
        private TopicExpressionType Read6_TopicExpressionType(bool isNullable, bool checkType)
        {
            XmlQualifiedName xsiType = checkType ? base.GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = base.ReadNull();
            }
            if ((checkType && (xsiType != null)) && ((((object) xsiType.Name) != ((object) this.id21_TopicExpressionType)) || (((object) xsiType.Namespace) != ((object) this.id7_Item))))
            {
                throw base.CreateUnknownTypeException(xsiType);
            }
            if (isNull)
            {
                return null;
            }
            TopicExpressionType type = new TopicExpressionType();
            XmlNode[] destinationArray = null;
            int length = 0;
            XmlAttribute[] attributeArray = null;
            int attributeCount = 0;
            bool[] flagArray = new bool[3];
            while (base.Reader.MoveToNextAttribute())
            {
                // Dialect is matched by local name and by the namespace atom held in id3_Item. Its
                // value passes through CollapseWhitespace before it is stored.
                if (!flagArray[1] && (((object) base.Reader.LocalName) == ((object) this.id22_Dialect)) && (((object) base.Reader.NamespaceURI) == ((object) this.id3_Item)))
                {
                    type.Dialect = base.CollapseWhitespace(base.Reader.Value);
                    flagArray[1] = true;
                }
                else if (!this.IsXmlnsAttribute(base.Reader.Name))
                {
                    XmlAttribute attribute = (XmlAttribute) base.Document.ReadNode(base.Reader);
                    base.ParseWsdlArrayType(attribute);
                    attributeArray = (XmlAttribute[]) base.EnsureArrayIndex(attributeArray, attributeCount, typeof(XmlAttribute));
                    attributeArray[attributeCount++] = attribute;
                }
            }
            // As in Read5, these assignments are replaced on every exit path, so the final values
            // include the body.
            type.Any = (XmlNode[]) base.ShrinkArray(destinationArray, length, typeof(XmlNode), true);
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
            base.Reader.MoveToElement();
            if (base.Reader.IsEmptyElement)
            {
                base.Reader.Skip();
                type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
                type.Any = (XmlNode[]) base.ShrinkArray(destinationArray, length, typeof(XmlNode), true);
                return type;
            }
            base.Reader.ReadStartElement();
            base.Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = base.ReaderCount;
            while ((base.Reader.NodeType != XmlNodeType.EndElement) && (base.Reader.NodeType != XmlNodeType.None))
            {
                if (base.Reader.NodeType == XmlNodeType.Element)
                {
                    destinationArray = (XmlNode[]) base.EnsureArrayIndex(destinationArray, length, typeof(XmlNode));
                    // Elements and text runs share one counter, so their order is preserved. For
                    // example, text, then an element, then more text give three nodes in that
                    // order.
                    destinationArray[length++] = base.ReadXmlNode(false);
                }
                else if ((base.Reader.NodeType == XmlNodeType.Text) || (base.Reader.NodeType == XmlNodeType.CDATA) || (base.Reader.NodeType == XmlNodeType.Whitespace) || (base.Reader.NodeType == XmlNodeType.SignificantWhitespace))
                {
                    destinationArray = (XmlNode[]) base.EnsureArrayIndex(destinationArray, length, typeof(XmlNode));
                    // Unlike Read2, the text is stored as read, without trimming, in a new text
                    // node created by the serializer's document.
                    destinationArray[length++] = base.Document.CreateTextNode(base.Reader.ReadString());
                }
                else
                {
                    base.UnknownNode(type, "");
                }
                base.Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations, ref readerCount);
            }
            type.AnyAttr = (XmlAttribute[]) base.ShrinkArray(attributeArray, attributeCount, typeof(XmlAttribute), true);
            type.Any = (XmlNode[]) base.ShrinkArray(destinationArray, length, typeof(XmlNode), true);
            base.ReadEndElement();
            return type;
        }

        /// <summary>
        /// No read callbacks are registered, because every type is read by direct calls between the
        /// ReadN methods.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds each name and namespace that the read methods compare against to the reader's
        /// NameTable and stores the returned instances. Add returns the existing instance for a
        /// string already present, which is what makes the reference comparisons exact.
        /// </summary>
        protected override void InitIDs()
        {
            this.id10_Topic = base.Reader.NameTable.Add("Topic");
            this.id9_SubscriptionReference = base.Reader.NameTable.Add("SubscriptionReference");
            this.id7_Item = base.Reader.NameTable.Add("http://docs.oasis-open.org/wsn/b-2");
            this.id21_TopicExpressionType = base.Reader.NameTable.Add("TopicExpressionType");
            this.id22_Dialect = base.Reader.NameTable.Add("Dialect");
            this.id20_AttributedURIType = base.Reader.NameTable.Add("AttributedUriType");
            this.id18_MetadataType = base.Reader.NameTable.Add("MetadataType");
            this.id8_NotificationMessageHolderType = base.Reader.NameTable.Add("NotificationMessageHolderType");
            this.id5_TerminationTime = base.Reader.NameTable.Add("TerminationTime");
            this.id1_PullMessagesResponse = base.Reader.NameTable.Add("PullMessagesResponse");
            this.id3_Item = base.Reader.NameTable.Add("");
            this.id11_ProducerReference = base.Reader.NameTable.Add("ProducerReference");
            this.id2_Item = base.Reader.NameTable.Add("http://www.onvif.org/ver10/events/wsdl");
            this.id16_ReferenceParameters = base.Reader.NameTable.Add("ReferenceParameters");
            this.id4_CurrentTime = base.Reader.NameTable.Add("CurrentTime");
            this.id14_Item = base.Reader.NameTable.Add("http://www.w3.org/2005/08/addressing");
            this.id19_ReferenceParametersType = base.Reader.NameTable.Add("ReferenceParametersType");
            this.id15_Address = base.Reader.NameTable.Add("Address");
            this.id17_Metadata = base.Reader.NameTable.Add("Metadata");
            this.id6_NotificationMessage = base.Reader.NameTable.Add("NotificationMessage");
            this.id12_Message = base.Reader.NameTable.Add("Message");
            this.id13_EndpointReferenceType = base.Reader.NameTable.Add("EndpointReferenceType");
        }
    }
}
