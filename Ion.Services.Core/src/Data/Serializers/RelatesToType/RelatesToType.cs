/*
 * Reads and writes a WS-Addressing RelatesTo element as a RelatesToType. The unqualified
 * RelationshipType attribute maps to RelationshipType, other attributes go to AnyAttr, and the
 * text content becomes Value. Write3_RelatesTo writes a null object as an empty RelatesTo element
 * rather than an xsi:nil one, and Read3_RelatesTo reads the root without nil or xsi:type checks.
 * The writer omits RelationshipType when it equals the reply URI, so reading that output leaves
 * RelationshipType at whatever a new RelatesToType holds. The serializer and contract classes
 * route both directions through these entry points under one key.
 */
namespace Ion.Services.Core.Data.Serializers.RelatesToType
{
	using System.Xml.Serialization;
	using System;
	using System.Xml;
	using Ion.Services.Core.Data;
	
	
	public class XmlSerializationWriterRelatesToType : System.Xml.Serialization.XmlSerializationWriter
	{
		
		/// <summary>
		/// A null object becomes an empty RelatesTo element in the addressing namespace. Reading
		/// that element back returns a RelatesToType with default properties, not null.
		/// </summary>
		public void Write3_RelatesTo(object o)
		{
			WriteStartDocument();
			if ((o == null))
			{
				WriteEmptyTag(@"RelatesTo", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
				return;
			}
			TopLevelElement();
			// isNullable is false here, so no xsi:nil tag is ever written for this root.
			Write2_RelatesToType(@"RelatesTo", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Services.Core.Data.RelatesToType)o), false, false);
		}
		
		/// <summary>
		/// With needType false the object must be exactly RelatesToType, so a subclass instance
		/// throws. Attributes are written before the text value, because the start tag must be
		/// complete before content follows.
		/// </summary>
		private void Write2_RelatesToType(string n, string ns, Ion.Services.Core.Data.RelatesToType o, bool isNullable, bool needType)
		{
			if ((o == null))
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if ((!needType))
			{
				System.Type t = o.GetType();
				if ((t != typeof(Ion.Services.Core.Data.RelatesToType)))
				{
					throw CreateUnknownTypeException(o);
				}
			}
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(@"RelatesToType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
			// The reply URI is treated as the default and left out. Any other string is written as
			// a RelationshipType attribute with no namespace.
			if (o.@RelationshipType != @"http://schemas.xmlsoap.org/ws/2004/08/addressing/reply") WriteAttribute(@"RelationshipType", @"", ((string)o.@RelationshipType));
			System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
			if (((System.Xml.XmlAttribute[])a) != null)
			{
				System.Xml.XmlAttribute ai;
				for (int ia = 0; ia < ((System.Xml.XmlAttribute[])a).Length; ia++)
				{
					ai = ((System.Xml.XmlAttribute)a[ia]);
					WriteXmlAttribute(ai, o);
				}
			}
			// A null Value writes no text, so the element closes with no content. A non-null Value
			// is emitted as text content through WriteValue.
			if (((string)o.@Value) != null)
			{
				string o_5 = ((string)o.@Value);
				WriteValue(o_5);
			}
			WriteEndElement(o);
		}
		
		protected override void InitCallbacks()
		{
		}
	}
	
	public class XmlSerializationReaderRelatesToType : System.Xml.Serialization.XmlSerializationReader
	{
		
		private string id3_RelatesToType;
		
		private string id1_RelatesTo;
		
		/// <summary>
		/// id4 and id5_Item together identify RelationshipType as an attribute with no namespace;
		/// id2_Item is the addressing namespace of the element.
		/// </summary>
		private string id4_RelationshipType;
		
		private string id5_Item;
		
		private string id2_Item;
		
		/// <summary>
		/// Returns the object for a RelatesTo element in the addressing namespace, and throws for
		/// any other element. For a non-element node it reports the node and returns null.
		/// </summary>
		public object Read3_RelatesTo()
		{
			object o = null;
			Reader.MoveToContent();
			if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				if (((object) (Reader.LocalName) == (object)id1_RelatesTo) && ((object) (Reader.NamespaceURI) == (object)id2_Item))
				{
					o = Read2_RelatesToType(false, false);
				}
				else
				{
					throw CreateUnknownNodeException();
				}
			}
			else
			{
				UnknownNode((object)null, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:RelatesTo");
			}
			return ((object) (o));
		}
		
		/// <summary>
		/// Called with both flags false from Read3_RelatesTo, so the nil and xsi:type branches are
		/// skipped on that path. When checkType is true, only RelatesToType in the addressing
		/// namespace or no xsi:type passes.
		/// </summary>
		private Ion.Services.Core.Data.RelatesToType Read2_RelatesToType(bool isNullable, bool checkType)
		{
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType)
			{
				if (((System.Object) xsiType == null) || ((object) ((System.Xml.XmlQualifiedName) xsiType).Name == (object)id3_RelatesToType) && ((object) ((System.Xml.XmlQualifiedName) xsiType).Namespace == (object)id2_Item))
				{
				}
				else
					throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName) xsiType));
			}
			if (isNull) return null;
			Ion.Services.Core.Data.RelatesToType o;
			o = new Ion.Services.Core.Data.RelatesToType();
			System.Xml.XmlAttribute[] a_1 = null;
			int ca_1 = 0;
			bool[] paramsRead = new bool[3];
			while (Reader.MoveToNextAttribute())
			{
				// RelationshipType is recognized only without a namespace and stored exactly as
				// written, with no trimming. Other non-xmlns attributes go to AnyAttr.
				if (!paramsRead[0] && ((object) (Reader.LocalName) == (object)id4_RelationshipType) && ((object) (Reader.NamespaceURI) == (object)id5_Item))
				{
					o.@RelationshipType = Reader.Value;
					paramsRead[0] = true;
				}
				else if (!IsXmlnsAttribute(Reader.Name))
				{
					System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
					ParseWsdlArrayType(attr);
					a_1 = (System.Xml.XmlAttribute[]) EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
				}
			}
			o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
			Reader.MoveToElement();
			// An empty RelatesTo leaves Value unassigned and fills only the attributes.
			if (Reader.IsEmptyElement)
			{
				Reader.Skip();
				o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			int whileIterations1 = 0;
			int readerCount1 = ReaderCount;
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
			{
				// tmp1 is reset to null on every pass, so each text run replaces Value instead of
				// extending it. For content "abc<x/>def", the <x/> element goes to UnknownNode and
				// Value ends as "def".
				string tmp1 = null;
				if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
				{
					UnknownNode((object)o, @"");
				}
				else if (((Reader.NodeType == System.Xml.XmlNodeType.Text) || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace) || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))
				{
					// ReadString with trim true trims the run, so " id " is stored as "id".
					tmp1 = ReadString(tmp1, true);
					o.@Value = tmp1;
				}
				else
				{
					UnknownNode((object)o, @"");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations1, ref readerCount1);
			}
			o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
			ReadEndElement();
			return o;
		}
		
		protected override void InitCallbacks()
		{
		}
		
		/// <summary>
		/// Atomizes the element, type and attribute names plus both namespaces for the reference
		/// comparisons above.
		/// </summary>
		protected override void InitIDs()
		{
			id3_RelatesToType = Reader.NameTable.Add(@"RelatesToType");
			id1_RelatesTo = Reader.NameTable.Add(@"RelatesTo");
			id4_RelationshipType = Reader.NameTable.Add(@"RelationshipType");
			id5_Item = Reader.NameTable.Add(@"");
			id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
		}
	}

	/// <summary>
	/// Supplies the RelatesToType reader and writer to the base XmlSerializer.
	/// </summary>
	public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
	{
	
		protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
		{
			return new XmlSerializationReaderRelatesToType();
		}
		
		protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
		{
			return new XmlSerializationWriterRelatesToType();
		}
	}

	public sealed class RelatesToTypeSerializer : XmlSerializer1
	{
		
		public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
		{
			// True only for a RelatesTo start element in the addressing namespace, matching the
			// check in Read3_RelatesTo.
			return xmlReader.IsStartElement(@"RelatesTo", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
		}
		
		/// <summary>
		/// The cast relies on CreateWriter; a writer of any other type throws InvalidCastException.
		/// </summary>
		protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
		{
			((XmlSerializationWriterRelatesToType)writer).Write3_RelatesTo(objectToSerialize);
		}
		
		protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
		{
			return ((XmlSerializationReaderRelatesToType)reader).Read3_RelatesTo();
		}
	}

	/// <summary>
	/// Reader and Writer return fresh instances on every access, while the three tables are built
	/// lazily, published only if still null, and share one key.
	/// </summary>
	public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
	{
		
		public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderRelatesToType(); } }
		
		public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterRelatesToType(); } }
		
		private System.Collections.Hashtable readMethods = null;
		
		public override global::System.Collections.Hashtable ReadMethods
		{
			get
			{
				if ((this.readMethods == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					// The key joins type name, namespace, element name and a False flag. It must
					// match the WriteMethods and TypedSerializers keys.
					_tmp[@"Ion.Services.Core.Data.RelatesToType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RelatesTo:False:"] = @"Read3_RelatesTo";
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
					_tmp[@"Ion.Services.Core.Data.RelatesToType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RelatesTo:False:"] = @"Write3_RelatesTo";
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
					_tmp.Add(@"Ion.Services.Core.Data.RelatesToType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RelatesTo:False:", new RelatesToTypeSerializer());
					if ((this.typedSerializers == null))
					{
						this.typedSerializers = _tmp;
					}
				}
				return this.typedSerializers;
			}
		}
		
		/// <summary>
		/// Exact type match only; a subclass of RelatesToType returns false.
		/// </summary>
		public override System.Boolean CanSerialize(global::System.Type type)
		{
			if ((type == typeof(Ion.Services.Core.Data.RelatesToType)))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Returns a new serializer on every call, or null for any other type.
		/// </summary>
		public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type)
		{
			if ((type == typeof(Ion.Services.Core.Data.RelatesToType)))
			{
				return new RelatesToTypeSerializer();
			}
			return null;
		}
	}
}
