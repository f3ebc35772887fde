/*
 * Converts a SerialPortConfiguration object to and from XML whose root element is
 * SerialPortConfiguration in the empty namespace, with its child elements in the deviceIO wsdl
 * namespace. The writer emits the token and type attributes, then any extra attributes, then
 * BaudRate, ParityBit, CharacterLength and StopBit, then any extra elements. The reader walks the
 * attributes first and then the child elements, filling the same fields and gathering anything
 * unmatched into AnyAttr and Any. Enum members travel as their member names, mapped by paired
 * switch methods on each side. SerialPortConfigurationSerializer sends Serialize and Deserialize
 * to the top-level Write5 and Read5 methods of this pair.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SerialPortConfiguration {

		public class XmlSerializationWriterSerialPortConfiguration : global::System.Xml.Serialization.XmlSerializationWriter {
				/// <summary>
				/// Entry point for serialization. A null object becomes a nil-marked
				/// SerialPortConfiguration element. Otherwise it delegates with isNullable true and
				/// needType false, so only the exact SerialPortConfiguration class is accepted.
				/// </summary>
				public void Write5_SerialPortConfiguration(object o) {
						WriteStartDocument();
						if (o == null) {
								WriteNullTagLiteral(@"SerialPortConfiguration", @"");
								return;
						}
						TopLevelElement();
						Write4_SerialPortConfiguration(@"SerialPortConfiguration", @"", ((global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration)o), true, false);
				}

				/// <summary>
				/// isNullable decides whether a null object writes a nil element or writes nothing.
				/// needType decides whether an xsi:type annotation is added.
				/// </summary>
				void Write4_SerialPortConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration o, bool isNullable, bool needType) {
						if ((object)o == null) {
								if (isNullable) WriteNullTagLiteral(n, ns);
								return;
						}
						// When no type annotation is requested, any runtime type other than the
						// exact class is refused rather than written under this element name.
						if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration)) throw CreateUnknownTypeException(o);
						WriteStartElement(n, ns, o, false, null);
						if (needType) WriteXsiType(@"SerialPortConfiguration", @"http://www.onvif.org/ver10/deviceIO/wsdl");
						// All attributes go out before the first child element, because an
						// XmlWriter cannot add attributes to an element once its content has
						// started.
						WriteAttribute(@"token", @"", ((string)o.token));
						// The type attribute carries the enum member name from
						// Write2_SerialPortType. A numeric value with no named member throws there
						// instead of being written.
						WriteAttribute(@"type", @"", Write2_SerialPortType(((global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType)o.type)));
						// Extra attributes are copied after token and type. A null AnyAttr array
						// writes none.
						System.Xml.XmlAttribute[] anyAttr = o.AnyAttr;
						if (anyAttr != null) {
								for (int i = 0; i < anyAttr.Length; i++) {
										System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)anyAttr[i];
										WriteXmlAttribute(attr, o);
								}
						}
						// Child elements are always written in this fixed order, while the reader
						// accepts them in any order. XmlConvert output is culture-invariant and
						// needs no escaping, which is why the raw writer can be used.
						WriteElementStringRaw(@"BaudRate", @"http://www.onvif.org/ver10/deviceIO/wsdl", System.Xml.XmlConvert.ToString(((int)o.BaudRate)));
						WriteElementString(@"ParityBit", @"http://www.onvif.org/ver10/deviceIO/wsdl", Write1_ParityBit(((global::Ion.Services.Web.OnVif.DeviceIO.ParityBit)o.ParityBit)));
						WriteElementStringRaw(@"CharacterLength", @"http://www.onvif.org/ver10/deviceIO/wsdl", System.Xml.XmlConvert.ToString(((int)o.CharacterLength)));
						// The float is formatted with XmlConvert, so 1.5 is written as "1.5"
						// whatever the current culture is.
						WriteElementStringRaw(@"StopBit", @"http://www.onvif.org/ver10/deviceIO/wsdl", System.Xml.XmlConvert.ToString(((float)o.StopBit)));
						// Extra elements follow the four fixed ones, and a null Any array adds
						// nothing.
						System.Xml.XmlElement[] any = o.Any;
						if (any != null) {
								for (int i1 = 0; i1 < any.Length; i1++) {
										if (any[i1] != null || true) {
												WriteElementLiteral(any[i1], @"", null, false, true);
										}
										else {
												throw CreateInvalidAnyTypeException(any[i1]);
										}
								}
						}
						// Closes the element opened by WriteStartElement above.
						WriteEndElement(o);
				}

				/// <summary>
				/// Maps each of the six named ParityBit members to its name. Any other value
				/// throws, reporting the number; for example, a cast value of 99 is reported as
				/// "99".
				/// </summary>
				string Write1_ParityBit(global::Ion.Services.Web.OnVif.DeviceIO.ParityBit v) {
						string s = null;
						switch (v) {
								case global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.None: s = @"None"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Even: s = @"Even"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Odd: s = @"Odd"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Mark: s = @"Mark"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Space: s = @"Space"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Extended: s = @"Extended"; break;
								default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.DeviceIO.ParityBit");
						}
						return s;
				}

				/// <summary>
				/// Maps each of the six named SerialPortType members to its name, and throws with
				/// the numeric value for anything else.
				/// </summary>
				string Write2_SerialPortType(global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType v) {
						string s = null;
						switch (v) {
								case global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS232: s = @"RS232"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS422HalfDuplex: s = @"RS422HalfDuplex"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS422FullDuplex: s = @"RS422FullDuplex"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS485HalfDuplex: s = @"RS485HalfDuplex"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS485FullDuplex: s = @"RS485FullDuplex"; break;
								case global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.Generic: s = @"Generic"; break;
								default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.DeviceIO.SerialPortType");
						}
						return s;
				}

				protected override void InitCallbacks() {
				}
		}

		public class XmlSerializationReaderSerialPortConfiguration : global::System.Xml.Serialization.XmlSerializationReader {
				/// <summary>
				/// These hold names atomized in the reader's NameTable by InitIDs. Node names are
				/// then compared by reference with (object) casts instead of by content, so InitIDs
				/// must run before any Read method. id2_Item is the empty namespace and id3_Item is
				/// the deviceIO wsdl namespace.
				/// </summary>
				string id9_StopBit;
				string id8_CharacterLength;
				string id3_Item;
				string id1_SerialPortConfiguration;
				string id5_type;
				string id6_BaudRate;
				string id4_token;
				string id7_ParityBit;
				string id2_Item;

				/// <summary>
				/// Entry point for deserialization. The root must be SerialPortConfiguration in the
				/// empty namespace; any other element throws. A non-element node, such as the end
				/// of input, goes to UnknownNode, and null is returned.
				/// </summary>
				public object Read5_SerialPortConfiguration() {
						object o = null;

						Reader.MoveToContent();
						if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
								if (((object)Reader.LocalName == (object)id1_SerialPortConfiguration) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
										o = Read4_SerialPortConfiguration(true, true);
								}
								else throw CreateUnknownNodeException();
						}
						else {
								UnknownNode(null, @":SerialPortConfiguration");
						}
						return (object)o;
				}

				/// <summary>
				/// With checkType set, an xsi:type is accepted only when it is absent or names
				/// SerialPortConfiguration in the deviceIO namespace; any other type throws. An
				/// xsi:nil element returns null, but only after that type check.
				/// </summary>
				global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration Read4_SerialPortConfiguration(bool isNullable, bool checkType) {
						System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
						bool isNull = false;
						if (isNullable) isNull = ReadNull();

						if (checkType) {
						if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id1_SerialPortConfiguration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id3_Item))
							;
						else
								throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
						}
						if (isNull) return null;
						global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration o;
						o = new global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfiguration();
						System.Xml.XmlElement[] a_8 = null;
						int ca_8 = 0;
						System.Xml.XmlAttribute[] a_11 = null;
						int ca_11 = 0;
						// One flag per known member. After a name has been matched once, a second
						// occurrence no longer matches: a repeated token attribute goes into
						// AnyAttr, and a repeated BaudRate element goes into Any. Indices 0 to 3
						// are the elements, and 5 and 6 are the attributes.
						bool[] paramsRead = new bool[8];
						while (Reader.MoveToNextAttribute()) {
								// token and type are matched only when unqualified, meaning the
								// empty namespace. A prefixed token attribute is kept as an extra
								// attribute.
								if (!paramsRead[5] && ((object)Reader.LocalName == (object)id4_token) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
										o.token = Reader.Value;
										paramsRead[5] = true;
								}
								else if (!paramsRead[6] && ((object)Reader.LocalName == (object)id5_type) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
										o.type = Read2_SerialPortType(Reader.Value);
										paramsRead[6] = true;
								}
								else if (!IsXmlnsAttribute(Reader.Name)) {
										System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
										ParseWsdlArrayType(attr);
										// EnsureArrayIndex grows the buffer when it is full, and
										// ca_11 counts the slots in use.
										a_11 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_11, ca_11, typeof(System.Xml.XmlAttribute)); a_11[ca_11++] = attr;
								}
						}

						// These are assigned before the content is read, so an empty element still
						// gets its extra attributes. ShrinkArray trims each buffer to its count.
						o.Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
						o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true);
						// Returns from the attribute list to the element itself, so that
						// IsEmptyElement refers to the element.
						Reader.MoveToElement();
						// An empty element has no children, so the four element fields keep their
						// default values.
						if (Reader.IsEmptyElement) {
								Reader.Skip();
								o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true);
								o.Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
								return o;
						}
						Reader.ReadStartElement();
						Reader.MoveToContent();
						// CheckReaderCount uses these counters to stop the loop with an error if
						// the reader stops advancing.
						int whileIterations = 0;
						int readerCount = ReaderCount;
						while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
								if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
										if (!paramsRead[0] && ((object)Reader.LocalName == (object)id6_BaudRate) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
												// XmlConvert.ToInt32 turns "9600" into 9600.
												// Non-numeric or out-of-range text throws instead of
												// giving a default.
												o.BaudRate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
												paramsRead[0] = true;
										}
										else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id7_ParityBit) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
												o.ParityBit = Read1_ParityBit(Reader.ReadElementString());
												paramsRead[1] = true;
										}
										else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id8_CharacterLength) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
												o.CharacterLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
												paramsRead[2] = true;
										}
										else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id9_StopBit) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
												// XmlConvert.ToSingle reads invariant text, so "1.5"
												// parses and "1,5" throws.
												o.StopBit = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
												paramsRead[3] = true;
										}
										else {
												// Any element that is unknown, in another namespace,
												// or repeated is kept whole as an XmlElement in Any.
												a_8 = (System.Xml.XmlElement[])EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlElement)); a_8[ca_8++] = (System.Xml.XmlElement)ReadXmlNode(false);
										}
								}
								else {
										// Non-element nodes such as text or comments go to
										// UnknownNode, together with the list of expected element
										// names.
										UnknownNode((object)o, @"http://www.onvif.org/ver10/deviceIO/wsdl:BaudRate, http://www.onvif.org/ver10/deviceIO/wsdl:ParityBit, http://www.onvif.org/ver10/deviceIO/wsdl:CharacterLength, http://www.onvif.org/ver10/deviceIO/wsdl:StopBit");
								}
								Reader.MoveToContent();
								CheckReaderCount(ref whileIterations, ref readerCount);
						}
						o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true);
						o.Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
						// Consumes the closing tag so the reader is left after this element.
						ReadEndElement();
						return o;
				}

				/// <summary>
				/// Matching is exact and case-sensitive: "Even" maps to Even, while "even" throws.
				/// </summary>
				global::Ion.Services.Web.OnVif.DeviceIO.ParityBit Read1_ParityBit(string s) {
						switch (s) {
								case @"None": return global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.None;
								case @"Even": return global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Even;
								case @"Odd": return global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Odd;
								case @"Mark": return global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Mark;
								case @"Space": return global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Space;
								case @"Extended": return global::Ion.Services.Web.OnVif.DeviceIO.ParityBit.Extended;
								default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.DeviceIO.ParityBit));
						}
				}

				/// <summary>
				/// This is the reverse of Write2_SerialPortType and is just as strict; an unlisted
				/// name such as "RS485" throws.
				/// </summary>
				global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType Read2_SerialPortType(string s) {
						switch (s) {
								case @"RS232": return global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS232;
								case @"RS422HalfDuplex": return global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS422HalfDuplex;
								case @"RS422FullDuplex": return global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS422FullDuplex;
								case @"RS485HalfDuplex": return global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS485HalfDuplex;
								case @"RS485FullDuplex": return global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.RS485FullDuplex;
								case @"Generic": return global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType.Generic;
								default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.DeviceIO.SerialPortType));
						}
				}

				protected override void InitCallbacks() {
				}

				/// <summary>
				/// Adds each name to the reader's NameTable and keeps the atomized instance, so the
				/// reference comparisons above match.
				/// </summary>
				protected override void InitIDs() {
						id9_StopBit = Reader.NameTable.Add(@"StopBit");
						id8_CharacterLength = Reader.NameTable.Add(@"CharacterLength");
						id3_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/deviceIO/wsdl");
						id1_SerialPortConfiguration = Reader.NameTable.Add(@"SerialPortConfiguration");
						id5_type = Reader.NameTable.Add(@"type");
						id6_BaudRate = Reader.NameTable.Add(@"BaudRate");
						id4_token = Reader.NameTable.Add(@"token");
						id7_ParityBit = Reader.NameTable.Add(@"ParityBit");
						id2_Item = Reader.NameTable.Add(@"");
				}
		}

		/// <summary>
		/// Provides the reader and writer pair that the XmlSerializer base uses for this type.
		/// </summary>
		public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
				protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
						return new XmlSerializationReaderSerialPortConfiguration();
				}
				protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
						return new XmlSerializationWriterSerialPortConfiguration();
				}
		}

		public sealed class SerialPortConfigurationSerializer : XmlSerializer1 {

				/// <summary>
				/// Accepts exactly the root that Read5_SerialPortConfiguration expects:
				/// SerialPortConfiguration in the empty namespace.
				/// </summary>
				public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
						return xmlReader.IsStartElement(@"SerialPortConfiguration", @"");
				}

				/// <summary>
				/// The cast depends on the base class passing in the writer made by CreateWriter.
				/// </summary>
				protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
						((XmlSerializationWriterSerialPortConfiguration)writer).Write5_SerialPortConfiguration(objectToSerialize);
				}

				protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
						return ((XmlSerializationReaderSerialPortConfiguration)reader).Read5_SerialPortConfiguration();
				}
		}
}
