/*
 * Writes a Move object as XML, in the same shape the Move reader accepts. Write7_Move starts the
 * document and calls Write6_Move, which writes VideoSourceToken and passes Focus to
 * Write5_FocusMove; that method writes each focus mode through its own method. Children are
 * written in a fixed order, and every nested call passes isNullable false, so a null member
 * produces no element.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.Move
{
	/// <remarks/>
	public class XmlSerializationWriterMove : global::System.Xml.Serialization.XmlSerializationWriter
	{
		/// <remarks/>
		public void Write7_Move(object o)
		{
			WriteStartDocument();
			// A null top-level object still produces a document, holding an empty Move element.
			if (o == null)
			{
				WriteEmptyTag(@"Move", @"http://www.onvif.org/ver20/imaging/wsdl");
				return;
			}
			TopLevelElement();
			Write6_Move(@"Move", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Imaging.Move)o), false, false);
		}

		/// <remarks/>
		private void Write6_Move(string n, string ns, global::Ion.Services.Web.OnVif.Imaging.Move o, bool isNullable, bool needType)
		{
			// Writes one Move element named n in namespace ns. A null o writes nothing unless
			// isNullable asks for an xsi:nil tag.
			if ((object)o == null)
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			// With needType false, only the exact Move type is accepted; an instance of a derived
			// class throws.
			if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Imaging.Move)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, ((global::Ion.Services.Web.OnVif.Imaging.Move)o), false, null);
			if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/imaging/wsdl");
			WriteElementString(@"VideoSourceToken", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::System.String)o.@VideoSourceToken));
			// A null Focus leaves no Focus element in the output.
			Write5_FocusMove(@"Focus", @"http://www.onvif.org/ver20/imaging/wsdl", ((global::Ion.Services.Web.OnVif.Common.FocusMove)o.@Focus), false, false);
			WriteEndElement(o);
		}

		/// <remarks/>
		private void Write5_FocusMove(string n, string ns, global::Ion.Services.Web.OnVif.Common.FocusMove o, bool isNullable, bool needType)
		{
			if ((object)o == null)
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.FocusMove)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, ((global::Ion.Services.Web.OnVif.Common.FocusMove)o), false, null);
			if (needType) WriteXsiType(@"FocusMove", @"http://www.onvif.org/ver10/schema");
			// A mode that is null is left out; for example, a FocusMove with only Relative set
			// writes a single Relative child.
			Write2_AbsoluteFocus(@"Absolute", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AbsoluteFocus)o.@Absolute), false, false);
			Write3_RelativeFocus(@"Relative", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RelativeFocus)o.@Relative), false, false);
			Write4_ContinuousFocus(@"Continuous", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ContinuousFocus)o.@Continuous), false, false);
			WriteEndElement(o);
		}

		/// <remarks/>
		private void Write4_ContinuousFocus(string n, string ns, global::Ion.Services.Web.OnVif.Common.ContinuousFocus o, bool isNullable, bool needType)
		{
			if ((object)o == null)
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ContinuousFocus)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, ((global::Ion.Services.Web.OnVif.Common.ContinuousFocus)o), false, null);
			if (needType) WriteXsiType(@"ContinuousFocus", @"http://www.onvif.org/ver10/schema");
			// Speed is always written, since ContinuousFocus has no SpeedSpecified flag.
			// XmlConvert.ToString gives culture-independent text, so 0.5f becomes "0.5".
			WriteElementStringRaw(@"Speed", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Single)((global::System.Single)o.@Speed)));
			WriteEndElement(o);
		}

		/// <remarks/>
		private void Write3_RelativeFocus(string n, string ns, global::Ion.Services.Web.OnVif.Common.RelativeFocus o, bool isNullable, bool needType)
		{
			if ((object)o == null)
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RelativeFocus)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, ((global::Ion.Services.Web.OnVif.Common.RelativeFocus)o), false, null);
			if (needType) WriteXsiType(@"RelativeFocus", @"http://www.onvif.org/ver10/schema");
			WriteElementStringRaw(@"Distance", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Single)((global::System.Single)o.@Distance)));
			// Distance is always written, Speed only when SpeedSpecified is true.
			if (((global::Ion.Services.Web.OnVif.Common.RelativeFocus)o).@SpeedSpecified) {
				WriteElementStringRaw(@"Speed", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Single)((global::System.Single)o.@Speed)));
			}
			WriteEndElement(o);
		}

		/// <remarks/>
		private void Write2_AbsoluteFocus(string n, string ns, global::Ion.Services.Web.OnVif.Common.AbsoluteFocus o, bool isNullable, bool needType)
		{
			if ((object)o == null)
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AbsoluteFocus)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, ((global::Ion.Services.Web.OnVif.Common.AbsoluteFocus)o), false, null);
			if (needType) WriteXsiType(@"AbsoluteFocus", @"http://www.onvif.org/ver10/schema");
			WriteElementStringRaw(@"Position", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Single)((global::System.Single)o.@Position)));
			// Position is always written and Speed only when flagged, which matches the reader,
			// since it sets the flag only when Speed is present.
			if (((global::Ion.Services.Web.OnVif.Common.AbsoluteFocus)o).@SpeedSpecified) {
				WriteElementStringRaw(@"Speed", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Single)((global::System.Single)o.@Speed)));
			}
			WriteEndElement(o);
		}

		protected override void InitCallbacks()
		{
		}
	}
}
