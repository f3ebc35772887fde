/*
 * Serializes and parses the WS-Discovery Scopes element, whose content is a MatchBy attribute,
 * arbitrary extra attributes and a text list of scope URIs. The writer turns a ScopesType into
 * XML. The reader turns a positioned XmlReader back into a new ScopesType. ScopesTypeSerializer
 * plugs both into XmlSerializer through CreateReader and CreateWriter. XmlSerializerContract
 * exposes the same pair, plus lookup tables that map type, namespace and element name to these
 * methods. The reader compares names by reference against strings atomized in InitIDs into the
 * reader's name table.
 */
using System.Xml;
using System.Xml.Serialization;
namespace Ion.Framework.UnitDiscovery.Serializers.ScopesType
{
	#pragma warning disable
	public class XmlSerializationWriterScopesType : XmlSerializationWriter 
	{
		/// <summary>
		/// A null object produces an empty Scopes element instead of nothing.
		/// </summary>
		public void Write3_Scopes(object o) 
		{
			WriteStartDocument();
			if (o == null) 
			{
				WriteEmptyTag(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
				return;
			}
			TopLevelElement();
			Write2_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ScopesType)o), false, false);
		}

		private void Write2_ScopesType(string n, string ns, global::Ion.Framework.Data.ScopesType o, bool isNullable, bool needType) 
		{
			if ((object)o == null) 
			{
				if (isNullable) WriteNullTagLiteral(n, ns);
				return;
			}
			if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.ScopesType)) throw CreateUnknownTypeException(o);
			WriteStartElement(n, ns, o, false, null);
			if (needType) WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
			// MatchBy is written with no namespace, which matches the reader: it only recognizes
			// MatchBy without a namespace.
			WriteAttribute(@"MatchBy", @"", ((global::System.String)o.@MatchBy));
			global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
			if (a != null) 
			{
				for (int ia = 0; ia < a.Length; ia++) 
				{
					global::System.Xml.XmlAttribute ai = (global::System.Xml.XmlAttribute)a[ia];
					WriteXmlAttribute((XmlNode)ai, (object)o);
				}
			}
			// Each non-null entry is written as text directly after the previous one with no
			// separator. For example, entries "a" and "b" produce "ab", so any spacing between
			// scopes must be inside the strings. Null entries are dropped.
			string[] e = (string[])o.@Text;
			if (e != null) 
			{
				for (int ie = 0; ie < e.Length; ie++) 
				{
					if (e[ie] != null) 
					{
						WriteValue((global::System.String)e[ie]);
					}
				}
			}
			WriteEndElement(o);
		}

		protected override void InitCallbacks() 
		{
		}
	}

	public class XmlSerializationReaderScopesType : System.Xml.Serialization.XmlSerializationReader 
	{
		/// <summary>
		/// Returns null without throwing when the reader is not on an element. An element with any
		/// other name or namespace throws.
		/// </summary>
		public object Read3_Scopes() 
		{
			object o = null;
			Reader.MoveToContent();
			if (Reader.NodeType == System.Xml.XmlNodeType.Element) 
			{
				// Reference equality works because both strings come from the same name table. A
				// string that was not atomized there never matches.
				if ((object) Reader.LocalName == (object)id1_Scopes && (object) Reader.NamespaceURI == (object)id2_Item) 
				{
					o = Read2_ScopesType(false, false);
				}
				else
					throw CreateUnknownNodeException();
			}
			else
				UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes");
			return (object)o;
		}

		private Ion.Framework.Data.ScopesType Read2_ScopesType(bool isNullable, bool checkType) 
		{
			// The only caller passes false for both flags, so neither xsi:type nor xsi:nil is
			// inspected.
			System.Xml.XmlQualifiedName t = checkType ? GetXsiType() : null;
			bool b = false;
			if (isNullable) b = ReadNull();
			if (checkType) 
			{
				if (t == null || ((object) ((System.Xml.XmlQualifiedName)t).Name == (object)id3_ScopesType && (object) ((System.Xml.XmlQualifiedName)t).Namespace == (object)id2_Item)) 
				{
				}
				else
					throw CreateUnknownTypeException(t);
			}
			if (b) return null;
			global::Ion.Framework.Data.ScopesType o = new global::Ion.Framework.Data.ScopesType();
			global::System.Xml.XmlAttribute[] p = null;
			int pLength = 0;
			string[] q = null;
			int qLength = 0;
			// Tracks which known attributes have been seen. Only slot 0 (MatchBy) is used, so a
			// repeated MatchBy falls through to the extra-attribute branch.
			bool[] paramsRead = new bool[3];
			while (Reader.MoveToNextAttribute()) 
			{
				if (!paramsRead[0] && (object) Reader.LocalName == (object)id4_MatchBy && (object) Reader.NamespaceURI == (object)id5_Item) 
				{
					o.@MatchBy = (global::System.String) CollapseWhitespace(Reader.Value);
					paramsRead[0] = true;
				}
				else if (IsXmlnsAttribute(Reader.Name)) 
				{
				}
				else 
				{
					// Unknown attributes become XmlAttribute nodes and are appended to p.
					// EnsureArrayIndex grows the buffer while pLength counts the filled slots.
					global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute) Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
					p = (global::System.Xml.XmlAttribute[])EnsureArrayIndex(p, pLength, typeof(global::System.Xml.XmlAttribute)); 
					p[pLength++] = attr;
				}
			}
			// ShrinkArray trims each buffer to the count read; with the last argument true, a
			// buffer that was never allocated stays null. The fields are assigned here and again
			// on both exit paths below.
			o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(p, pLength, typeof(global::System.Xml.XmlAttribute), true); 
			o.@Text = (string[])ShrinkArray(q, qLength, typeof(string), true); 
			// Returns from the attributes to the element itself, so IsEmptyElement and
			// ReadStartElement see the start tag.
			Reader.MoveToElement();
			if (Reader.IsEmptyElement) 
			{
				// A self-closing Scopes element has no content: Skip moves past it and Text stays
				// null.
				Reader.Skip();
				o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(p, pLength, typeof(global::System.Xml.XmlAttribute), true); 
				o.@Text = (string[])ShrinkArray(q, qLength, typeof(string), true); 
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent(); 
			int whileIterations0 = 0;
			int readerCount0 = ReaderCount;
			// The loop stops at the closing tag or at the end of input, so a truncated document
			// ends the loop instead of leaving it running.
			while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
			{
				if (Reader.NodeType == System.Xml.XmlNodeType.Element) 
				{
					// Child elements are not part of ScopesType. They are handed to UnknownNode
					// and add nothing to the result.
					UnknownNode((object)o, @"");
				}
				else if (Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)
				{
					q = (string[])EnsureArrayIndex(q, qLength, typeof(string)); 
					q[qLength++] = (global::System.String) CollapseWhitespace(Reader.ReadString());
				}
				else 
				{
					UnknownNode((object)o, @"");
				}
				Reader.MoveToContent();
				// Lets the base reader detect an iteration that failed to advance the reader.
				CheckReaderCount(ref whileIterations0, ref readerCount0);
			}
			o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(p, pLength, typeof(global::System.Xml.XmlAttribute), true); 
			o.@Text = (string[])ShrinkArray(q, qLength, typeof(string), true); 
			// Consumes the closing Scopes tag, leaving the reader on whatever follows it.
			ReadEndElement();
			return o;
		}

		protected override void InitCallbacks() {
		}

		/// <summary>
		/// These names are atomized by InitIDs. id5_Item is the namespace that MatchBy must carry
		/// to be recognized.
		/// </summary>
		private string id4_MatchBy;
		private string id1_Scopes;
		private string id5_Item;
		private string id3_ScopesType;
		private string id2_Item;

		protected override void InitIDs() 
		{
			id4_MatchBy = Reader.NameTable.Add(@"MatchBy");
			id1_Scopes = Reader.NameTable.Add(@"Scopes");
			id5_Item = Reader.NameTable.Add(@"");
			id3_ScopesType = Reader.NameTable.Add(@"ScopesType");
			id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2005/04/discovery");
		}
	}

	/// <summary>
	/// Binds the Scopes reader and writer to XmlSerializer through the two factory overrides.
	/// </summary>
	public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer 
	{
		protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
			return new XmlSerializationReaderScopesType();
		}
		protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
			return new XmlSerializationWriterScopesType();
		}
	}

	public sealed class ScopesTypeSerializer : XmlSerializer1 
	{

		public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
			// IsStartElement first moves to content, then requires the Scopes name in the
			// discovery namespace.
			return xmlReader.IsStartElement(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
		}

		/// <summary>
		/// The cast relies on the writer having come from CreateWriter above.
		/// </summary>
		protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
			((XmlSerializationWriterScopesType)writer).Write3_Scopes(objectToSerialize);
		}

		protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
			return ((XmlSerializationReaderScopesType)reader).Read3_Scopes();
		}
	}

	public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
		/// <summary>
		/// Each access builds a new reader or writer, so no parsing state is shared between uses.
		/// </summary>
		public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderScopesType(); } }
		public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterScopesType(); } }
		private global::System.Collections.Hashtable readMethods = null;
		public override global::System.Collections.Hashtable ReadMethods {
			get {
				// The table is built lazily into a local and stored only if the field is still
				// unset. All three tables use the same key, which names the type, the namespace
				// and the element.
				if (readMethods == null) {
					global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
					_tmp[@"Ion.Framework.Data.ScopesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes:False:"] = @"Read3_Scopes";
					if (readMethods == null) readMethods = _tmp;
				}
				return readMethods;
			}
		}
		
		private global::System.Collections.Hashtable writeMethods = null;
		public override global::System.Collections.Hashtable WriteMethods {
			get {
				if (writeMethods == null) {
					global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
					_tmp[@"Ion.Framework.Data.ScopesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes:False:"] = @"Write3_Scopes";
					if (writeMethods == null) writeMethods = _tmp;
				}
				return writeMethods;
			}
		}
		
		private global::System.Collections.Hashtable typedSerializers = null;
		public override global::System.Collections.Hashtable TypedSerializers {
			get {
				if (typedSerializers == null) {
					global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
					_tmp.Add(@"Ion.Framework.Data.ScopesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes:False:", new ScopesTypeSerializer());
					if (typedSerializers == null) typedSerializers = _tmp;
				}
				return typedSerializers;
			}
		}
		
		/// <summary>
		/// Only ScopesType is supported, and GetSerializer returns null for any other type.
		/// </summary>
		public override System.Boolean CanSerialize(System.Type type) {
			if (type == typeof(global::Ion.Framework.Data.ScopesType)) return true;
			return false;
		}

		public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
			if (type == typeof(global::Ion.Framework.Data.ScopesType)) return new ScopesTypeSerializer();
			return null;
		}
	}
}
