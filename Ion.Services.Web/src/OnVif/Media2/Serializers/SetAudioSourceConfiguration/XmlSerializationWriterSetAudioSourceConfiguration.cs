/*
 * Writes a Media2 SetAudioSourceConfiguration request as XML, with its nested audio source
 * configuration in the ver10 schema namespace. Write84 opens the document and passes the object to
 * Write83. Write83 wraps the request element and hands Configuration to Write82. Write82 writes
 * the token attribute, any extra attributes, three fixed child elements and any extra elements, in
 * that order.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.SetAudioSourceConfiguration {
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	
	public class XmlSerializationWriterSetAudioSourceConfiguration : System.Xml.Serialization.XmlSerializationWriter {
		
		public void Write84_SetAudioSourceConfiguration(System.Object o) {
			WriteStartDocument();
			// A null request still produces an empty root element, so the document keeps a root.
			if (o == null) {
				WriteEmptyTag(@"SetAudioSourceConfiguration", @"http://www.onvif.org/ver20/media/wsdl");
				return;
			}
			TopLevelElement();
			Write83_SetAudioSourceConfiguration(@"SetAudioSourceConfiguration", @"http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration)o), false, false);
		}

		void Write83_SetAudioSourceConfiguration(string n, string ns, Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration o, bool isNullable, bool needType) {
			// Every call here passes isNullable false, so a null object writes nothing; a null
			// Configuration simply leaves that element out.
			if ((object)o == null) {
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			// Unless an xsi:type is being written, only the exact type is accepted, and a derived
			// type throws.
			if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
			Write82_AudioSourceConfiguration(@"Configuration", @"http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o.@Configuration), false, false);
			WriteEndElement(o);
		}
		
		void Write82_AudioSourceConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o, bool isNullable, bool needType) {
			if ((object)o == null) {
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(@"AudioSourceConfiguration", @"http://www.onvif.org/ver10/schema");
			WriteAttribute(@"token", @"", ((System.String)o.@token));
			// Extra attributes from AnyAttr are written on the same element, after token.
			System.Xml.XmlAttribute[] a23 = (System.Xml.XmlAttribute[])o.@AnyAttr;
			if (a23 != null) {
				for (int ia23 = 0; ia23 < a23.Length; ia23++) {
					System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a23[ia23];
					WriteXmlAttribute(attr, o);
				}
			}
			WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((System.String)o.@Name));
			// UseCount goes through XmlConvert, so an int such as 12 becomes the
			// culture-independent text 12.
			WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.@UseCount)));
			WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((System.String)o.@SourceToken));
			{
				// Arbitrary extra child elements from Any are written after SourceToken, in array
				// order.
				System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.@Any;
				if (a != null) {
					for (int ia = 0; ia < a.Length; ia++) {
						if (a[ia] != null || a[ia] == null) {
							WriteElementLiteral(a[ia], "", null, false, true);
							}
						else throw CreateInvalidAnyTypeException(a[ia]);
					}
				}
			}
			WriteEndElement(o);
		}
		
		/// <summary>
		/// No callbacks are registered; each type is written through the direct calls above.
		/// </summary>
		protected override void InitCallbacks() {
		}
	}
}
