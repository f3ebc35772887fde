/*
 * Turns a WS-Discovery Probe element into a ProbeType object, and connects that reader to the
 * XmlSerializer machinery. Read4_Probe checks the root element and hands off to Read3_ProbeType.
 * That method fills Types from a child element, passes Scopes to Read2_ScopesType, and keeps every
 * other attribute and child element in AnyAttr and Any. All name matching compares strings by
 * reference against fields that InitIDs atomizes, so InitIDs must have run on the reader's
 * NameTable before any Read method. ProbeTypeSerializer and XmlSerializerContract send
 * deserialization to Read4_Probe and serialization to the writer's Write4_Probe, both under one
 * mapping key.
 */
namespace Ion.Services.Core.Data.Serializers.ProbeType
{
	using System.Xml.Serialization;
	using System;
	using System.Xml;
	using Ion.Services.Core.Data;
	
	
	/// <summary>
	/// The only fields this class declares are the atomized names. Each Read method makes one
	/// forward pass over the current Reader and builds a fresh object.
	/// </summary>
	public class XmlSerializationReaderProbeType : System.Xml.Serialization.XmlSerializationReader
	{
		
		/// <summary>
		/// Each id field holds a string atomized in InitIDs. id2_Item holds the discovery namespace
		/// URI, and id8_Item holds the empty string used for unqualified attributes.
		/// </summary>
		private string id4_Types;
		
		private string id6_ScopesType;
		
		private string id7_MatchBy;
		
		private string id1_Probe;
		
		private string id8_Item;
		
		private string id5_Scopes;
		
		private string id2_Item;
		
		private string id3_ProbeType;
		
		/// <summary>
		/// Entry point for deserialization. It returns a ProbeType when the first content node is a
		/// Probe element in the discovery namespace, and throws for any other element. For a
		/// non-element node it reports through UnknownNode and returns null. The root is read with
		/// isNullable and checkType both false, so xsi:nil and xsi:type on it are not examined.
		/// </summary>
		public object Read4_Probe()
		{
			object o = null;
			Reader.MoveToContent();
			if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				// Reference equality is enough here because the reader's NameTable hands back one
				// shared instance for equal names, and InitIDs stored those instances.
				if (((object) (Reader.LocalName) == (object)id1_Probe) && ((object) (Reader.NamespaceURI) == (object)id2_Item))
				{
					o = Read3_ProbeType(false, false);
				}
				else
				{
					throw CreateUnknownNodeException();
				}
			}
			else
			{
				UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2005/04/discovery:Probe");
			}
			return ((object) (o));
		}
		
		/// <summary>
		/// Reads one ProbeType element and leaves the reader after its end tag. The flags turn on
		/// xsi:nil handling and xsi:type checking. An absent xsi:type passes the check, but any
		/// type other than ProbeType in the discovery namespace throws.
		/// </summary>
		private Ion.Services.Core.Data.ProbeType Read3_ProbeType(bool isNullable, bool checkType)
		{
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType)
			{
				if (((System.Object) xsiType == null) || ((object) ((System.Xml.XmlQualifiedName) xsiType).Name == (object)id3_ProbeType) && ((object) ((System.Xml.XmlQualifiedName) xsiType).Namespace == (object)id2_Item))
				{
				}
				else
					throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName) xsiType));
			}
			if (isNull) return null;
			Ion.Services.Core.Data.ProbeType o;
			o = new Ion.Services.Core.Data.ProbeType();
			System.Xml.XmlElement[] a_8 = null;
			int ca_8 = 0;
			System.Xml.XmlAttribute[] a_14 = null;
			int ca_14 = 0;
			// paramsRead marks Types (slot 0) and Scopes (slot 1) as taken, so only their first
			// occurrence fills the property. A second Types element fails the check and is stored
			// in Any instead.
			bool[] paramsRead = new bool[4];
			// Every attribute except namespace declarations becomes an XmlAttribute built by
			// Document.ReadNode and is appended to a_14. EnsureArrayIndex grows the buffer, and
			// ca_14 counts the slots in use.
			while (Reader.MoveToNextAttribute())
			{
				if (!IsXmlnsAttribute(Reader.Name))
				{
					System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
					ParseWsdlArrayType(attr);
					a_14 = (System.Xml.XmlAttribute[]) EnsureArrayIndex(a_14, ca_14, typeof(System.Xml.XmlAttribute)); a_14[ca_14++] = attr;
				}
			}
			// These assignments hold only the attribute state. The properties are assigned again
			// after the content loop or in the empty-element branch, so the final values include
			// all children. With isNullable true, a property ends up null rather than an empty
			// array when nothing was collected.
			o.@Any = (System.Xml.XmlElement[]) ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
			o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
			// Return from the attributes to the element itself, so IsEmptyElement reports on the
			// element rather than on its last attribute.
			Reader.MoveToElement();
			// An empty element such as <Probe/> has no Types, Scopes or children. Skip consumes
			// it, and the object comes back with only attributes filled.
			if (Reader.IsEmptyElement)
			{
				Reader.Skip();
				o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
				o.@Any = (System.Xml.XmlElement[]) ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			// whileIterations7 and readerCount7 let CheckReaderCount verify that each pass of the
			// loop keeps advancing the reader.
			int whileIterations7 = 0;
			int readerCount7 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
			{
				if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
				{
					if (!paramsRead[0] && ((object) (Reader.LocalName) == (object)id4_Types) && ((object) (Reader.NamespaceURI) == (object)id2_Item))
					{
						// Types is taken as the element's text content; it is not split or trimmed
						// here.
						o.@Types = Reader.ReadElementString();
						paramsRead[0] = true;
					}
					else if (!paramsRead[1] && ((object) (Reader.LocalName) == (object)id5_Scopes) && ((object) (Reader.NamespaceURI) == (object)id2_Item))
					{
						o.@Scopes = Read2_ScopesType(false, false);
						paramsRead[1] = true;
					}
					else
					{
						// Any other element, including a repeated Types or Scopes, is kept whole
						// as an XmlElement in Any, so extension content survives a read.
						a_8 = (System.Xml.XmlElement[]) EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlElement)); a_8[ca_8++] = (System.Xml.XmlElement) ReadXmlNode(false);
					}
				}
				else
				{
					// Text or CDATA directly inside Probe goes to UnknownNode together with the
					// expected element names, and is not stored.
					UnknownNode((object)o, @"http://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations7, ref readerCount7);
			}
			o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
			o.@Any = (System.Xml.XmlElement[]) ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlElement), true);
			// Consumes the closing Probe tag, leaving the reader on the node after it.
			ReadEndElement();
			return o;
		}
		
		/// <summary>
		/// Reads a Scopes element. The unqualified MatchBy attribute goes to MatchBy, other
		/// attributes go to AnyAttr, and each trimmed text run becomes one entry of Text. Child
		/// elements are not kept; they go to UnknownNode. Read3_ProbeType calls this with both
		/// flags false.
		/// </summary>
		private Ion.Services.Core.Data.ScopesType Read2_ScopesType(bool isNullable, bool checkType)
		{
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType)
			{
				if (((System.Object) xsiType == null) || ((object) ((System.Xml.XmlQualifiedName) xsiType).Name == (object)id6_ScopesType) && ((object) ((System.Xml.XmlQualifiedName) xsiType).Namespace == (object)id2_Item))
				{
				}
				else
					throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName) xsiType));
			}
			if (isNull) return null;
			Ion.Services.Core.Data.ScopesType o;
			o = new Ion.Services.Core.Data.ScopesType();
			System.Xml.XmlAttribute[] a_2 = null;
			int ca_2 = 0;
			string[] a_3 = null;
			int ca_3 = 0;
			bool[] paramsRead = new bool[3];
			while (Reader.MoveToNextAttribute())
			{
				if (!paramsRead[0] && ((object) (Reader.LocalName) == (object)id7_MatchBy) && ((object) (Reader.NamespaceURI) == (object)id8_Item))
				{
					// MatchBy is matched only with no namespace (id8_Item is the empty string), so
					// a prefixed MatchBy attribute falls through to AnyAttr. CollapseWhitespace
					// trims the value, so " a " is stored as "a".
					o.@MatchBy = CollapseWhitespace(Reader.Value);
					paramsRead[0] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name))
				{
					System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
					ParseWsdlArrayType(attr);
					a_2 = (System.Xml.XmlAttribute[]) EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
				}
			}
			o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
			o.@Text = (string[]) ShrinkArray(a_3, ca_3, typeof(string), true);
			Reader.MoveToElement();
			// An empty <Scopes/> leaves Text null and keeps only the attributes.
			if (Reader.IsEmptyElement)
			{
				Reader.Skip();
				o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
				o.@Text = (string[]) ShrinkArray(a_3, ca_3, typeof(string), true);
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			int whileIterations3 = 0;
			int readerCount3 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
			{
				if (((Reader.NodeType == System.Xml.XmlNodeType.Text) || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace) || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))
				{
					// Each run of text read by ReadString adds one entry. Content "x<y/>z" yields
					// Text = ["x", "z"], and the <y/> element is passed to UnknownNode.
					a_3 = (string[]) EnsureArrayIndex(a_3, ca_3, typeof(string)); a_3[ca_3++] = CollapseWhitespace(Reader.ReadString());
				}
				else if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
				{
					UnknownNode((object)o, @"");
				}
				else
				{
					UnknownNode((object)o, @"");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations3, ref readerCount3);
			}
			o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
			o.@Text = (string[]) ShrinkArray(a_3, ca_3, typeof(string), true);
			ReadEndElement();
			return o;
		}
		
		protected override void InitCallbacks()
		{
		}
		
		/// <summary>
		/// Atomizes every name and namespace the Read methods compare against. NameTable.Add
		/// returns the table's shared instance, which is why these fields can be compared to
		/// Reader.LocalName and NamespaceURI by reference.
		/// </summary>
		protected override void InitIDs()
		{
			id4_Types = Reader.NameTable.Add(@"Types");
			id6_ScopesType = Reader.NameTable.Add(@"ScopesType");
			id7_MatchBy = Reader.NameTable.Add(@"MatchBy");
			id1_Probe = Reader.NameTable.Add(@"Probe");
			id8_Item = Reader.NameTable.Add(@"");
			id5_Scopes = Reader.NameTable.Add(@"Scopes");
			id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2005/04/discovery");
			id3_ProbeType = Reader.NameTable.Add(@"ProbeType");
		}
	}

	/// <summary>
	/// Pairs the ProbeType reader and writer. The base XmlSerializer gets them through these
	/// factory methods and passes them to Deserialize and Serialize below.
	/// </summary>
	public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
	{
	
		protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
		{
			return new XmlSerializationReaderProbeType();
		}
		
		protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
		{
			return new XmlSerializationWriterProbeType();
		}
	}

	public sealed class ProbeTypeSerializer : XmlSerializer1
	{
		
		/// <summary>
		/// Answers true only for a Probe start element in the discovery namespace, the same test
		/// Read4_Probe makes before reading.
		/// </summary>
		public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
		{
			return xmlReader.IsStartElement(@"Probe", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
		}
		
		/// <summary>
		/// The cast relies on CreateWriter having produced an XmlSerializationWriterProbeType; any
		/// other writer type throws InvalidCastException.
		/// </summary>
		protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
		{
			((XmlSerializationWriterProbeType)writer).Write4_Probe(objectToSerialize);
		}
		
		protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
		{
			return ((XmlSerializationReaderProbeType)reader).Read4_Probe();
		}
	}

	/// <summary>
	/// Exposes the ProbeType serializer through lookup tables. Reader and Writer return a new
	/// instance on every access, while the three tables are built once per contract instance and
	/// all use the same mapping key.
	/// </summary>
	public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
	{
		
		public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderProbeType(); } }
		
		public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterProbeType(); } }
		
		private System.Collections.Hashtable readMethods = null;
		
		public override global::System.Collections.Hashtable ReadMethods
		{
			get
			{
				// The table is built in a local and published only if the field is still null, so
				// callers never see a half-filled table. Two racing first calls may each build
				// one, but both hold the same single entry.
				if ((this.readMethods == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					// The key joins the type name, namespace, element name and a False flag with
					// colons. The same string must appear in WriteMethods and TypedSerializers for
					// lookups to agree.
					_tmp[@"Ion.Services.Core.Data.ProbeType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Probe:False:"] = @"Read4_Probe";
					if ((this.readMethods == null))
					{
						this.readMethods = _tmp;
					}
				}
				return this.readMethods;
			}
		}
		
		private System.Collections.Hashtable writeMethods = null;
		
		public override global::System.Collections.Hashtable WriteMethods
		{
			get
			{
				if ((this.writeMethods == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp[@"Ion.Services.Core.Data.ProbeType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Probe:False:"] = @"Write4_Probe";
					if ((this.writeMethods == null))
					{
						this.writeMethods = _tmp;
					}
				}
				return this.writeMethods;
			}
		}
		
		private System.Collections.Hashtable typedSerializers = null;
		
		public override global::System.Collections.Hashtable TypedSerializers
		{
			get
			{
				if ((this.typedSerializers == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					// Add is used here instead of the indexer; on a fresh table holding one key it
					// cannot collide.
					_tmp.Add(@"Ion.Services.Core.Data.ProbeType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Probe:False:", new ProbeTypeSerializer());
					if ((this.typedSerializers == null))
					{
						this.typedSerializers = _tmp;
					}
				}
				return this.typedSerializers;
			}
		}
		
		/// <summary>
		/// Matches the exact type only: a subclass of ProbeType returns false because Type equality
		/// is used.
		/// </summary>
		public override System.Boolean CanSerialize(global::System.Type type)
		{
			if ((type == typeof(Ion.Services.Core.Data.ProbeType)))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Returns a new serializer on every call, or null for any type other than ProbeType.
		/// </summary>
		public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type)
		{
			if ((type == typeof(Ion.Services.Core.Data.ProbeType)))
			{
				return new ProbeTypeSerializer();
			}
			return null;
		}
	}
}
