/*
 * Converts a GetPresetsResponse object to and from XML. The root element lives in the PTZ WSDL
 * namespace and holds repeated Preset elements; each Preset has a token attribute, optional extra
 * attributes, a Name and a PTZPosition made of PanTilt and Zoom vectors in the ver10 schema
 * namespace. The writer walks the object tree top-down with one Write method per type, and the
 * reader mirrors it with one Read method per type. Each Read method takes attributes first, then
 * child elements. The reader compares names by reference against atoms that InitIDs must add to
 * the reader's name table before any Read call.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetsResponse
{
    using System;
    using System.Collections;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class XmlSerializationWriterGetPresetsResponse : System.Xml.Serialization.XmlSerializationWriter
    {

        /// <summary>
        /// Entry point for a whole document. A null object still yields a document, holding one
        /// empty GetPresetsResponse element, so callers always get a root element back.
        /// </summary>
        public void Write7_GetPresetsResponse(object o)
        {
            this.WriteStartDocument();
            if ((o == null))
            {
                this.WriteEmptyTag("GetPresetsResponse", "http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            // Marks the next element as the top-level one before the nested Write methods run, so
            // the base writer can treat it as the document root.
            this.TopLevelElement();
            // isNullable and needType are both false, so the root gets no xsi:nil or xsi:type. Any
            // object that is not exactly GetPresetsResponse is rejected in Write6.
            this.Write6_GetPresetsResponse("GetPresetsResponse", "http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Ptz.GetPresetsResponse)(o)), false, false);
        }

        /// <summary>
        /// With isNullable false a null object writes nothing at all. With needType false the
        /// runtime type must equal GetPresetsResponse exactly, so a subclass throws through
        /// CreateUnknownTypeException instead of being written.
        /// </summary>
        private void Write6_GetPresetsResponse(string n, string ns, Ion.Services.Web.OnVif.Ptz.GetPresetsResponse o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Ptz.GetPresetsResponse)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/ptz/wsdl");
            }
            // The presets become repeated Preset siblings with no wrapping element. A null array
            // writes none, and a null entry is skipped because Write5 is called with isNullable
            // false.
            Ion.Services.Web.OnVif.Common.PTZPreset[] a = ((Ion.Services.Web.OnVif.Common.PTZPreset[])(o.Preset));
            if ((a != null))
            {
                for (int i = 0; (i < a.Length); i = (i + 1))
                {
                    this.Write5_PTZPreset("Preset", "http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Common.PTZPreset)(a[i])), false, false);
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one preset. The attributes must all be written before Name and PTZPosition,
        /// because an XmlWriter accepts no attributes once element content has started.
        /// </summary>
        private void Write5_PTZPreset(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPreset o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPreset)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("PTZPreset", "http://www.onvif.org/ver10/schema");
            }
            // The token goes out as an unqualified attribute. WriteAttribute writes nothing for a
            // null string, so a preset without a token simply has no token attribute.
            this.WriteAttribute("token", "", o.token);
            // Attributes held in AnyAttr are written back after token; WriteXmlAttribute is given
            // the preset as context.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null))
            {
                for (int i = 0; (i < a.Length); i = (i + 1))
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), ((object)(o)));
                }
            }
            // Name is qualified with the ver10 schema namespace, unlike the Preset element itself;
            // a null Name is not written.
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            // A null PTZPosition is skipped rather than written as nil, since isNullable is false.
            this.Write4_PTZVector("PTZPosition", "http://www.onvif.org/ver10/schema", o.PTZPosition, false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes PanTilt before Zoom, the same order Read4_PTZVector expects, though the reader
        /// also accepts the reverse order.
        /// </summary>
        private void Write4_PTZVector(string n, string ns, Ion.Services.Web.OnVif.Common.PTZVector o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZVector)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("PTZVector", "http://www.onvif.org/ver10/schema");
            }
            this.Write2_Vector2D("PanTilt", "http://www.onvif.org/ver10/schema", o.PanTilt, false, false);
            this.Write3_Vector1D("Zoom", "http://www.onvif.org/ver10/schema", o.Zoom, false, false);
            this.WriteEndElement(o);
        }

        private void Write3_Vector1D(string n, string ns, Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Vector1D)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("Vector1D", "http://www.onvif.org/ver10/schema");
            }
            // XmlConvert formats the float in invariant culture, so 0.5f is written as "0.5"
            // whatever the thread culture is; a null space is left out.
            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute("space", "", o.space);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Same pattern as Write3_Vector1D, with one more float attribute. A vector with x = -1 and
        /// y = 0.25 is written as x="-1" y="0.25".
        /// </summary>
        private void Write2_Vector2D(string n, string ns, Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false))
            {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Vector2D)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("Vector2D", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute("y", "", System.Xml.XmlConvert.ToString(((float)(o.y))));
            this.WriteAttribute("space", "", o.space);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered, because every type here is written by the methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// Every id field holds a string atom from the reader's name table. The Read methods compare
    /// element and attribute names to these atoms by reference, which holds only because InitIDs
    /// adds each string to the same table the reader uses.
    /// </summary>
    public class XmlSerializationReaderGetPresetsResponse : System.Xml.Serialization.XmlSerializationReader
    {

        private string id17_y;

        private string id5_PTZPreset;

        private string id16_Vector2D;

        private string id14_x;

        private string id11_PanTilt;

        private string id4_Preset;

        private string id8_Name;

        private string id2_Item;

        private string id3_Item;

        private string id7_token;

        private string id9_PTZPosition;

        private string id12_Zoom;

        private string id1_GetPresetsResponse;

        private string id13_Vector1D;

        private string id15_space;

        private string id10_PTZVector;

        private string id6_Item;

        /// <summary>
        /// Entry point for a whole document. MoveToContent skips the declaration, whitespace and
        /// comments first. A root with a different name or namespace throws. Input with no element
        /// passes through UnknownNode and the method returns null.
        /// </summary>
        public object Read7_GetPresetsResponse()
        {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                // Plain string equality is used here, unlike the reference comparisons in the
                // nested methods. A match gives the same result either way, because the atoms are
                // in the reader's name table.
                if (((Reader.LocalName == id1_GetPresetsResponse) 
                            && (Reader.NamespaceURI == id2_Item)))
                {
                    o = Read6_GetPresetsResponse(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver20/ptz/wsdl:GetPresetsResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// Builds a GetPresetsResponse from the current element. Callers pass false for both flags,
        /// so xsi:nil and xsi:type are never checked on this path.
        /// </summary>
        private Ion.Services.Web.OnVif.Ptz.GetPresetsResponse Read6_GetPresetsResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                { }
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;

            Ion.Services.Web.OnVif.Ptz.GetPresetsResponse o;
            o = new Ion.Services.Web.OnVif.Ptz.GetPresetsResponse();
            Ion.Services.Web.OnVif.Common.PTZPreset[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // This element defines no attributes of its own, so every attribute that is not a
            // namespace declaration is reported through UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            // Moves back from the attributes to the element, so that IsEmptyElement and
            // ReadStartElement act on the element itself.
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // For an empty element no buffer exists, and ShrinkArray with isNullable true
                // returns null, so Preset is null rather than an empty array.
                o.Preset = (Ion.Services.Web.OnVif.Common.PTZPreset[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PTZPreset), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            // The loop also ends on NodeType None, so a stream that is cut short ends the loop
            // instead of spinning; ReadEndElement then reports the missing end tag.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (Reader.LocalName == id4_Preset && Reader.NamespaceURI == id2_Item)
                    {
                        // EnsureArrayIndex starts a buffer of 32 slots and doubles it when full.
                        // With three presets the buffer stays at 32 and ShrinkArray later trims it
                        // to length 3.
                        a_0 = (Ion.Services.Web.OnVif.Common.PTZPreset[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PTZPreset)); a_0[ca_0++] = Read5_PTZPreset(false, false);
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver20/ptz/wsdl:Preset");
                    }
                }
                else
                {
                    // Text or any other non-element content between Preset elements is handed to
                    // UnknownNode, which also moves the reader past it.
                    UnknownNode((object)o, @"http://www.onvif.org/ver20/ptz/wsdl:Preset");
                }
                Reader.MoveToContent();
                // Checks at intervals that the reader has moved on, and throws if it has not, so
                // input that never advances cannot loop forever.
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            // If the element had content but no Preset children, Preset still ends up null, as in
            // the empty-element case.
            o.Preset = (Ion.Services.Web.OnVif.Common.PTZPreset[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PTZPreset), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds one preset. paramsRead marks Name, PTZPosition and token once each is taken, so
        /// only the first occurrence of each is assigned.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZPreset Read5_PTZPreset(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_PTZPreset && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                { }
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;

            Ion.Services.Web.OnVif.Common.PTZPreset o;
            o = new Ion.Services.Web.OnVif.Common.PTZPreset();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                // Only the first unqualified token attribute is taken. A second token fails this
                // test and falls to the next branch, where it is kept in AnyAttr.
                if (!paramsRead[2] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id7_token && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id3_Item))
                {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Every other attribute that is not a namespace declaration becomes an
                    // XmlAttribute owned by the reader's Document. The attributes are collected in
                    // the order they appear and exposed through AnyAttr.
                    System.Xml.XmlAttribute anyAttr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute)); a_0[ca_0++] = anyAttr;
                }
            }
            // AnyAttr is set before the empty-element check, so attributes are kept even when the
            // preset has no child elements.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Name and PTZPosition may come in either order. A repeated Name or
                    // PTZPosition fails its paramsRead test and goes to UnknownNode.
                    if (!paramsRead[0] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id8_Name && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id6_Item))
                    {
                        // ReadElementString returns the text and moves past the end tag; it throws
                        // if Name contains a child element.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id9_PTZPosition && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id6_Item))
                    {
                        o.PTZPosition = Read4_PTZVector(false, false);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:PTZPosition");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:PTZPosition");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTZVector. A missing PanTilt or Zoom child leaves that property untouched, and
        /// an empty PTZPosition element returns the object with neither set.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZVector Read4_PTZVector(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id10_PTZVector && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                { }
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;

            Ion.Services.Web.OnVif.Common.PTZVector o;
            o = new Ion.Services.Web.OnVif.Common.PTZVector();
            bool[] paramsRead = new bool[2];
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
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // PanTilt and Zoom are each accepted once, in either order; a second PanTilt
                    // goes to UnknownNode and does not replace the first.
                    if (!paramsRead[0] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id11_PanTilt && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id6_Item))
                    {
                        o.PanTilt = Read2_Vector2D(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id12_Zoom && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id6_Item))
                    {
                        o.Zoom = Read3_Vector1D(false, false);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a Vector1D from its x and space attributes. Any child element or text inside it
        /// is reported through UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Vector1D Read3_Vector1D(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id13_Vector1D && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                { }
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;

            Ion.Services.Web.OnVif.Common.Vector1D o;
            o = new Ion.Services.Web.OnVif.Common.Vector1D();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[0] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id14_x && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id3_Item))
                {
                    // XmlConvert.ToSingle parses with invariant rules, so "0.5" works under any
                    // culture, while text such as "0,5" throws FormatException.
                    o.x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id15_space && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id3_Item))
                {
                    // CollapseWhitespace trims the value and shortens inner runs of whitespace to
                    // one space, so " a  b " is stored as "a b".
                    o.space = CollapseWhitespace(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Unknown attributes on a vector are reported and dropped; unlike PTZPreset,
                    // there is no AnyAttr to keep them.
                    UnknownNode((object)o, @":x, :space");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    UnknownNode((object)o, @"");
                }
                else
                {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Same pattern as Read3_Vector1D, with a y attribute tracked in paramsRead[1]. A repeated
        /// x attribute is reported as unknown and does not overwrite the first value.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Vector2D Read2_Vector2D(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null
                    || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id16_Vector2D
                        && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                { }
                else
                    throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
            }
            if (isNull) return null;

            Ion.Services.Web.OnVif.Common.Vector2D o;
            o = new Ion.Services.Web.OnVif.Common.Vector2D();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[0] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id14_x && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id3_Item))
                {
                    o.x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id17_y && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id3_Item))
                {
                    o.y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)((System.Xml.XmlReader)Reader).LocalName == (object)id15_space && (object)((System.Xml.XmlReader)Reader).NamespaceURI == (object)id3_Item))
                {
                    o.space = CollapseWhitespace(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o, @":x, :y, :space");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    UnknownNode((object)o, @"");
                }
                else
                {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// No callbacks are registered, because each type here is read by the methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// The base reader calls this before deserializing. Each Add returns the table's single
        /// instance of that string, which is what makes the reference comparisons in the Read
        /// methods valid.
        /// </summary>
        protected override void InitIDs()
        {
            id17_y = Reader.NameTable.Add(@"y");
            id5_PTZPreset = Reader.NameTable.Add(@"PTZPreset");
            id16_Vector2D = Reader.NameTable.Add(@"Vector2D");
            id14_x = Reader.NameTable.Add(@"x");
            id11_PanTilt = Reader.NameTable.Add(@"PanTilt");
            id4_Preset = Reader.NameTable.Add(@"Preset");
            id8_Name = Reader.NameTable.Add(@"Name");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/ptz/wsdl");
            id3_Item = Reader.NameTable.Add(@"");
            id7_token = Reader.NameTable.Add(@"token");
            id9_PTZPosition = Reader.NameTable.Add(@"PTZPosition");
            id12_Zoom = Reader.NameTable.Add(@"Zoom");
            id1_GetPresetsResponse = Reader.NameTable.Add(@"GetPresetsResponse");
            id13_Vector1D = Reader.NameTable.Add(@"Vector1D");
            id15_space = Reader.NameTable.Add(@"space");
            id10_PTZVector = Reader.NameTable.Add(@"PTZVector");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }

    /// <summary>
    /// Ties the base XmlSerializer to the GetPresetsResponse reader and writer, so the casts in
    /// GetPresetsResponseSerializer always meet these types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetsResponse.XmlSerializationReaderGetPresetsResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetsResponse.XmlSerializationWriterGetPresetsResponse();
        }
    }

    public sealed class GetPresetsResponseSerializer : XmlSerializer1
    {

        /// <summary>
        /// True only when the next element is GetPresetsResponse in the PTZ WSDL namespace;
        /// IsStartElement skips leading whitespace and comments first.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetPresetsResponse", "http://www.onvif.org/ver20/ptz/wsdl");
        }

        protected override void Serialize(System.Object objectToSerialize,
            System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetPresetsResponse)writer).Write7_GetPresetsResponse(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetPresetsResponse)reader).Read7_GetPresetsResponse();
        }
    }

    /// <summary>
    /// Publishes the single GetPresetsResponse mapping to the framework. The read-method name,
    /// write-method name and serializer are stored under one shared key.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {

        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderGetPresetsResponse();
            }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterGetPresetsResponse();
            }
        }

        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is filled in a local and stored only when complete; the inner check
                // keeps a table that is already stored.
                if ((readMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetPresetsResponse:http://www.onvif.org/ver20/ptz/w" +
                        "sdl::False:"] = "Read7_GetPresetsResponse";
                    if ((readMethods == null))
                    {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if ((writeMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetPresetsResponse:http://www.onvif.org/ver20/ptz/w" +
                        "sdl::False:"] = "Write7_GetPresetsResponse";
                    if ((writeMethods == null))
                    {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }

        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if ((typedSerializers == null))
                {
                    // Built once per contract instance, so repeated lookups return the same
                    // GetPresetsResponseSerializer.
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Ptz.GetPresetsResponse:http://www.onvif.org/ver20/p" +
                            "tz/wsdl::False:", new GetPresetsResponseSerializer());
                    if ((typedSerializers == null))
                    {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            // The check is on exact type equality, so a subclass of GetPresetsResponse gives
            // false.
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetPresetsResponse)))
            {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Any other type gets null, so callers must check the result.
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetPresetsResponse)))
            {
                return new GetPresetsResponseSerializer();
            }
            return null;
        }
    }
}
