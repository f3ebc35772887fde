/*
 * Reads SerialPortConfigurationOptions from XML and connects that type to the XmlSerializer
 * machinery. After the token attribute, the reader takes four list elements, BaudRateList,
 * ParityBitList, CharacterLengthList and StopBitList. It collects each list's repeated Items
 * children into a growable buffer and then trims the buffer into the matching property. Other
 * attributes and elements end up in AnyAttr and Any. XmlSerializer1 and
 * SerialPortConfigurationOptionsSerializer pair this reader with
 * XmlSerializationWriterSerialPortConfigurationOptions, and XmlSerializerContract offers the same
 * reader, writer and serializer through tables keyed by the type's full name followed by "::".
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SerialPortConfigurationOptions {

		public class XmlSerializationReaderSerialPortConfigurationOptions : System.Xml.Serialization.XmlSerializationReader {
				/// <summary>
				/// Atomized names, filled in by InitIDs and compared by reference. id2_Item is the
				/// empty namespace, id3_Item is the deviceIO wsdl namespace, and id7_Item is the
				/// schema namespace used by most list items.
				/// </summary>
				string id6_Items;
				string id8_ParityBitList;
				string id9_CharacterLengthList;
				string id3_Item;
				string id5_BaudRateList;
				string id1_SerialPortConfigurationOptions;
				string id4_token;
				string id2_Item;
				string id7_Item;
				string id10_StopBitList;

				/// <summary>
				/// Entry point. The root must be SerialPortConfigurationOptions in the empty
				/// namespace, or the method throws. A non-element node goes to UnknownNode and
				/// gives null.
				/// </summary>
				public object Read4_SerialPortConfigurationOptions() {
						object o = null;

						Reader.MoveToContent();
						if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
								if (((object)Reader.LocalName == (object)id1_SerialPortConfigurationOptions) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
										o = Read3_SerialPortConfigurationOptions(true, true);
								}
								else throw CreateUnknownNodeException();
						}
						else {
								UnknownNode(null, ":SerialPortConfigurationOptions");
						}
						return (object)o;
				}

				/// <summary>
				/// The xsi:type and xsi:nil rules match the ones for SerialPortConfiguration: the
				/// type must be absent or SerialPortConfigurationOptions in the deviceIO namespace,
				/// and nil returns null after that check.
				/// </summary>
				global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions Read3_SerialPortConfigurationOptions(bool isNullable, bool checkType) {
						System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
						bool isNull = false;
						if (isNullable) isNull = ReadNull();

						if (checkType) {
						if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id1_SerialPortConfigurationOptions && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id3_Item))
							;
						else
								throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
						}
						if (isNull) return null;
						global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions o;
						o = new global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions();
						// These are the outer buffers. The list elements below fill their own
						// local buffers, so these list buffers stay null and only a_8 and a_17
						// collect anything.
						System.Xml.XmlElement[] a_8 = null;
						int ca_8 = 0;
						ParityBit[] p2 = (ParityBit[])null;
						int c2 = 0;
						int[] a_11 = null;
						int ca_11 = 0;
						int[] a_13 = null;
						int ca_13 = 0;
						float[] a_15 = null;
						int ca_15 = 0;
						System.Xml.XmlAttribute[] a_17 = null;
						int ca_17 = 0;
						// Only index 5, for token, is checked. A second token attribute therefore
						// goes into AnyAttr.
						bool[] paramsRead = new bool[7];
						while (Reader.MoveToNextAttribute()) {
								if (!paramsRead[5] && ((object)Reader.LocalName == (object)id4_token) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
										o.token = Reader.Value;
										paramsRead[5] = true;
								}
								else if (!IsXmlnsAttribute(Reader.Name)) {
										System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
										ParseWsdlArrayType(attr);
										a_17 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_17, ca_17, typeof(System.Xml.XmlAttribute)); a_17[ca_17++] = attr;
								}
						}

						// Every list starts out null here. A list element that is missing leaves
						// its property null, and so does one marked xsi:nil.
						o.BaudRateList = (int[])ShrinkArray(a_11, ca_11, typeof(int), true);
						o.ParityBitList = (ParityBit[])ShrinkArray(p2, c2, typeof(ParityBit), true);
						o.CharacterLengthList = (int[])ShrinkArray(a_13, ca_13, typeof(int), true);
						o.StopBitList = (float[])ShrinkArray(a_15, ca_15, typeof(float), true);
						o.Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
						o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_17, ca_17, typeof(System.Xml.XmlAttribute), true);
						Reader.MoveToElement();
						// An empty root element returns with all four lists null.
						if (Reader.IsEmptyElement) {
								Reader.Skip();
								o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_17, ca_17, typeof(System.Xml.XmlAttribute), true);
								o.Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
								return o;
						}
						Reader.ReadStartElement();
						Reader.MoveToContent();
						int whileIterations1 = 0;
						int readerCount1 = ReaderCount;
						while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
								if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
										// The list elements have no read-once flag. If
										// BaudRateList appears twice, the later array replaces the
										// earlier one instead of going into Any.
										if (((object)Reader.LocalName == (object)id5_BaudRateList) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
												// ReadNull consumes an xsi:nil list element and
												// leaves the property null, as set above.
												if (!ReadNull()) {
														int[] a_11_0 = null;
														int ca_11_0 = 0;
														if (Reader.IsEmptyElement) {
																Reader.Skip();
														}
														else {
																Reader.ReadStartElement();
																Reader.MoveToContent();
																int whileIterations147 = 0;
																int readerCount147 = ReaderCount;
																while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
																		if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
																				// BaudRateList items must be Items elements in the
																				// schema namespace. Anything else goes to
																				// UnknownNode and is not stored. For example,
																				// <Items>9600</Items><Items>19200</Items> gives
																				// [9600, 19200].
																				if (((object)Reader.LocalName == (object)id6_Items) && ((object)Reader.NamespaceURI == (object)id7_Item)) {
																						a_11_0 = (int[])EnsureArrayIndex(a_11_0, ca_11_0, typeof(int)); a_11_0[ca_11_0++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
																				}
																				else {
																						UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
																				}
																		}
																		else {
																				UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
																		}
																		Reader.MoveToContent();
																		CheckReaderCount(ref whileIterations147, ref readerCount147);
																}
																ReadEndElement();
														}
														// false here means a present but empty list becomes
														// a zero-length array, not null. This keeps "no
														// list" and "empty list" apart.
														o.BaudRateList = (int[])ShrinkArray(a_11_0, ca_11_0, typeof(int), false);
												}
										}
										else if (((object)Reader.LocalName == (object)id8_ParityBitList) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
												// Parsed the same way as BaudRateList, but each item
												// is converted by Read1_ParityBit.
												if (!ReadNull()) {
														ParityBit[] p2_0 = (ParityBit[])null;
														int c2_0 = 0;
														if (Reader.IsEmptyElement) {
																Reader.Skip();
														}
														else {
																Reader.ReadStartElement();
																Reader.MoveToContent();
																int whileIterations148 = 0;
																int readerCount148 = ReaderCount;
																while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
																		if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
																				// ParityBitList items must be in the deviceIO
																				// namespace. The other three lists expect their
																				// items in the schema namespace.
																				if (((object)Reader.LocalName == (object)id6_Items) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
																						// An item name that is not one of the six ParityBit
																						// members throws and ends the whole read.
																						p2_0 = (ParityBit[])EnsureArrayIndex(p2_0, c2_0, typeof(ParityBit)); p2_0[c2_0++] = Read1_ParityBit(Reader.ReadElementString());
																				}
																				else {
																						UnknownNode(null, @"http://www.onvif.org/ver10/deviceIO/wsdl:Items");
																				}
																		}
																		else {
																				UnknownNode(null, @"http://www.onvif.org/ver10/deviceIO/wsdl:Items");
																		}
																		Reader.MoveToContent();
																		CheckReaderCount(ref whileIterations148, ref readerCount148);
																}
																ReadEndElement();
														}
														// As with BaudRateList, an empty ParityBitList gives
														// a zero-length array and a repeated one replaces
														// the earlier array.
														o.ParityBitList = (ParityBit[])ShrinkArray(p2_0, c2_0, typeof(ParityBit), false);
												}
										}
										else if (((object)Reader.LocalName == (object)id9_CharacterLengthList) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
												// Same pattern as BaudRateList, with the integer
												// items in the schema namespace.
												if (!ReadNull()) {
														int[] a_13_0 = null;
														int ca_13_0 = 0;
														if (Reader.IsEmptyElement) {
																Reader.Skip();
														}
														else {
																Reader.ReadStartElement();
																Reader.MoveToContent();
																int whileIterations149 = 0;
																int readerCount149 = ReaderCount;
																while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
																		if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
																				if (((object)Reader.LocalName == (object)id6_Items) && ((object)Reader.NamespaceURI == (object)id7_Item)) {
																						a_13_0 = (int[])EnsureArrayIndex(a_13_0, ca_13_0, typeof(int)); a_13_0[ca_13_0++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
																				}
																				else {
																						UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
																				}
																		}
																		else {
																				UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
																		}
																		Reader.MoveToContent();
																		CheckReaderCount(ref whileIterations149, ref readerCount149);
																}
																ReadEndElement();
														}
														o.CharacterLengthList = (int[])ShrinkArray(a_13_0, ca_13_0, typeof(int), false);
												}
										}
										else if (((object)Reader.LocalName == (object)id10_StopBitList) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
												// Same pattern again, except that the items are
												// parsed as floats with XmlConvert.ToSingle; for
												// example, "1" and "1.5" give [1, 1.5].
												if (!ReadNull()) {
														float[] a_17_0 = null;
														int ca_17_0 = 0;
														if (Reader.IsEmptyElement) {
																Reader.Skip();
														}
														else {
																Reader.ReadStartElement();
																Reader.MoveToContent();
																int whileIterations150 = 0;
																int readerCount150 = ReaderCount;
																while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
																		if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
																				if (((object)Reader.LocalName == (object)id6_Items) && ((object)Reader.NamespaceURI == (object)id7_Item)) {
																						a_17_0 = (float[])EnsureArrayIndex(a_17_0, ca_17_0, typeof(float)); a_17_0[ca_17_0++] = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
																				}
																				else {
																						UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
																				}
																		}
																		else {
																				UnknownNode(null, @"http://www.onvif.org/ver10/schema:Items");
																		}
																		Reader.MoveToContent();
																		CheckReaderCount(ref whileIterations150, ref readerCount150);
																}
																ReadEndElement();
														}
														// An empty StopBitList yields a zero-length array,
														// and a nil one leaves the property null.
														o.StopBitList = (float[])ShrinkArray(a_17_0, ca_17_0, typeof(float), false);
												}
										}
										else {
												// Elements with unknown names, or in another
												// namespace, are kept whole in Any.
												a_8 = (System.Xml.XmlElement[])EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlElement)); a_8[ca_8++] = (System.Xml.XmlElement)ReadXmlNode(false);
										}
								}
								else {
										// Non-element nodes go to UnknownNode, together with the
										// four expected list names.
										UnknownNode((object)o, @"http://www.onvif.org/ver10/deviceIO/wsdl:BaudRateList, http://www.onvif.org/ver10/deviceIO/wsdl:ParityBitList, http://www.onvif.org/ver10/deviceIO/wsdl:CharacterLengthList, http://www.onvif.org/ver10/deviceIO/wsdl:StopBitList");
								}
								Reader.MoveToContent();
								CheckReaderCount(ref whileIterations1, ref readerCount1);
						}
						// The extra attributes and elements are assigned again after the loop, so
						// the final arrays include everything collected during the content pass.
						o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_17, ca_17, typeof(System.Xml.XmlAttribute), true);
						o.Any = (System.Xml.XmlElement[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
						ReadEndElement();
						return o;
				}

				/// <summary>
				/// The member-name lookup is exact and case-sensitive, and any other text throws.
				/// </summary>
				ParityBit Read1_ParityBit(string s) {
						switch (s) {
								case @"None": return ParityBit.None;
								case @"Even": return ParityBit.Even;
								case @"Odd": return ParityBit.Odd;
								case @"Mark": return ParityBit.Mark;
								case @"Space": return ParityBit.Space;
								case @"Extended": return ParityBit.Extended;
								default: throw CreateUnknownConstantException(s, typeof(ParityBit));
						}
				}

				protected override void InitCallbacks() {
				}

				/// <summary>
				/// Atomizes every compared name in the reader's NameTable. Both namespaces that
				/// Items elements can carry must be registered here.
				/// </summary>
				protected override void InitIDs() {
						id6_Items = Reader.NameTable.Add(@"Items");
						id8_ParityBitList = Reader.NameTable.Add(@"ParityBitList");
						id9_CharacterLengthList = Reader.NameTable.Add(@"CharacterLengthList");
						id3_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/deviceIO/wsdl");
						id5_BaudRateList = Reader.NameTable.Add(@"BaudRateList");
						id1_SerialPortConfigurationOptions = Reader.NameTable.Add(@"SerialPortConfigurationOptions");
						id4_token = Reader.NameTable.Add(@"token");
						id2_Item = Reader.NameTable.Add(@"");
						id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
						id10_StopBitList = Reader.NameTable.Add(@"StopBitList");
				}
		}

		/// <summary>
		/// This class shares its name with the one in the SerialPortConfiguration serializers, but
		/// the two namespaces keep them apart.
		/// </summary>
		public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
				protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
						return new XmlSerializationReaderSerialPortConfigurationOptions();
				}
				protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
						return new XmlSerializationWriterSerialPortConfigurationOptions();
				}
		}

		public sealed class SerialPortConfigurationOptionsSerializer : XmlSerializer1 {

				public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
						// True only for a SerialPortConfigurationOptions start element in the
						// empty namespace, which is the root Read4 accepts.
						return xmlReader.IsStartElement(@"SerialPortConfigurationOptions", @"");
				}

				protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
						((XmlSerializationWriterSerialPortConfigurationOptions)writer).Write4_SerialPortConfigurationOptions(objectToSerialize);
				}

				protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
						return ((XmlSerializationReaderSerialPortConfigurationOptions)reader).Read4_SerialPortConfigurationOptions();
				}
		}

		/// <summary>
		/// Exposes the serializer pieces for SerialPortConfigurationOptions. Each Reader or Writer
		/// get returns a new instance.
		/// </summary>
		public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
				public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSerialPortConfigurationOptions(); } }
				public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSerialPortConfigurationOptions(); } }

				/// <summary>
				/// Built on the first get and cached afterwards. Each key is the full type name
				/// followed by "::" and maps to the name of its read method.
				/// </summary>
				System.Collections.Hashtable readMethods = null;
				public override System.Collections.Hashtable ReadMethods {
						get {
								if (readMethods == null) {
										System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
										_tmp[@"Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions::"] = @"Read4_SerialPortConfigurationOptions";
										if (readMethods == null) readMethods = _tmp;
								}
								return readMethods;
						}
				}

				/// <summary>
				/// Holds the matching write method name under the same key format as the read
				/// table.
				/// </summary>
				System.Collections.Hashtable writeMethods = null;
				public override System.Collections.Hashtable WriteMethods {
						get {
								if (writeMethods == null) {
										System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
										_tmp[@"Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions::"] = @"Write4_SerialPortConfigurationOptions";
										if (writeMethods == null) writeMethods = _tmp;
								}
								return writeMethods;
						}
				}

				/// <summary>
				/// Caches a single serializer instance under the same key. Add throws on a
				/// duplicate key, but this table only ever gets one entry.
				/// </summary>
				System.Collections.Hashtable typedSerializers = null;
				public override System.Collections.Hashtable TypedSerializers {
						get {
								if (typedSerializers == null) {
										System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
										_tmp.Add(@"Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions::", new SerialPortConfigurationOptionsSerializer());
										if (typedSerializers == null) typedSerializers = _tmp;
								}
								return typedSerializers;
						}
				}

				/// <summary>
				/// Only the exact SerialPortConfigurationOptions type is accepted; subclasses
				/// return false.
				/// </summary>
				public override System.Boolean CanSerialize(System.Type type) {
						if (type == typeof(global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions)) return true;
						return false;
				}

				/// <summary>
				/// Returns a new serializer on each call for the exact type, and null for any other
				/// type.
				/// </summary>
				public override XmlSerializer GetSerializer(System.Type type) {
						if (type == typeof(global::Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions)) return new SerialPortConfigurationOptionsSerializer();
						return null;
				}
		}
}
