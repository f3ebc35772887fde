/*
 * Reads a WS-BaseNotification SubscribeResponse XML document into a SubscribeResponse object,
 * building the nested WS-Addressing endpoint reference along the way. Read8_SubscribeResponse is
 * the entry point. It checks the root element and hands off to Read7_SubscribeResponse, which
 * calls Read5_EndpointReferenceType for SubscriptionReference. That method in turn calls Read2,
 * Read3 and Read4 for Address, ReferenceParameters and Metadata. All methods share the base
 * class's Reader, move it strictly forward, and match names by reference against strings that
 * InitIDs puts in the reader's name table, so InitIDs must run before any Read method. Children
 * and attributes that the schema names become typed properties, and the rest are kept as raw
 * XmlElement or XmlAttribute arrays.
 */
namespace Ion.Services.Web.OnVif.Serializers.SubscribeResponse
{
    /// <summary>
    /// Each Read method starts on an element's start tag and returns with the reader just past that
    /// element's end tag, so a caller can go straight on to the next sibling.
    /// </summary>
    public class XmlSerializationReaderSubscribeResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Each id field holds the name-table instance of one local name or namespace string, so
        /// the comparisons below can use reference equality. All of them are null until InitIDs has
        /// run.
        /// </summary>
        private string id5_CurrentTime;
        private string id10_ReferenceParameters;
        private string id8_Item;
        private string id13_ReferenceParametersType;
        private string id14_AttributedURIType;
        private string id7_EndpointReferenceType;
        private string id6_TerminationTime;
        private string id9_Address;
        private string id12_MetadataType;
        private string id3_Item;
        private string id11_Metadata;
        private string id1_SubscribeResponse;
        private string id2_Item;
        private string id4_SubscriptionReference;

        /// <summary>
        /// Returns the parsed SubscribeResponse when the root is SubscribeResponse in the
        /// WS-BaseNotification namespace. It throws for any other root element and returns null
        /// when the first content node is not an element.
        /// </summary>
        public object Read8_SubscribeResponse()
        {
            object o = null;
            // MoveToContent skips the XML declaration, comments and whitespace, so NodeType
            // reflects the root node.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // The casts to object force a reference comparison. It only matches because the
                // reader's name table hands back the same string instance that InitIDs stored for
                // that name.
                if ((object)Reader.LocalName == (object)this.id1_SubscribeResponse && (object)Reader.NamespaceURI == (object)this.id2_Item)
                    o = this.Read7_SubscribeResponse(false, false);
                else
                    throw this.CreateUnknownNodeException();
            }
            else
                this.UnknownNode(null, "http://docs.oasis-open.org/wsn/b-2:SubscribeResponse");

            return o;
        }

        /// <summary>
        /// Builds a SubscribeResponse from the current element. isNullable turns on xsi:nil
        /// handling and checkType turns on xsi:type validation, and the only caller shown passes
        /// false for both.
        /// </summary>
        Ion.Services.Web.OnVif.Event.SubscribeResponse Read7_SubscribeResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = ReadNull();

            // A present xsi:type must match the expected name in the WS-BaseNotification
            // namespace, otherwise the read stops with an exception.
            if (checkType && !(xsiType == null))
            {
                if ((object)xsiType.Name != (object)this.id3_Item || (object)xsiType.Namespace != (object)this.id2_Item)
                    throw this.CreateUnknownTypeException(xsiType);
            }

            if (isNull)
                return null;

            Ion.Services.Web.OnVif.Event.SubscribeResponse o = new Ion.Services.Web.OnVif.Event.SubscribeResponse();
            System.Xml.XmlElement[] a3_Any_ = null;
            int n3_Any_ = 0;
            // Holds one flag per known child: SubscriptionReference, CurrentTime and
            // TerminationTime. Once a flag is set, a repeat of that element is no longer mapped.
            // Example: two CurrentTime children give CurrentTime from the first, and the second
            // becomes one entry in Any.
            bool[] paramsRead = new bool[4];
            // xmlns declarations are skipped. Any other attribute on SubscribeResponse is not
            // stored, only passed to UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }

            // The attribute loop left the reader on an attribute. MoveToElement returns it to the
            // element so that IsEmptyElement and ReadStartElement act on the element itself.
            Reader.MoveToElement();
            // A self-closing element has no children, so Skip steps past it and Any is set from
            // the still-empty collection.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            // Snapshot of ReaderCount, used by CheckReaderCount to detect iterations in which the
            // reader did not move forward.
            int readerCount = ReaderCount;
            // The None test ends the loop at end of input, so a truncated document cannot keep the
            // loop running forever.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)this.id4_SubscriptionReference && (object)Reader.NamespaceURI == (object)this.id2_Item)
                    {
                        o.SubscriptionReference = Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)this.id5_CurrentTime && (object)Reader.NamespaceURI == (object)this.id2_Item)
                    {
                        // The Specified flag marks CurrentTime as present. ReadElementString
                        // consumes the whole element and ToDateTime parses its xsd:dateTime text.
                        // Text that is not a valid date-time makes the parse throw.
                        o.CurrentTimeSpecified = true;
                        o.CurrentTime = System.Xml.Serialization.XmlSerializationReader.ToDateTime(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)this.id6_TerminationTime && (object)Reader.NamespaceURI == (object)this.id2_Item)
                    {
                        // TerminationTimeSpecified is set even when the element carries xsi:nil.
                        // In that case TerminationTime is an empty Nullable rather than a date.
                        o.TerminationTimeSpecified = true;
                        o.TerminationTime = Read6_NullableOfDateTime(true);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // EnsureArrayIndex grows the array when index n3_Any_ would be past its
                        // end. ReadXmlNode then reads the whole unrecognised element subtree into
                        // an XmlElement and moves the reader past it.
                        a3_Any_ = (System.Xml.XmlElement[])EnsureArrayIndex(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement));
                        a3_Any_[n3_Any_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Text or other non-element content between children is reported with the list
                    // of expected child names.
                    UnknownNode(o, @"http://docs.oasis-open.org/wsn/b-2:SubscriptionReference, http://docs.oasis-open.org/wsn/b-2:CurrentTime, http://docs.oasis-open.org/wsn/b-2:TerminationTime");
                }

                Reader.MoveToContent();
                // Throws if the loop keeps going without the reader moving forward, so a malformed
                // input cannot spin here forever.
                CheckReaderCount(ref whileIterations, ref readerCount);
            }

            // ShrinkArray trims the buffer to exactly n3_Any_ entries. When no extra elements were
            // read, the nullable flag lets Any end up null.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
            // Consumes the closing tag, so the caller resumes at the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a date-time element that may be marked xsi:nil. A nil element yields a Nullable
        /// with HasValue false; otherwise its text is parsed.
        /// </summary>
        System.Nullable<System.DateTime> Read6_NullableOfDateTime(bool checkType)
        {
            System.Nullable<System.DateTime> o;
            o = new System.Nullable<System.DateTime>();
            // ReadNull consumes a nil element, so returning here still leaves the reader past it
            // as callers expect.
            if (ReadNull())
                return o;

            o = new System.Nullable<System.DateTime>(System.Xml.Serialization.XmlSerializationReader.ToDateTime(Reader.ReadElementString()));
            return o;
        }

        /// <summary>
        /// Builds a WS-Addressing EndpointReferenceType. Its known children are Address,
        /// ReferenceParameters and Metadata in the addressing namespace. Other child elements go to
        /// Any, and every non-xmlns attribute is kept in AnyAttr.
        /// </summary>
        Ion.Services.Web.OnVif.Common.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = ReadNull();

            if (checkType && !(xsiType == null))
            {
                if ((object)xsiType.Name != (object)this.id7_EndpointReferenceType || (object)xsiType.Namespace != (object)this.id8_Item)
                    throw this.CreateUnknownTypeException(xsiType);
            }

            if (isNull)
                return null;

            Ion.Services.Web.OnVif.Common.EndpointReferenceType o = new Ion.Services.Web.OnVif.Common.EndpointReferenceType();
            System.Xml.XmlElement[] a3_Any_ = null;
            int n3_Any_ = 0;
            System.Xml.XmlAttribute[] a7_AnyAttr_ = null;
            int n7_AnyAttr_ = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Document.ReadNode copies the current attribute into an XmlAttribute, so it
                    // survives after the reader moves on.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a7_AnyAttr_ = (System.Xml.XmlAttribute[])EnsureArrayIndex(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute));
                    a7_AnyAttr_[n7_AnyAttr_++] = attr;
                    continue;
                }
            }

            // Any and AnyAttr are assigned before the body is read, so even a self-closing element
            // returns with its attributes. They are assigned again after the child loop.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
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
                    // The name is matched in the WS-Addressing namespace. As in
                    // Read7_SubscribeResponse, a second Address, ReferenceParameters or Metadata
                    // element falls through to Any.
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)this.id9_Address && (object)Reader.NamespaceURI == (object)this.id8_Item)
                    {
                        o.Address = Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)this.id10_ReferenceParameters && (object)Reader.NamespaceURI == (object)this.id8_Item)
                    {
                        o.ReferenceParameters = Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)this.id11_Metadata && (object)Reader.NamespaceURI == (object)this.id8_Item)
                    {
                        o.Metadata = Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        a3_Any_ = (System.Xml.XmlElement[])EnsureArrayIndex(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement));
                        a3_Any_[n3_Any_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content is reported with the three expected addressing child
                    // names.
                    UnknownNode(o, @"http://www.w3.org/2005/08/addressing:Address, http://www.w3.org/2005/08/addressing:ReferenceParameters, http://www.w3.org/2005/08/addressing:Metadata");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a MetadataType, which has no typed children. Every non-xmlns attribute goes to
        /// AnyAttr and every child element is stored in Any as an XmlElement, in document order.
        /// </summary>
        Ion.Services.Web.OnVif.Common.MetadataType Read4_MetadataType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = ReadNull();

            if (checkType && !(xsiType == null))
            {
                if ((object)xsiType.Name != (object)this.id12_MetadataType || (object)xsiType.Namespace != (object)this.id8_Item)
                    throw this.CreateUnknownTypeException(xsiType);
            }

            if (isNull)
                return null;

            Ion.Services.Web.OnVif.Common.MetadataType o = new Ion.Services.Web.OnVif.Common.MetadataType();
            System.Xml.XmlElement[] a3_Any_ = null;
            int n3_Any_ = 0;
            System.Xml.XmlAttribute[] a7_AnyAttr_ = null;
            int n7_AnyAttr_ = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a7_AnyAttr_ = (System.Xml.XmlAttribute[])EnsureArrayIndex(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute));
                    a7_AnyAttr_[n7_AnyAttr_++] = attr;
                    continue;
                }
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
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
                    // Every element child is accepted here without a name check, because Any is
                    // this type's only content.
                    a3_Any_ = (System.Xml.XmlElement[])EnsureArrayIndex(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement));
                    a3_Any_[n3_Any_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    // Non-element content such as stray text is reported with an empty list of
                    // expected names.
                    UnknownNode(o, @"");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a ReferenceParametersType the same way as Read4_MetadataType. Every attribute is
        /// kept in AnyAttr and every child element in Any, so the parameters pass through unchanged
        /// as XML.
        /// </summary>
        Ion.Services.Web.OnVif.Common.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = ReadNull();

            if (checkType && !(xsiType == null))
            {
                if ((object)xsiType.Name != (object)this.id13_ReferenceParametersType || (object)xsiType.Namespace != (object)this.id8_Item)
                    throw this.CreateUnknownTypeException(xsiType);
            }

            if (isNull)
                return null;

            Ion.Services.Web.OnVif.Common.ReferenceParametersType o = new Ion.Services.Web.OnVif.Common.ReferenceParametersType();
            System.Xml.XmlElement[] a3_Any_ = null;
            int n3_Any_ = 0;
            System.Xml.XmlAttribute[] a7_AnyAttr_ = null;
            int n7_AnyAttr_ = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a7_AnyAttr_ = (System.Xml.XmlAttribute[])EnsureArrayIndex(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute));
                    a7_AnyAttr_[n7_AnyAttr_++] = attr;
                    continue;
                }
            }

            o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each reference parameter is kept whole as an XmlElement, including its own
                    // attributes and children.
                    a3_Any_ = (System.Xml.XmlElement[])EnsureArrayIndex(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement));
                    a3_Any_[n3_Any_++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    UnknownNode(o, @"");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a7_AnyAttr_, n7_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a3_Any_, n3_Any_, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds an AttributedURIType from an element whose content is text. Any non-xmlns
        /// attributes go to AnyAttr, and the trimmed text becomes Value.
        /// </summary>
        Ion.Services.Web.OnVif.Common.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
                isNull = ReadNull();

            if (checkType && !(xsiType == null))
            {
                if ((object)xsiType.Name != (object)this.id14_AttributedURIType || (object)xsiType.Namespace != (object)this.id8_Item)
                    throw this.CreateUnknownTypeException(xsiType);
            }

            if (isNull)
                return null;

            Ion.Services.Web.OnVif.Common.AttributedURIType o = new Ion.Services.Web.OnVif.Common.AttributedURIType();
            System.Xml.XmlAttribute[] a3_AnyAttr_ = null;
            int n3_AnyAttr_ = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a3_AnyAttr_ = (System.Xml.XmlAttribute[])EnsureArrayIndex(a3_AnyAttr_, n3_AnyAttr_, typeof(System.Xml.XmlAttribute));
                    a3_AnyAttr_[n3_AnyAttr_++] = attr;
                    continue;
                }
            }

            // AnyAttr is set before the body is read, so a self-closing Address still returns its
            // attributes. Value then stays unset.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a3_AnyAttr_, n3_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a3_AnyAttr_, n3_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // s11_tmp is reset on each pass. A later text run, split from an earlier one by
                // other markup, therefore replaces Value instead of being appended to it.
                string s11_tmp = null;
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Child elements are not part of this type, so they are reported rather than
                    // read.
                    UnknownNode(o, @"");
                }
                else if (Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)
                {
			        // ReadString appends the current text, CDATA or whitespace content to s11_tmp.
			        // Trim then strips the surrounding whitespace: for example, "  abc  " becomes
			        // Value "abc".
			        s11_tmp = ReadString(s11_tmp);
                    s11_tmp = s11_tmp.Trim();
			        o.Value = s11_tmp;
                }
                else
                {
                    UnknownNode(o, @"");
                }

                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }

            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a3_AnyAttr_, n3_AnyAttr_, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No callbacks are registered, so every type is read through the direct Read method calls
        /// above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
        
        /// <summary>
        /// Adds each local name and namespace to the reader's name table and keeps the returned
        /// instance. This must use the same reader whose LocalName and NamespaceURI are later
        /// compared by reference.
        /// </summary>
        protected override void InitIDs()
        {
            this.id5_CurrentTime = Reader.NameTable.Add(@"CurrentTime");
            this.id10_ReferenceParameters = Reader.NameTable.Add(@"ReferenceParameters");
            this.id8_Item = Reader.NameTable.Add(@"http://www.w3.org/2005/08/addressing");
            this.id13_ReferenceParametersType = Reader.NameTable.Add(@"ReferenceParametersType");
            this.id14_AttributedURIType = Reader.NameTable.Add(@"AttributedUriType");
            this.id7_EndpointReferenceType = Reader.NameTable.Add(@"EndpointReferenceType");
            this.id6_TerminationTime = Reader.NameTable.Add(@"TerminationTime");
            this.id9_Address = Reader.NameTable.Add(@"Address");
            this.id12_MetadataType = Reader.NameTable.Add(@"MetadataType");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id11_Metadata = Reader.NameTable.Add(@"Metadata");
            this.id1_SubscribeResponse = Reader.NameTable.Add(@"SubscribeResponse");
            this.id2_Item = Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id4_SubscriptionReference = Reader.NameTable.Add(@"SubscriptionReference");
        }

        /// <summary>
        /// Nothing is set up here. The reader and the id fields are provided through the base
        /// class's initialization, which calls InitIDs.
        /// </summary>
        public XmlSerializationReaderSubscribeResponse()
        {
        }
    }
}
