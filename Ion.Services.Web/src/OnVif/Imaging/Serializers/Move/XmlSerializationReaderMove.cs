/*
 * Reads an ONVIF imaging Move request from XML into a Move object. Read7_Move checks the root
 * element and passes it to Read6_Move, which reads VideoSourceToken and a Focus child through
 * Read5_FocusMove; that method reads optional Absolute, Relative and Continuous children through
 * the three focus readers. Every name check compares string references against fields that InitIDs
 * fills from the reader's name table, so InitIDs must run before any Read method. Children may
 * come in any order, each is taken at most once, and anything else goes to UnknownNode.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.Move
{
	/// <remarks/>
	public class XmlSerializationReaderMove : global::System.Xml.Serialization.XmlSerializationReader
	{
		/// <summary>
		/// Atomized names from the reader's name table. They stay null until InitIDs runs. Equal
		/// names share one instance, which lets the Read methods compare object references instead
		/// of string contents.
		/// </summary>
		private string id16_Position;
		private string id12_Speed;
		private string id14_Distance;
		private string id13_RelativeFocus;
		private string id4_VideoSourceToken;
		private string id15_AbsoluteFocus;
		private string id8_Absolute;
		private string id11_ContinuousFocus;
		private string id2_Item;
		private string id3_Item;
		private string id1_Move;
		private string id5_Focus;
		private string id10_Continuous;
		private string id7_Item;
		private string id9_Relative;
		private string id6_FocusMove;

		/// <remarks/>
		public object Read7_Move()
		{
			// Entry point for a whole document. Returns the Move read from the root element, or
			// null when the content is not an element, after reporting that node to UnknownNode.
			object o = null;
			// Skips whitespace, comments and processing instructions so the check below sees the
			// first real node.
			Reader.MoveToContent();
			if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
				// Matches local name Move in the ver20 imaging namespace; a Move element in any
				// other namespace fails this test.
				if (((object) Reader.LocalName == (object)id1_Move) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
					o = Read6_Move(false, false);
				}
				else {
					// A wrong root element is an error, not a skipped node.
					throw CreateUnknownNodeException();
				}
			} else {
				UnknownNode(null, @"http://www.onvif.org/ver20/imaging/wsdl:Move");
			}
			return (object)o;
		}

		/// <remarks/>
		private global::Ion.Services.Web.OnVif.Imaging.Move Read6_Move(bool isNullable, bool checkType)
		{
			// Reads one Move element at the current position. Read7_Move passes isNullable and
			// checkType as false, so the xsi:nil and xsi:type steps below do nothing on that path
			// and the method never returns null there.
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType && !(xsiType == null)) {
				if ((object) xsiType.Name != id3_Item || (object) xsiType.Namespace != id2_Item)
					throw CreateUnknownTypeException(xsiType);
			}
			if (isNull) return null;
			global::Ion.Services.Web.OnVif.Imaging.Move o;
			o = new global::Ion.Services.Web.OnVif.Imaging.Move();
			// One flag per child, VideoSourceToken then Focus. Once a flag is set, a repeat of
			// that child falls through to UnknownNode instead of overwriting the first value.
			bool[] paramsRead = new bool[2];
			// Move carries no data in attributes; any attribute that is not a namespace
			// declaration goes to UnknownNode.
			while (Reader.MoveToNextAttribute()) {
				if (!IsXmlnsAttribute(Reader.Name))
					UnknownNode((object)o);
			}
			// Returns from the attributes to the element itself so IsEmptyElement and
			// ReadStartElement act on it.
			Reader.MoveToElement();
			// A self-closing Move element yields a Move with both members as the constructor left
			// them; Skip consumes it because there is no end tag for ReadEndElement to read.
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			// Counters for CheckReaderCount, which compares the reader's progress with
			// readerCount0 on each pass so the loop cannot spin without consuming input.
			int whileIterations0 = 0;
			int readerCount0 = ReaderCount;
			// Stops at the closing tag of Move, or at None if the input runs out.
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && ((object) Reader.LocalName == (object)id4_VideoSourceToken) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
						// ReadElementString returns the element's text and moves past its end tag.
						o.@VideoSourceToken = Reader.ReadElementString();
						paramsRead[0] = true;
					}
					else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id5_Focus) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
						o.@Focus = Read5_FocusMove(false, false);
						paramsRead[1] = true;
					}
					else {
						// Reached for an unexpected name and for a repeated child; the text lists
						// the two names that were expected.
						UnknownNode((object)o, @"http://www.onvif.org/ver20/imaging/wsdl:VideoSourceToken, http://www.onvif.org/ver20/imaging/wsdl:Focus");
					}
				}
				else {
					// Text or other non-element content placed directly inside Move also goes to
					// UnknownNode.
					UnknownNode((object)o, @"http://www.onvif.org/ver20/imaging/wsdl:VideoSourceToken, http://www.onvif.org/ver20/imaging/wsdl:Focus");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations0, ref readerCount0);
			}
			// Consumes the closing Move tag so the caller resumes after this element.
			ReadEndElement();
			return o;
		}

		/// <remarks/>
		private global::Ion.Services.Web.OnVif.Common.FocusMove Read5_FocusMove(bool isNullable, bool checkType)
		{
			// Reads the Focus element into a FocusMove, in the same way as Read6_Move. Its
			// children are matched in the ver10 schema namespace, not in the imaging namespace of
			// Focus itself. Absolute, Relative and Continuous are each optional, and any that is
			// absent stays as the constructor left it.
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType && !(xsiType == null)) {
				if ((object) xsiType.Name != id6_FocusMove || (object) xsiType.Namespace != id7_Item)
					throw CreateUnknownTypeException(xsiType);
			}
			if (isNull) return null;
			global::Ion.Services.Web.OnVif.Common.FocusMove o;
			o = new global::Ion.Services.Web.OnVif.Common.FocusMove();
			// Flags for Absolute, Relative and Continuous, in that order.
			bool[] paramsRead = new bool[3];
			while (Reader.MoveToNextAttribute()) {
				if (!IsXmlnsAttribute(Reader.Name))
					UnknownNode((object)o);
			}
			Reader.MoveToElement();
			// An empty Focus element gives a FocusMove with no mode read.
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			int whileIterations1 = 0;
			int readerCount1 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && ((object) Reader.LocalName == (object)id8_Absolute) && ((object) Reader.NamespaceURI == (object)id7_Item)) {
						o.@Absolute = Read2_AbsoluteFocus(false, false);
						paramsRead[0] = true;
					}
					else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id9_Relative) && ((object) Reader.NamespaceURI == (object)id7_Item)) {
						o.@Relative = Read3_RelativeFocus(false, false);
						paramsRead[1] = true;
					}
					else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id10_Continuous) && ((object) Reader.NamespaceURI == (object)id7_Item)) {
						o.@Continuous = Read4_ContinuousFocus(false, false);
						paramsRead[2] = true;
					}
					else {
						UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Absolute, http://www.onvif.org/ver10/schema:Relative, http://www.onvif.org/ver10/schema:Continuous");
					}
				}
				else {
					UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Absolute, http://www.onvif.org/ver10/schema:Relative, http://www.onvif.org/ver10/schema:Continuous");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations1, ref readerCount1);
			}
			ReadEndElement();
			return o;
		}

		/// <remarks/>
		private global::Ion.Services.Web.OnVif.Common.ContinuousFocus Read4_ContinuousFocus(bool isNullable, bool checkType)
		{
			// Reads a ContinuousFocus, whose only child is Speed. There is no SpeedSpecified flag
			// here, so an empty element, or one without Speed, leaves Speed as the new object set
			// it.
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType && !(xsiType == null)) {
				if ((object) xsiType.Name != id11_ContinuousFocus || (object) xsiType.Namespace != id7_Item)
					throw CreateUnknownTypeException(xsiType);
			}
			if (isNull) return null;
			global::Ion.Services.Web.OnVif.Common.ContinuousFocus o;
			o = new global::Ion.Services.Web.OnVif.Common.ContinuousFocus();
			bool[] paramsRead = new bool[1];
			while (Reader.MoveToNextAttribute()) {
				if (!IsXmlnsAttribute(Reader.Name))
					UnknownNode((object)o);
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			int whileIterations2 = 0;
			int readerCount2 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && ((object) Reader.LocalName == (object)id12_Speed) && ((object) Reader.NamespaceURI == (object)id7_Item)) {
						// XmlConvert.ToSingle parses XML Schema float text: "0.25" gives 0.25f,
						// while text such as "0,25" throws FormatException and ends the whole
						// read.
						o.@Speed = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else {
						UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Speed");
					}
				}
				else {
					UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Speed");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations2, ref readerCount2);
			}
			ReadEndElement();
			return o;
		}

		/// <remarks/>
		private global::Ion.Services.Web.OnVif.Common.RelativeFocus Read3_RelativeFocus(bool isNullable, bool checkType)
		{
			// Reads a RelativeFocus: a Distance and an optional Speed.
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType && !(xsiType == null)) {
				if ((object) xsiType.Name != id13_RelativeFocus || (object) xsiType.Namespace != id7_Item)
					throw CreateUnknownTypeException(xsiType);
			}
			if (isNull) return null;
			global::Ion.Services.Web.OnVif.Common.RelativeFocus o;
			o = new global::Ion.Services.Web.OnVif.Common.RelativeFocus();
			bool[] paramsRead = new bool[2];
			while (Reader.MoveToNextAttribute()) {
				if (!IsXmlnsAttribute(Reader.Name))
					UnknownNode((object)o);
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			int whileIterations3 = 0;
			int readerCount3 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && ((object) Reader.LocalName == (object)id14_Distance) && ((object) Reader.NamespaceURI == (object)id7_Item)) {
						// Distance has no Specified flag; if the element is absent the value stays
						// as the constructor left it.
						o.@Distance = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id12_Speed) && ((object) Reader.NamespaceURI == (object)id7_Item)) {
						// SpeedSpecified records that Speed was present, which is what makes
						// Write3_RelativeFocus emit Speed again.
						o.@SpeedSpecified = true;
						o.@Speed = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
						paramsRead[1] = true;
					}
					else {
						UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Distance, http://www.onvif.org/ver10/schema:Speed");
					}
				}
				else {
					UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Distance, http://www.onvif.org/ver10/schema:Speed");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations3, ref readerCount3);
			}
			ReadEndElement();
			return o;
		}

		/// <remarks/>
		private global::Ion.Services.Web.OnVif.Common.AbsoluteFocus Read2_AbsoluteFocus(bool isNullable, bool checkType)
		{
			// Reads an AbsoluteFocus: a Position, plus a Speed that also sets SpeedSpecified, as
			// in Read3_RelativeFocus.
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType && !(xsiType == null)) {
				if ((object) xsiType.Name != id15_AbsoluteFocus || (object) xsiType.Namespace != id7_Item)
					throw CreateUnknownTypeException(xsiType);
			}
			if (isNull) return null;
			global::Ion.Services.Web.OnVif.Common.AbsoluteFocus o;
			o = new global::Ion.Services.Web.OnVif.Common.AbsoluteFocus();
			bool[] paramsRead = new bool[2];
			while (Reader.MoveToNextAttribute()) {
				if (!IsXmlnsAttribute(Reader.Name))
					UnknownNode((object)o);
			}
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) {
				Reader.Skip();
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			int whileIterations4 = 0;
			int readerCount4 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (!paramsRead[0] && ((object) Reader.LocalName == (object)id16_Position) && ((object) Reader.NamespaceURI == (object)id7_Item)) {
						// For example, a Position element holding 1.5 sets Position to 1.5f.
						o.@Position = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
						paramsRead[0] = true;
					}
					else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id12_Speed) && ((object) Reader.NamespaceURI == (object)id7_Item)) {
						o.@SpeedSpecified = true;
						o.@Speed = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
						paramsRead[1] = true;
					}
					else {
						UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:Speed");
					}
				}
				else {
					UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Position, http://www.onvif.org/ver10/schema:Speed");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations4, ref readerCount4);
			}
			ReadEndElement();
			return o;
		}

		/// <summary>
		/// Nothing is registered; the Read methods call one another directly.
		/// </summary>
		protected override void InitCallbacks()
		{
		}

		/// <summary>
		/// Adds each name the Read methods use to the reader's name table and keeps the instance it
		/// returns. The reader returns those same instances for matching names, which is what the
		/// reference comparisons depend on.
		/// </summary>
		protected override void InitIDs()
		{
			id16_Position = Reader.NameTable.Add(@"Position");
			id12_Speed = Reader.NameTable.Add(@"Speed");
			id14_Distance = Reader.NameTable.Add(@"Distance");
			id13_RelativeFocus = Reader.NameTable.Add(@"RelativeFocus");
			id4_VideoSourceToken = Reader.NameTable.Add(@"VideoSourceToken");
			id15_AbsoluteFocus = Reader.NameTable.Add(@"AbsoluteFocus");
			id8_Absolute = Reader.NameTable.Add(@"Absolute");
			id11_ContinuousFocus = Reader.NameTable.Add(@"ContinuousFocus");
			id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/imaging/wsdl");
			id3_Item = Reader.NameTable.Add(@"");
			id1_Move = Reader.NameTable.Add(@"Move");
			id5_Focus = Reader.NameTable.Add(@"Focus");
			id10_Continuous = Reader.NameTable.Add(@"Continuous");
			id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
			id9_Relative = Reader.NameTable.Add(@"Relative");
			id6_FocusMove = Reader.NameTable.Add(@"FocusMove");
		}
	}
}
