/*
 * Writes a WS-Discovery Resolve element as XML by walking the object tree by hand. The public
 * entry writes the document start, then descends Resolve, its EndpointReference, and that
 * reference's Address, ReferenceParameters and Metadata children. Each writer emits its element,
 * any extra attributes, its known children in a fixed order and then any extra elements. Every
 * nested call passes isNullable and needType as false, so a null child is simply omitted. A
 * subclass of a data type is rejected instead of being tagged with xsi:type.
 */
using System.Xml;
using System.Xml.Serialization;
namespace Ion.Framework.UnitDiscovery.Serializers.ResolveType
{
#pragma warning disable
	public class XmlSerializationWriterResolveType : XmlSerializationWriter {
		/// <summary>
		/// This is the entry point. A null object still produces an empty Resolve element rather
		/// than no output.
		/// </summary>
		public void Write7_Resolve(object o) 
		{
			WriteStartDocument();
			if (o == null) 
			{
				WriteEmptyTag(@"Resolve", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
				return;
			}
			// Marks the following element as the root for the base writer before descending into
			// it.
			TopLevelElement();
			Write6_ResolveType(@"Resolve", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ResolveType)o), false, false);
		}

		/// <summary>
		/// All WriteN methods share this shape. n and ns name the element. isNullable chooses
		/// between xsi:nil and omission when the object is null. needType controls both the
		/// exact-type check and the xsi:type attribute.
		/// </summary>
		private void Write6_ResolveType(string n, string ns, global::Ion.Framework.Data.ResolveType o, bool isNullable, bool needType) 
		{
			if ((object)o == null) 
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			// With needType false, only an instance of exactly ResolveType passes. A derived
			// instance throws here before anything is written for it.
			if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.ResolveType)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(@"ResolveType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
			// Extra attributes are copied onto the element right after the start tag and before
			// any child, since attributes must come before content.
			global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
			if (a != null) 
			{
				for (int ia = 0; ia < a.Length; ia++) 
				{
					global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
					WriteXmlAttribute((XmlNode)ai, (object)o);
				}
			}
			// EndpointReference is written before the open-content elements, so it stays first in
			// the sequence. If EndpointReference is null, it is skipped entirely.
			Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.EndpointReferenceType)o.@EndpointReference), false, false);
			// Elements held in Any are written as literal nodes after the known child.
			global::System.Xml.XmlElement[] e = (global::System.Xml.XmlElement[])o.@Any;
			if (e != null) 
			{
				for (int ie = 0; ie < e.Length; ie++) 
				{
					if (e[ie] != null || e[ie] == null) 
					{
						WriteElementLiteral((XmlNode)e[ie], @"", null, false, true);
					}
					else
						throw CreateInvalidAnyTypeException(e[ie]);
				}
			}
			WriteEndElement(o);
		}

		private void Write5_EndpointReferenceType(string n, string ns, global::Ion.Framework.Data.EndpointReferenceType o, bool isNullable, bool needType) 
		{
			if ((object)o == null) 
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.EndpointReferenceType)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
			global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
			if (a != null) 
			{
				for (int ia = 0; ia < a.Length; ia++) 
				{
					global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
					WriteXmlAttribute((XmlNode)ai, (object)o);
				}
			}
			// Children go out in the fixed order Address, ReferenceParameters, Metadata.
			// Reordering these calls changes the element sequence in the output.
			Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.AttributedURIType)o.@Address), false, false);
			Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.ReferenceParametersType)o.@ReferenceParameters), false, false);
			Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.MetadataType)o.@Metadata), false, false);
			global::System.Xml.XmlElement[] e = (global::System.Xml.XmlElement[])o.@Any;
			if (e != null) 
			{
				for (int ie = 0; ie < e.Length; ie++) 
				{
					if (e[ie] != null || e[ie] == null) 
					{
						WriteElementLiteral((XmlNode)e[ie], @"", null, false, true);
					}
					else
						throw CreateInvalidAnyTypeException(e[ie]);
				}
			}
			WriteEndElement(o);
		}

		/// <summary>
		/// MetadataType has no known children here, only extra attributes and extra elements.
		/// ReferenceParametersType below follows the same pattern.
		/// </summary>
		private void Write4_MetadataType(string n, string ns, global::Ion.Framework.Data.MetadataType o, bool isNullable, bool needType) 
		{
			if ((object)o == null) 
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.MetadataType)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
			global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
			if (a != null) 
			{
				for (int ia = 0; ia < a.Length; ia++) 
				{
					global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
					WriteXmlAttribute((XmlNode)ai, (object)o);
				}
			}
			global::System.Xml.XmlElement[] e = (global::System.Xml.XmlElement[])o.@Any;
			if (e != null) 
			{
				for (int ie = 0; ie < e.Length; ie++) 
				{
					if (e[ie] != null || e[ie] == null) 
					{
						WriteElementLiteral((XmlNode)e[ie], @"", null, false, true);
					}
					else
						throw CreateInvalidAnyTypeException(e[ie]);
				}
			}
			WriteEndElement(o);
		}

		private void Write3_ReferenceParametersType(string n, string ns, global::Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType) 
		{
			if ((object)o == null) 
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.ReferenceParametersType)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
			global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
			if (a != null) 
			{
				for (int ia = 0; ia < a.Length; ia++) 
				{
					global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
					WriteXmlAttribute((XmlNode)ai, (object)o);
				}
			}
			global::System.Xml.XmlElement[] e = (global::System.Xml.XmlElement[])o.@Any;
			if (e != null) 
			{
				for (int ie = 0; ie < e.Length; ie++) 
				{
					if (e[ie] != null || e[ie] == null) 
					{
						WriteElementLiteral((XmlNode)e[ie], @"", null, false, true);
					}
					else
						throw CreateInvalidAnyTypeException(e[ie]);
				}
			}
			WriteEndElement(o);
		}

		private void Write2_AttributedURIType(string n, string ns, global::Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType) 
		{
			if ((object)o == null) 
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.AttributedURIType)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, o, false, null);
			// The xsi:type name is the string written here, independent of the CLR class name.
			if (needType) WriteXsiType(@"AttributedUriType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
			global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
			if (a != null) 
			{
				for (int ia = 0; ia < a.Length; ia++) 
				{
					global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
					WriteXmlAttribute((XmlNode)ai, (object)o);
				}
			}
			// The URI text is the element's only content. A null Value leaves an empty Address
			// element that still has its start and end tags.
			if (o.@Value != null) 
			{
				WriteValue((global::System.String)o.@Value);
			}
			WriteEndElement(o);
		}

		/// <summary>
		/// No callbacks are registered. The override exists because the abstract base requires it.
		/// </summary>
		protected override void InitCallbacks() {
		}
	}
}
