/*
 * Reads and writes ReferenceParametersType as a ReferenceParametersType element in no namespace.
 * All of its content is kept as raw extension data: attributes in AnyAttr and child elements in
 * Any. Write3_ReferenceParametersType and Read3_ReferenceParametersType are the entry points, and
 * both treat the root as nullable. A null object is written with xsi:nil, and such an element
 * reads back as null. The root element has an empty namespace, while the xsi:type name the writer
 * can emit and the reader accepts is in the WS-Addressing namespace.
 */
namespace Ion.Services.Core.Data.Serializers.ReferenceParametersType
{
	using System.Xml.Serialization;
	using System;
	using System.Xml;
	using Ion.Services.Core.Data;
	
	
	public class XmlSerializationWriterReferenceParametersType : System.Xml.Serialization.XmlSerializationWriter
	{
		
		/// <summary>
		/// Starts the document, then writes either a nil element for null or the full element.
		/// needType is false, so no xsi:type is written at the root.
		/// </summary>
		public void Write3_ReferenceParametersType(object o)
		{
			WriteStartDocument();
			if ((o == null))
			{
				WriteNullTagLiteral(@"ReferenceParametersType", @"");
				return;
			}
			TopLevelElement();
			// The cast throws InvalidCastException for an object that is not a
			// ReferenceParametersType.
			Write2_ReferenceParametersType(@"ReferenceParametersType", @"", ((Ion.Services.Core.Data.ReferenceParametersType)o), true, false);
		}
		
		/// <summary>
		/// Writes one element named n in namespace ns. With needType false the object must be
		/// exactly ReferenceParametersType, so a subclass instance throws. With needType true, an
		/// xsi:type naming ReferenceParametersType in the addressing namespace is added.
		/// </summary>
		private void Write2_ReferenceParametersType(string n, string ns, Ion.Services.Core.Data.ReferenceParametersType o, bool isNullable, bool needType)
		{
			if ((o == null))
			{
				// A null object produces a nil element only when isNullable is true; otherwise
				// nothing is written.
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if ((!needType))
			{
				System.Type t = o.GetType();
				if ((t != typeof(Ion.Services.Core.Data.ReferenceParametersType)))
				{
					throw CreateUnknownTypeException(o);
				}
			}
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
			// Extension attributes are written before any child content, since the start tag must
			// be complete before children follow. A null array writes none.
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
			// Each stored XmlElement is written back through WriteElementLiteral in its any mode,
			// with no element name supplied by this method.
			System.Xml.XmlElement[] a_1 = (System.Xml.XmlElement[])o.@Any;
			if (((System.Xml.XmlElement[])a_1) != null)
			{
				for (int ia = 0; ia < ((System.Xml.XmlElement[])a_1).Length; ia++)
				{
					if (((System.Xml.XmlElement[])a_1)[ia] != null || ((System.Xml.XmlElement[])a_1)[ia] == null)
					{
						WriteElementLiteral(((System.Xml.XmlElement[])a_1)[ia], @"", null, false, true);
					}
					else
					{
						throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a_1)[ia]);
					}
				}
			}
			WriteEndElement(o);
		}
		
		protected override void InitCallbacks()
		{
		}
	}
	
	public class XmlSerializationReaderReferenceParametersType : System.Xml.Serialization.XmlSerializationReader
	{
		
		/// <summary>
		/// id1 holds the element name, id2_Item the empty namespace of the root element, and
		/// id3_Item the addressing namespace used only for the xsi:type check.
		/// </summary>
		private string id1_ReferenceParametersType;
		
		private string id2_Item;
		
		private string id3_Item;
		
		/// <summary>
		/// Returns the object for a ReferenceParametersType root in no namespace, and throws for
		/// any other element. For a non-element node it reports the node and returns null. Both nil
		/// and type checks are on, so a root carrying xsi:nil="true" yields null.
		/// </summary>
		public object Read3_ReferenceParametersType()
		{
			object o = null;
			Reader.MoveToContent();
			if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				if (((object) (Reader.LocalName) == (object)id1_ReferenceParametersType) && ((object) (Reader.NamespaceURI) == (object)id2_Item))
				{
					o = Read2_ReferenceParametersType(true, true);
				}
				else
				{
					throw CreateUnknownNodeException();
				}
			}
			else
			{
				UnknownNode((object)null, @":ReferenceParametersType");
			}
			return ((object) (o));
		}
		
		/// <summary>
		/// An absent xsi:type is accepted. Otherwise xsi:type must be ReferenceParametersType in
		/// the addressing namespace, not the element's empty namespace, or
		/// CreateUnknownTypeException is thrown. A nil element is still type-checked before null is
		/// returned.
		/// </summary>
		private Ion.Services.Core.Data.ReferenceParametersType Read2_ReferenceParametersType(bool isNullable, bool checkType)
		{
			System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
			bool isNull = false;
			if (isNullable) isNull = ReadNull();
			if (checkType)
			{
				if (((System.Object) xsiType == null) || ((object) ((System.Xml.XmlQualifiedName) xsiType).Name == (object)id1_ReferenceParametersType) && ((object) ((System.Xml.XmlQualifiedName) xsiType).Namespace == (object)id3_Item))
				{
				}
				else
					throw CreateUnknownTypeException(((System.Xml.XmlQualifiedName) xsiType));
			}
			if (isNull) return null;
			Ion.Services.Core.Data.ReferenceParametersType o;
			o = new Ion.Services.Core.Data.ReferenceParametersType();
			System.Xml.XmlElement[] a_2 = null;
			int ca_2 = 0;
			System.Xml.XmlAttribute[] a_3 = null;
			int ca_3 = 0;
			// Every non-xmlns attribute is kept, because this type has no named attributes of its
			// own.
			while (Reader.MoveToNextAttribute())
			{
				if (!IsXmlnsAttribute(Reader.Name))
				{
					System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute) Document.ReadNode(Reader);
					ParseWsdlArrayType(attr);
					a_3 = (System.Xml.XmlAttribute[]) EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute)); a_3[ca_3++] = attr;
				}
			}
			// Assigned here and again after the content is read. When nothing was collected, the
			// property stays null rather than holding an empty array.
			o.@Any = (System.Xml.XmlElement[]) ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
			o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
			Reader.MoveToElement();
			// An empty element returns an object whose Any is null.
			if (Reader.IsEmptyElement)
			{
				Reader.Skip();
				o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
				o.@Any = (System.Xml.XmlElement[]) ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			int whileIterations2 = 0;
			int readerCount2 = ReaderCount;
			// Every child element, whatever its name or namespace, is appended to Any in document
			// order. Text or CDATA at this level goes to UnknownNode and is not stored. For a root
			// containing <a/><b/>, Any ends as [a, b].
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
			{
				if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
				{
					a_2 = (System.Xml.XmlElement[]) EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement)); a_2[ca_2++] = (System.Xml.XmlElement) ReadXmlNode(false);
				}
				else
				{
					UnknownNode((object)o, @"");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations2, ref readerCount2);
			}
			o.@AnyAttr = (System.Xml.XmlAttribute[]) ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
			o.@Any = (System.Xml.XmlElement[]) ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
			ReadEndElement();
			return o;
		}
		
		protected override void InitCallbacks()
		{
		}
		
		/// <summary>
		/// Atomizes the element name and both namespaces so the Read methods can compare them by
		/// reference.
		/// </summary>
		protected override void InitIDs()
		{
			id1_ReferenceParametersType = Reader.NameTable.Add(@"ReferenceParametersType");
			id2_Item = Reader.NameTable.Add(@"");
			id3_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
		}
	}

	/// <summary>
	/// Supplies the ReferenceParametersType reader and writer to the base XmlSerializer.
	/// </summary>
	public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
	{
	
		protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
		{
			return new XmlSerializationReaderReferenceParametersType();
		}
		
		protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
		{
			return new XmlSerializationWriterReferenceParametersType();
		}
	}

	public sealed class ReferenceParametersTypeSerializer : XmlSerializer1
	{
		
		/// <summary>
		/// True only for a ReferenceParametersType start element with an empty namespace; the same
		/// local name in the addressing namespace is rejected.
		/// </summary>
		public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
		{
			return xmlReader.IsStartElement(@"ReferenceParametersType", @"");
		}
		
		/// <summary>
		/// The cast relies on CreateWriter; a writer of any other type throws InvalidCastException.
		/// </summary>
		protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
		{
			((XmlSerializationWriterReferenceParametersType)writer).Write3_ReferenceParametersType(objectToSerialize);
		}
		
		protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
		{
			return ((XmlSerializationReaderReferenceParametersType)reader).Read3_ReferenceParametersType();
		}
	}

	/// <summary>
	/// Reader and Writer hand out fresh instances on every access, while the three tables below are
	/// built lazily and share one key.
	/// </summary>
	public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
	{
		
		public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderReferenceParametersType(); } }
		
		public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterReferenceParametersType(); } }
		
		private System.Collections.Hashtable readMethods = null;
		
		public override global::System.Collections.Hashtable ReadMethods
		{
			get
			{
				if ((this.readMethods == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					// This key holds only the type name followed by two colons. It must match the
					// key used in WriteMethods and TypedSerializers.
					_tmp[@"Ion.Services.Core.Data.ReferenceParametersType::"] = @"Read3_ReferenceParametersType";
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
					_tmp[@"Ion.Services.Core.Data.ReferenceParametersType::"] = @"Write3_ReferenceParametersType";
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
					_tmp.Add(@"Ion.Services.Core.Data.ReferenceParametersType::", new ReferenceParametersTypeSerializer());
					if ((this.typedSerializers == null))
					{
						this.typedSerializers = _tmp;
					}
				}
				return this.typedSerializers;
			}
		}
		
		/// <summary>
		/// Exact type match only; subclasses return false.
		/// </summary>
		public override System.Boolean CanSerialize(global::System.Type type)
		{
			if ((type == typeof(Ion.Services.Core.Data.ReferenceParametersType)))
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
			if ((type == typeof(Ion.Services.Core.Data.ReferenceParametersType)))
			{
				return new ReferenceParametersTypeSerializer();
			}
			return null;
		}
	}
}
